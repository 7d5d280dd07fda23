using System.Drawing;
using ZalriZo.Data;
using DialogState = Msf.Geometry.Segment;

/// <summary>
/// The other half of SubviewDragTool: the line being drawn, the saved subview line picked for
/// editing (Shift-click near one of its ends), the step, the bar with its four step buttons and
/// cancel, and the line drawn over the view.
/// </summary>
partial class SubviewDragTool
{
	/// <summary>
	/// How near (in pixels) a Shift-click must be to a saved line's end to pick it.
	/// </summary>
	private const double PickDistance = 8.0;

	private DialogState line;

	private SubviewLine editingLine;

	private DragState state;

	private ToolButtonBar buttonBar;

	protected override void
	OnStart() {
		base.OnStart();
		state = DragState.None;
		editingLine = null;
		buttonBar = new ToolButtonBar( 4 );
		buttonBar.AddButton( "cancelButton", CancelButton_Click );
		buttonBar.ShowOn( AppState2.MainForm );
		UpdateButtons();
		View.OverlayDrawing += OnOverlayDrawing;
	}

	protected override void
	OnEnd( bool isClose ) {
		base.OnEnd( isClose );
		View.OverlayDrawing -= OnOverlayDrawing;
		buttonBar.Dispose();
		View.RedrawOverride();
	}

	/// <summary>
	/// Picks the saved line with an end nearest the mouse, within PickDistance pixels.
	/// </summary>
	private bool
	TryPickExisting() {
		SubviewLine best = null;
		double bestDistance = PickDistance * PickDistance;
		foreach( SubviewLine saved in AppState2.Locale.Data.SubviewLines ){
			double d = System.Math.Min( ViewScreen.MouseDistanceSquared( View, saved.SX, saved.SY ), ViewScreen.MouseDistanceSquared( View, saved.EX, saved.EY ) );
			if( d <= bestDistance ){
				bestDistance = d;
				best = saved;
			}
		}
		if( best == null ) return false;
		editingLine = best;
		line = new DialogState( best.SX, best.SY, best.EX, best.EY );
		return true;
	}

	private void
	OnOverlayDrawing( object sender, ViewOverlayEventArgs e ) {
		if( state == DragState.None ) return;
		PointF start = ViewScreen.ToScreen( View, line.Start.X, line.Start.Y );
		PointF end = ViewScreen.ToScreen( View, line.End.X, line.End.Y );
		using( var pen = new Pen( Color.Yellow, 2f ) ){
			e.Graphics.DrawLine( pen, start, end );
		}
	}
}	// SubviewDragTool
