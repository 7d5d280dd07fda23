using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MsfView;
using EditModel = Msf.Geometry.Point;

/// <summary>
/// The other half of AppState: the mouse picking a trajectory sample near the pointer, the points
/// of an edited interval, and the GDI+ start/stop markers with their time labels.
/// </summary>
internal sealed partial class AppState
{
	/// <summary>
	/// The view the markers are drawn on and picked in (set through Viewer).
	/// </summary>
	private IRedrawable viewer;

	/// <summary>
	/// The range the start and end labels show: the one being edited, else the selected segment.
	/// </summary>
	internal SegmentRange m_SelectedData => this.EditingRange ?? this.Selected;

	/// <summary>
	/// Chooses which end of the edited range the mouse and the keys move (Start, Stop or Both).
	/// </summary>
	internal void SetMode(AppMode mode)
	{
		this.MouseSelect(mode);
	}

	internal void SetRangeStart(long time)
	{
		this.SnapAdjustmentStart(time);
	}

	internal void SetRangeEnd(long time)
	{
		this.SnapAdjustmentStop(time);
	}

	/// <summary>
	/// Switching the tracker off ends an open edit without saving it.
	/// </summary>
	internal void SetEnabled(bool enabled)
	{
		if (!enabled)
			this.Hide();
	}

	/// <summary>
	/// Snaps the start (true) or the stop (false) of the open edit to the trajectory sample under
	/// the mouse; nothing happens without an edit or a sample near the mouse.
	/// </summary>
	internal void Trigger(bool start)
	{
		if (!this.Visible)
			return;
		TimelineCursor hit = this.HitTestMouse();
		if (hit == null)
			return;
		if (start)
			this.SnapAdjustmentStart(hit.Ticks);
		else
			this.SnapAdjustmentStop(hit.Ticks);
	}

	private partial class AdjustmentInterval
	{
		/// <summary>
		/// The points between the two cursors, as PointBufferManager.FindRange gives them.
		/// </summary>
		private int pointCount;
		private int pointStart;

		/// <summary>
		/// A left press snaps the marker being edited (start in Start mode, stop in Stop mode) to
		/// the trajectory sample under the pointer; a press away from the trajectory does nothing.
		/// </summary>
		internal void HandleMouse(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			AppState tracker = AppState2.Tracker;
			TimelineCursor hit = tracker.HitTestMouse();
			if (hit == null)
				return;
			if (tracker.Mode == AppMode.Start)
				tracker.SnapAdjustmentStart(hit.Ticks);
			else if (tracker.Mode == AppMode.Stop)
				tracker.SnapAdjustmentStop(hit.Ticks);
		}
	}

	private sealed partial class AdjustmentGLPainter
	{
		/// <summary>
		/// Fills the start or stop marker at the cursor's screen position, turned so that its
		/// arrow follows the trajectory's direction there.
		/// </summary>
		internal void DrawSnapPoint(ViewOverlayEventArgs tool, TimelineCursor cursor, Color color, bool isStart)
		{
			if (cursor == null)
				return;
			PointF at = Snapping.ToScreen(tool.Viewport.Camera, cursor.Sample.X, cursor.Sample.Y);
			using (GraphicsPath path = (GraphicsPath)(isStart ? this.startMarkPath : this.endMarkPath).Clone())
			using (Matrix matrix = new Matrix())
			using (SolidBrush brush = new SolidBrush(color))
			{
				matrix.Translate(at.X, at.Y);
				// Screen y grows downwards, so a counterclockwise world angle turns clockwise.
				matrix.Rotate((float)(-cursor.Measure.Radians * 180.0 / Math.PI));
				path.Transform(matrix);
				tool.Graphics.FillPath(brush, path);
			}
		}

		/// <summary>
		/// Writes the cursor's time beside its marker.
		/// </summary>
		internal void DrawLabel(ViewOverlayEventArgs tool, TimelineCursor cursor)
		{
			if (cursor == null)
				return;
			PointF at = Snapping.ToScreen(tool.Viewport.Camera, cursor.Sample.X, cursor.Sample.Y);
			using (SolidBrush brush = new SolidBrush(AppState2.Locale.Display.CursorMark))
			{
				tool.Graphics.DrawString(FileTimeHelper.FormatFileTimeDetailed(cursor.Ticks), SystemFonts.DefaultFont, brush, at.X + intLabelOffset, at.Y - intLabelOffset);
			}
		}

		private const int intLabelOffset = 22;
	}

	private static partial class Snapping
	{
		/// <summary>
		/// The sample nearest the mouse within intSnapArea pixels, between the first node of from
		/// and the last node of to; the marker at reference wins when the mouse is on it. Null when
		/// nothing is that near or no data is loaded.
		/// </summary>
		internal static TimelineCursor HitTest(Camera camera, in EditModel mouse, TimelineCursor from, TimelineCursor to, TimelineCursor reference)
		{
			if (from == null || to == null)
				return null;
			if (reference != null && DistanceSquared(camera, in mouse, reference.Sample.X, reference.Sample.Y) <= dblSnaparea)
				return reference;

			LinkedListNode<LogSample> node = from.First ?? from.Last;
			LinkedListNode<LogSample> last = to.Last;
			LinkedListNode<LogSample> best = null;
			double bestDistance = dblSnaparea;
			while (node != null)
			{
				double d = DistanceSquared(camera, in mouse, node.Value.Kind.X, node.Value.Kind.Y);
				if (d <= bestDistance)
				{
					bestDistance = d;
					best = node;
				}
				if (node == last)
					break;
				node = node.Next;
			}
			return best == null ? null : TimelineCursor.FromNode(best);
		}

		/// <summary>
		/// Screen position of a world point under the view's top-down camera: Center is in the
		/// middle of the view and Scale is pixels per world unit.
		/// </summary>
		internal static PointF ToScreen(Camera camera, double x, double y)
		{
			return new PointF(
				(float)((x - camera.Center.X) * camera.Scale + camera.View.Width / 2.0),
				(float)(camera.View.Height / 2.0 - (y - camera.Center.Y) * camera.Scale));
		}

		private static double DistanceSquared(Camera camera, in EditModel mouse, double x, double y)
		{
			PointF at = ToScreen(camera, x, y);
			double dx = at.X - mouse.X;
			double dy = at.Y - mouse.Y;
			return dx * dx + dy * dy;
		}
	}
}
