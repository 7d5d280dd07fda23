using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Mouse tool of the planar camera: the wheel zooms, a left or middle drag pans (Shift: zooms), a
/// right drag pans (Shift: zooms); in the zoom-center and pan modes a left click centres the view
/// on the point (and zooms), a right click leaves the mode, and a middle click centres.
/// </summary>
public class ArcballNavigator : NavigatorTool
{
    private CameraController setup;
    private ZoomCamera camera;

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
        get { return this.Target as MapCanvas; }
        set { this.p_ = value; }
    }

    /// <summary>
    /// The view this tool listens to and redraws. It must be a Control.
    /// </summary>
    public IDrawable p_
    {
        get { return this.Target; }
        set { this.Target = value; }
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

    protected override ICamera ViewCamera => this.camera;

    protected override NavigatorMode DragModeFor(MouseButtons button)
    {
        if (button != MouseButtons.Left && button != MouseButtons.Middle && button != MouseButtons.Right)
            return NavigatorMode.None;
        return MapCanvas.IsShiftDown() ? NavigatorMode.ZoomDrag : NavigatorMode.PanDrag;
    }

    protected override bool Drag(int dx, int dy)
    {
        if (this.Mode != NavigatorMode.PanDrag)
            return false;
        // The map follows the mouse: the center moves against the drag.
        this.camera.Move(-dx * this.camera.Zoom, dy * this.camera.Zoom);
        return true;
    }

    /// <summary>
    /// Moves the view center to the clicked point.
    /// </summary>
    protected override void CenterOnPoint(MouseEventArgs e)
    {
        this.camera.Move((e.X - this.camera.View.Width / 2.0) * this.camera.Zoom, (this.camera.View.Height / 2.0 - e.Y) * this.camera.Zoom);
    }
}
