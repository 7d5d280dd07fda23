/*
 * Steps a three-level state back on right click, from Second to First to None, and closes without
 * saving when it is already at None; right clicks and mouse leaves redraw the overlay.
 */
using System;
using System.Windows.Forms;

using MsfView;

partial class StateToggleTool : CadToolBase
{
	protected override void
	OnCadRClick( object sender, CadMouseEventArgs e ) {
		base.OnCadRClick( sender, e );

		switch( state ){
		case ToggleState.None : Close( false );	 break;
		case ToggleState.First : state = ToggleState.None;	 break;
		case ToggleState.Second : state = ToggleState.First;	 break;
		}
        View.RedrawOverride();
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

}	// StateToggleTool
