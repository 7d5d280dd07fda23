using System.Drawing;
using System.Windows.Forms;

internal partial class CameraTool
{
    private Point downLocation;

    private Point lastLocation;

    /// <summary>
    /// A tool is active while its camera, or the controller's active camera, is of its kind.
    /// </summary>
    private bool IsActive()
    {
        return this.camera != null && this.camera.CameraType == this.cameraKind;
    }

    /// <summary>
    /// Records where the drag starts.
    /// </summary>
    protected virtual void OnMouseDown(MouseEventArgs e)
    {
        this.downLocation = e.Location;
        this.lastLocation = e.Location;
    }

    private void OnMapControlDragged(object sender, MouseEventDetails e)
    {
        if (this.IsActive())
        {
            this.OnDrag(e);
        }
    }

    /// <summary>
    /// The mouse movement in pixels since the last preview step, or since the press for the final
    /// step.
    /// </summary>
    protected Size DragOffset(bool preview)
    {
        Point now = this.mapControl.MouseLocation;
        Point from = preview ? this.lastLocation : this.downLocation;
        this.lastLocation = now;
        return new Size(now.X - from.X, now.Y - from.Y);
    }

    /// <summary>
    /// Degrees of turn for one pixel of drag: half the shorter side of the view is 22.5 degrees.
    /// </summary>
    protected double DegreesPerPixel()
    {
        return 45.0 / System.Math.Max(1, System.Math.Min(this.mapControl.ClientSize.Width, this.mapControl.ClientSize.Height));
    }
}
