/*
 * Steers an OrbitCamera from mouse input on a drawable control with the same click, wheel and drag
 * scheme as PanTool. Here the plain drag mode is RotateMode, and clicks go through CenterOnPoint.
 * Middle clicks are first offered to Cancelling listeners, who can block them. The down, up and
 * wheel handlers do nothing until orbitCamera is set. SetMode is the one place that raises
 * MouseModeChanged and sets the cursor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public partial class RotateTool : Component, IMouseTool
  {
    private Control control;
    private IDrawable target;
    private ICamera camera;
    /// <summary>
    /// CenterOnPoint and the zoom handlers act on this camera. While it is null, mouse down, up and
    /// wheel return at once.
    /// </summary>
    private OrbitCamera orbitCamera;
    /// <summary>
    /// ZoomCenter2 and Pan2 stay armed across clicks. RotateMode, PanDrag and ZoomDrag last one
    /// drag, after which previousMode is restored.
    /// </summary>
    private RotateTool.RotateToolMode mode;
    private RotateTool.RotateToolMode previousMode;
    private bool isMouseDown;
    private bool isDragging;

    public event System.EventHandler MouseModeChanged;

    /// <summary>
    /// Raised only for middle clicks, before any camera call. Setting Cancel skips both the
    /// centring and the redraw.
    /// </summary>
    public event System.ComponentModel.CancelEventHandler Cancelling;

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
          case RotateTool.RotateToolMode.ZoomCenter2:
          case RotateTool.RotateToolMode.ZoomDrag:
            return MouseMode.b;
          case RotateTool.RotateToolMode.Pan2:
          case RotateTool.RotateToolMode.PanDrag:
            return MouseMode.d;
          // RotateMode maps to MouseMode.e, the same value PanTool gives PanMode, so the plain
          // drag of either tool reports alike.
          case RotateTool.RotateToolMode.RotateMode:
            return MouseMode.e;
          default:
            return MouseMode.a;
        }
      }
    }

    public void CancelAction() {
      this.SetMode(RotateTool.RotateToolMode.None);
    }

    /// <summary>
    /// Works as a toggle: a repeat call disarms ZoomCenter2. Coming from Pan2, the mode passes
    /// through None, so MouseModeChanged fires twice.
    /// </summary>
    public void ZoomCenter() {
      if (this.mode == RotateTool.RotateToolMode.ZoomCenter2)
        this.CancelAction();
      else {
        this.CancelAction();
        this.SetMode(RotateTool.RotateToolMode.ZoomCenter2);
      }
    }

    public void ZoomWindow() {
    }

    public void Pan() {
      if (this.mode == RotateTool.RotateToolMode.Pan2)
        this.CancelAction();
      else {
        this.CancelAction();
        this.SetMode(RotateTool.RotateToolMode.Pan2);
      }
    }

    private void OnControlDisposed(object sender, System.EventArgs e) {
      this.target = (IDrawable) null;
      this.CancelAction();
    }

    private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (this.orbitCamera == null)
        return;
      this.isMouseDown = true;
      this.mouseDownLocation = this.target.MouseLocation;
    }

    /// <summary>
    /// A finished drag restores the earlier mode and is never also handled as a click.
    /// </summary>
    private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (this.orbitCamera == null)
        return;
      this.isMouseDown = false;
      if (this.isDragging) {
        this.isDragging = false;
        this.EndDrag();
      } else
        this.HandleClick(e);
    }

    /// <summary>
    /// The wheel delta zooms the orbit camera, and the view is redrawn at once.
    /// </summary>
    private void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (this.orbitCamera == null)
        return;
      ZoomInputHandler.HandleWheelZoom(e.Delta, this.orbitCamera);
      this.target.Draw();
    }

    /// <summary>
    /// A left click acts only while ZoomCenter2 or Pan2 is armed, and ZoomCenter2 adds one
    /// HandleKeyZoom step after centring. A right click disarms either mode.
    /// </summary>
    private void HandleClick(System.Windows.Forms.MouseEventArgs e) {
      switch (e.Button) {
        case MouseButtons.Left:
          switch (this.mode) {
            case RotateTool.RotateToolMode.ZoomCenter2:
              this.CenterOnPoint(e);
              ZoomInputHandler.HandleKeyZoom(this.orbitCamera);
              this.target.Draw();
              break;
            case RotateTool.RotateToolMode.Pan2:
              this.CenterOnPoint(e);
              this.target.Draw();
              break;
          }
          break;
        case MouseButtons.Right:
          if (this.mode == RotateTool.RotateToolMode.ZoomCenter2 || this.mode == RotateTool.RotateToolMode.Pan2)
            this.CancelAction();
          break;
        case MouseButtons.Middle:
          // A new CancelEventArgs starts with Cancel false, so with no listeners a middle click
          // always reaches CenterOnPoint. Any listener that sets Cancel to true blocks it.
          System.ComponentModel.CancelEventArgs cancelArgs = new System.ComponentModel.CancelEventArgs();
          CancelEventHandler cancelEventHandler = this.Cancelling;
          if (cancelEventHandler != null)
            cancelEventHandler((object) this, cancelArgs);
          if (!cancelArgs.Cancel) {
            this.CenterOnPoint(e);
            this.target.Draw();
            break;
          }
          break;
      }
    }

    /// <summary>
    /// A right drag chooses ZoomDrag with Shift and PanDrag without it. In Pan2, a left drag
    /// becomes PanDrag. Otherwise left and middle drags give PanDrag with Ctrl, ZoomDrag with
    /// Shift, and RotateMode with neither. Ctrl is tested first, so holding both keys pans. Other
    /// buttons keep the mode.
    /// </summary>
    private void BeginDrag(System.Windows.Forms.MouseEventArgs e) {
      this.previousMode = this.mode;
      if (e.Button == MouseButtons.Right) {
        this.SetMode(MapCanvas.IsShiftDown() ? RotateTool.RotateToolMode.ZoomDrag : RotateTool.RotateToolMode.PanDrag);
        return;
      }
      if (this.mode == RotateTool.RotateToolMode.Pan2 && e.Button != MouseButtons.Middle) {
        this.SetMode(RotateTool.RotateToolMode.PanDrag);
        return;
      }
      if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle)
        return;
      if (MapCanvas.IsControlDown())
        this.SetMode(RotateTool.RotateToolMode.PanDrag);
      else if (MapCanvas.IsShiftDown())
        this.SetMode(RotateTool.RotateToolMode.ZoomDrag);
      else
        this.SetMode(RotateTool.RotateToolMode.RotateMode);
    }

    private void EndDrag() {
      // Non-drag modes are left alone, so a release in an armed mode keeps it armed. Drag modes
      // reset to None and then restore previousMode before the redraw.
      if (this.mode != RotateTool.RotateToolMode.RotateMode && this.mode != RotateTool.RotateToolMode.PanDrag && this.mode != RotateTool.RotateToolMode.ZoomDrag)
        return;
      this.CancelAction();
      this.SetMode(this.previousMode);
      this.target.Draw();
    }

    /// <summary>
    /// Same-mode calls are ignored, so repeated CancelAction calls raise no events. Zoom modes get
    /// ResizeCursor, pan modes get RotateCursor, and all others get MoveCursor.
    /// </summary>
    private void SetMode(RotateTool.RotateToolMode newMode) {
      if (this.mode == newMode)
        return;
      this.mode = newMode;
      EventHandler eventHandler = this.MouseModeChanged;
      if (eventHandler != null)
        eventHandler((object) this, EventArgs.Empty);
      if (this.DesignMode)
        return;
      switch (this.mode) {
        case RotateTool.RotateToolMode.ZoomCenter2:
        case RotateTool.RotateToolMode.ZoomDrag:
          this.control.Cursor = DrawingStyle.ResizeCursor;
          break;
        case RotateTool.RotateToolMode.Pan2:
        case RotateTool.RotateToolMode.PanDrag:
          this.control.Cursor = DrawingStyle.RotateCursor;
          break;
        default:
          this.control.Cursor = DrawingStyle.MoveCursor;
          break;
      }
    }

    /// <summary>
    /// Moves the mouse and disposal handlers from the previous control to the new one, and a null
    /// target only unhooks. The old target's Action is reset only while it still refers to this
    /// tool.
    /// </summary>
    private void SetTarget(IDrawable newTarget) {
      if (this.target == newTarget)
        return;
      if (this.target != null) {
        this.control.Disposed -= new EventHandler(this.OnControlDisposed);
        this.control.MouseDown -= new MouseEventHandler(this.OnMouseDown);
        this.control.MouseUp -= new MouseEventHandler(this.OnMouseUp);
        this.control.MouseMove -= new MouseEventHandler(this.OnMouseMove);
        this.control.MouseWheel -= new MouseEventHandler(this.OnMouseWheel);
        if (this.target.Action == this)
          this.target.Action = (IMouseTool) null;
      }
      if (newTarget != null) {
        // newTarget must derive from Control for the subscriptions below to work.
        this.control = newTarget as Control;
        this.control.Disposed += new EventHandler(this.OnControlDisposed);
        this.control.MouseDown += new MouseEventHandler(this.OnMouseDown);
        this.control.MouseUp += new MouseEventHandler(this.OnMouseUp);
        this.control.MouseMove += new MouseEventHandler(this.OnMouseMove);
        this.control.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
        if (!this.DesignMode)
          this.control.Cursor = DrawingStyle.MoveCursor;
        newTarget.Action = (IMouseTool) this;
      }
      this.target = newTarget;
    }

    /// <summary>
    /// Both offsets are click minus centre, scaled so the shorter view side spans 45. In an 800x600
    /// view, a click at (500, 200) gives (100/600*45, -100/600*45) = (7.5, -7.5). A click on the
    /// bottom edge gives 22.5 vertically.
    /// </summary>
    private void CenterOnPoint(System.Windows.Forms.MouseEventArgs e) {
      var wid = (double)this.Camera.View.Width;
      var hht = (double)this.Camera.View.Height;
      double minDim = Math.Min(wid, hht);
      double ax = (e.X - wid * 0.5) / minDim * 45.0;
      double ay = (e.Y - hht * 0.5) / minDim * 45.0;
      this.orbitCamera.e(ax, ay);
    }

    private enum RotateToolMode
    {
      None,
      ZoomCenter2,
      Pan2,
      RotateMode,
      PanDrag,
      ZoomDrag,
    }
  }
