using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Mouse tool of the globe camera: the wheel zooms; a left or middle drag turns the globe (Ctrl:
/// pans, Shift: zooms); a right drag pans (Shift: zooms); in the zoom-center and pan modes a left
/// click centres the view on the point (and zooms), a right click leaves the mode, and a middle
/// click centres unless a handler of <see cref="a" /> cancels it.
/// </summary>
public class OrbitNavigator : Component, IMouseTool
{
    private Control control;
    private IDrawable target;
    private CameraController setup;
    private NavigatorMode mode;
    private NavigatorMode previousMode;
    private bool isMouseDown;
    private bool isDragging;
    private Point mouseDownLocation;

    public event EventHandler MouseModeChanged;

    /// <summary>
    /// Raised before a middle click centres the view; setting Cancel stops it.
    /// </summary>
    public event CancelEventHandler a;

    /// <summary>
    /// The view this tool listens to and redraws. It must be a Control.
    /// </summary>
    public IDrawable o
    {
        get { return this.target; }
        set { this.SetTarget(value); }
    }

    /// <summary>
    /// The camera setup; this tool works on its globe camera.
    /// </summary>
    public CameraController p
    {
        get { return this.setup; }
        set { this.setup = value; }
    }

    private RotatingCamera Camera => this.setup?.Globe;

    [Browsable(false)]
    public MouseMode MouseMode
    {
        get
        {
            switch (this.mode)
            {
                case NavigatorMode.ZoomCenter:
                case NavigatorMode.ZoomDrag:
                    return MouseMode.ZoomCenter;
                case NavigatorMode.Pan:
                case NavigatorMode.PanDrag:
                    return MouseMode.Pan;
                case NavigatorMode.RotateDrag:
                    return MouseMode.Rotate;
                default:
                    return MouseMode.None;
            }
        }
    }

    public void CancelAction()
    {
        this.SetMode(NavigatorMode.None);
    }

    /// <summary>
    /// Toggles the zoom-center mode.
    /// </summary>
    public void ZoomCenter()
    {
        bool wasOn = this.mode == NavigatorMode.ZoomCenter;
        this.CancelAction();
        if (!wasOn)
        {
            this.SetMode(NavigatorMode.ZoomCenter);
        }
    }

    public void ZoomWindow()
    {
    }

    /// <summary>
    /// Toggles the pan mode.
    /// </summary>
    public void Pan()
    {
        bool wasOn = this.mode == NavigatorMode.Pan;
        this.CancelAction();
        if (!wasOn)
        {
            this.SetMode(NavigatorMode.Pan);
        }
    }

    private void OnControlDisposed(object sender, EventArgs e)
    {
        this.target = null;
        this.CancelAction();
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        if (this.Camera == null)
            return;
        this.isMouseDown = true;
        this.mouseDownLocation = this.target.MouseLocation;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (this.Camera == null)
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

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        RotatingCamera camera = this.Camera;
        if (camera == null || !this.isMouseDown)
            return;
        if (!this.isDragging)
        {
            this.isDragging = true;
            this.BeginDrag(e);
        }
        Point location = this.target.MouseLocation;
        int dx = location.X - this.mouseDownLocation.X;
        int dy = location.Y - this.mouseDownLocation.Y;
        this.mouseDownLocation = location;
        double width = Math.Max(1, camera.View.Width);
        double degrees = 45.0 / Math.Max(1, Math.Min(camera.View.Width, camera.View.Height));
        switch (this.mode)
        {
            case NavigatorMode.RotateDrag:
                camera.Rotate(dx * degrees, dy * degrees);
                break;
            case NavigatorMode.PanDrag:
                camera.Move(-dx * camera.Zoom / width, dy * camera.Zoom / width);
                break;
            case NavigatorMode.ZoomDrag:
                ZoomInputHandler.HandleDragZoom(dy, camera);
                break;
            default:
                return;
        }
        this.target.Draw();
    }

    private void OnMouseWheel(object sender, MouseEventArgs e)
    {
        if (this.Camera == null)
            return;
        ZoomInputHandler.HandleWheelZoom(e.Delta, this.Camera);
        this.target.Draw();
    }

    private void HandleClick(MouseEventArgs e)
    {
        switch (e.Button)
        {
            case MouseButtons.Left:
                if (this.mode == NavigatorMode.ZoomCenter)
                {
                    this.CenterOnPoint(e);
                    ZoomInputHandler.HandleKeyZoom(this.Camera);
                    this.target.Draw();
                }
                else if (this.mode == NavigatorMode.Pan)
                {
                    this.CenterOnPoint(e);
                    this.target.Draw();
                }
                break;
            case MouseButtons.Right:
                if (this.mode == NavigatorMode.ZoomCenter || this.mode == NavigatorMode.Pan)
                {
                    this.CancelAction();
                }
                break;
            case MouseButtons.Middle:
                CancelEventArgs cancelArgs = new CancelEventArgs();
                this.a?.Invoke(this, cancelArgs);
                if (!cancelArgs.Cancel)
                {
                    this.CenterOnPoint(e);
                    this.target.Draw();
                }
                break;
        }
    }

    private void BeginDrag(MouseEventArgs e)
    {
        this.previousMode = this.mode;
        if (e.Button == MouseButtons.Right)
        {
            this.SetMode(MapCanvas.IsShiftDown() ? NavigatorMode.ZoomDrag : NavigatorMode.PanDrag);
            return;
        }
        if (this.mode == NavigatorMode.Pan && e.Button != MouseButtons.Middle)
        {
            this.SetMode(NavigatorMode.PanDrag);
            return;
        }
        if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle)
            return;
        if (MapCanvas.IsControlDown())
            this.SetMode(NavigatorMode.PanDrag);
        else if (MapCanvas.IsShiftDown())
            this.SetMode(NavigatorMode.ZoomDrag);
        else
            this.SetMode(NavigatorMode.RotateDrag);
    }

    private void EndDrag()
    {
        if (this.mode != NavigatorMode.RotateDrag && this.mode != NavigatorMode.PanDrag && this.mode != NavigatorMode.ZoomDrag)
            return;
        this.CancelAction();
        this.SetMode(this.previousMode);
        this.target.Draw();
    }

    private void SetMode(NavigatorMode newMode)
    {
        if (this.mode == newMode)
            return;
        this.mode = newMode;
        this.MouseModeChanged?.Invoke(this, EventArgs.Empty);
        if (this.DesignMode || this.control == null)
            return;
        switch (this.mode)
        {
            case NavigatorMode.ZoomCenter:
            case NavigatorMode.ZoomDrag:
                this.control.Cursor = DrawingStyle.ResizeCursor;
                break;
            case NavigatorMode.Pan:
            case NavigatorMode.PanDrag:
                this.control.Cursor = DrawingStyle.RotateCursor;
                break;
            default:
                this.control.Cursor = DrawingStyle.MoveCursor;
                break;
        }
    }

    private void SetTarget(IDrawable newTarget)
    {
        if (this.target == newTarget)
            return;
        if (this.target != null)
        {
            this.control.Disposed -= this.OnControlDisposed;
            this.control.MouseDown -= this.OnMouseDown;
            this.control.MouseUp -= this.OnMouseUp;
            this.control.MouseMove -= this.OnMouseMove;
            this.control.MouseWheel -= this.OnMouseWheel;
            if (this.target.Action == this)
                this.target.Action = null;
        }
        if (newTarget != null)
        {
            this.control = newTarget as Control;
            this.control.Disposed += this.OnControlDisposed;
            this.control.MouseDown += this.OnMouseDown;
            this.control.MouseUp += this.OnMouseUp;
            this.control.MouseMove += this.OnMouseMove;
            this.control.MouseWheel += this.OnMouseWheel;
            newTarget.Action = this;
        }
        this.target = newTarget;
    }

    /// <summary>
    /// Moves the view center to the clicked point, the view width being the camera's zoom.
    /// </summary>
    private void CenterOnPoint(MouseEventArgs e)
    {
        RotatingCamera camera = this.Camera;
        double unit = camera.Zoom / Math.Max(1, camera.View.Width);
        camera.Move((e.X - camera.View.Width / 2.0) * unit, (camera.View.Height / 2.0 - e.Y) * unit);
    }

    private enum NavigatorMode
    {
        None,
        ZoomCenter,
        Pan,
        RotateDrag,
        PanDrag,
        ZoomDrag
    }
}
