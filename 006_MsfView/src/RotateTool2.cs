/*
 * Drag tool for the globe camera, built in the same way as the orbit pan tool. Mouse down clones
 * the rotating camera into dragStart and records the button. Each drag calls ApplyDrag on that
 * snapshot with true and redraws the overlay on success. Mouse up calls it on the live camera with
 * false. When that succeeds, the snapshot and mode are reset, the overlay redrawn and Changed
 * raised.
 */
using System.Windows.Forms;

internal partial class RotateTool2 : CameraTool
{
    private RotatingCamera rotatingCamera;

    private RotatingCamera dragStart;

    private RotateDragMode dragMode;

    internal RotateTool2() : base(CameraKind.Globe)
    {
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // The clone is made before the button is checked, so an unhandled button still replaces
        // the snapshot.
        this.dragStart = this.rotatingCamera.Clone();
        MouseButtons mouseButtons = e.Button;
        if (mouseButtons == MouseButtons.Left)
        {
            this.dragMode = RotateDragMode.Left;
            return;
        }
        if (mouseButtons == MouseButtons.Right)
        {
            this.dragMode = RotateDragMode.Right;
            return;
        }
        // Any other button keeps the previous dragMode.
        if (mouseButtons != MouseButtons.Middle)
        {
            return;
        }
        this.dragMode = RotateDragMode.Middle;
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // A false result leaves the drag state in place.
        if (!this.ApplyDrag(this.rotatingCamera, false))
        {
            return;
        }
        this.dragStart = null;
        this.dragMode = RotateDragMode.None;
        this.MapControl.DrawOverlay();
        this.RaiseChanged();
    }

    protected override void OnDrag(MouseEventDetails e)
    {
        base.OnDrag(e);
        // Moves with no button recorded are ignored.
        if (this.dragMode == RotateDragMode.None)
        {
            return;
        }
        if (!this.ApplyDrag(this.dragStart, true))
        {
            return;
        }
        this.MapControl.DrawOverlay();
    }

    private enum RotateDragMode
    {
        None,

        Left,

        Right,

        Middle
    }
}
