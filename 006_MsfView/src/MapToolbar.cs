/*
 * Wires arbitrary toolbar components to a camera and a redraw target through reflection rather
 * than a fixed control type. Each button property hooks the component's Click event to a handler
 * that either moves the camera and redraws the overlay, or hands a mode to the mouse tool. Setting
 * Overlay to a CameraSource binds MapView and MouseController from it, and MapView listens to a
 * CameraController's Changed event. The mouse tool's MouseModeChanged event keeps the Checked
 * state of the zoom-center, zoom-window and pan buttons in step.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

public partial class MapToolbar : Component, ISupportInitialize
{
	/// <summary>
	/// Camera that button and shortcut actions call directly, with no null check, so it has to be
	/// bound before any of them fires.
	/// </summary>
	private ICamera _View;

	private IDrawable _Draw;

	/// <summary>
	/// Holds the same object as _View when the camera is a CameraController, and null otherwise;
	/// the camera-type buttons do nothing while it is null.
	/// </summary>
	private CameraController _Controller;

	/// <summary>
	/// Mouse tool whose mode changes drive the pressed state of the buttons; the zoom-center,
	/// zoom-window and pan buttons delegate to it.
	/// </summary>
	private IMouseTool _ICameraAction;

	private Component _ZoomInButton;

	private Component _ZoomOutButton;

	private Component _ZoomCenterButton;

	private Component _ZoomWindowButton;

	private Component _ZoomAllButton;

	private Component _PanButton;

	private Component _RotateLeftButton;

	private Component _RotateRightButton;

	private Component _RotateUpButton;

	private Component _RotateDownButton;

	private Component _NorthUpButton;

	private Component _PanLeftButton;

	private Component _PanRightButton;

	private Component _PanUpButton;

	private Component _PanDownButton;

	private Component _CameraTypeAButton;

	private Component _CameraTypeBButton;

	private Component _CameraTypeCButton;

	private Component _CameraTypeDButton;

	/// <summary>
	/// Setting goes through bindView so the Changed subscription moves along with the camera.
	/// </summary>
	public ICamera MapView
	{
		get
		{
			return _View;
		}
		set
		{
			bindView(value);
		}
	}

	/// <summary>
	/// Setting a CameraSource here also replaces MapView and MouseController with the source's
	/// camera and tool.
	/// </summary>
	public IDrawable Overlay
	{
		get
		{
			return _Draw;
		}
		set
		{
			bindOverlay(value);
		}
	}

	public IMouseTool MouseController
	{
		get
		{
			return _ICameraAction;
		}
		set
		{
			bindMouseController(value);
		}
	}

	/// <summary>
	/// Any component with a Click event works here. A component without one is still stored, but
	/// its handler is never attached.
	/// </summary>
	[Category("Buttons")]
	public Component ZoomInButton
	{
		get
		{
			return _ZoomInButton;
		}
		set
		{
			bindButton(ref _ZoomInButton, value, performZoomInButton);
		}
	}

	[Category("Buttons")]
	public Component ZoomOutButton
	{
		get
		{
			return _ZoomOutButton;
		}
		set
		{
			bindButton(ref _ZoomOutButton, value, performZoomOutButton);
		}
	}

	[Category("Buttons")]
	public Component ZoomCenterButton
	{
		get
		{
			return _ZoomCenterButton;
		}
		set
		{
			bindButton(ref _ZoomCenterButton, value, performZoomCenterButton);
		}
	}

	[Category("Buttons")]
	public Component ZoomWindowButton
	{
		get
		{
			return _ZoomWindowButton;
		}
		set
		{
			bindButton(ref _ZoomWindowButton, value, performZoomWindowButton);
		}
	}

	[Category("Buttons")]
	public Component AllViewButton
	{
		get
		{
			return _ZoomAllButton;
		}
		set
		{
			bindButton(ref _ZoomAllButton, value, performZoomAllButton);
		}
	}

	[Category("Buttons")]
	public Component PanButton
	{
		get
		{
			return _PanButton;
		}
		set
		{
			bindButton(ref _PanButton, value, performPanButton);
		}
	}

	/// <summary>
	/// Holds the component bound to the rotate-left action, stored in _RotateLeftButton.
	/// </summary>
	[Category("Buttons")]
	public Component CameraType
	{
		get
		{
			return _RotateLeftButton;
		}
		set
		{
			bindButton(ref _RotateLeftButton, value, performRotateLeftButton);
		}
	}

	[Category("Buttons")]
	public Component RotateRightButton
	{
		get
		{
			return _RotateRightButton;
		}
		set
		{
			bindButton(ref _RotateRightButton, value, performRotateRightButton);
		}
	}

	[Category("Buttons")]
	public Component RotateUpButton
	{
		get
		{
			return _RotateUpButton;
		}
		set
		{
			bindButton(ref _RotateUpButton, value, performRotateUpButton);
		}
	}

	[Category("Buttons")]
	public Component RotateDownButton
	{
		get
		{
			return _RotateDownButton;
		}
		set
		{
			bindButton(ref _RotateDownButton, value, performRotateDownButton);
		}
	}

	[Category("Buttons")]
	public Component NorthUpButton
	{
		get
		{
			return _NorthUpButton;
		}
		set
		{
			bindButton(ref _NorthUpButton, value, performNorthUpButton);
		}
	}

	[Category("Buttons")]
	public Component PanLeftButton
	{
		get
		{
			return _PanLeftButton;
		}
		set
		{
			bindButton(ref _PanLeftButton, value, performPanLeftButton);
		}
	}

	[Category("Buttons")]
	public Component PanRightButton
	{
		get
		{
			return _PanRightButton;
		}
		set
		{
			bindButton(ref _PanRightButton, value, performPanRightButton);
		}
	}

	[Category("Buttons")]
	public Component PanUpButton
	{
		get
		{
			return _PanUpButton;
		}
		set
		{
			bindButton(ref _PanUpButton, value, performPanUpButton);
		}
	}

	[Category("Buttons")]
	public Component PanDownButton
	{
		get
		{
			return _PanDownButton;
		}
		set
		{
			bindButton(ref _PanDownButton, value, performPanDownButton);
		}
	}

	[Category("Buttons")]
	public Component CameraTypeAButton
	{
		get
		{
			return _CameraTypeAButton;
		}
		set
		{
			bindButton(ref _CameraTypeAButton, value, performCameraTypeAButton);
		}
	}

	[Category("Buttons")]
	public Component CameraTypeBButton
	{
		get
		{
			return _CameraTypeBButton;
		}
		set
		{
			bindButton(ref _CameraTypeBButton, value, performCameraTypeBButton);
		}
	}

	[Category("Buttons")]
	public Component CameraTypeCButton
	{
		get
		{
			return _CameraTypeCButton;
		}
		set
		{
			bindButton(ref _CameraTypeCButton, value, performCameraTypeCButton);
		}
	}

	[Category("Buttons")]
	public Component CameraTypeDButton
	{
		get
		{
			return _CameraTypeDButton;
		}
		set
		{
			bindButton(ref _CameraTypeDButton, value, performCameraTypeDButton);
		}
	}

	public void BeginInit()
	{
	}

	/// <summary>
	/// Runs the camera-changed handling once, after the designer has set every property.
	/// </summary>
	public void EndInit()
	{
		RaiseViewChanged();
	}

	public void RaiseViewChanged()
	{
		onCameraChanged(this, EventArgs.Empty);
	}

	/// <summary>
	/// Only Alt combined with keypad 4, 6, 8 or 2 pans. The match is exact, so Alt+Shift+NumPad4
	/// falls to the default case and returns without redrawing.
	/// </summary>
	public void HandleShortcut(Keys keys)
	{
		switch (keys)
		{
		case Keys.NumPad4 | Keys.Alt:
			_View.PanLeft();
			break;
		case Keys.NumPad6 | Keys.Alt:
			_View.PanRight();
			break;
		case Keys.NumPad8 | Keys.Alt:
			_View.PanUp();
			break;
		case Keys.NumPad2 | Keys.Alt:
			_View.PanDown();
			break;
		default:
			return;
		}
		_Draw?.Draw();
	}

	/// <summary>
	/// Moves the Click subscription from the old component to the new one; assigning the same
	/// component again does nothing, so a handler is never added twice.
	/// </summary>
	private void bindButton(ref Component field, Component value, EventHandler method)
	{
		Component ZoomInButton = field;
		Component NewValue = value;
		if (ZoomInButton != NewValue)
		{
			EventInfo eventInfo = null;
			if (ZoomInButton != null)
			{
				eventInfo = ZoomInButton.GetType().GetEvent("Click");
				if (eventInfo != null)
				{
					// Removal matches the earlier subscription because a delegate rebuilt from the
					// same target and method compares equal to the one that was added.
					eventInfo.RemoveEventHandler(ZoomInButton, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method.Method));
				}
			}
			if (NewValue != null)
			{
				EventInfo eventInfo2 = NewValue.GetType().GetEvent("Click");
				if (eventInfo2 != null)
				{
					// The delegate is created with the component's own event handler type, so
					// Click events whose type is not EventHandler can bind when the signature is
					// compatible.
					eventInfo2.AddEventHandler(NewValue, Delegate.CreateDelegate(eventInfo2.EventHandlerType, this, method.Method));
				}
			}
			// The field is updated even when neither component exposes Click.
			field = NewValue;
		}
	}

	private void performZoomInButton(object sender, EventArgs e)
	{
		_View.ZoomIn();
		_Draw?.Draw();
	}

	private void performZoomOutButton(object sender, EventArgs e)
	{
		_View.ZoomOut();
		_Draw?.Draw();
	}

	/// <summary>
	/// Hands the action to the mouse tool without redrawing; MouseController must be set first.
	/// </summary>
	private void performZoomCenterButton(object sender, EventArgs e)
	{
		MouseController.ZoomCenter();
	}

	private void performZoomWindowButton(object sender, EventArgs e)
	{
		MouseController.ZoomWindow();
	}

	private void performZoomAllButton(object sender, EventArgs e)
	{
		_View.AllView();
		_Draw?.Draw();
	}

	private void performPanButton(object sender, EventArgs e)
	{
		MouseController.Pan();
	}

	/// <summary>
	/// Each camera-type button acts only when the camera is a CameraController, switching its
	/// CameraType and then redrawing.
	/// </summary>
	private void performCameraTypeAButton(object sender, EventArgs e)
	{
		CameraController controller = _Controller;
		if (controller != null)
		{
			_Controller.CameraType = CameraKind.Planar;
			_Draw?.Draw();
		}
	}

	private void performCameraTypeBButton(object sender, EventArgs e)
	{
		CameraController controller = _Controller;
		if (controller != null)
		{
			_Controller.CameraType = CameraKind.Globe;
			_Draw?.Draw();
		}
	}

	private void performCameraTypeCButton(object sender, EventArgs e)
	{
		CameraController controller = _Controller;
		if (controller != null)
		{
			_Controller.CameraType = CameraKind.Orbit;
			_Draw?.Draw();
		}
	}

	private void performCameraTypeDButton(object sender, EventArgs e)
	{
		CameraController controller = _Controller;
		if (controller != null)
		{
			_Controller.CameraType = CameraKind.Zoom;
			_Draw?.Draw();
		}
	}

	private void performRotateLeftButton(object sender, EventArgs e)
	{
		_View.RotateLeft();
		_Draw?.Draw();
	}

	private void performRotateRightButton(object sender, EventArgs e)
	{
		_View.RotateRight();
		_Draw?.Draw();
	}

	private void performRotateUpButton(object sender, EventArgs e)
	{
		_View.RotateUp();
		_Draw?.Draw();
	}

	private void performRotateDownButton(object sender, EventArgs e)
	{
		_View.RotateDown();
		_Draw?.Draw();
	}

	private void performNorthUpButton(object sender, EventArgs e)
	{
		_View.NorthUp();
		_Draw?.Draw();
	}

	private void performPanLeftButton(object sender, EventArgs e)
	{
		_View.PanLeft();
		_Draw?.Draw();
	}

	private void performPanRightButton(object sender, EventArgs e)
	{
		_View.PanRight();
		_Draw?.Draw();
	}

	private void performPanUpButton(object sender, EventArgs e)
	{
		_View.PanUp();
		_Draw?.Draw();
	}

	private void performPanDownButton(object sender, EventArgs e)
	{
		_View.PanDown();
		_Draw?.Draw();
	}

	private void onMouseModeChanged(object sender, EventArgs e)
	{
		// Only None unchecks the three mode buttons. Entering a mode checks just its own button,
		// and Rotate changes none.
		switch (_ICameraAction.MouseMode)
		{
		case MouseMode.None:
			setPressed(ZoomCenterButton, pressed: false);
			setPressed(ZoomWindowButton, pressed: false);
			setPressed(PanButton, pressed: false);
			break;
		case MouseMode.ZoomCenter:
			setPressed(ZoomCenterButton, pressed: true);
			break;
		case MouseMode.ZoomWindow:
			setPressed(ZoomWindowButton, pressed: true);
			break;
		case MouseMode.Pan:
			setPressed(PanButton, pressed: true);
			break;
		case MouseMode.Rotate:
			break;
		}
	}

	private void bindView(ICamera value)
	{
		ICamera oView = _View;
		ICamera oNewView = value;
		// Unsubscribing uses the current _View before it is replaced. The notification with a null
		// sender and null args runs even when the new camera is null.
		if (oView != oNewView)
		{
			if (_View is CameraController oldController)
			{
				oldController.Changed -= onCameraChanged;
			}
			_Controller = value as CameraController;
			if (_Controller != null)
			{
				_Controller.Changed += onCameraChanged;
			}
			_View = value;
			onCameraChanged(null, null);
		}
	}

	private void bindOverlay(IDrawable value)
	{
		IDrawable oDraw = _Draw;
		IDrawable oNewDraw = value;
		if (oDraw != oNewDraw)
		{
			// Clearing both properties first detaches their event subscriptions from the previous
			// source before the new source's camera and tool are bound. A non-CameraSource overlay
			// that replaces another non-CameraSource leaves both properties as they were.
			if (_Draw is CameraSource)
			{
				MapView = null;
				MouseController = null;
			}
			_Draw = value;
			if (_Draw is CameraSource source)
			{
				MapView = source.Camera;
				MouseController = source.CameraAction;
			}
		}
	}

	private void bindMouseController(IMouseTool value)
	{
		IMouseTool oICameraAction = _ICameraAction;
		IMouseTool oNewCameraAction = value;
		// Setting the same tool again is ignored, so its MouseModeChanged handler is not added
		// twice.
		if (oICameraAction != oNewCameraAction)
		{
			if (_ICameraAction != null)
			{
				_ICameraAction.MouseModeChanged -= onMouseModeChanged;
			}
			if (value != null)
			{
				value.MouseModeChanged += onMouseModeChanged;
			}
			_ICameraAction = value;
		}
	}

	/// <summary>
	/// Sets an Enabled property by reflection when the object has one; otherwise, or for null,
	/// nothing happens.
	/// </summary>
	private static void setEnabled(object pThis, bool enabled)
	{
		if (pThis != null)
		{
			PropertyInfo property = pThis.GetType().GetProperty("Enabled");
			if (property != null)
			{
				property.SetValue(pThis, enabled, null);
			}
		}
	}

	/// <summary>
	/// Shows the pressed state through a Checked property found by reflection; null objects and
	/// objects without Checked are ignored.
	/// </summary>
	private static void setPressed(object pThis, bool pressed)
	{
		if (pThis != null)
		{
			PropertyInfo property = pThis.GetType().GetProperty("Checked");
			if (property != null)
			{
				property.SetValue(pThis, pressed, null);
			}
		}
	}
}
