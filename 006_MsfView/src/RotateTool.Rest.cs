using System.Drawing;
using System.Windows.Forms;

public partial class RotateTool
{
    /// <summary>
    /// Where the mouse was pressed, then where the last drag step ended.
    /// </summary>
    private Point mouseDownLocation;

    /// <summary>
    /// Keeps the orbit camera: the camera itself, or the controller's orbit camera.
    /// </summary>
    private void SetCamera(ICamera value)
    {
        this.camera = value;
        this.orbitCamera = value as OrbitCamera ?? (value as CameraController)?.Orbit;
    }

    /// <summary>
    /// The first move with a button held starts a drag; each move then turns, pans or zooms the
    /// camera by the movement since the last one and redraws.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (this.orbitCamera == null || !this.isMouseDown)
            return;
        if (!this.isDragging) {
            this.isDragging = true;
            this.BeginDrag(e);
        }
        Point location = this.target.MouseLocation;
        int dx = location.X - this.mouseDownLocation.X;
        int dy = location.Y - this.mouseDownLocation.Y;
        this.mouseDownLocation = location;
        double width = System.Math.Max(1, this.Camera.View.Width);
        double degrees = 45.0 / System.Math.Max(1, System.Math.Min(this.Camera.View.Width, this.Camera.View.Height));
        switch (this.mode) {
            case RotateTool.RotateToolMode.RotateMode:
                this.orbitCamera.e(dx * degrees, dy * degrees);
                break;
            case RotateTool.RotateToolMode.PanDrag:
                this.orbitCamera.h(-dx * this.orbitCamera.Distance / width, dy * this.orbitCamera.Distance / width);
                break;
            case RotateTool.RotateToolMode.ZoomDrag:
                ZoomInputHandler.HandleDragZoom(dy, this.orbitCamera);
                break;
            default:
                return;
        }
        this.target.Draw();
    }
}
