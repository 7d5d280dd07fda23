using AppMode = AppState.AppMode;

/// <summary>
/// The other half of PaletteTool: the range it edits is the open edit of the tracker
/// (AppState2.Tracker, opened by the segment list or the timeline), and the hover cursor is the
/// trajectory sample the mouse is over, drawn as the marker a click would set.
/// </summary>
partial class PaletteTool
{
	private readonly RangeEditor rangeEditor;

	private TimelineCursor hoverCursor;

	internal PaletteTool()
	{
		rangeEditor = new RangeEditor(this);
	}

	protected override void
	OnMouseMove( object sender, CadMouseEventArgs e ) {
		base.OnMouseMove( sender, e );
		if( rangeEditor.Mode != AppMode.SelectStart && rangeEditor.Mode != AppMode.SelectEnd ) return;
		hoverCursor = AppState2.Tracker.HitTestMouse();
		View.RedrawOverride();
	}

	private void
	OnOverlayDrawing( object sender, ViewOverlayEventArgs e ) {
		if( hoverCursor != null ) AppState2.Tracker.Paint( e, hoverCursor );
	}

	/// <summary>
	/// The tracker's open edit under the names the tool uses. Commit stores the range; after a
	/// new segment the tracker opens the next one and the tool goes on, else the tool ends. Exit
	/// ends the tool, dropping the edit unless it is kept.
	/// </summary>
	private sealed class RangeEditor
	{
		private readonly PaletteTool tool;

		internal RangeEditor( PaletteTool tool ) {
			this.tool = tool;
		}

		internal AppMode Mode => AppState2.Tracker.Mode;

		internal (long Start, long End) Range => ( AppState2.Tracker.EditingRange.StartTicks, AppState2.Tracker.EditingRange.EndTicks );

		internal void SetStart( long ticks ) => AppState2.Tracker.SetRangeStart( ticks );

		internal void SetEnd( long ticks ) => AppState2.Tracker.SetRangeEnd( ticks );

		internal void SetMode( AppMode mode ) => AppState2.Tracker.SetMode( mode );

		internal void Commit() {
			AppState2.Tracker.ApplyAdjustment();
			if( !AppState2.Tracker.Visible ) tool.Close( true );
		}

		internal void Exit( bool keep ) {
			if( !keep ) AppState2.Tracker.Hide();
			tool.Close( keep );
		}
	}
}	// PaletteTool
