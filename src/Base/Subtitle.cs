using System;

namespace PELBEDOR.SubtitlesMakerProfessional.Base
{
	/// <summary>
	/// One subtitle of a track. Times are in seconds.
	/// </summary>
	public class Subtitle
	{
		double _StartTime;
		double _EndTime;
		string _Text = "";

		public double StartTime
		{
			get { return _StartTime; }
			set { _StartTime = value; }
		}

		public double EndTime
		{
			get { return _EndTime; }
			set { _EndTime = value; }
		}

		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}

		/// <summary>
		/// The subtitle's length in seconds.
		/// </summary>
		public double Duration
		{
			get { return _EndTime - _StartTime; }
		}
	}
}
