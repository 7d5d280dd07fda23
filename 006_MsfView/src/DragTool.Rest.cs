using System.Drawing;

internal partial class DragTool
{
	protected override void OnCameraChanged()
	{
		base.OnCameraChanged();
		_BaseCamera = Camera as ZoomCamera2 ?? (Camera as CameraController)?.Zoom;
	}

	protected override void OnLayerChanged()
	{
		base.OnLayerChanged();
		ClearDragMode();
	}

	/// <summary>
	/// Pan moves the view with the mouse, zoom follows the vertical drag, rotate turns the heading
	/// and tilt. Returns false when no drag is in progress.
	/// </summary>
	private bool UpdateCamera(ZoomCamera2 camera, bool preview)
	{
		if (_Mode == DragMode.None || camera == null)
		{
			return false;
		}
		Size offset = DragOffset(preview);
		switch (_Mode)
		{
		case DragMode.Pan:
			camera.g(offset.Width, -offset.Height);
			break;
		case DragMode.Zoom:
			ZoomInputHandler.HandleDragZoom(offset.Height, camera);
			break;
		case DragMode.Rotate:
			camera.f(offset.Width * DegreesPerPixel(), offset.Height * DegreesPerPixel());
			break;
		}
		return true;
	}
}
