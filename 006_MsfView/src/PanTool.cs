/*
 * Drives a camera from mouse input on a drawable control. Clicks move the view toward a point or
 * zoom about it, the wheel zooms, and drags switch into short-lived pan or zoom modes. Target
 * hooks the control's mouse and disposal events and claims the drawable's Action. The down, up and
 * wheel handlers do nothing until zoomCamera is set. Every mode change goes through SetMode, and
 * BeginDrag stores the current mode so EndDrag can return to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public partial class PanTool : Component, IMouseTool
{
    private Control control;
    private IDrawable target;
    private ICamera camera;
    private ZoomCamera2 zoomCamera;
    /// <summary>
    /// ZoomCenter3 and Pan3 stay armed across clicks until they are toggled off or cancelled.
    /// PanMode, PanDrag and ZoomDrag last for one drag.
    /// </summary>
    private PanTool.PanToolMode mode;
    private PanTool.PanToolMode previousMode;
    /// <summary>
    /// isDragging decides whether a release ends a drag or counts as a click.
    /// </summary>
    private bool isMouseDown;
    private bool isDragging;
    public event System.EventHandler MouseModeChanged;
    public IDrawable Target {
        get {
            return this.target;
        }
        set {
            this.SetTarget(value);
        }
    }
    public ICamera Camera {
        get {
            return this.camera;
        }
        set {
            this.SetCamera(value);
        }
    }
    [Browsable(false)]
    public MouseMode MouseMode {
        get {
            switch (this.mode) {
            case PanTool.PanToolMode.ZoomCenter3:
            case PanTool.PanToolMode.ZoomDrag:
                return MouseMode.b;
            case PanTool.PanToolMode.Pan3:
            case PanTool.PanToolMode.PanDrag:
                return MouseMode.d;
            case PanTool.PanToolMode.PanMode:
                return MouseMode.e;
            default:
                return MouseMode.a;
            }
        }
    }

    public void CancelAction() {
        this.SetMode(PanTool.PanToolMode.None);
    }

    /// <summary>
    /// Works as a toggle: a second call turns ZoomCenter3 off. Otherwise the mode is first reset to
    /// None, so going from Pan3 to ZoomCenter3 raises MouseModeChanged twice, once for None and
    /// once for ZoomCenter3.
    /// </summary>
    public void ZoomCenter() {
        if (this.mode == PanTool.PanToolMode.ZoomCenter3)
        {
            this.CancelAction();
            return;
        }
        this.CancelAction();
        this.SetMode(PanTool.PanToolMode.ZoomCenter3);
    }

    public void ZoomWindow() {
    }

    public void Pan() {
        if (this.mode == PanTool.PanToolMode.Pan3)
        {
            this.CancelAction();
            return;
        }
        this.CancelAction();
        this.SetMode(PanTool.PanToolMode.Pan3);
    }

    private void OnControlDisposed(object sender, System.EventArgs e) {
        this.target = null;
        this.CancelAction();
    }

    private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
        if (this.zoomCamera == null)
            return;
        this.isMouseDown = true;
        // The press position is read from the drawable, not from the event args.
        this.mouseDownLocation = this.target.MouseLocation;
    }

    /// <summary>
    /// A release after a drag only ends the drag, and any other release is handled as a click, so
    /// one gesture never does both.
    /// </summary>
    private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        if (this.zoomCamera == null)
            return;
        this.isMouseDown = false;
        if (this.isDragging)
        {
            this.isDragging = false;
            this.EndDrag();
            return;
        }
        this.HandleClick(e);
    }

    private void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
        if (this.zoomCamera == null)
            return;
        ZoomInputHandler.HandleWheelZoom(e.Delta, this.zoomCamera);
        this.target.Draw();
    }

    /// <summary>
    /// A left click acts only while a mode is armed: ZoomCenter3 runs PanToPoint and then one
    /// HandleKeyZoom step, and Pan3 runs only PanToPoint. A right click disarms either mode. A
    /// middle click runs PanToPoint in any mode.
    /// </summary>
    private void HandleClick(System.Windows.Forms.MouseEventArgs e) {
        switch (e.Button)
        {
        case MouseButtons.Left:
            switch (this.mode)
            {
            case PanTool.PanToolMode.ZoomCenter3:
                this.PanToPoint(e);
                ZoomInputHandler.HandleKeyZoom(this.zoomCamera);
                this.target.Draw();
                break;
            case PanTool.PanToolMode.Pan3:
                this.PanToPoint(e);
                this.target.Draw();
                break;
            }
            break;
        case MouseButtons.Right:
            if (this.mode == PanTool.PanToolMode.ZoomCenter3 || this.mode == PanTool.PanToolMode.Pan3)
            {
                this.CancelAction();
            }
            break;
        case MouseButtons.Middle:
            this.PanToPoint(e);
            this.target.Draw();
            break;
        }
    }

    /// <summary>
    /// The first matching rule wins. A right drag gives ZoomDrag with Shift held and PanDrag
    /// otherwise. In Pan3, any other non-middle button gives PanDrag. After that only left or
    /// middle continue: Ctrl gives PanDrag, then Shift gives ZoomDrag, and no modifier gives
    /// PanMode.
    /// </summary>
    private void BeginDrag(System.Windows.Forms.MouseEventArgs e) {
        // previousMode is saved before any change, even when the button leaves the mode as it is.
        this.previousMode = this.mode;
        if (e.Button == MouseButtons.Right)
        {
            this.SetMode(MapCanvas.IsShiftDown() ? PanTool.PanToolMode.ZoomDrag : PanTool.PanToolMode.PanDrag);
            return;
        }
        if (this.mode == PanTool.PanToolMode.Pan3 && e.Button != MouseButtons.Middle)
        {
            this.SetMode(PanTool.PanToolMode.PanDrag);
            return;
        }
        if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle)
        {
            return;
        }
        if (MapCanvas.IsControlDown())
        {
            this.SetMode(PanTool.PanToolMode.PanDrag);
            return;
        }
        if (MapCanvas.IsShiftDown())
        {
            this.SetMode(PanTool.PanToolMode.ZoomDrag);
            return;
        }
        this.SetMode(PanTool.PanToolMode.PanMode);
    }

    private void EndDrag() {
        // Only the three drag modes are undone. CancelAction passes through None before
        // previousMode comes back, so listeners see two changes. If previousMode was None, the
        // second SetMode does nothing.
        if (this.mode == PanTool.PanToolMode.PanMode || this.mode == PanTool.PanToolMode.PanDrag || this.mode == PanTool.PanToolMode.ZoomDrag)
        {
            this.CancelAction();
            this.SetMode(this.previousMode);
            this.target.Draw();
        }
    }

    /// <summary>
    /// An unchanged mode returns at once, so MouseModeChanged fires only for real changes. The
    /// event is raised before the cursor is updated, and in design mode the cursor is left alone.
    /// </summary>
    private void SetMode(PanTool.PanToolMode newMode) {
        if (this.mode == newMode)
        {
            return;
        }
        this.mode = newMode;
        EventHandler eventHandler = this.MouseModeChanged;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
        if (this.DesignMode)
        {
            return;
        }
        switch (this.mode)
        {
        case PanTool.PanToolMode.ZoomCenter3:
        case PanTool.PanToolMode.ZoomDrag:
            this.control.Cursor = DrawingStyle.ResizeCursor;
            break;
        case PanTool.PanToolMode.Pan3:
        case PanTool.PanToolMode.PanDrag:
            this.control.Cursor = DrawingStyle.RotateCursor;
            break;
        default:
            this.control.Cursor = DrawingStyle.MoveCursor;
            break;
        }
    }

    /// <summary>
    /// Handlers come off the old target's control before the new one is hooked. The same-target
    /// check keeps handlers from being added twice. The old Action is cleared only while it still
    /// points here, so a claim made by a navigator is kept.
    /// </summary>
    private void SetTarget(IDrawable newTarget) {
        if (this.target == newTarget)
        {
            return;
        }
        if (this.target != null)
        {
            this.control.Disposed -= new EventHandler(this.OnControlDisposed);
            this.control.MouseDown -= new MouseEventHandler(this.OnMouseDown);
            this.control.MouseUp -= new MouseEventHandler(this.OnMouseUp);
            this.control.MouseMove -= new MouseEventHandler(this.OnMouseMove);
            this.control.MouseWheel -= new MouseEventHandler(this.OnMouseWheel);
            if (this.target.Action == this)
            {
                this.target.Action = null;
            }
        }
        if (newTarget != null)
        {
            // The target must also be a Control, because all of its events are hooked through this
            // cast.
            this.control = (newTarget as Control);
            this.control.Disposed += new EventHandler(this.OnControlDisposed);
            this.control.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.control.MouseUp += new MouseEventHandler(this.OnMouseUp);
            this.control.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.control.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
            if (!this.DesignMode)
            {
                this.control.Cursor = DrawingStyle.MoveCursor;
            }
            newTarget.Action = this;
        }
        this.target = newTarget;
    }

    private void PanToPoint(System.Windows.Forms.MouseEventArgs e) {
        // The x offset is centre minus click and the y offset is click minus centre. In an 800x600
        // view, a click at (500, 200) gives (400-500, 200-300) = (-100, -100).
        this.zoomCamera.g(this.Camera.View.Width / 2.0 - e.X, e.Y - this.Camera.View.Height / 2.0);
    }

    private enum PanToolMode
    {
        None,
        ZoomCenter3,
        Pan3,
        PanMode,
        PanDrag,
        ZoomDrag
    }
}
