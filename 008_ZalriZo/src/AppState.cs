/*
 * Manages an interactive edit of one time segment on a timeline viewer. Show opens an edit on
 * either a new range or the selected segment, the Snap and Fill methods move its bounds, and
 * ApplyAdjustment writes the result into the shared segment list before Hide closes the edit. Mode
 * decides which end the mouse moves and which end is highlighted, while AdjustmentInterval keeps
 * the edited range and its cursors together. Notifications through AppState2 report starts, ends
 * and list changes, and the viewer's overlay and mouse events drive painting and input, so Viewer
 * must be set before either runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using ZalriZo.Data;
using EditModel = Msf.Geometry.Point;

internal sealed partial class AppState : IDisposable {
	/// <summary>
	/// Ticks added to the start when MouseSelect places an end that was never chosen, e.g. start
	/// 2,000,000 gives end 3,000,000.
	/// </summary>
	internal const long DefaultSpan = 1000000L;
	/// <summary>
	/// ShowIndex holds this when no edit is open.
	/// </summary>
	private const int NoEditIndex = -2;
	/// <summary>
	/// ShowIndex holds this while a new segment is being built; otherwise it holds the index of the
	/// segment being edited.
	/// </summary>
	private const int NewAdjustmentIndex = -1;

	/// <summary>
	/// The argument is true after a bound moved and false when MouseSelect only switched the active
	/// end.
	/// </summary>
	internal event EventHandler<DataEventArgs<bool>> OnCheckAdjustment;

	/// <summary>
	/// Data loading, data closing and application closing reach this object only through this
	/// subscription.
	/// </summary>
	public AppState() {
		AppState2.Notified += this.OnNotified;
	}

	internal IRedrawable Viewer { set {
		this.viewer = value;
		this.viewer.OverlayDrawing += this.OnProcessing;
		this.viewer.MouseDown += this.OnMouseDown;
	} }

	internal int SelectedIndex {
		get => this.adjustmentIdx;
		// A valid index caches cursors for the segment's bounds so the overlay can mark them while
		// no edit is open; an out-of-range index such as -1 keeps the old cursors, which
		// OnProcessing then skips through the same range check.
		set {
			this.adjustmentIdx = value;
			if (this.adjustmentIdx >= 0 && this.adjustmentIdx < AppState2.Locale.Segments.Count) {
				this.selectedStart = TimelineCursor.FromTime(this.Selected.StartTicks);
				this.selectedEnd = TimelineCursor.FromTime(this.Selected.EndTicks);
			}
		}
	}

	/// <summary>
	/// Null when no valid segment is selected.
	/// </summary>
	internal SegmentRange Selected {
		get {
			int n = this.SelectedIndex;
			if (n < 0 || n >= AppState2.Locale.Segments.Items.Count) return null;
			return AppState2.Locale.Segments.Items[this.SelectedIndex];
		}
	}

	internal int ShowIndex {
		get => this.showIndex;
		private set => this.showIndex = value;
	}

	/// <summary>
	/// Null whenever no edit is open.
	/// </summary>
	internal SegmentRange EditingRange => this.showInterval?.Range;

	internal bool Visible => this.Mode != AppMode.Normal;

	internal bool IsNewAdjustment => this.ShowIndex == NewAdjustmentIndex;

	internal AppMode Mode {
		get => this.mode;
		private set => this.mode = value;
	}

	/// <summary>
	/// Nulling the painter makes a second Dispose return early.
	/// </summary>
	public void Dispose() {
		if (this.adjustmentPainter == null) return;

		this.adjustmentPainter.Dispose();
		this.adjustmentPainter = null;
	}

	/// <summary>
	/// Returns false without changes while closing, while an edit is already open, or when asked to
	/// edit an existing segment with none selected. Only new segments set isStopPending, so their
	/// first switch to Stop places a default end.
	/// </summary>
	internal bool Show(bool adjust) {
		if (this.isClosing) return false;

		if (this.Visible) return false;

		if (!adjust && this.adjustmentIdx < 0)
			return false;

		this.ShowIndex = adjust ? NewAdjustmentIndex : this.SelectedIndex;
		this.showInterval = adjust ? new AdjustmentInterval() : new AdjustmentInterval(this.Selected);
		this.Mode = AppMode.Start;

		AppState2.RaiseNotified(this, AppEvent.AdjustmentStarted, null);
		this.isStopPending = adjust;

		return true;
	}

	/// <summary>
	/// The continuing flag travels with AdjustmentEnded; ApplyAdjustment passes true when it
	/// reopens an edit straight away.
	/// </summary>
	internal void Hide(bool continuing = false) {
		if (!this.Visible) return;

		this.ShowIndex = NoEditIndex;
		this.showInterval = null;
		this.Mode = AppMode.Normal;

		AppState2.RaiseNotified(this, AppEvent.AdjustmentEnded, continuing);
		AppState2.RaiseNotified(this, AppEvent.AdjustmentsChanged, null);
	}

	/// <summary>
	/// A new segment is appended and selected, then the edit closes and reopens at once, so the
	/// next new range starts where this one ends. An existing segment takes the edited ticks and
	/// the edit simply closes.
	/// </summary>
	internal void ApplyAdjustment() {
		bool isNew = this.IsNewAdjustment;

		if (isNew) {
			SegmentList list = AppState2.Locale.Segments;
			list.Add(this.showInterval.Range);
			this.SelectedIndex = list.Count - 1;
			AppState2.RaiseNotified(this, AppEvent.AdjustmentAdded, true);
		} else {
			SegmentRange selected = this.Selected;
			selected.StartTicks = this.showInterval.Range.StartTicks;
			selected.EndTicks = this.showInterval.Range.EndTicks;
			// Reassigning the same index refreshes the cached cursors from the new ticks.
			this.SelectedIndex = this.adjustmentIdx;
		}

		AppState2.RaiseNotified(this, AppEvent.AdjustmentSelected, this.adjustmentIdx);
		AppState2.RaiseNotified(this, AppEvent.AdjustmentsChanged, this.adjustmentIdx);

		if (isNew) {
			this.Hide(true);
			this.Show(true);
		} else {
			this.Hide(false);
		}
	}

	/// <summary>
	/// Sets both bounds without changing Mode; an edit must be open because showInterval is used
	/// directly.
	/// </summary>
	internal void FillAdjustmentGap(long start, long end) {
		AdjustmentInterval interval = this.showInterval;

		interval.SetInterval(start, end);
		this.Redraw_();

		this.OnCheckAdjustment?.Invoke(this, new DataEventArgs<bool>(true));
	}

	/// <summary>
	/// Clearing isStopPending keeps a later switch to Stop in MouseSelect from replacing the end
	/// placed here.
	/// </summary>
	internal void SnapAdjustmentStop(long time) {
		AdjustmentInterval interval = this.showInterval;

		interval.SetStop(time);
		this.Mode = AppMode.Stop;
		this.Redraw_();

		this.OnCheckAdjustment?.Invoke(this, new DataEventArgs<bool>(true));
		this.isStopPending = false;
	}

	internal void SnapAdjustmentStart(long time) {
		AdjustmentInterval interval = this.showInterval;

		interval.SetStart(time);
		this.Mode = AppMode.Start;
		this.Redraw_();

		this.OnCheckAdjustment?.Invoke(this, new DataEventArgs<bool>(true));
	}

	/// <summary>
	/// The first switch from Start to Stop on a new segment, before any end was placed, puts the
	/// end DefaultSpan after the start; SnapAdjustmentStop then clears isStopPending, so this
	/// happens once per edit.
	/// </summary>
	internal void MouseSelect(AppMode mouseSelectOption) {
		if (this.Mode == mouseSelectOption) return;

		if (this.Mode == AppMode.Start && mouseSelectOption == AppMode.Stop && this.isStopPending)
			this.SnapAdjustmentStop(this.EditingRange.StartTicks + DefaultSpan);

		this.Mode = mouseSelectOption;
		this.viewer.RedrawOverride();
		this.OnCheckAdjustment?.Invoke(this, new DataEventArgs<bool>(false));
	}

	internal void Paint(ViewOverlayEventArgs tool, TimelineCursor cursor) {
		this.adjustmentPainter.DrawSnapPoint(tool, cursor, AppState2.Locale.Display.CursorMark, this.Mode == AppMode.Start);
		this.adjustmentPainter.DrawLabel(tool, cursor);
	}

	/// <summary>
	/// In Start mode the search runs from the data start to the edit's end cursor, otherwise from
	/// the edit's start to the data end, so one end cannot be dragged past the other.
	/// </summary>
	internal TimelineCursor HitTestMouse() {
		EditModel mouse = new EditModel(this.viewer.MouseLocation.X, this.viewer.MouseLocation.Y);

		if (this.Mode == AppMode.Start)
			return Snapping.HitTest(this.viewer.Camera, in mouse, this.dataStart, this.showInterval.EndCursor, this.showInterval.StartCursor);

		return Snapping.HitTest(this.viewer.Camera, in mouse, this.showInterval.StartCursor, this.dataEnd, this.showInterval.StartCursor);
	}

	internal bool IsMouseOver(TimelineCursor start, TimelineCursor end) {
		EditModel mouse = new EditModel(this.viewer.MouseLocation.X, this.viewer.MouseLocation.Y);
		// HitTest gives null when nothing within the range is under the mouse.
		return Snapping.HitTest(this.viewer.Camera, in mouse, start, end, start) != null;
	}

	/// <summary>
	/// Closing blocks Show for the rest of the session; the data bounds cached here limit hit
	/// testing and stay null until data is loaded in a view mode of at least Data.
	/// </summary>
	private void OnNotified(object sender, ValueChangedEventArgs e) {
		switch (e.Source) {
			case AppEvent.Closing:
				this.isClosing = true;
				return;
			case AppEvent.DataLoaded:
				if (AppState2.Locale.ViewMode < ViewMode.Data) return;

				this.dataStart = TimelineCursor.FromNode(AppState2.Locale.PointData.FirstNode);
				this.dataEnd = TimelineCursor.FromNode(AppState2.Locale.PointData.LastNode);
				return;
			case AppEvent.DataClosed:
				this.dataStart = this.dataEnd = null;
				return;
		}
	}

	/// <summary>
	/// Clicks reach the interval only while an edit is open and data is shown.
	/// </summary>
	private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs message) {
		if (AppState2.Locale.ViewMode < ViewMode.Data || !this.Visible) return;

		this.showInterval.HandleMouse(message);
	}

	/// <summary>
	/// Antialiasing is turned on just for the markers and restored afterwards so the viewer's other
	/// drawing keeps its own setting.
	/// </summary>
	private void OnProcessing(object sender, ViewOverlayEventArgs tool) {
		if (AppState2.Locale.ViewMode < ViewMode.Data) return;

		SmoothingMode orig = tool.Graphics.SmoothingMode;
		tool.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

		if (this.Visible) {
			this.showInterval.Paint(tool, this.adjustmentPainter, this.Mode);
		} else if (this.adjustmentIdx >= 0 && this.adjustmentIdx < AppState2.Locale.Segments.Count) {
			Color color = AppState2.Locale.Display.SelectedRouteColor;

			this.adjustmentPainter.DrawSnapPoint(tool, this.selectedStart, color, true);
			this.adjustmentPainter.DrawSnapPoint(tool, this.selectedEnd, color, false);
		}

		tool.Graphics.SmoothingMode = orig;
	}

	/// <summary>
	/// RedrawOverride runs only when every range is shown and points are not coloured by segment;
	/// any other display setting uses Redraw.
	/// </summary>
	private void Redraw_() {
		DisplaySettings settings = AppState2.Locale.Display;

		if (settings.PointDisplayRanges == DisplayRangeList.All && settings.PointColorType != ColorType.Segment)
			this.viewer.RedrawOverride();
		else
			this.viewer.Redraw();
	}

	private bool isClosing;
	private TimelineCursor dataStart;
	private TimelineCursor dataEnd;
	private TimelineCursor selectedStart;
	private TimelineCursor selectedEnd;
	/// <summary>
	/// Set by Show and cleared by Hide, so it is non-null exactly while an edit is open.
	/// </summary>
	private AdjustmentInterval showInterval;
	private bool isStopPending;
	private AppMode mode;
	private AdjustmentGLPainter adjustmentPainter = new AdjustmentGLPainter();
	/// <summary>
	/// -1 means no segment is selected.
	/// </summary>
	private int adjustmentIdx = -1;
	private int showIndex = NoEditIndex;

	private partial class AdjustmentInterval {
		private TimelineCursor startCursor;
		private TimelineCursor endCursor;
		/// <summary>
		/// Created once and reused; SetInterval, SetStart and SetStop change its ticks in place.
		/// </summary>
		private readonly SegmentRange range = new SegmentRange(true, 0L, 0L);

		/// <summary>
		/// Starts where the last segment ends, or at the survey start when the list is empty; the
		/// end is the survey end but never before the start, e.g. a last end of 9,000 with survey
		/// end 8,000 gives 9,000 to 9,000.
		/// </summary>
		internal AdjustmentInterval() {
			IList<SegmentRange> items = AppState2.Locale.Segments.Items;
			DataProperties properties = AppState2.Locale.DataProperties;

			long start = items.Count > 0 ? items.Last().EndTicks : properties.SurveyStartTime;
			long end = Math.Max(start, properties.SurveyEndTime);
			this.SetInterval(start, end);
		}

		internal AdjustmentInterval(SegmentRange range) {
			this.SetInterval(range.StartTicks, range.EndTicks);
		}

		internal SegmentRange Range => this.range;

		internal TimelineCursor StartCursor {
			get => this.startCursor;
			private set => this.startCursor = value;
		}

		internal TimelineCursor EndCursor {
			get => this.endCursor;
			private set => this.endCursor = value;
		}

		/// <summary>
		/// Each change re-runs FindRange so pointCount and pointStart match the current cursors; no
		/// order check is made here.
		/// </summary>
		internal void SetInterval(long start, long end) {
			this.Range.StartTicks = start;
			this.StartCursor = TimelineCursor.FromTime(this.Range.StartTicks);
			this.Range.EndTicks = end;
			this.EndCursor = TimelineCursor.FromTime(this.Range.EndTicks);

			this.pointCount = PointBufferManager.FindRange(this.StartCursor, this.EndCursor, false, out this.pointStart);
		}

		/// <summary>
		/// A start after the current end collapses both bounds onto it, e.g. end 500 and time 700
		/// give 700 to 700.
		/// </summary>
		internal void SetStart(long time) {
			if (this.Range.EndTicks >= time) {
				this.Range.StartTicks = time;
				this.StartCursor = TimelineCursor.FromTime(this.Range.StartTicks);
			} else {
				this.SetInterval(time, time);
			}

			this.pointCount = PointBufferManager.FindRange(this.StartCursor, this.EndCursor, false, out this.pointStart);
		}

		/// <summary>
		/// A stop before the current start collapses both bounds onto it.
		/// </summary>
		internal void SetStop(long time) {
			if (this.Range.StartTicks <= time) {
				this.Range.EndTicks = time;
				this.EndCursor = TimelineCursor.FromTime(this.Range.EndTicks);
			} else {
				this.SetInterval(time, time);
			}

			this.pointCount = PointBufferManager.FindRange(this.StartCursor, this.EndCursor, false, out this.pointStart);
		}

		/// <summary>
		/// Only the active end gets the editing colour; Both highlights both ends.
		/// </summary>
		internal void Paint(ViewOverlayEventArgs tool, AdjustmentGLPainter painter, AppMode mode) {
			DisplaySettings colors = AppState2.Locale.Display;

			if (mode == AppMode.Start || mode == AppMode.Both)
				painter.DrawSnapPoint(tool, this.StartCursor, colors.EditingTimelineMarkColor, true);
			else
				painter.DrawSnapPoint(tool, this.StartCursor, colors.EditRouteColor, true);

			if (mode == AppMode.Stop || mode == AppMode.Both)
				painter.DrawSnapPoint(tool, this.EndCursor, colors.EditingTimelineMarkColor, false);
			else
				painter.DrawSnapPoint(tool, this.EndCursor, colors.EditRouteColor, false);

			painter.DrawLabel(tool, this.StartCursor);
			painter.DrawLabel(tool, this.EndCursor);
		}
	}

	private sealed partial class AdjustmentGLPainter : IDisposable {
		/// <summary>
		/// Both marks are polygons around the origin, 40 units tall; the start mark reaches to x =
		/// 18 and the end mark to x = -14.
		/// </summary>
		private GraphicsPath startMarkPath;
		private GraphicsPath endMarkPath;

		internal AdjustmentGLPainter() {
			this.startMarkPath = new GraphicsPath();
			this.startMarkPath.AddPolygon(new Point[] {
				new Point(-3, -20), new Point(3, -20), new Point(3, -4), new Point(5, -4), new Point(5, -12), new Point(18, 0),
				new Point(5, 12), new Point(5, 4), new Point(3, 4), new Point(3, 20), new Point(-3, 20)
			});

			this.endMarkPath = new GraphicsPath();
			this.endMarkPath.AddPolygon(new Point[] {
				new Point(-14, -12), new Point(-3, 0), new Point(-3, -20), new Point(3, -20),
				new Point(3, 20), new Point(-3, 20), new Point(-3, 0), new Point(-14, 12)
			});
		}

		/// <summary>
		/// Each path is nulled after disposal so repeated calls do nothing.
		/// </summary>
		public void Dispose() {
			if (this.startMarkPath != null) {
				this.startMarkPath.Dispose();
				this.startMarkPath = null;
			}

			if (this.endMarkPath != null) {
				this.endMarkPath.Dispose();
				this.endMarkPath = null;
			}
		}
	}

	/// <summary>
	/// Aliases share the four values, so a check such as Mode == AppMode.Start also matches
	/// PickStart and SelectStart.
	/// </summary>
	internal enum AppMode {
		/// <summary>
		/// Normal is the only value with no edit open.
		/// </summary>
		Normal,
		Start,
		Stop,
		Both,
		// The names the timeline, the segment bar and the palette tool give the same steps.
		End = Stop,
		PickStart = Start,
		PickEnd = Stop,
		RangeDone = Both,
		SelectStart = Start,
		SelectEnd = Stop,
		Confirm = Both
	}

	private static partial class Snapping {
		private const int intSnapArea = 16;
		private const double dblSnaparea = 256d;
	}
}
