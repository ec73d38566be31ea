using System;
using System.Collections.Generic;

namespace PELBEDOR.SubtitlesMakerProfessional.Base
{
	/// <summary>
	/// The subtitles of one track, in time order.
	/// </summary>
	public class SubtitlesTrack
	{
		List<Subtitle> subtitles = new List<Subtitle>();

		public List<Subtitle> Subtitles
		{
			get { return subtitles; }
		}
	}
}
