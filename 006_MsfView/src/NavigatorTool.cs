using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// What the mouse tools of the planar and globe cameras share: the modes and their cursors, the
/// view they listen to, telling a click from a drag, the wheel zoom and the clicks of the
/// zoom-center and pan modes. Each tool says which drag a button starts and how a drag and a
/// click move its camera.
/// </summary>
public abstract class NavigatorTool : Component, IMouseTool
{
    private Control control;
    private IDrawable target;
    private NavigatorMode mode;
    private NavigatorMode previousMode;
    private bool isMouseDown;
    private bool isDragging;
    private Point mouseDownLocation;

    public event EventHandler MouseModeChanged;

    /// <summary>
    /// The camera the tool moves; null while it has none.
    /// </summary>
    protected abstract ICamera ViewCamera { get; }

    /// <summary>
    /// The view this tool listens to and redraws. It must be a Control.
    /// </summary>
    protected IDrawable Target
    {
        get { return this.target; }
        set { this.SetTarget(value); }
    }

    protected NavigatorMode Mode => this.mode;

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

    /// <summary>
    /// The drag mode a press of this button starts, or None for no drag.
    /// </summary>
    protected abstract NavigatorMode DragModeFor(MouseButtons button);

    /// <summary>
    /// Moves the camera by one drag step in a drag mode; false for any other mode.
    /// </summary>
    protected abstract bool Drag(int dx, int dy);

    /// <summary>
    /// Moves the view center to the clicked point.
    /// </summary>
    protected abstract void CenterOnPoint(MouseEventArgs e);

    /// <summary>
    /// A middle click centres the view on the point.
    /// </summary>
    protected virtual void OnMiddleClick(MouseEventArgs e)
    {
        this.CenterOnPoint(e);
        this.target.Draw();
    }

    private void OnControlDisposed(object sender, EventArgs e)
    {
        this.target = null;
        this.CancelAction();
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        if (this.ViewCamera == null)
            return;
        this.isMouseDown = true;
        this.mouseDownLocation = this.target.MouseLocation;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (this.ViewCamera == null)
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
        if (this.ViewCamera == null || !this.isMouseDown)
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
        if (this.mode == NavigatorMode.ZoomDrag)
            ZoomInputHandler.HandleDragZoom(dy, this.ViewCamera);
        else if (!this.Drag(dx, dy))
            return;
        this.target.Draw();
    }

    private void OnMouseWheel(object sender, MouseEventArgs e)
    {
        if (this.ViewCamera == null)
            return;
        ZoomInputHandler.HandleWheelZoom(e.Delta, this.ViewCamera);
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
                    ZoomInputHandler.HandleKeyZoom(this.ViewCamera);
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
                this.OnMiddleClick(e);
                break;
        }
    }

    private void BeginDrag(MouseEventArgs e)
    {
        this.previousMode = this.mode;
        NavigatorMode drag = this.DragModeFor(e.Button);
        if (drag != NavigatorMode.None)
            this.SetMode(drag);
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

    protected enum NavigatorMode
    {
        None,
        ZoomCenter,
        Pan,
        RotateDrag,
        PanDrag,
        ZoomDrag
    }
}
