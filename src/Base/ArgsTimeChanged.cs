using System;

namespace PELBEDOR.SubtitlesMakerProfessional.Base
{
	/// <summary>
	/// Carries the time, in seconds, that the host is asked to seek to.
	/// </summary>
	public class ArgsTimeChanged : EventArgs
	{
		double _Time;

		public ArgsTimeChanged(double Time)
		{
			_Time = Time;
		}

		public double Time
		{
			get { return _Time; }
		}
	}
}
