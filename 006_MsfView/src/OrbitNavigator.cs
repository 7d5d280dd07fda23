using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Mouse tool of the globe camera: the wheel zooms; a left or middle drag turns the globe (Ctrl:
/// pans, Shift: zooms); a right drag pans (Shift: zooms); in the zoom-center and pan modes a left
/// click centres the view on the point (and zooms), a right click leaves the mode, and a middle
/// click centres unless a handler of <see cref="a" /> cancels it.
/// </summary>
public class OrbitNavigator : NavigatorTool
{
    private CameraController setup;

    /// <summary>
    /// Raised before a middle click centres the view; setting Cancel stops it.
    /// </summary>
    public event CancelEventHandler a;

    /// <summary>
    /// The view this tool listens to and redraws. It must be a Control.
    /// </summary>
    public IDrawable o
    {
        get { return this.Target; }
        set { this.Target = value; }
    }

    /// <summary>
    /// The camera setup; this tool works on its globe camera.
    /// </summary>
    public CameraController p
    {
        get { return this.setup; }
        set { this.setup = value; }
    }

    private RotatingCamera Camera => this.setup?.Globe;

    protected override ICamera ViewCamera => this.Camera;

    protected override NavigatorMode DragModeFor(MouseButtons button)
    {
        if (button == MouseButtons.Right)
            return MapCanvas.IsShiftDown() ? NavigatorMode.ZoomDrag : NavigatorMode.PanDrag;
        if (this.Mode == NavigatorMode.Pan && button != MouseButtons.Middle)
            return NavigatorMode.PanDrag;
        if (button != MouseButtons.Left && button != MouseButtons.Middle)
            return NavigatorMode.None;
        if (MapCanvas.IsControlDown())
            return NavigatorMode.PanDrag;
        if (MapCanvas.IsShiftDown())
            return NavigatorMode.ZoomDrag;
        return NavigatorMode.RotateDrag;
    }

    protected override bool Drag(int dx, int dy)
    {
        RotatingCamera camera = this.Camera;
        double width = Math.Max(1, camera.View.Width);
        double degrees = 45.0 / Math.Max(1, Math.Min(camera.View.Width, camera.View.Height));
        switch (this.Mode)
        {
            case NavigatorMode.RotateDrag:
                camera.Rotate(dx * degrees, dy * degrees);
                return true;
            case NavigatorMode.PanDrag:
                camera.Move(-dx * camera.Zoom / width, dy * camera.Zoom / width);
                return true;
            default:
                return false;
        }
    }

    protected override void OnMiddleClick(MouseEventArgs e)
    {
        CancelEventArgs cancelArgs = new CancelEventArgs();
        this.a?.Invoke(this, cancelArgs);
        if (!cancelArgs.Cancel)
            base.OnMiddleClick(e);
    }

    /// <summary>
    /// Moves the view center to the clicked point, the view width being the camera's zoom.
    /// </summary>
    protected override void CenterOnPoint(MouseEventArgs e)
    {
        RotatingCamera camera = this.Camera;
        double unit = camera.Zoom / Math.Max(1, camera.View.Width);
        camera.Move((e.X - camera.View.Width / 2.0) * unit, (camera.View.Height / 2.0 - e.Y) * unit);
    }
}
