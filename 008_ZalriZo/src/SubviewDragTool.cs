/*
 * Lets the user draw a line in the view: one click starts it, mouse moves stretch it, and a second
 * click places it. A third click saves it with a width and closes the tool. A shift-click that
 * picks an existing line jumps straight to Placed. Right click steps back one state.
 */
using System;
using System.Windows.Forms;

using MsfView;

partial class SubviewDragTool : CadToolBase
{
	protected override void
	OnCadLClick( object sender, CadMouseEventArgs e ) {
		base.OnCadLClick( sender, e );

		if( ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift && TryPickExisting() ){
			state = DragState.Placed;
			View.RedrawOverride();
			UpdateButtons();
			return;
		}

		switch( state ){
		case DragState.None: 
            // Both ends start at the click point, so the line has zero length until the mouse
            // moves.
            line.Start = line.End = View.GetMouseXyz( 1e-10 ).XY;
			state = DragState.Dragging;
			break;
		case DragState.Dragging:
			state = DragState.Placed;
			break;
		case DragState.Placed: 
            // A picked line keeps its own width, while a new line takes the session default.
            AppState2.Config.SaveSubviewLine( in line, editingLine?.Width ?? AppState2.Session.DefaultWidth );
			Close( true );
			return;
		}
        View.RedrawOverride();
    }

	protected override void
	OnCadRClick( object sender, CadMouseEventArgs e ) {
		base.OnCadRClick( sender, e );

        // Dropping a picked line sets Dragging, which the switch below then turns into None, so
        // the net result is an empty state rather than Dragging.
        if (editingLine != null) 
		{
            state = DragState.Dragging;
            editingLine = null;
			UpdateButtons();
        } 

        switch ( state ) 
		{
		case DragState.None: 
			Close( false );
			break;
		case DragState.Dragging:
			state = DragState.None;
			break;
		case DragState.Placed:
			state = DragState.Dragging;
			break;
		}
        View.RedrawOverride();
    }

	protected override void
	OnMouseMove( object sender, CadMouseEventArgs e ) {
		base.OnMouseMove( sender, e );

		if( state == DragState.Dragging ){
            // Only the end follows the mouse, and the start stays where the first click put it.
            line.End = View.GetMouseXyz( 1e-10 ).XY;
            View.RedrawOverride();
		}
	}

	protected override void
	OnMouseLeave( object sender, EventArgs e ) {
		base.OnMouseLeave( sender, e );
        View.RedrawOverride();
	}

	private void
	CancelButton_Click( object sender, EventArgs e ) {
		Close ( false );
    }

	private void
	UpdateButtons() {
        if (AppState2.Locale.Data.SubviewLines.Count == 0)
        {
            buttonBar.SelectButton( 0 );
            buttonBar.SetButtonEnabled( 0, false );
            return;
        }

        if (editingLine == null)
        {
            buttonBar.SelectButton( 1 );
            buttonBar.SetButtonEnabled(1, false);
        }
        else
        {
            buttonBar.SelectButton( 2 );
            buttonBar.SetButtonEnabled( 3, true );
        }
	}
}	// SubviewDragTool
