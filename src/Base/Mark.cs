using System;

namespace PELBEDOR.SubtitlesMakerProfessional.Base
{
	/// <summary>
	/// A named point on the timeline. Time is in seconds.
	/// </summary>
	public class Mark
	{
		double _Time;
		string _Name = "";

		public double Time
		{
			get { return _Time; }
			set { _Time = value; }
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	}
}
