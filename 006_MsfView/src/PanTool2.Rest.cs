using System.Drawing;

internal partial class PanTool2
{
    protected override void OnCameraChanged()
    {
        base.OnCameraChanged();
        this.orbitCamera = this.Camera as OrbitCamera ?? (this.Camera as CameraController)?.Orbit;
    }

    protected override void OnLayerChanged()
    {
        base.OnLayerChanged();
        this.dragMode = PanDragMode.None;
    }

    /// <summary>
    /// Left drag moves the orbit center with the mouse, right drag zooms, middle drag turns the
    /// view. Returns false when no drag is in progress.
    /// </summary>
    private bool ApplyDrag(OrbitCamera camera, bool preview)
    {
        if (this.dragMode == PanDragMode.None || camera == null)
        {
            return false;
        }
        Size offset = this.DragOffset(preview);
        switch (this.dragMode)
        {
            case PanDragMode.Left:
                double unit = camera.Distance / System.Math.Max(1, this.MapControl.ClientSize.Width);
                camera.h(-offset.Width * unit, offset.Height * unit);
                break;
            case PanDragMode.Right:
                ZoomInputHandler.HandleDragZoom(offset.Height, camera);
                break;
            case PanDragMode.Middle:
                camera.e(offset.Width * this.DegreesPerPixel(), offset.Height * this.DegreesPerPixel());
                break;
        }
        return true;
    }
}
