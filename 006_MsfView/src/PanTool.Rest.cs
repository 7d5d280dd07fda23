using System.Drawing;
using System.Windows.Forms;

public partial class PanTool
{
    /// <summary>
    /// Where the mouse was pressed, then where the last drag step ended.
    /// </summary>
    private Point mouseDownLocation;

    /// <summary>
    /// Keeps the zoom camera: the camera itself, or the controller's zoom camera.
    /// </summary>
    private void SetCamera(ICamera value)
    {
        this.camera = value;
        this.zoomCamera = value as ZoomCamera2 ?? (value as CameraController)?.Zoom;
    }

    /// <summary>
    /// The first move with a button held starts a drag; each move then pans or zooms the camera by
    /// the movement since the last one and redraws.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (this.zoomCamera == null || !this.isMouseDown)
            return;
        if (!this.isDragging)
        {
            this.isDragging = true;
            this.BeginDrag(e);
        }
        Point location = this.target.MouseLocation;
        int dx = location.X - this.mouseDownLocation.X;
        int dy = location.Y - this.mouseDownLocation.Y;
        this.mouseDownLocation = location;
        switch (this.mode)
        {
            case PanTool.PanToolMode.PanMode:
            case PanTool.PanToolMode.PanDrag:
                this.zoomCamera.g(dx, -dy);
                break;
            case PanTool.PanToolMode.ZoomDrag:
                ZoomInputHandler.HandleDragZoom(dy, this.zoomCamera);
                break;
            default:
                return;
        }
        this.target.Draw();
    }
}
