/*
 * Drag tool for the orbit camera. Mouse down snapshots the camera into dragStart and records which
 * button was pressed. Each drag passes that snapshot to ApplyDrag with true and redraws the
 * overlay. Mouse up passes the live camera with false. Only when that call succeeds are the
 * snapshot and mode cleared, the overlay redrawn and Changed raised.
 */
using System.Windows.Forms;

internal partial class PanTool2 : CameraTool
{
    private OrbitCamera orbitCamera;

    private OrbitCamera dragStart;

    private PanDragMode dragMode;

    internal PanTool2() : base(CameraKind.Orbit)
    {
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // The snapshot is taken before the button test, so even an unhandled button replaces
        // dragStart.
        this.dragStart = this.orbitCamera.Clone();
        MouseButtons mouseButtons = e.Button;
        if (mouseButtons == MouseButtons.Left)
        {
            this.dragMode = PanDragMode.Left;
            return;
        }
        if (mouseButtons == MouseButtons.Right)
        {
            this.dragMode = PanDragMode.Right;
            return;
        }
        // Buttons other than left, right and middle leave dragMode at its previous value.
        if (mouseButtons != MouseButtons.Middle)
        {
            return;
        }
        this.dragMode = PanDragMode.Middle;
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // A false result keeps dragStart and dragMode, so the drag state survives the release.
        if (!this.ApplyDrag(this.orbitCamera, false))
        {
            return;
        }
        this.dragStart = null;
        this.dragMode = PanDragMode.None;
        this.MapControl.DrawOverlay();
        this.RaiseChanged();
    }

    protected override void OnDrag(MouseEventDetails e)
    {
        base.OnDrag(e);
        if (this.dragMode == PanDragMode.None)
        {
            return;
        }
        // Each move hands ApplyDrag the mouse-down snapshot rather than the live camera. The
        // overlay is redrawn only when the call reports success.
        if (!this.ApplyDrag(this.dragStart, true))
        {
            return;
        }
        this.MapControl.DrawOverlay();
    }

    private enum PanDragMode
    {
        None,

        Left,

        Right,

        Middle
    }
}
