/*
 * Draws and edits a horizontal timeline for one media item: a tick ruler with marks on top, then a
 * media lane and a subtitle lane, with a white playhead across them. Each pixel maps to a time
 * through three values: the tick index at the left edge (_Offset_Start), milliseconds per tick
 * (_Tick_Milli, set by the zoom track bar) and pixels per tick. GetTime, GetPixel and the
 * start/end pixel helpers do that mapping. Drawing goes straight to Graphics objects created from
 * the panels. DrawMedia, DrawSubtitles and DrawTimeBar each run only when their NeedTo… flag is
 * set, and each clears its flag, so callers set the flags first; DrawTimeLine repaints only the
 * old and new playhead columns. Mouse handlers switch one mode on at MouseDown, act on it during
 * MouseMove, then raise events and clear every mode at MouseUp; the host reports playback through
 * UpdateTime and receives edits through the events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using PELBEDOR.SubtitlesMakerProfessional.Base;

namespace PELBEDOR.SubtitlesMakerProfessional.Controls
{
	/// <summary>
	/// Hosts four docked areas: the tick strip on top, the timeline panel filling the middle, the
	/// lane names on the left, and the zoom buttons, track bar and scroll bar along the bottom.
	/// </summary>
	public class TimeLine : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private HScrollBar hScrollBar1;
		private Panel panel_TimeLine;
		private System.Windows.Forms.Panel panel_timeTicks;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Subtitles shown in the lower lane, with times in seconds. Drawing indexes
		/// SelectedSubtitles by position in this list only when the array is at least as long as
		/// the list.
		/// </summary>
		SubtitlesTrack track = new SubtitlesTrack();
		/// <summary>
		/// Marks drawn on the tick strip; Mark.Time is in seconds and is changed in place while a
		/// mark is dragged.
		/// </summary>
		List<Mark> marks = new List<Mark>();

		string _Media = "Media";
		string _subtitlesTrack = "Subtitles Track";
		/// <summary>
		/// Height in pixels of each lane: the media lane fills y 0 to 34 and the subtitle lane y 36
		/// to 69, with black borders at y 35 and 70.
		/// </summary>
		int _SpliteLineHeight = 35;
		/// <summary>
		/// Milliseconds per tick; trackBar1_Scroll recomputes it as trackBar1.Maximum minus its
		/// Value, never below 100.
		/// </summary>
		int _Tick_Milli = 500;			// ms
		/// <summary>
		/// Every tick whose absolute index is a multiple of this gets a taller line and a time
		/// label; it is also the divisor that turns the duration in ms into trackBar1.Maximum.
		/// </summary>
		int _TicksPerSecond = 10;
		/// <summary>
		/// Pixel width of one tick. A 420-pixel panel shows 420 / 10 = 42 ticks.
		/// </summary>
		int _Tick_Pixels = 10;

		/// <summary>
		/// Playhead time in milliseconds (UpdateTime receives seconds); _PrevCurrentPosition keeps
		/// the previous value so DrawTimeLine can repaint the old column.
		/// </summary>
		double _CurrentPosition;
		double _PrevCurrentPosition;
		/// <summary>
		/// Media length in milliseconds; the Duration property exposes it in seconds.
		/// </summary>
		double _duration;
		/// <summary>
		/// Index of the tick at the left edge, kept equal to hScrollBar1.Value; its time in ms is
		/// _Offset_Start * _Tick_Milli.
		/// </summary>
		int _Offset_Start = 0;

		/// <summary>
		/// Drag modes. A MouseDown on panel_TimeLine enters at most one of them, and
		/// panel_TimeLine_MouseUp clears them all.
		/// </summary>
		bool SelectingMode = false;
		bool MovingMode = false;
		bool SlideStartTimeMode = false;
		bool SlideEndTimeMode = false;
		bool MovingLineMode = false;

		private System.Windows.Forms.Panel panel_Left;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripLabel label1_time;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.ToolStripButton toolStripButton5;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;

		/// <summary>
		/// Set while a mark on the tick strip is being dragged; CurrentMarkIndex is its position in
		/// marks, reported through MarkChanged.
		/// </summary>
		bool MoveMarkMode = false;
		int CurrentMarkIndex = 0;

		/// <summary>
		/// Subtitle under the pointer at MouseDown, with its start and end in seconds as they were
		/// then. Drags add the pointer shift to these saved values, so shifts from successive moves
		/// do not pile up.
		/// </summary>
		PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle CurrentSubtitle;
		double CurrentSubtitleStartTime = 0.0;
		double CurrentSubtitleEndTime = 0.0;

		/// <summary>
		/// Drawing surfaces for the tick strip and the timeline; both stay null until the Duration
		/// setter or the panels' Paint handlers create them.
		/// </summary>
		private Graphics GR_TicksPanel;
		private Graphics GR_LinePanel;

		Mark CurrentMark = new Mark();

		private Graphics GR_LeftPanel;

		/// <summary>
		/// One flag per entry in track.Subtitles; the array is replaced rather than resized
		/// whenever the track or the selection is reset.
		/// </summary>
		public bool[] SelectedSubtitles;

		/// <summary>
		/// Pointer location at the last MouseDown on either panel; drag shifts are measured from
		/// it. DownPointTicks holds the last pointer position seen over the tick strip.
		/// </summary>
		System.Drawing.Point DownPoint = new System.Drawing.Point();
		System.Drawing.Point DownPointTicks = new System.Drawing.Point();

		bool CalculatedOrgenals = false;

		/// <summary>
		/// Start and end times captured when a group drag begins. There is one slot per
		/// SelectedSubtitles entry, holding 0 for unselected ones, so slot i matches
		/// track.Subtitles[i].
		/// </summary>
		List<double> subOrgenalStarts = new List<double>();
		List<double> subOrgenalEnds = new List<double>();

		/// <summary>
		/// MoveMulti chooses between moving one subtitle and moving every selected one;
		/// MultiCalculated keeps that choice for the rest of the drag.
		/// </summary>
		bool MoveMulti = false;
		int PrevIndex = -1;
		bool MultiCalculated = false;

		/// <summary>
		/// ToolTipSet stops the same tooltip from being set again on repeated MouseMove events;
		/// IsScrolling is true while the pointer is over the scroll bar.
		/// </summary>
		bool ToolTipSet = false;
		bool IsScrolling = false;

		/// <summary>
		/// Set by the host while Ctrl is held. When true, starting a selection keeps the subtitles
		/// already selected instead of clearing them.
		/// </summary>
		public bool CTRLPressed = false;

		#region Constructor
		public TimeLine()
		{
			InitializeComponent();
			// Only the left panel gets its surface here. The tick and timeline surfaces come from
			// the Duration setter or the Paint handlers, so drawing depends on one of those having
			// run first.
			GR_LeftPanel = panel_Left.CreateGraphics();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. trackBar1 ranges from 100 to 10000 and starts at 100, and its Scroll
		/// event drives the zoom; hScrollBar1 holds the left-edge tick index.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeLine));
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.panel_TimeLine = new System.Windows.Forms.Panel();
			this.panel_timeTicks = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel_Left = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.label1_time = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.toolStrip2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel_Left.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hScrollBar1.Location = new System.Drawing.Point(145, 0);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(420, 19);
			this.hScrollBar1.TabIndex = 0;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			this.hScrollBar1.MouseEnter += new System.EventHandler(this.hScrollBar1_MouseEnter);
			this.hScrollBar1.MouseLeave += new System.EventHandler(this.hScrollBar1_MouseLeave);
			// 
			// panel_TimeLine
			// 
			this.panel_TimeLine.BackColor = System.Drawing.Color.DarkGray;
			this.panel_TimeLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel_TimeLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_TimeLine.Location = new System.Drawing.Point(145, 22);
			this.panel_TimeLine.Name = "panel_TimeLine";
			this.panel_TimeLine.Size = new System.Drawing.Size(420, 114);
			this.panel_TimeLine.TabIndex = 1;
			this.panel_TimeLine.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_TimeLine_Paint);
			this.panel_TimeLine.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel_TimeLine_MouseDoubleClick);
			this.panel_TimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_TimeLine_MouseDown);
			this.panel_TimeLine.MouseLeave += new System.EventHandler(this.panel_TimeLine_MouseLeave);
			this.panel_TimeLine.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_TimeLine_MouseMove);
			this.panel_TimeLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel_TimeLine_MouseUp);
			// 
			// panel_timeTicks
			// 
			this.panel_timeTicks.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel_timeTicks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel_timeTicks.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_timeTicks.Location = new System.Drawing.Point(145, 0);
			this.panel_timeTicks.Name = "panel_timeTicks";
			this.panel_timeTicks.Size = new System.Drawing.Size(420, 22);
			this.panel_timeTicks.TabIndex = 0;
			this.panel_timeTicks.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_timeTicks_Paint);
			this.panel_timeTicks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_timeTicks_MouseDown);
			this.panel_timeTicks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_timeTicks_MouseMove);
			this.panel_timeTicks.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel_timeTicks_MouseUp);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.hScrollBar1);
			this.panel1.Controls.Add(this.trackBar1);
			this.panel1.Controls.Add(this.toolStrip2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 136);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(565, 19);
			this.panel1.TabIndex = 2;
			// 
			// trackBar1
			// 
			this.trackBar1.AutoSize = false;
			this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
			this.trackBar1.Dock = System.Windows.Forms.DockStyle.Left;
			this.trackBar1.Location = new System.Drawing.Point(53, 0);
			this.trackBar1.Maximum = 10000;
			this.trackBar1.Minimum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(92, 19);
			this.trackBar1.SmallChange = 100;
			this.trackBar1.TabIndex = 0;
			this.trackBar1.TickFrequency = 100;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.Value = 100;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// toolStrip2
			// 
			this.toolStrip2.AutoSize = false;
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.ImageScalingSize = new System.Drawing.Size(14, 16);
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton4,
			this.toolStripButton5});
			this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip2.Location = new System.Drawing.Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip2.Size = new System.Drawing.Size(53, 19);
			this.toolStrip2.TabIndex = 1;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(23, 16);
			this.toolStripButton4.Text = "toolStripButton2";
			this.toolStripButton4.ToolTipText = "Zoom +";
			this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(23, 16);
			this.toolStripButton5.Text = "toolStripButton3";
			this.toolStripButton5.ToolTipText = "Zoom -";
			this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.panel_Left);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(145, 136);
			this.panel2.TabIndex = 3;
			// 
			// panel_Left
			// 
			this.panel_Left.BackColor = System.Drawing.SystemColors.Control;
			this.panel_Left.Controls.Add(this.toolStrip1);
			this.panel_Left.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Left.Location = new System.Drawing.Point(0, 0);
			this.panel_Left.Name = "panel_Left";
			this.panel_Left.Size = new System.Drawing.Size(145, 136);
			this.panel_Left.TabIndex = 1;
			this.panel_Left.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Left_Paint);
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(14, 16);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.label1_time,
			this.toolStripSeparator1,
			this.toolStripLabel1,
			this.toolStripButton1});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(145, 22);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// label1_time
			// 
			this.label1_time.AutoSize = false;
			this.label1_time.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1_time.ForeColor = System.Drawing.Color.Navy;
			this.label1_time.Name = "label1_time";
			this.label1_time.Size = new System.Drawing.Size(82, 17);
			this.label1_time.Text = "00:00:00.000";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 22);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(28, 19);
			this.toolStripLabel1.Text = "       ";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 19);
			this.toolStripButton1.Text = "toolStripButton1";
			this.toolStripButton1.ToolTipText = "Add mark";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// TimeLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CausesValidation = false;
			this.Controls.Add(this.panel_TimeLine);
			this.Controls.Add(this.panel_timeTicks);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(309, 110);
			this.Name = "TimeLine";
			this.Size = new System.Drawing.Size(565, 155);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel_Left.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Redraws the ruler with a short white line every _Tick_Pixels pixels and a taller,
		/// labelled line on every _TicksPerSecond-th absolute tick. It then draws a red line and
		/// square for each mark at or right of the left edge.
		/// </summary>
		private void DrawTimeBar()
		{
			if (!NeedToDrawTicks)
				return;
			GR_TicksPanel.Clear(panel_timeTicks.BackColor);
			int x = 0;
			// The absolute tick index is i + _Offset_Start, which keeps labels tied to time while
			// scrolling. Example: with offset 5, i = 5 gives index 10, a labelled tick.
			for (int i = 0; i < panel_timeTicks.Size.Width / _Tick_Pixels; i++)
			{
				GR_TicksPanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.White)), x, panel_timeTicks.Height / 2 + 4, x, panel_timeTicks.Height);
				if ((i + _Offset_Start) % _TicksPerSecond == 0)
				{
					GR_TicksPanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.White)), x, panel_timeTicks.Height / 2 + 4 - 2, x, panel_timeTicks.Height);
					if ((i + _Offset_Start) != 0)
					{
						// TimeSpan.ToString yields hh:mm:ss or hh:mm:ss.fffffff. The fraction is
						// cut to three digits, or ".000" is added, so every label has the same
						// 12-character form; it is drawn 34 pixels left of its tick.
						string t = TimeSpan.FromSeconds(GetTime(new Point(x, 0))).ToString();
						if (t.Length >= 12)
						{
							t = t.Substring(0, 12);
						}
						else
						{
							t = t.Substring(0, 8) + ".000";
						}
						GR_TicksPanel.DrawString(t, new Font("Tahoma", 8, FontStyle.Bold), new SolidBrush(Color.White), x - 34, 0.01f);

					}
					else
					{
						// Tick index 0 is labelled with a plain 0 at the tick itself instead of a
						// shifted time.
						GR_TicksPanel.DrawString((0).ToString(), new Font("Tahoma", 8, FontStyle.Bold), new SolidBrush(Color.White), x, 0.01f);
					}
				}
				x += _Tick_Pixels;
			}
			//the Marks
			foreach (PELBEDOR.SubtitlesMakerProfessional.Base.Mark mark in marks)
			{
				// Compared in ticks as mark seconds * 1000 / _Tick_Milli. A mark at 3 s with 500
				// ms ticks is tick 6, so it is drawn only while _Offset_Start <= 6.
				if (mark.Time * 1000 / _Tick_Milli >= _Offset_Start)
				{
					int Maximum = (panel_timeTicks.Size.Width / _Tick_Pixels) * _Tick_Milli;
					// Same mapping as GetPixel but on the tick strip width: (ms − left-edge ms) *
					// width / visible ms. Example: width 420, 500 ms ticks, offset 0, mark at 3 s
					// gives 3000 * 420 / 21000 = 60 px.
					int x1 = (int)((mark.Time * 1000 - (_Offset_Start * _Tick_Milli)) * panel_timeTicks.Size.Width / Maximum);
					GR_TicksPanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Red), 2), x1, 2, x1, panel_timeTicks.Height);
					GR_TicksPanel.FillRectangle(new SolidBrush(System.Drawing.Color.Red), x1, 2, 5, 5);
				}
			}

			NeedToDrawTicks = false;
		}

		bool NeedToDrawSubtitles = true;

		bool NeedtoDrawMedia = true;
		bool NeedToDrawTicks = true;

		/// <summary>
		/// Moves the playhead without a full redraw. It repaints the previous column (media
		/// colours, the subtitle under it or the background, and the area below the lanes), redraws
		/// the lane borders to the new position and draws a white line there. It does nothing
		/// during a rubber-band selection, a mark drag or a playhead drag, or when the position is
		/// left of the view or past the duration.
		/// </summary>
		private void DrawTimeLine()
		{
			if (SelectingMode == true | MoveMarkMode == true | MovingLineMode == true)
				return;

			if (_CurrentPosition / _Tick_Milli >= _Offset_Start & _CurrentPosition / _Tick_Milli <= _duration / _Tick_Milli)
			{
				// Visible span in ms is (width / _Tick_Pixels) * _Tick_Milli, using integer
				// division: width 425 with 10 px and 500 ms ticks gives 42 * 500 = 21000 ms spread
				// over 425 px.
				int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
				int x = (int)((_CurrentPosition - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
				int x2 = (int)((_PrevCurrentPosition - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);

				//Context
				if (GetTime(new Point(x2, 0)) <= _duration / 1000)
				{
					// Restores the media lane's two greens one pixel right of x2, where the
					// previous white line was drawn.
					GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.MediumAquamarine)), x2 + 1, 0, x2 + 1, _SpliteLineHeight - 1);
					GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.MediumSeaGreen)), x2 + 1, 0, x2 + 1, 10 + 4);
				}
				//Subtitles
				Subtitle subtitle = GetSubtitleAtTime(_PrevCurrentPosition / 1000);

				// When a subtitle lies under the old position, the whole block is redrawn, so its
				// fill, border and text cover the old line.
				if (subtitle == null)
				{
					GR_LinePanel.DrawLine(new Pen(new SolidBrush(panel_TimeLine.BackColor)), x2 + 1, _SpliteLineHeight, x2 + 1, _SpliteLineHeight * 2);
				}
				else
				{
					// Block colours match DrawSubtitles: purple when selected, DodgerBlue
					// otherwise, a RoyalBlue band along the top 15 pixels and a black outline.
					// Text is drawn only when the block is at least 15 pixels wide.
					int index = GetSubtitleIndex(subtitle);
					int StartX = (int)((subtitle.StartTime * 1000 - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
					StartX += 1;
					int EndX = (int)((subtitle.EndTime * 1000 - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
					if (SelectedSubtitles.Length >= track.Subtitles.Count)
					{
						if (!SelectedSubtitles[index])
						{
							GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.DodgerBlue), StartX, _SpliteLineHeight + 1, EndX - StartX, _SpliteLineHeight - 2);
						}
						else
						{
							GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.Purple), StartX, _SpliteLineHeight + 1, EndX - StartX, _SpliteLineHeight - 2);
						}
					}
					else
					{
						GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.DodgerBlue), StartX, _SpliteLineHeight + 1, EndX - StartX, _SpliteLineHeight - 2);
					}
					GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.RoyalBlue), StartX, _SpliteLineHeight + 1, EndX - StartX, 15);
					GR_LinePanel.DrawRectangle(new Pen(new SolidBrush(System.Drawing.Color.Black)), StartX, _SpliteLineHeight + 1, EndX - StartX, _SpliteLineHeight - 2);
					if (EndX - StartX >= 15)
						GR_LinePanel.DrawString(subtitle.Text, new Font("Tahoma", 8, FontStyle.Regular), new SolidBrush(System.Drawing.Color.White), new RectangleF(StartX + 1, _SpliteLineHeight + 2, EndX - StartX, 13));

				}
				// Clears the old column below the subtitle lane. The two lane borders are then
				// redrawn between the old and new columns, over any border pixels the repaints
				// above touched.
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(panel_TimeLine.BackColor)), x2 + 1, _SpliteLineHeight * 2 + 1, x2 + 1, panel_TimeLine.Size.Height);
				//Time Line :
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), x2 - 1, _SpliteLineHeight, x + 2, _SpliteLineHeight);
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), x2 - 1, _SpliteLineHeight * 2, x + 2, _SpliteLineHeight * 2);
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.White)), x + 1, 0, x + 1, panel_TimeLine.Height);
			}
		}

		/// <summary>
		/// Draws both lane borders and fills the media lane from the left edge to the duration's
		/// pixel, in two greens with the darker one in the top 15 pixels, then clears the rest.
		/// Example: duration 12 s, offset 0 and 21000 ms over 420 px gives x = 12000 * 420 / 21000
		/// = 240.
		/// </summary>
		private void DrawMedia()
		{
			if (NeedtoDrawMedia == false)
				return;

			GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), 0, _SpliteLineHeight, panel_TimeLine.Width, _SpliteLineHeight);
			GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), 0, _SpliteLineHeight * 2, panel_TimeLine.Width, _SpliteLineHeight * 2);

			int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
			int x = (int)((_duration - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
			// When the whole media lies left of the view, x is negative and only the clearing
			// below runs, covering the full width.
			if (_duration / _Tick_Milli >= _Offset_Start)
			{
				GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.MediumAquamarine), 0, 0, x, _SpliteLineHeight - 1);
				GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.MediumSeaGreen), 0, 0, x, 10 + 5);
			}
			if (x < panel_TimeLine.Size.Width)
			{
				GR_LinePanel.FillRectangle(new SolidBrush(panel_TimeLine.BackColor), x, 0, panel_TimeLine.Size.Width - x, _SpliteLineHeight - 1);
			}

			NeedtoDrawMedia = false;
		}

		/// <summary>
		/// Walks the subtitle lane pixel by pixel. Where a subtitle covers the time of x, it draws
		/// that block from x to its end pixel and jumps past it; otherwise it clears that single
		/// column. A subtitle that begins before the left edge is therefore drawn from x = 0. It
		/// then clears the area below the lane and calls DrawTimeLine so the playhead ends up on
		/// top.
		/// </summary>
		private void DrawSubtitles()
		{
			if (!NeedToDrawSubtitles)
				return;

			int x = 0;
			while (x < panel_TimeLine.Size.Width)
			{
				if (FindSubtitleAtTime(GetTime(new Point(x, 0))))
				{
					Subtitle subtitle = GetSubtitleAtTime(GetTime(new Point(x, 0)));
					int index = GetSubtitleIndex(subtitle);
					int EndX = GetSubtitleEndPixel(subtitle);
					// A selection array shorter than the track is not indexed; every block is then
					// drawn in the unselected colour.
					if (SelectedSubtitles.Length >= track.Subtitles.Count)
					{
						if (!SelectedSubtitles[index])
						{
							GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.DodgerBlue), x, _SpliteLineHeight + 1, EndX - x, _SpliteLineHeight - 2);
						}
						else
						{
							GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.Purple), x, _SpliteLineHeight + 1, EndX - x, _SpliteLineHeight - 2);
						}
					}
					else
					{
						GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.DodgerBlue), x, _SpliteLineHeight + 1, EndX - x, _SpliteLineHeight - 2);
					}
					GR_LinePanel.FillRectangle(new SolidBrush(System.Drawing.Color.RoyalBlue), x, _SpliteLineHeight + 1, EndX - x, 15);
					GR_LinePanel.DrawRectangle(new Pen(new SolidBrush(System.Drawing.Color.Black)), x, _SpliteLineHeight + 1, EndX - x, _SpliteLineHeight - 2);
					if (EndX - x >= 15)
						GR_LinePanel.DrawString(subtitle.Text, new Font("Tahoma", 8, FontStyle.Regular), new SolidBrush(System.Drawing.Color.White), new RectangleF(x + 1, _SpliteLineHeight + 2, EndX - x, 13));

					// Jumping to EndX (then x++) keeps a block from being redrawn once for each of
					// its pixels.
					x = EndX;
				}
				else
				{
					GR_LinePanel.DrawLine(new Pen(new SolidBrush(panel_TimeLine.BackColor)), x, _SpliteLineHeight + 1, x, _SpliteLineHeight * 2 - 2);
				}
				x++;
			}
			GR_LinePanel.FillRectangle(new SolidBrush(panel_TimeLine.BackColor), 0, _SpliteLineHeight * 2 + 1, panel_TimeLine.Width, panel_TimeLine.Height - _SpliteLineHeight * 2 + 1);
			NeedToDrawSubtitles = false;
			DrawTimeLine();
		}
		#endregion

		#region Methods
		/// <summary>
		/// The scroll bar counts ticks, so callers pass a length in ms divided by _Tick_Milli.
		/// </summary>
		private void UpdateSlider(int value)
		{
			hScrollBar1.Maximum = value;
		}

		/// <summary>
		/// Playhead update from the host, in seconds. Example: 75.5 s sets the label to
		/// 00:01:15.500 and _CurrentPosition to 75500.
		/// </summary>
		public void UpdateTime(double Time)
		{
			_PrevCurrentPosition = _CurrentPosition;
			_CurrentPosition = Time * 1000;
			label1_time.Text = TimeSpan.FromSeconds(Time).ToString();
			if (label1_time.Text.Length >= 12)
			{
				label1_time.Text = label1_time.Text.Substring(0, 12);
			}
			else
			{
				label1_time.Text = label1_time.Text.Substring(0, 8) + ".000";
			}

			if (IsScrolling == false)
			{
				// Auto-follow: once the playhead reaches the first tick past the right edge, the
				// view jumps so the playhead's tick is at the left edge. With 42 visible ticks of
				// 500 ms and offset 0, that happens at 21000 ms. It is skipped while the pointer
				// is over the scroll bar, leaving the view where the user put it.
				if (_CurrentPosition / _Tick_Milli >= _Offset_Start + (panel_TimeLine.Size.Width / _Tick_Pixels))
				{
					try
					{
						// The chained assignment sets the scroll bar first; if that setter throws,
						// the catch leaves _Offset_Start and the view unchanged.
						_Offset_Start = hScrollBar1.Value = (int)(_CurrentPosition / _Tick_Milli);
						NeedToDrawSubtitles = true;
						NeedtoDrawMedia = true;
						NeedToDrawTicks = true;
						DrawMedia();
						DrawSubtitles();
						DrawTimeBar();
						DrawTimeLine();
					}
					catch { }
				}
			}
			// The playhead is redrawn only when its position actually changed.
			if (_PrevCurrentPosition != _CurrentPosition)
				DrawTimeLine();
		}

		/// <summary>
		/// Converts a pixel to seconds. Example: width 420, 10 px ticks, 500 ms ticks, offset 4: x
		/// = 210 gives 210 * 21000 / 420 = 10500 ms, plus 4 * 500 = 12500 ms, returned as 12.5.
		/// </summary>
		public double GetTime(Point position)
		{
			double Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
			double Current = (position.X * Maximum) / panel_TimeLine.Size.Width;
			Current += _Offset_Start * _Tick_Milli;
			return (Current / 1000);
		}

		/// <summary>
		/// Inverse of GetTime, but it takes milliseconds rather than seconds, so callers multiply
		/// mark and subtitle times by 1000. Times left of the view give negative pixels.
		/// </summary>
		public int GetPixel(double Time)
		{
			int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
			return (int)(((Time) - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
		}

		/// <summary>
		/// Both ends are inclusive, so at a time where one subtitle ends and the next starts, both
		/// match.
		/// </summary>
		private bool FindSubtitleAtTime(double Time)
		{
			foreach (PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle subtitle in track.Subtitles)
			{
				if (subtitle.StartTime <= Time & subtitle.EndTime >= Time)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// The drag code uses this to test whether a subtitle's new start or end would land inside
		/// any other subtitle; only those two instants are tested.
		/// </summary>
		private bool FindSubtitleAtTime(double Time, PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle subtitleToIgnore)
		{
			foreach (PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle subtitle in track.Subtitles)
			{
				if (subtitle != subtitleToIgnore)
					if (subtitle.StartTime <= Time & subtitle.EndTime >= Time)
					{
						return true;
					}
			}
			return false;
		}

		private int GetSubtitleStartPixel(Subtitle sub)
		{
			int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
			return (int)(((sub.StartTime * 1000) - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
		}
		private int GetSubtitleEndPixel(Subtitle sub)
		{
			int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
			return (int)(((sub.EndTime * 1000) - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
		}

		/// <summary>
		/// Returns the first subtitle in list order whose inclusive range holds the time, or null
		/// when none does.
		/// </summary>
		private PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle GetSubtitleAtTime(double Time)
		{
			foreach (PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle subtitle in track.Subtitles)
			{
				if (subtitle.StartTime <= Time & subtitle.EndTime >= Time)
					return subtitle;
			}
			return null;
		}

		/// <summary>
		/// Gives the subtitle's position in track.Subtitles, or 0 when nothing matches, which looks
		/// the same as the first entry.
		/// </summary>
		private int GetSubtitleIndex(PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle subtitle)
		{
			int y = 0;
			foreach (PELBEDOR.SubtitlesMakerProfessional.Base.Subtitle sub in track.Subtitles)
			{
				if (sub == subtitle)
					return y;
				y++;
			}
			return 0;
		}

		/// <summary>
		/// Replaces the lane names drawn by panel_Left_Paint and the three button tooltips; the
		/// names show at the next paint of panel_Left.
		/// </summary>
		public void SetTexts(string media, string subtitlestrack, string AddMark, string ZoomPlus, string ZoomMinus)
		{
			_Media = media;
			_subtitlesTrack = subtitlestrack;
			toolStripButton1.ToolTipText = AddMark;
			toolStripButton4.ToolTipText = ZoomPlus;
			toolStripButton5.ToolTipText = ZoomMinus;
		}

		/// <summary>
		/// Rebuilds the selection from indices into track.Subtitles; an index outside 0..Count−1
		/// throws IndexOutOfRangeException. Nothing is redrawn here.
		/// </summary>
		public void SelectSubtitles(int[] SelectedIndeax)
		{
			SelectedSubtitles = new bool[track.Subtitles.Count];
			foreach (int index in SelectedIndeax)
			{
				SelectedSubtitles[index] = true;
			}
		}

		/// <summary>
		/// When the playhead is outside the view, it is put at the left edge and the view is
		/// redrawn.
		/// </summary>
		public void ScrollToTimeline()
		{
			try
			{
				// Out of view means at or past the first tick beyond the right edge, or at or
				// before the left-edge tick. A playhead exactly on the left-edge tick is scrolled
				// to the same place and redrawn.
				if (_CurrentPosition / _Tick_Milli >= _Offset_Start + (panel_TimeLine.Size.Width / _Tick_Pixels) | _CurrentPosition / _Tick_Milli <= _Offset_Start)
				{
					NeedToDrawSubtitles = true;
					NeedtoDrawMedia = true;
					NeedToDrawTicks = true;
					_Offset_Start = hScrollBar1.Value = (int)(_CurrentPosition / _Tick_Milli);
					DrawTimeBar();
					DrawMedia();
					DrawSubtitles();
					DrawTimeLine();
				}
			}
			catch { }
		}

		#endregion

		#region Properties

		/// <summary>
		/// Duration in seconds. Setting it also creates both drawing surfaces, picks a zoom, sizes
		/// the scroll bar, scrolls back to the start and redraws.
		/// </summary>
		public double Duration
		{
			get
			{
				return _duration / 1000;
			}
			set
			{
				_duration = value * 1000;
				GR_TicksPanel = panel_timeTicks.CreateGraphics();
				GR_LinePanel = panel_TimeLine.CreateGraphics();
				// Default zoom: Maximum is duration ms / 10 and Value is Maximum − 1000, so
				// trackBar1_Scroll computes 1000 ms per tick (60 s gives Maximum 6000, Value
				// 5000). For media under 11 s the Value falls below the minimum of 100; the
				// exception is swallowed and _Tick_Milli keeps its old value.
				trackBar1.Maximum = (int)_duration / _TicksPerSecond;
				try
				{
					trackBar1.Value = trackBar1.Maximum - 1000;
					trackBar1_Scroll(this, null);
				}
				catch { }
				UpdateSlider((int)(_duration / _Tick_Milli));
				_Offset_Start = hScrollBar1.Value = 0;
				NeedToDrawSubtitles = true;
				NeedtoDrawMedia = true;
				NeedToDrawTicks = true;
				DrawTimeBar();
				DrawMedia();
				DrawSubtitles();
			}
		}

		/// <summary>
		/// Replacing the track clears the selection. If the last subtitle in list order ends after
		/// the media, the zoom and scroll ranges are sized from its end time, the same way the
		/// Duration setter does.
		/// </summary>
		public SubtitlesTrack SubtitlesTrack
		{
			get { return track; }
			set
			{
				track = value;
				SelectedSubtitles = new bool[value.Subtitles.Count];
				if (value.Subtitles.Count > 0)
					if (value.Subtitles[value.Subtitles.Count - 1].EndTime * 1000 > _duration)
					{
						trackBar1.Maximum = (int)((value.Subtitles[value.Subtitles.Count - 1].EndTime * 1000) / _TicksPerSecond);
						try
						{
							trackBar1.Value = trackBar1.Maximum - 1000;
							trackBar1_Scroll(this, null);
						}
						catch { }
						UpdateSlider((int)((track.Subtitles[track.Subtitles.Count - 1].EndTime * 1000) / _Tick_Milli));
					}
				NeedToDrawSubtitles = true;
				NeedtoDrawMedia = true;
				NeedToDrawTicks = true;
				DrawTimeBar();
				DrawMedia();
				DrawSubtitles();
			}
		}

		/// <summary>
		/// Replaces the mark list, keeping the caller's List object itself, and redraws everything.
		/// </summary>
		public List<Mark> Marks
		{
			get { return marks; }
			set
			{
				NeedToDrawSubtitles = true;
				NeedtoDrawMedia = true;
				NeedToDrawTicks = true;

				marks = value;
				DrawTimeBar();
				DrawMedia();
				DrawSubtitles();
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised from the mouse handlers. TimeChanged carries the seconds to seek to, and the
		/// ArgsItemSelected events carry an index into track.Subtitles or marks.
		/// </summary>
		public event EventHandler<ArgsTimeChanged> TimeChanged;
		public event EventHandler SubtitlesSelected;
		public event EventHandler<ArgsItemSelected> SubtitlePropertiesChanged;
		public event EventHandler SubtitlesPropertiesChanged;
		public event EventHandler Selected;
		public event EventHandler<ArgsItemSelected> MarkChanged;
		public event EventHandler AddMarkRequest;
		public event EventHandler<ArgsItemSelected> SubtitleEditRequest;

		/// <summary>
		/// The scroll bar's value is the left-edge tick, so scrolling only updates _Offset_Start
		/// and redraws everything.
		/// </summary>
		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			NeedToDrawSubtitles = true;
			NeedtoDrawMedia = true;
			NeedToDrawTicks = true;
			_Offset_Start = e.NewValue;
			DrawTimeBar();
			DrawMedia();
			DrawSubtitles();
			DrawTimeLine();
		}

		/// <summary>
		/// Zoom: ms per tick is the distance from the track bar's value to its maximum, so a higher
		/// value means shorter ticks and a closer zoom. Example: Maximum 6000 and Value 5500 give
		/// 500 ms; any value within 100 of the maximum gives 100 ms.
		/// </summary>
		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			_Tick_Milli = trackBar1.Maximum - trackBar1.Value;
			if (_Tick_Milli <= 100)
				_Tick_Milli = 100;
			// The scroll range covers whichever ends later, the media or the last subtitle,
			// counted in ticks at the new zoom.
			if (track.Subtitles.Count > 0)
			{
				if ((track.Subtitles[track.Subtitles.Count - 1].EndTime * 1000) > _duration)
					UpdateSlider((int)((track.Subtitles[track.Subtitles.Count - 1].EndTime * 1000) / _Tick_Milli));
				else
					UpdateSlider((int)(_duration / _Tick_Milli));
			}
			else
				UpdateSlider((int)(_duration / _Tick_Milli));

			NeedToDrawSubtitles = true;
			NeedtoDrawMedia = true;
			NeedToDrawTicks = true;

			DrawTimeBar();
			DrawMedia();
			DrawSubtitles();
			DrawTimeLine();
		}

		/// <summary>
		/// Starts a mark drag when the press is within 3 pixels of a mark; the first such mark in
		/// list order is taken.
		/// </summary>
		private void panel_timeTicks_MouseDown(object sender, MouseEventArgs e)
		{
			DownPoint = e.Location;
			int i = 0;
			foreach (Mark mark in marks)
			{
				int Border1 = GetPixel((mark.Time * 1000)) + 3;
				int Border2 = GetPixel((mark.Time * 1000)) - 3;
				if (e.X >= Border2 & e.X <= Border1)
				{
					this.Cursor = Cursors.VSplit;
					CurrentMark = mark;
					MoveMarkMode = true;
					CurrentMarkIndex = i;
					return;
				}
				else
					this.Cursor = Cursors.Default;
				i++;
			}
		}

		private void panel_timeTicks_MouseMove(object sender, MouseEventArgs e)
		{
			// ToolTipSet is cleared only when the pointer really moved, so MouseMove events
			// repeated at the same spot do not set the tooltip again.
			if (e.Location != DownPointTicks)
			{
				ToolTipSet = false;
			}
			DownPointTicks = e.Location;

			string tt = TimeSpan.FromSeconds(GetTime(e.Location)).ToString();
			if (tt.Length >= 12)
			{
				tt = tt.Substring(0, 12);
			}
			// While a mark is dragged, its time follows the pointer and everything is redrawn. A
			// red guide at the mark and the white playhead are then drawn across the timeline
			// panel.
			if (MoveMarkMode)
			{
				this.Cursor = Cursors.VSplit;
				CurrentMark.Time = GetTime(e.Location);
				NeedToDrawSubtitles = true;
				NeedtoDrawMedia = true;
				NeedToDrawTicks = true;
				DrawTimeBar();
				DrawMedia();
				DrawSubtitles();
				DrawTimeLine();
				int Maximum = (panel_TimeLine.Size.Width / _Tick_Pixels) * _Tick_Milli;  // the 'Maximum' is miliseconds
				int x = (int)(((CurrentMark.Time * 1000) - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Red)), x + 1, 0, x + 1, panel_TimeLine.Height);
				if (_CurrentPosition / _Tick_Milli >= _Offset_Start)
				{
					x = (int)((_CurrentPosition - (_Offset_Start * _Tick_Milli)) * panel_TimeLine.Size.Width / Maximum);
					GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.White)), x + 1, 0, x + 1, panel_TimeLine.Height);
				}

				if (ToolTipSet == false)
				{
					toolTip1.SetToolTip(panel_timeTicks, tt);
					ToolTipSet = true;
				}
			}
			else
			{
				// With no drag, the tooltip shows a mark's name and time when the pointer is near
				// a mark, and the time under the pointer elsewhere.
				foreach (Mark mark in marks)
				{
					int Border1 = GetPixel(mark.Time * 1000) + 3;
					int Border2 = GetPixel(mark.Time * 1000) - 3;
					if (e.X >= Border2 & e.X <= Border1)
					{
						this.Cursor = Cursors.VSplit;
						tt = TimeSpan.FromSeconds(mark.Time).ToString();
						if (tt.Length >= 12)
						{
							tt = tt.Substring(0, 12);
						}
						if (ToolTipSet == false)
						{
							toolTip1.SetToolTip(panel_timeTicks, "MARK:\n" + mark.Name + "\n" + tt);
							ToolTipSet = true;
						}
						return;
					}
					else
						this.Cursor = Cursors.Default;
				}
				if (ToolTipSet == false)
				{
					toolTip1.SetToolTip(panel_timeTicks, tt);
					ToolTipSet = true;
				}
			}

		}

		/// <summary>
		/// Starts at most one drag. Selected is raised on every press, including one that starts
		/// nothing.
		/// </summary>
		private void panel_TimeLine_MouseDown(object sender, MouseEventArgs e)
		{
			if (Selected != null)
				Selected(this, new EventArgs());

			// A press that arrives while a drag is still active is ignored.
			if (SelectingMode == true | MovingMode == true | SlideEndTimeMode == true | SlideStartTimeMode == true)
				return;

			if (e.Button == MouseButtons.Right)
				return; // Click on the Context Menu

			DownPoint = e.Location;


			// The subtitle lane test accepts y 36 to 70, and the else branch takes y above 71 or
			// below 35, so a press exactly at y 35 or 71 starts nothing.
			if (e.Y > _SpliteLineHeight & e.Y < _SpliteLineHeight * 2 + 1)
			{
				if (FindSubtitleAtTime(GetTime(e.Location)) == false)
				{
					// A press within 3 pixels of the playhead grabs the playhead instead of
					// starting a selection.
					int Border1 = GetPixel(_CurrentPosition) + 3;
					int Border2 = GetPixel(_CurrentPosition) - 3;
					if (e.X >= Border2 & e.X <= Border1)
					{
						this.Cursor = Cursors.VSplit;
						MovingLineMode = true;
						return;
					}
					else
						this.Cursor = Cursors.Default;

					if (CTRLPressed == false)
						SelectedSubtitles = new bool[track.Subtitles.Count];
					SelectingMode = true;
				}
				else
				{
					// Each edge zone is 4 pixels wide inside the block. From the start pixel to
					// start + 3 slides the start, from end − 3 to the end pixel slides the end,
					// and anything between moves the subtitle.
					if (e.X >= GetSubtitleStartPixel(GetSubtitleAtTime(GetTime(e.Location))) & e.X <= GetSubtitleStartPixel(GetSubtitleAtTime(GetTime(e.Location))) + 3)
					{
						SlideStartTimeMode = true;
					}
					else if (e.X <= GetSubtitleEndPixel(GetSubtitleAtTime(GetTime(e.Location))) & e.X >= GetSubtitleEndPixel(GetSubtitleAtTime(GetTime(e.Location))) - 3)
					{
						SlideEndTimeMode = true;
					}
					else
						MovingMode = true;

					// Saves the subtitle's times at the press; MouseMove applies its shifts to
					// these values.
					CurrentSubtitle = GetSubtitleAtTime(GetTime(DownPoint));
					CurrentSubtitleStartTime = CurrentSubtitle.StartTime;
					CurrentSubtitleEndTime = CurrentSubtitle.EndTime;
					// The pressed subtitle is selected only when nothing is selected yet, so a
					// press inside an existing multiple selection keeps it for a group move. The
					// catch covers a selection array shorter than the track.
					try
					{
						bool selected = false;
						for (int i = 0; i < SelectedSubtitles.Length; i++)
						{
							if (SelectedSubtitles[i] == true)
							{
								selected = true;
								break;
							}
						}
						if (selected == false)
						{
							if (CTRLPressed == false)
								SelectedSubtitles = new bool[track.Subtitles.Count];
							SelectedSubtitles[GetSubtitleIndex(CurrentSubtitle)] = true;
						}
					}
					catch { }
				}
			}
			else if (e.Y > (_SpliteLineHeight * 2) + 1 | e.Y < _SpliteLineHeight)
			{
				int Border1 = GetPixel(_CurrentPosition) + 3;
				int Border2 = GetPixel(_CurrentPosition) - 3;
				if (e.X >= Border2 & e.X <= Border1)
				{
					this.Cursor = Cursors.VSplit;
					MovingLineMode = true;
					return;
				}
				else
					this.Cursor = Cursors.Default;

				if (CTRLPressed == false)
					SelectedSubtitles = new bool[track.Subtitles.Count];
				SelectingMode = true;
			}
		}

		/// <summary>
		/// Every move marks the lanes for redraw and the active mode decides what happens; with no
		/// mode active, only the cursor and tooltip change.
		/// </summary>
		private void panel_TimeLine_MouseMove(object sender, MouseEventArgs e)
		{
			NeedToDrawSubtitles = true;
			NeedtoDrawMedia = true;
			if (SelectingMode)
			{
				// Normalises the rubber band so (x1, y1) is its top-left corner whatever the drag
				// direction.
				int x1 = DownPoint.X;
				int y1 = DownPoint.Y;
				int x2 = e.X;
				int y2 = e.Y;

				if (x2 < x1)
				{
					x1 = e.X;
					x2 = DownPoint.X;
				}
				if (y2 < y1)
				{
					y1 = e.Y;
					y2 = DownPoint.Y;
				}
				// Only a band whose top reaches the subtitle lane selects anything. A subtitle is
				// selected when it lies wholly inside the band's tick span (right end widened by
				// one tick) or wholly covers it. Example: 500 ms ticks, offset 0, band x 40..95
				// spans ticks 4..10 (2 s to 5 s), so a subtitle at 2.5–4.8 s (ticks 5 to 9.6) is
				// selected.
				if (y1 < _SpliteLineHeight * 2 + 1)
					for (int i = 0; i < track.Subtitles.Count; i++)
					{
						if (track.Subtitles[i].StartTime * 1000 / _Tick_Milli >= (x1 / _Tick_Pixels) + _Offset_Start & track.Subtitles[i].EndTime * 1000 / _Tick_Milli <= (x2 / _Tick_Pixels) + _Offset_Start + 1 |
							track.Subtitles[i].StartTime * 1000 / _Tick_Milli <= (x1 / _Tick_Pixels) + _Offset_Start & track.Subtitles[i].EndTime * 1000 / _Tick_Milli >= (x2 / _Tick_Pixels) + _Offset_Start + 1)
							SelectedSubtitles[i] = true;
						else
						{
							// Without Ctrl, subtitles that fall outside the band are deselected
							// again as it shrinks; with Ctrl they keep their earlier state.
							if (CTRLPressed == false)
								SelectedSubtitles[i] = false;
						}
					}
				DrawMedia();
				DrawSubtitles();
				// The band is drawn after the redraw so it stays on top; DrawTimeLine skips the
				// playhead in this mode.
				GR_LinePanel.DrawRectangle(new Pen(new SolidBrush(System.Drawing.Color.LightBlue), 2), x1, y1, x2 - x1, y2 - y1);
			}
			else if (MovingLineMode)
			{
				DrawMedia();
				DrawSubtitles();
				GR_LinePanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.White)), e.X, 0, e.X, panel_TimeLine.Height);
				// Recording the dragged position as the previous playhead makes the next
				// DrawTimeLine repaint that column.
				_PrevCurrentPosition = (GetTime(e.Location)) * 1000;
				string tt = TimeSpan.FromSeconds(GetTime(e.Location)).ToString();
				if (tt.Length >= 12)
				{
					tt = tt.Substring(0, 12);
				}
				toolTip1.SetToolTip(panel_TimeLine, tt);
				return;
			}
			else if (MovingMode)
			{
				// Decided once per drag: MoveMulti ends true when two or more subtitles are
				// selected; otherwise only CurrentSubtitle moves.
				if (MultiCalculated == false)
				{
					PrevIndex = -1;
					MoveMulti = false;
					int SelectedCount = 0;
					for (int i = 0; i < SelectedSubtitles.Length; i++)
					{
						if (SelectedSubtitles[i])
						{
							if (i == PrevIndex + 1)
								MoveMulti = true;
							else
							{
								MoveMulti = false;
								break;
							}
							SelectedCount++;
						}
						PrevIndex = i;
					}
					if (SelectedCount <= 1)
						MoveMulti = false;

					MultiCalculated = true;
				}
				this.Cursor = Cursors.SizeAll;
				// Shift in seconds between the pointer and the press point. It is applied to the
				// times saved at press, so each move replaces the previous shift instead of adding
				// to it.
				double shift = GetTime(e.Location) - GetTime(DownPoint);
				if (CurrentSubtitle != null)
				{
					if (MoveMulti == false)
					{
						// The move is refused when the new start or end would fall inside another
						// subtitle, and the subtitle stays at its last accepted position.
						if (FindSubtitleAtTime(CurrentSubtitleStartTime + shift, CurrentSubtitle) == false & FindSubtitleAtTime(CurrentSubtitleEndTime + shift, CurrentSubtitle) == false)
						{
							CurrentSubtitle.StartTime = CurrentSubtitleStartTime + shift;
							CurrentSubtitle.EndTime = CurrentSubtitleEndTime + shift;
							string ts = TimeSpan.FromSeconds(CurrentSubtitle.StartTime).ToString();
							string te = TimeSpan.FromSeconds(CurrentSubtitle.EndTime).ToString();
							if (ts.Length >= 12)
							{
								ts = ts.Substring(0, 12);
							}
							if (te.Length >= 12)
							{
								te = te.Substring(0, 12);
							}

							toolTip1.SetToolTip(panel_TimeLine, "Shift: " + shift.ToString("F3") + "\nStart: " + ts + "\nEnd: " + te);
						}
					}
					else
					{
						// Originals are captured once, on the first move of a group drag, and
						// discarded at MouseUp.
						if (CalculatedOrgenals == false)
						{
							for (int i = 0; i < SelectedSubtitles.Length; i++)
							{
								if (SelectedSubtitles[i])
								{
									subOrgenalStarts.Add(track.Subtitles[i].StartTime);
									subOrgenalEnds.Add(track.Subtitles[i].EndTime);
								}
								else
								{
									subOrgenalStarts.Add(0);
									subOrgenalEnds.Add(0);
								}
							}
							CalculatedOrgenals = true;
						}
						// Each selected subtitle is checked against the current positions of the
						// others, so a neighbour that has not moved yet can block it; the reverse
						// pass retries. Example: shifting A 1–2 s and B 2.5–3.5 s by +1 s, the
						// first pass blocks A because its new end of 3 s is inside B, then moves B
						// to 3.5–4.5 s; the reverse pass then moves A to 2–3 s.
						for (int i = 0; i < SelectedSubtitles.Length; i++)
						{
							if (SelectedSubtitles[i])
							{
								Subtitle sub = track.Subtitles[i];
								if (FindSubtitleAtTime(subOrgenalStarts[i] + shift, sub) == false & FindSubtitleAtTime(subOrgenalEnds[i] + shift, sub) == false)
								{
									sub.StartTime = subOrgenalStarts[i] + shift;
									sub.EndTime = subOrgenalEnds[i] + shift;
								}
							}
						}
						for (int i = SelectedSubtitles.Length - 1; i >= 0; i--)
						{
							if (SelectedSubtitles[i])
							{
								Subtitle sub = track.Subtitles[i];
								if (FindSubtitleAtTime(subOrgenalStarts[i] + shift, sub) == false & FindSubtitleAtTime(subOrgenalEnds[i] + shift, sub) == false)
								{
									sub.StartTime = subOrgenalStarts[i] + shift;
									sub.EndTime = subOrgenalEnds[i] + shift;
								}
							}
						}
						toolTip1.SetToolTip(panel_TimeLine, "Shift: " + shift.ToString("F3"));
					}
				}
				DrawMedia();
				DrawSubtitles();
				return;
			}
			else if (SlideStartTimeMode)
			{
				this.Cursor = Cursors.SizeWE;
				double shift = GetTime(e.Location) - GetTime(DownPoint);
				// The new start must not land inside another subtitle and must stay more than 0.1
				// s before the end; with an end of 5.0 s, a start of 4.95 s is refused.
				if (CurrentSubtitle != null)
					if (FindSubtitleAtTime(CurrentSubtitleStartTime + shift, CurrentSubtitle) == false & CurrentSubtitleStartTime + shift < CurrentSubtitleEndTime - 0.1)
					{
						CurrentSubtitle.StartTime = CurrentSubtitleStartTime + shift;
						string ts = TimeSpan.FromSeconds(CurrentSubtitle.StartTime).ToString();
						if (ts.Length > 12)
						{
							ts = ts.Substring(0, 12);
						}
						toolTip1.SetToolTip(panel_TimeLine, ts);
					}
				DrawMedia();
				DrawSubtitles();
				return;
			}
			else if (SlideEndTimeMode)
			{
				this.Cursor = Cursors.SizeWE;
				double shift = GetTime(e.Location) - GetTime(DownPoint);
				// Mirror of the start slide: the new end must stay more than 0.1 s after the start
				// and outside other subtitles.
				if (CurrentSubtitle != null)
					if (FindSubtitleAtTime(CurrentSubtitleEndTime + shift, CurrentSubtitle) == false & CurrentSubtitleEndTime + shift > CurrentSubtitleStartTime + 0.1)
					{
						CurrentSubtitle.EndTime = CurrentSubtitleEndTime + shift;
						string te = TimeSpan.FromSeconds(CurrentSubtitle.EndTime).ToString();
						if (te.Length > 12)
						{
							te = te.Substring(0, 12);
						}
						toolTip1.SetToolTip(panel_TimeLine, te);
					}
				DrawMedia();
				DrawSubtitles();
				return;
			}

			// With no drag active, hovering over a subtitle sets a tooltip with its text, start,
			// end and duration once, until the pointer leaves that subtitle. The cursor becomes a
			// resize arrow over the same 4-pixel edge zones MouseDown uses, and a split cursor
			// near the playhead elsewhere.
			if (e.Y > _SpliteLineHeight & e.Y < _SpliteLineHeight * 2 + 1)
			{
				if (FindSubtitleAtTime(GetTime(e.Location)))
				{
					if (ToolTipSet == false)
					{
						string ts = TimeSpan.FromSeconds(GetSubtitleAtTime(GetTime(e.Location)).StartTime).ToString();
						string te = TimeSpan.FromSeconds(GetSubtitleAtTime(GetTime(e.Location)).EndTime).ToString();
						if (ts.Length >= 12)
						{
							ts = ts.Substring(0, 12);
						}
						if (te.Length >= 12)
						{
							te = te.Substring(0, 12);
						}
						toolTip1.SetToolTip(panel_TimeLine, GetSubtitleAtTime(GetTime(e.Location)).Text + "\n\nStart: " + ts + "\nEnd: " + te + "\nDuration: " + GetSubtitleAtTime(GetTime(e.Location)).Duration.ToString("F3"));
						ToolTipSet = true;
					}
					if (e.X >= GetSubtitleStartPixel(GetSubtitleAtTime(GetTime(e.Location))) & e.X <= GetSubtitleStartPixel(GetSubtitleAtTime(GetTime(e.Location))) + 3 | e.X <= GetSubtitleEndPixel(GetSubtitleAtTime(GetTime(e.Location))) & e.X >= GetSubtitleEndPixel(GetSubtitleAtTime(GetTime(e.Location))) - 3)
						this.Cursor = Cursors.SizeWE;
					else
						this.Cursor = Cursors.Default;
				}
				else
				{
					ToolTipSet = false;
					toolTip1.SetToolTip(panel_TimeLine, "");
					int Border1 = GetPixel(_CurrentPosition) + 3;
					int Border2 = GetPixel(_CurrentPosition) - 3;
					if (e.X >= Border2 & e.X <= Border1)
						this.Cursor = Cursors.VSplit;
					else
						this.Cursor = Cursors.Default;
				}
			}
			else
			{
				ToolTipSet = false;
				toolTip1.SetToolTip(panel_TimeLine, "");
				int Border1 = GetPixel(_CurrentPosition) + 3;
				int Border2 = GetPixel(_CurrentPosition) - 3;
				if (e.X >= Border2 & e.X <= Border1)
					this.Cursor = Cursors.VSplit;
				else
					this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Ends the drag started in MouseDown. Edits are reported, a click on a subtitle without
		/// movement narrows the selection to that subtitle, and a playhead drag seeks to the
		/// release point. Every mode and cached drag value is then reset, SubtitlesSelected is
		/// raised on every release, and both lanes are redrawn.
		/// </summary>
		private void panel_TimeLine_MouseUp(object sender, MouseEventArgs e)
		{
			if (SlideEndTimeMode | SlideStartTimeMode)
			{
				if (SubtitlePropertiesChanged != null)
					SubtitlePropertiesChanged(this, new ArgsItemSelected(GetSubtitleIndex(CurrentSubtitle)));
			}
			else if (MovingMode)
			{
				// Equal press and release points mean a plain click.
				if (e.Location != DownPoint)
				{
					if (MoveMulti == false)
					{
						if (SubtitlePropertiesChanged != null)
							SubtitlePropertiesChanged(this, new ArgsItemSelected(GetSubtitleIndex(CurrentSubtitle)));
					}
					else
					{
						if (SubtitlesPropertiesChanged != null)
							SubtitlesPropertiesChanged(this, new EventArgs());
					}
				}
				else
				{
					try
					{
						SelectedSubtitles = new bool[track.Subtitles.Count];
						SelectedSubtitles[GetSubtitleIndex(CurrentSubtitle)] = true;
					}
					catch { }
				}
			}
			else if (MovingLineMode)
			{
				if (TimeChanged != null)
					TimeChanged(this, new ArgsTimeChanged(GetTime(e.Location)));
			}

			SelectingMode = false;
			MovingMode = false;
			SlideStartTimeMode = false;
			SlideEndTimeMode = false;
			MovingLineMode = false;
			CalculatedOrgenals = false;
			subOrgenalStarts = new List<double>();
			subOrgenalEnds = new List<double>();
			this.Cursor = Cursors.Default;
			MultiCalculated = false;
			PrevIndex = -1;
			MoveMulti = false;

			if (SubtitlesSelected != null)
				SubtitlesSelected(this, new EventArgs());

			NeedToDrawSubtitles = true;
			NeedtoDrawMedia = true;

			DrawMedia();
			DrawSubtitles();
		}

		private void panel_TimeLine_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Releasing a dragged mark reports it through MarkChanged only if it moved, and always
		/// seeks to the mark. A release with no mark drag seeks to the time under the pointer, so a
		/// click on the ruler moves the playhead.
		/// </summary>
		private void panel_timeTicks_MouseUp(object sender, MouseEventArgs e)
		{
			if (MoveMarkMode)
			{
				if (e.Location != DownPoint)
				{
					if (MarkChanged != null)
						MarkChanged(this, new ArgsItemSelected(CurrentMarkIndex));
				}
				if (TimeChanged != null)
					TimeChanged(this, new ArgsTimeChanged(CurrentMark.Time));

				NeedToDrawSubtitles = true;
				NeedtoDrawMedia = true;
				NeedToDrawTicks = true;

				DrawMedia();
				DrawSubtitles();
				DrawTimeLine();
			}
			else
			{
				if (TimeChanged != null)
					TimeChanged(this, new ArgsTimeChanged(GetTime(e.Location)));
			}
			MoveMarkMode = false;
		}

		private void toolStripButton1_Click(object sender, System.EventArgs e)
		{
			if (AddMarkRequest != null)
				AddMarkRequest(this, new EventArgs());
		}

		/// <summary>
		/// A double-click on a subtitle asks the host to edit it, passing its index in
		/// track.Subtitles.
		/// </summary>
		private void panel_TimeLine_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Y > _SpliteLineHeight & e.Y < _SpliteLineHeight * 2 + 1)
			{
				if (FindSubtitleAtTime(GetTime(e.Location)))
				{
					if (this.SubtitleEditRequest != null)
						this.SubtitleEditRequest(this, new ArgsItemSelected(GetSubtitleIndex(GetSubtitleAtTime(GetTime(e.Location)))));
				}
			}
		}

		//zoom in
		private void toolStripButton4_Click(object sender, EventArgs e)
		{
			// Zoom in: adding 100 to the track bar takes 100 ms off each tick. At the maximum the
			// setter throws and the click does nothing.
			try
			{
				trackBar1.Value += 100;
				trackBar1_Scroll(this, null);
			}
			catch { }
		}

		//zoom out
		private void toolStripButton5_Click(object sender, EventArgs e)
		{
			// Zoom out: 100 ms more per tick; going below the minimum throws, the exception is
			// swallowed and the click does nothing.
			try
			{
				trackBar1.Value -= 100;
				trackBar1_Scroll(this, null);
			}
			catch { }
		}

		/// <summary>
		/// While the pointer is over the scroll bar, UpdateTime stops following the playhead.
		/// </summary>
		private void hScrollBar1_MouseEnter(object sender, EventArgs e)
		{
			IsScrolling = true;
		}

		private void hScrollBar1_MouseLeave(object sender, EventArgs e)
		{
			IsScrolling = false;
		}

		private void panel_timeTicks_Paint(object sender, PaintEventArgs e)
		{
			// The drawing surface is recreated on each paint, and the old one released; the
			// Graphics in PaintEventArgs is not used.
			if (GR_TicksPanel != null)
				GR_TicksPanel.Dispose();
			GR_TicksPanel = panel_timeTicks.CreateGraphics();
			NeedToDrawTicks = true;
			DrawTimeBar();
		}

		/// <summary>
		/// Any repaint of the timeline panel recreates its surface and redraws both lanes, and with
		/// them the playhead.
		/// </summary>
		private void panel_TimeLine_Paint(object sender, PaintEventArgs e)
		{
			NeedToDrawSubtitles = true;
			NeedtoDrawMedia = true;
			NeedToDrawTicks = true;

			if (GR_LinePanel != null)
				GR_LinePanel.Dispose();
			GR_LinePanel = panel_TimeLine.CreateGraphics();
			DrawMedia();
			DrawSubtitles();
		}

		/// <summary>
		/// Draws the divider lines at y 59 and 94, which is 24 pixels (10 + 14) below the borders
		/// panel_TimeLine draws at 35 and 70. The left panel starts at the top of the control,
		/// while panel_TimeLine starts under the 22-pixel tick strip. The lane names from SetTexts
		/// sit halfway down each lane, shifted by the same 24 pixels.
		/// </summary>
		private void panel_Left_Paint(object sender, PaintEventArgs e)
		{
			GR_LeftPanel.Dispose();
			GR_LeftPanel = panel_Left.CreateGraphics();
			GR_LeftPanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), 0, _SpliteLineHeight + 10 + 14, panel_Left.Width, _SpliteLineHeight + 10 + 14);
			GR_LeftPanel.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.Black), 2), 0, (_SpliteLineHeight * 2) + 10 + 14, panel_Left.Width, (_SpliteLineHeight * 2) + 10 + 14);
			GR_LeftPanel.DrawString(_Media, new Font("Tahoma", 8, FontStyle.Bold), new SolidBrush(System.Drawing.Color.Black), 2, (_SpliteLineHeight / 2) - 8 + 24);
			GR_LeftPanel.DrawString(_subtitlesTrack, new Font("Tahoma", 8, FontStyle.Bold), new SolidBrush(System.Drawing.Color.Black), 2, (_SpliteLineHeight + _SpliteLineHeight / 2) - 8 + 24);
		}
		#endregion

	}
}
