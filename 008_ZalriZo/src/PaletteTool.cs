/*
 * Walks the user through choosing a range in three steps held in rangeEditor.Mode: SelectStart,
 * SelectEnd, then Confirm, where the range is committed. Left click or Return moves one step
 * forward, and right click or Escape moves one step back. Stepping back from SelectStart exits the
 * editor without saving. A click takes its position from hoverCursor, which is cleared after each
 * click so it is not reused, while arrow keys nudge the edge chosen in the current step.
 */
using System;
using System.Windows.Forms;

using MsfView;
using ZalriZo.Properties;

using AppMode  =AppState.AppMode;

partial class PaletteTool : CadToolBase {
	protected override void
	OnStart() {
		base.OnStart();
		// A new segment is opened unless an edit is already open (the tool then works on that).
		AppState2.Tracker.Show( true );
		// Added here and removed in OnEnd, so each start must be paired with one end.
		View.OverlayDrawing += OnOverlayDrawing;
		AppState2.Guide.Show(Resources.ghy);
	}

	protected override void
	OnEnd( bool isClose ) {
		base.OnEnd( isClose );
		View.OverlayDrawing -= OnOverlayDrawing;
		AppState2.Guide.Clear();
	}

	protected override void
	OnCadLClick( object sender, CadMouseEventArgs e ) {
		base.OnCadLClick( sender, e );

		switch( rangeEditor.Mode ){
		case AppMode.SelectStart :
			// With no hover position the start keeps its old value, but the mode still advances.
			if( hoverCursor != null )	rangeEditor.SetStart( hoverCursor.Ticks );
			hoverCursor  = null;
			rangeEditor.SetMode( AppMode.SelectEnd );
			break;
		case AppMode.SelectEnd :
			if( hoverCursor != null )	rangeEditor.SetEnd( hoverCursor.Ticks );
			hoverCursor  = null;
			rangeEditor.SetMode( AppMode.Confirm );
			break;
		case AppMode.Confirm :
			rangeEditor.Commit();
			break;
		}
	}

	protected override void
	OnCadRClick( object sender, CadMouseEventArgs e ) {
		base.OnCadRClick( sender, e );

		switch( rangeEditor.Mode ){
		case AppMode.SelectStart :  rangeEditor.Exit( false );		 break;
		case AppMode.SelectEnd :  rangeEditor.SetMode( AppMode.SelectStart );  hoverCursor  = null;  break;
		case AppMode.Confirm :  rangeEditor.SetMode( AppMode.SelectEnd );		 break;
		}
	}

	protected override void
	OnMouseLeave( object sender, EventArgs e ) {
		base.OnMouseLeave( sender, e );
		if( hoverCursor != null ){
			hoverCursor  = null;
			View.RedrawOverride();
		}
	}

	protected override bool
	OnMessage( string messageName, object param ) {
		// Only this one message name is handled, and its param is cast to the pressed key; any
		// other message returns false.
		if( messageName == ResourceStrings.Get( 42877 ) ){
			Keys  k  =(Keys)param;

			switch( k ){
			case Keys.Left :	MoveRangeEdge( -1000000L );	return true;

			case Keys.Right :	MoveRangeEdge(  1000000L );	return true;

			case Keys.Escape :
				hoverCursor = null;
				switch( rangeEditor.Mode ){
				case AppMode.SelectStart :  rangeEditor.Exit( false );  	 break;
				case AppMode.SelectEnd :  rangeEditor.SetMode( AppMode.SelectStart );  break;
				case AppMode.Confirm :  rangeEditor.SetMode( AppMode.SelectEnd );	 break;
				}
				return true;

			case Keys.Return :
				hoverCursor = null;
				switch( rangeEditor.Mode ){
				case AppMode.SelectStart :
				// Mode + 1 relies on SelectEnd following SelectStart in the enum.
				case AppMode.SelectEnd :  rangeEditor.SetMode( rangeEditor.Mode + 1 );	break;
				case AppMode.Confirm :  rangeEditor.Commit();				break;
				}
				return true;

			case Keys.Shift | Keys.Left :
				// Shift moves the edge ten times as far as a plain arrow.
				MoveRangeEdge( -10000000L );
				return true;

			case Keys.Shift | Keys.Right :
				MoveRangeEdge( 10000000L );
				return true;
			}
		}
		return false;
	}

	// private

	private void
	MoveRangeEdge( long delta ) {
		switch( rangeEditor.Mode ){
		case AppMode.SelectStart :
			// Clamped so the start never passes the end: start 5,000,000, end 5,500,000 and delta
			// 1,000,000 give Min(5,500,000, 6,000,000) = 5,500,000. In Confirm no edge moves.
			rangeEditor.SetStart( Math.Min( rangeEditor.Range.End, rangeEditor.Range.Start + delta ) );
			break;
		case AppMode.SelectEnd :
			// Clamped the same way so the end never falls below the start.
			rangeEditor.SetEnd( Math.Max( rangeEditor.Range.Start, rangeEditor.Range.End + delta ) );
			break;
		}
	}
}	// PaletteTool
