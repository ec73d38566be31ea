/*
 * Builds a subtitle track from the command-line arguments, hosts a TimeLine in a form and prints
 * every event the control raises. The length, track and marks are handed over in the Shown
 * handler, once the form is on screen. The handlers share the static fields: TimeChanged stores
 * the reported time and passes it back through UpdateTime, and AddMarkRequest later places its new
 * mark at that stored time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using PELBEDOR.SubtitlesMakerProfessional.Base;
using PELBEDOR.SubtitlesMakerProfessional.Controls;

namespace PELBEDOR.SubtitlesMakerProfessional.Example
{
	/// <summary>
	/// Plays the host's part: hands a media length, subtitles and marks to a TimeLine and prints
	/// what each of its events tells the host.
	/// Arguments: the media length in seconds, then start:end:text per subtitle, for example
	/// 60 1:3:Hello 4:7:World 30:33:Later
	/// </summary>
	static class Program
	{
		static TimeLine timeLine;
		static List<Mark> marks = new List<Mark>();
		/// <summary>
		/// Last time reported by TimeChanged; it starts at 0, so a mark added before any seek lands
		/// at 0 s.
		/// </summary>
		static double time = 0;

		[STAThread]
		static void Main(string[] args)
		{
			SubtitlesTrack track = new SubtitlesTrack();
			// Starts at 1 because args[0] is the media length, which is parsed only in the Shown
			// handler.
			for (int i = 1; i < args.Length; i++)
			{
				// The limit of 3 keeps any further colons in the text, so 5:6:a:b gives the text
				// a:b.
				string[] parts = args[i].Split(new char[] { ':' }, 3);
				Subtitle subtitle = new Subtitle();
				// The invariant culture makes "1.5" parse as 1.5 whatever the machine's locale.
				subtitle.StartTime = double.Parse(parts[0], CultureInfo.InvariantCulture);
				subtitle.EndTime = double.Parse(parts[1], CultureInfo.InvariantCulture);
				subtitle.Text = parts[2];
				track.Subtitles.Add(subtitle);
			}

			Form form = new Form();
			form.Text = "TimeLine";
			form.Width = 800;
			// KeyPreview lets the form see key events first, so the Ctrl state reaches the
			// timeline whichever control has focus.
			form.KeyPreview = true;
			form.KeyDown += delegate(object sender, KeyEventArgs e) { timeLine.CTRLPressed = e.Control; };
			form.KeyUp += delegate(object sender, KeyEventArgs e) { timeLine.CTRLPressed = e.Control; };
			timeLine = new TimeLine();
			timeLine.Dock = DockStyle.Fill;
			form.Controls.Add(timeLine);
			form.Shown += delegate
			{
				timeLine.Duration = double.Parse(args[0], CultureInfo.InvariantCulture);
				timeLine.SubtitlesTrack = track;
				timeLine.Marks = marks;
			};

			timeLine.TimeChanged += delegate(object sender, ArgsTimeChanged e)
			{
				Console.WriteLine("TimeChanged " + Seconds(e.Time));
				// A player seeks and reports its new time back.
				time = e.Time;
				timeLine.UpdateTime(time);
			};
			timeLine.Selected += delegate { Console.WriteLine("Selected"); };
			timeLine.SubtitlesSelected += delegate
			{
				List<string> indexes = new List<string>();
				// SelectedSubtitles is indexed like track.Subtitles, so { true, false, true }
				// prints [0, 2].
				for (int i = 0; i < timeLine.SelectedSubtitles.Length; i++)
				{
					if (timeLine.SelectedSubtitles[i])
						indexes.Add(i.ToString());
				}
				Console.WriteLine("SubtitlesSelected [" + string.Join(", ", indexes.ToArray()) + "]");
			};
			timeLine.SubtitlePropertiesChanged += delegate(object sender, ArgsItemSelected e)
			{
				Console.WriteLine("SubtitlePropertiesChanged " + e.Index + " " + Times(track.Subtitles[e.Index]));
			};
			timeLine.SubtitlesPropertiesChanged += delegate
			{
				List<string> times = new List<string>();
				foreach (Subtitle subtitle in track.Subtitles)
					times.Add(Times(subtitle));
				Console.WriteLine("SubtitlesPropertiesChanged " + string.Join(" ", times.ToArray()));
			};
			timeLine.SubtitleEditRequest += delegate(object sender, ArgsItemSelected e)
			{
				Console.WriteLine("SubtitleEditRequest " + e.Index + " " + track.Subtitles[e.Index].Text);
			};
			timeLine.MarkChanged += delegate(object sender, ArgsItemSelected e)
			{
				Console.WriteLine("MarkChanged " + e.Index + " " + Seconds(marks[e.Index].Time));
			};
			timeLine.AddMarkRequest += delegate
			{
				Mark mark = new Mark();
				mark.Time = time;
				// Names count from one, so the third mark added is "Mark 3".
				mark.Name = "Mark " + (marks.Count + 1);
				marks.Add(mark);
				timeLine.Marks = marks;
				Console.WriteLine("AddMarkRequest " + mark.Name + " at " + Seconds(mark.Time));
			};

			Application.Run(form);
		}

		static string Seconds(double time)
		{
			// Three decimals with a dot, so 12.5 prints as 12.500.
			return time.ToString("F3", CultureInfo.InvariantCulture);
		}

		static string Times(Subtitle subtitle)
		{
			return Seconds(subtitle.StartTime) + "-" + Seconds(subtitle.EndTime);
		}
	}
}
