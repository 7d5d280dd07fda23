/*
 * Binds the globe drag tool to a rotating camera, taken directly or from a controller's globe,
 * drops any drag when the layer changes, and turns a drag offset into a turn, zoom or move by
 * button.
 */
using System.Drawing;

internal partial class RotateTool2
{
    protected override void OnCameraChanged()
    {
        base.OnCameraChanged();
        this.rotatingCamera = this.Camera as RotatingCamera ?? (this.Camera as CameraController)?.Globe;
    }

    protected override void OnLayerChanged()
    {
        base.OnLayerChanged();
        // ApplyDrag then returns false until a new drag mode is set.
        this.dragMode = RotateDragMode.None;
    }

    /// <summary>
    /// Left drag turns the globe, right drag zooms, middle drag moves it. Returns false when no
    /// drag is in progress.
    /// </summary>
    private bool ApplyDrag(RotatingCamera camera, bool preview)
    {
        if (this.dragMode == RotateDragMode.None || camera == null)
        {
            return false;
        }
        Size offset = this.DragOffset(preview);
        switch (this.dragMode)
        {
            case RotateDragMode.Left:
                camera.Rotate(offset.Width * this.DegreesPerPixel(), offset.Height * this.DegreesPerPixel());
                break;
            case RotateDragMode.Right:
                ZoomInputHandler.HandleDragZoom(offset.Height, camera);
                break;
            case RotateDragMode.Middle:
                // Zoom over client width, with the width at least 1: zoom 800 on a 400-pixel view
                // moves 2 units a pixel.
                double unit = camera.Zoom / System.Math.Max(1, this.MapControl.ClientSize.Width);
                camera.Move(-offset.Width * unit, offset.Height * unit);
                break;
        }
        return true;
    }
}
