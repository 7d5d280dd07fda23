/*
 * Turns mouse drags into camera changes. A press copies the base camera and picks pan, zoom or
 * rotate by button. Each drag step updates that copy and redraws the overlay. Release applies the
 * change to the base camera and, only if that succeeds, clears the drag state and raises Changed.
 */
using System.Windows.Forms;

internal partial class DragTool : CameraTool
{
	private enum DragMode
	{
		None,
		Pan,
		Zoom,
		Rotate
	}

	private ZoomCamera2 _BaseCamera;

	private ZoomCamera2 _DragCamera;

	private DragMode _Mode;

	internal DragTool()
		: base(CameraKind.Zoom)
	{
	}

	internal void ClearDragMode()
	{
		_Mode = DragMode.None;
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		_DragCamera = _BaseCamera.Clone();
		// Any other button leaves the previous mode in place.
		switch (e.Button)
		{
		case MouseButtons.Left:
			_Mode = DragMode.Pan;
			break;
		case MouseButtons.Right:
			_Mode = DragMode.Zoom;
			break;
		case MouseButtons.Middle:
			_Mode = DragMode.Rotate;
			break;
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (UpdateCamera(_BaseCamera, false))
		{
			_DragCamera = null;
			_Mode = DragMode.None;
			MapControl.DrawOverlay();
			RaiseChanged();
		}
	}

	protected override void OnDrag(MouseEventDetails e)
	{
		base.OnDrag(e);
		if (_Mode != DragMode.None)
		{
			UpdateCamera(_DragCamera, true);
			MapControl.DrawOverlay();
		}
	}
}
