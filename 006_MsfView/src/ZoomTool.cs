/*
 * Zoom tool for the planar camera. It resolves zoomCamera from Camera, either directly when Camera
 * is a ZoomCamera or as a CameraController's Planar camera when the controller is in planar mode.
 * While a drag mode is set, each move calls ApplyZoom on dragStart with true and redraws the
 * overlay. Mouse up applies to the live camera with false and, on success, resets the drag state
 * and raises Changed. A controller change cancels any drag and re-resolves the camera.
 */
using System.Windows.Forms;

internal partial class ZoomTool : CameraTool
{
    private ZoomCamera zoomCamera;

    private ZoomCamera dragStart;

    private ZoomDragMode dragMode;

    internal ZoomTool() : base(CameraKind.Planar)
    {
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        // When ApplyZoom returns false, dragStart and dragMode are kept.
        if (!this.ApplyZoom(this.zoomCamera, false))
        {
            return;
        }
        this.dragStart = null;
        this.dragMode = ZoomDragMode.None;
        this.MapControl.DrawOverlay();
        this.RaiseChanged();
    }

    protected override void OnDrag(MouseEventDetails e)
    {
        base.OnDrag(e);
        if (this.dragMode == ZoomDragMode.None)
        {
            return;
        }
        // Unlike the pan and rotate tools, the result is ignored, so the overlay is redrawn after
        // every move.
        this.ApplyZoom(this.dragStart, true);
        this.MapControl.DrawOverlay();
    }

    protected override void OnCameraChanged()
    {
        base.OnCameraChanged();
        ICamera camera = this.Camera;
        // A null camera clears the resolved camera.
        if (camera == null)
        {
            this.zoomCamera = null;
            return;
        }
        ZoomCamera camera2 = camera as ZoomCamera;
        if (camera2 != null)
        {
            this.zoomCamera = camera2;
            return;
        }
        CameraController controller = camera as CameraController;
        if (controller == null)
        {
            this.zoomCamera = null;
            return;
        }
        // A controller in another mode leaves zoomCamera at its previous value.
        if (controller.CameraType == CameraKind.Planar)
        {
            this.zoomCamera = controller.Planar;
        }
    }

    protected override void OnLayerChanged()
    {
        base.OnLayerChanged();
        // Resetting the mode stops an ongoing drag from reacting to further moves.
        this.dragMode = ZoomDragMode.None;
        CameraController controller = this.Camera as CameraController;
        // CameraTool calls this from OnControllerChanged, which it hooks up when Camera is a
        // CameraController. Here a non-planar controller clears zoomCamera.
        this.zoomCamera = ((controller.CameraType == CameraKind.Planar) ? controller.Planar : null);
    }

    private enum ZoomDragMode
    {
        None,

        Drag,

        Wheel
    }
}
