using System.Windows.Forms;

internal partial class ZoomTool
{
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (this.zoomCamera == null)
        {
            return;
        }
        this.dragStart = this.zoomCamera.Clone();
        this.dragMode = ZoomDragMode.Drag;
    }

    /// <summary>
    /// Zooms by the vertical drag, one small step a pixel: down zooms out, up zooms in. Returns
    /// false when no drag is in progress.
    /// </summary>
    private bool ApplyZoom(ZoomCamera camera, bool preview)
    {
        if (this.dragMode == ZoomDragMode.None || camera == null)
        {
            return false;
        }
        ZoomInputHandler.HandleDragZoom(this.DragOffset(preview).Height, camera);
        return true;
    }
}
