using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Mouse tool of the planar camera: the wheel zooms, a left or middle drag pans (Shift: zooms), a
/// right drag pans (Shift: zooms); in the zoom-center and pan modes a left click centres the view
/// on the point (and zooms), a right click leaves the mode, and a middle click centres.
/// </summary>
public class ArcballNavigator : Component, IMouseTool
{
    private Control control;
    private IDrawable target;
    private CameraController setup;
    private ZoomCamera camera;
    private NavigatorMode mode;
    private NavigatorMode previousMode;
    private bool isMouseDown;
    private bool isDragging;
    private Point mouseDownLocation;

    public event EventHandler MouseModeChanged;

    public ZoomCamera Camera
    {
        get { return this.camera; }
        set { this.camera = value; }
    }

    /// <summary>
    /// The canvas this tool listens to; the same as <see cref="p_" />.
    /// </summary>
    public MapCanvas Canvas
    {
        get { return this.target as MapCanvas; }
        set { this.p_ = value; }
    }

    /// <summary>
    /// The view this tool listens to and redraws. It must be a Control.
    /// </summary>
    public IDrawable p_
    {
        get { return this.target; }
        set { this.SetTarget(value); }
    }

    /// <summary>
    /// The camera setup; this tool works on its planar camera.
    /// </summary>
    public CameraController q_
    {
        get { return this.setup; }
        set
        {
            this.setup = value;
            this.Camera = value?.Planar;
        }
    }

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
        if (this.camera == null)
            return;
        this.isMouseDown = true;
        this.mouseDownLocation = this.target.MouseLocation;
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (this.camera == null)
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
        if (this.camera == null || !this.isMouseDown)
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
        switch (this.mode)
        {
            case NavigatorMode.PanDrag:
                // The map follows the mouse: the center moves against the drag.
                this.camera.Move(-dx * this.camera.Zoom, dy * this.camera.Zoom);
                break;
            case NavigatorMode.ZoomDrag:
                ZoomInputHandler.HandleDragZoom(dy, this.camera);
                break;
            default:
                return;
        }
        this.target.Draw();
    }

    private void OnMouseWheel(object sender, MouseEventArgs e)
    {
        if (this.camera == null)
            return;
        ZoomInputHandler.HandleWheelZoom(e.Delta, this.camera);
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
                    ZoomInputHandler.HandleKeyZoom(this.camera);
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
                this.CenterOnPoint(e);
                this.target.Draw();
                break;
        }
    }

    private void BeginDrag(MouseEventArgs e)
    {
        this.previousMode = this.mode;
        if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle && e.Button != MouseButtons.Right)
            return;
        this.SetMode(MapCanvas.IsShiftDown() ? NavigatorMode.ZoomDrag : NavigatorMode.PanDrag);
    }

    private void EndDrag()
    {
        if (this.mode == NavigatorMode.PanDrag || this.mode == NavigatorMode.ZoomDrag)
        {
            this.CancelAction();
            this.SetMode(this.previousMode);
            this.target.Draw();
        }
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
    /// Moves the view center to the clicked point.
    /// </summary>
    private void CenterOnPoint(MouseEventArgs e)
    {
        this.camera.Move((e.X - this.camera.View.Width / 2.0) * this.camera.Zoom, (this.camera.View.Height / 2.0 - e.Y) * this.camera.Zoom);
    }

    private enum NavigatorMode
    {
        None,
        ZoomCenter,
        Pan,
        PanDrag,
        ZoomDrag
    }
}
