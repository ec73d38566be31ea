using System;

namespace PELBEDOR.SubtitlesMakerProfessional.Base
{
	/// <summary>
	/// Carries the index of the subtitle or mark that the event is about.
	/// </summary>
	public class ArgsItemSelected : EventArgs
	{
		int _Index;

		public ArgsItemSelected(int Index)
		{
			_Index = Index;
		}

		public int Index
		{
			get { return _Index; }
		}
	}
}
