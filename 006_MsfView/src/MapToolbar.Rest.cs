using System;

public partial class MapToolbar
{
	/// <summary>
	/// Enables the camera buttons only while a view is bound, the camera-type buttons only for a
	/// CameraController, and checks the camera-type button of the active kind.
	/// </summary>
	private void onCameraChanged(object sender, EventArgs e)
	{
		bool bound = _View != null;
		foreach (object button in new object[] { ZoomInButton, ZoomOutButton, AllViewButton, CameraType, RotateRightButton, RotateUpButton, RotateDownButton, NorthUpButton, PanLeftButton, PanRightButton, PanUpButton, PanDownButton })
		{
			setEnabled(button, bound);
		}
		CameraController controller = _Controller;
		object[] typeButtons = { CameraTypeAButton, CameraTypeBButton, CameraTypeCButton, CameraTypeDButton };
		CameraKind[] kinds = { CameraKind.Planar, CameraKind.Globe, CameraKind.Orbit, CameraKind.Zoom };
		for (int n = 0; n < typeButtons.Length; n++)
		{
			setEnabled(typeButtons[n], controller != null);
			setPressed(typeButtons[n], controller != null && controller.CameraType == kinds[n]);
		}
	}
}
