/// <summary>
/// The other half of StateToggleTool: a left click makes the next pick (first, then second), a
/// left click after both ends the tool with them; the bar's cancel button ends it without.
/// </summary>
partial class StateToggleTool
{
	private ToggleState state;

	private ToolButtonBar buttonBar;

	protected override void
	OnStart() {
		base.OnStart();
		state = ToggleState.None;
		buttonBar = new ToolButtonBar( 0 );
		buttonBar.AddButton( "cancelButton", CancelButton_Click );
		buttonBar.ShowOn( AppState2.MainForm );
	}

	protected override void
	OnEnd( bool isClose ) {
		base.OnEnd( isClose );
		buttonBar.Dispose();
		View.RedrawOverride();
	}

	protected override void
	OnCadLClick( object sender, CadMouseEventArgs e ) {
		base.OnCadLClick( sender, e );

		switch( state ){
		case ToggleState.None : state = ToggleState.First;	 break;
		case ToggleState.First : state = ToggleState.Second;	 break;
		case ToggleState.Second : Close( true );	 return;
		}
		View.RedrawOverride();
	}
}	// StateToggleTool
