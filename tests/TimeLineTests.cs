/*
 * Drives a TimeLine hosted in a real, shown form with xUnit tests, reading its private fields by
 * name and feeding it mouse input by invoking the protected OnMouse methods through reflection.
 * The constructor builds the shared fixture and only then subscribes recorders that append each
 * event as a string, so every test starts with an empty list and asserts the exact order of
 * events. Pixel turns seconds into x positions through the control's own GetPixel, so input lands
 * on times rather than fixed pixels. Screen reads pixels back from the display, so drawing checks
 * need the form visible and uncovered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using PELBEDOR.SubtitlesMakerProfessional.Base;
using PELBEDOR.SubtitlesMakerProfessional.Controls;
using Xunit;

namespace PELBEDOR.SubtitlesMakerProfessional.Tests
{
	/// <summary>
	/// Each test hosts a TimeLine in a shown Form as the example does: 60 s of media, subtitles at
	/// 1-3, 4-7 and 30-33 s and a mark at 10 s. At 1000 ms a tick one pixel is 0.1 s.
	/// </summary>
	public class TimeLineTests : IDisposable
	{
		Form form = new Form();
		TimeLine timeLine = new TimeLine();
		SubtitlesTrack track = new SubtitlesTrack();
		List<Mark> marks = new List<Mark>();
		/// <summary>
		/// Each recorder appends one line per event; a test compares the whole list, so an extra or
		/// reordered event fails it.
		/// </summary>
		List<string> events = new List<string>();
		Panel ticks;
		Panel line;

		public TimeLineTests()
		{
			form.Size = new Size(800, 300);
			form.Controls.Add(timeLine);
			form.Show();
			// The control scales itself to the font; a 500 px timeline panel shows 50 ticks.
			timeLine.Width += 500 - Field<Panel>("panel_TimeLine").Width;
			AddSubtitle(1, 3, "Hello");
			AddSubtitle(4, 7, "World");
			AddSubtitle(30, 33, "Later");
			Mark mark = new Mark();
			mark.Time = 10;
			mark.Name = "Cut";
			marks.Add(mark);
			timeLine.Duration = 60;
			timeLine.SubtitlesTrack = track;
			timeLine.Marks = marks;
			ticks = Field<Panel>("panel_timeTicks");
			line = Field<Panel>("panel_TimeLine");
			// Lets pending messages, painting among them, be handled before any test reads the
			// screen.
			Application.DoEvents();

			// F1 records 5 s as "TimeChanged 5.0".
			timeLine.TimeChanged += delegate(object sender, ArgsTimeChanged e) { events.Add("TimeChanged " + e.Time.ToString("F1", CultureInfo.InvariantCulture)); };
			timeLine.Selected += delegate { events.Add("Selected"); };
			timeLine.SubtitlesSelected += delegate { events.Add("SubtitlesSelected"); };
			timeLine.SubtitlePropertiesChanged += delegate(object sender, ArgsItemSelected e) { events.Add("SubtitlePropertiesChanged " + e.Index); };
			timeLine.SubtitlesPropertiesChanged += delegate { events.Add("SubtitlesPropertiesChanged"); };
			timeLine.MarkChanged += delegate(object sender, ArgsItemSelected e) { events.Add("MarkChanged " + e.Index); };
			timeLine.AddMarkRequest += delegate { events.Add("AddMarkRequest"); };
			timeLine.SubtitleEditRequest += delegate(object sender, ArgsItemSelected e) { events.Add("SubtitleEditRequest " + e.Index); };
		}

		public void Dispose()
		{
			form.Dispose();
		}

		void AddSubtitle(double start, double end, string text)
		{
			Subtitle subtitle = new Subtitle();
			subtitle.StartTime = start;
			subtitle.EndTime = end;
			subtitle.Text = text;
			track.Subtitles.Add(subtitle);
		}

		T Field<T>(string name)
		{
			// GetField with these flags finds private instance fields of TimeLine; an unknown name
			// yields null and GetValue then throws.
			return (T)typeof(TimeLine).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(timeLine);
		}

		/// <summary>
		/// Calls the panel's protected OnMouseDown, OnMouseMove, OnMouseUp or OnMouseDoubleClick.
		/// </summary>
		static void Mouse(Control control, string name, int x, int y)
		{
			// Invoking the handler directly raises the panel's mouse event with the left button
			// and one click, without moving the real cursor.
			typeof(Control).GetMethod("OnMouse" + name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		static void Click(Control control, int x, int y)
		{
			Mouse(control, "Down", x, y);
			Mouse(control, "Up", x, y);
		}

		static void Drag(Control control, int x1, int x2, int y)
		{
			Mouse(control, "Down", x1, y);
			// A single move between down and up, so the drag jumps straight to x2.
			Mouse(control, "Move", x2, y);
			Mouse(control, "Up", x2, y);
		}

		/// <summary>
		/// Reads the control's client area back from the screen.
		/// </summary>
		static Bitmap Screen(Control control)
		{
			Bitmap bitmap = new Bitmap(control.ClientSize.Width, control.ClientSize.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
				graphics.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, bitmap.Size);
			return bitmap;
		}

		static void AssertColor(Color expected, Bitmap screen, int x, int y)
		{
			Assert.Equal(expected.ToArgb(), screen.GetPixel(x, y).ToArgb());
		}

		/// <summary>
		/// Sets the scroll bar and raises its Scroll event, as a click on its track does.
		/// </summary>
		void ScrollTo(int value)
		{
			HScrollBar scrollBar = Field<HScrollBar>("hScrollBar1");
			scrollBar.Value = value;
			// Setting Value does not raise Scroll, so OnScroll is invoked to run the control's
			// Scroll handlers.
			typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scrollBar, new object[] { new ScrollEventArgs(ScrollEventType.LargeIncrement, value) });
		}

		int Pixel(double seconds)
		{
			// GetPixel takes milliseconds, so 5.5 s is passed as 5500.
			return timeLine.GetPixel(seconds * 1000);
		}

		[Fact]
		public void DurationSetsZoomAndSubtitlesAreDrawn()
		{
			// 10 px at 0.1 s per pixel gives 1.0 s.
			Assert.Equal(1.0, timeLine.GetTime(new Point(10, 0)), 3);
			AssertColor(Color.DodgerBlue, Screen(line), Pixel(5.5), 60);
			// Clicking subtitle 1 (4-7 s) is expected to turn it purple while the unselected
			// subtitle 0 stays DodgerBlue.
			Click(line, Pixel(5.5), 60);
			AssertColor(Color.Purple, Screen(line), Pixel(5.5), 60);
			AssertColor(Color.DodgerBlue, Screen(line), Pixel(2), 60);
		}

		[Fact]
		public void UpdateTimeShowsTimeAndPagesForward()
		{
			ToolStripLabel label = Field<ToolStripLabel>("label1_time");
			// UpdateTime takes seconds; the label shows hours, minutes, seconds and milliseconds.
			timeLine.UpdateTime(12.5);
			Assert.Equal("00:00:12.500", label.Text);
			timeLine.UpdateTime(12);
			Assert.Equal("00:00:12.000", label.Text);
			// 12 s lies inside the 50 s view, so the left edge stays at 0; 55 s lies past it and
			// the view is expected to start at 55 s.
			Assert.Equal(0, timeLine.GetTime(new Point(0, 0)), 3);
			timeLine.UpdateTime(55);
			Assert.Equal(55, timeLine.GetTime(new Point(0, 0)), 3);
		}

		[Fact]
		public void ClickOnTickStripAndPlayheadDragSeek()
		{
			// A click on the tick strip is expected to seek to 5 s; the playhead then placed at 10
			// s is dragged at y 90 to 20 s.
			Click(ticks, Pixel(5), 10);
			timeLine.UpdateTime(10);
			Drag(line, Pixel(10), Pixel(20), 90);
			Assert.Equal(new string[] { "TimeChanged 5.0", "Selected", "TimeChanged 20.0", "SubtitlesSelected" }, events);
		}

		[Fact]
		public void RubberBandCtrlClickAndSelectSubtitlesSelect()
		{
			// The band from 0.5 to 3.5 s covers only subtitle 0 (1-3 s).
			Drag(line, Pixel(0.5), Pixel(3.5), 60);
			Assert.Equal(new bool[] { true, false, false }, timeLine.SelectedSubtitles);
			Assert.Equal(new string[] { "Selected", "SubtitlesSelected" }, events);

			timeLine.CTRLPressed = true;
			// With Ctrl held, the band over 29-34 s adds subtitle 2 and keeps subtitle 0.
			Drag(line, Pixel(29), Pixel(34), 60);
			Assert.Equal(new bool[] { true, false, true }, timeLine.SelectedSubtitles);

			timeLine.CTRLPressed = false;
			// A plain click replaces the selection with the clicked subtitle.
			Click(line, Pixel(5.5), 60);
			Assert.Equal(new bool[] { false, true, false }, timeLine.SelectedSubtitles);

			timeLine.SelectSubtitles(new int[] { 0, 2 });
			Assert.Equal(new bool[] { true, false, true }, timeLine.SelectedSubtitles);
		}

		[Fact]
		public void DraggingSubtitlesMovesThemUnlessTheyLandOnAnother()
		{
			// Moving by 2 s takes subtitle 1 from 4-7 to 6-9; a single subtitle reports its index.
			Drag(line, Pixel(5.5), Pixel(7.5), 60);
			Assert.Equal(new double[] { 6, 9 }, new double[] { Math.Round(track.Subtitles[1].StartTime, 3), Math.Round(track.Subtitles[1].EndTime, 3) });
			Assert.Equal(new string[] { "Selected", "SubtitlePropertiesChanged 1", "SubtitlesSelected" }, events);

			// A 6 s move would put subtitle 0 at 7-9, over subtitle 1 at 6-9, so it is expected to
			// stay at 1 s.
			Drag(line, Pixel(2), Pixel(8), 60);
			Assert.Equal(1, track.Subtitles[0].StartTime, 3);

			events.Clear();
			timeLine.SelectSubtitles(new int[] { 0, 1 });
			// Both selected subtitles move by 1 s, 1 to 2 and 6 to 7, and one
			// SubtitlesPropertiesChanged is expected instead of per-index events.
			Drag(line, Pixel(2), Pixel(3), 60);
			Assert.Equal(2, track.Subtitles[0].StartTime, 3);
			Assert.Equal(7, track.Subtitles[1].StartTime, 3);
			Assert.Equal(new string[] { "Selected", "SubtitlesPropertiesChanged", "SubtitlesSelected" }, events);
		}

		[Fact]
		public void DraggingEdgesResizesUnlessUnderATenthOfASecond()
		{
			// One pixel inside the start edge grabs it; 5 px is 0.5 s, so the start goes from 1 to
			// 1.5.
			Drag(line, Pixel(1) + 1, Pixel(1) + 6, 60);
			Assert.Equal(1.5, track.Subtitles[0].StartTime, 3);
			Assert.Equal(3, track.Subtitles[0].EndTime, 3);
			// One pixel inside the end edge; 5 px moves the end from 3 to 3.5.
			Drag(line, Pixel(3) - 1, Pixel(3) + 4, 60);
			Assert.Equal(1.5, track.Subtitles[0].StartTime, 3);
			Assert.Equal(3.5, track.Subtitles[0].EndTime, 3);
			Assert.Equal(new string[] { "Selected", "SubtitlePropertiesChanged 0", "SubtitlesSelected", "Selected", "SubtitlePropertiesChanged 0", "SubtitlesSelected" }, events);

			// Dragging the start from 1.5 to 3.5 s would leave no length, so it is expected to
			// stay at 1.5.
			Drag(line, Pixel(1.5) + 1, Pixel(3.5) + 1, 60);
			Assert.Equal(1.5, track.Subtitles[0].StartTime, 3);
		}

		[Fact]
		public void DoubleClickRequestsAnEdit()
		{
			// 31 s falls inside subtitle 2 (30-33 s); 20 s falls on no subtitle and should raise
			// nothing.
			Mouse(line, "DoubleClick", Pixel(31), 60);
			Mouse(line, "DoubleClick", Pixel(20), 60);
			Assert.Equal(new string[] { "SubtitleEditRequest 2" }, events);
		}

		[Fact]
		public void DraggingAMarkMovesItAndAddMarkAsksTheHost()
		{
			// Dragging the mark from 10 to 15 s is expected to report the mark first, then a seek
			// to its new time.
			Drag(ticks, Pixel(10), Pixel(15), 10);
			Assert.Equal(15, marks[0].Time, 3);
			Assert.Equal(new string[] { "MarkChanged 0", "TimeChanged 15.0" }, events);

			events.Clear();
			// The button only asks the host; this fixture adds no mark in response.
			Field<ToolStripButton>("toolStripButton1").PerformClick();
			Assert.Equal(new string[] { "AddMarkRequest" }, events);
		}

		[Fact]
		public void ZoomButtonsChangeTheTickWithinTheTrackBarsRange()
		{
			Field<ToolStripButton>("toolStripButton4").PerformClick();
			// After one Zoom + click, 10 px spans 0.9 s; two Zoom - clicks then bring it to 1.1 s.
			Assert.Equal(0.9, timeLine.GetTime(new Point(10, 0)), 3);
			Field<ToolStripButton>("toolStripButton5").PerformClick();
			Field<ToolStripButton>("toolStripButton5").PerformClick();
			Assert.Equal(1.1, timeLine.GetTime(new Point(10, 0)), 3);

			// 11 s of media puts the track bar at its Minimum, so Zoom - goes past the range.
			timeLine.Duration = 11;
			Field<ToolStripButton>("toolStripButton5").PerformClick();
			// The tick stays where Duration 11 put it, 1.0 s per 10 px.
			Assert.Equal(1.0, timeLine.GetTime(new Point(10, 0)), 3);
		}

		[Fact]
		public void ScrollBarMovesTheView()
		{
			// At this zoom a scroll value of 20 is expected to start the view at 20 s.
			ScrollTo(20);
			Assert.Equal(20, timeLine.GetTime(new Point(0, 0)), 3);
		}

		[Fact]
		public void HoverShowsSubtitleAndMarkTooltips()
		{
			ToolTip toolTip = Field<ToolTip>("toolTip1");
			Mouse(line, "Move", Pixel(5.5), 60);
			// Subtitle 1 at 4-7 s shows its text, whole-second times and a three-decimal duration.
			Assert.Equal("World\n\nStart: 00:00:04\nEnd: 00:00:07\nDuration: 3.000", toolTip.GetToolTip(line));
			Mouse(ticks, "Move", Pixel(10), 10);
			Assert.Equal("MARK:\nCut\n00:00:10", toolTip.GetToolTip(ticks));
		}

		[Fact]
		public void SetTextsChangesTooltipsAndCaptions()
		{
			Panel left = Field<Panel>("panel_Left");
			Assert.NotEqual(0, CaptionPixels(left));
			// Empty first two texts are expected to clear both row captions; the last three become
			// the button tooltips.
			timeLine.SetTexts("", "", "Mark", "In", "Out");
			// Refresh repaints at once, so the screen read that follows sees the new captions.
			left.Refresh();
			Assert.Equal(0, CaptionPixels(left));
			Assert.Equal("Mark", Field<ToolStripButton>("toolStripButton1").ToolTipText);
			Assert.Equal("In", Field<ToolStripButton>("toolStripButton4").ToolTipText);
			Assert.Equal("Out", Field<ToolStripButton>("toolStripButton5").ToolTipText);
		}

		/// <summary>
		/// Counts the pixels of the two row captions that differ from the background.
		/// </summary>
		static int CaptionPixels(Panel left)
		{
			Bitmap screen = Screen(left);
			int count = 0;
			for (int x = 0; x < left.Width; x++)
			{
				// Scans rows 30 to 91 but skips 56 to 61.
				for (int y = 30; y < 92; y++)
				{
					if ((y < 56 | y > 61) && screen.GetPixel(x, y).ToArgb() != left.BackColor.ToArgb())
						count++;
				}
			}
			return count;
		}

		[Fact]
		public void ScrollToTimelineRedrawsTheRows()
		{
			ScrollTo(20);
			// The x of 31 s is taken while the view starts at 20 s; after seeking to 5 s and
			// ScrollToTimeline, subtitle 2 should be drawn at its new x and the old x should show
			// background.
			int before = Pixel(31);
			timeLine.UpdateTime(5);
			timeLine.ScrollToTimeline();
			AssertColor(Color.DodgerBlue, Screen(line), Pixel(31), 60);
			AssertColor(line.BackColor, Screen(line), before, 60);
		}
	}
}
