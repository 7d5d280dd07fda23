/*
 * A MapCanvas that links four tools (zoom, rotate, pan, drag) to one ZoomCamera and one ICamera,
 * and forwards each tool's Changed event to the current drawable. Full redraws that arrive within
 * about 250 ms of the previous one are postponed to a timer. On paint, the tools draw into a
 * transparent ARGB buffer, and that buffer is drawn over the base paint. When the drawable control
 * paints, the overlay is drawn again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class LayeredCanvas : MapCanvas
{
    private const int RedrawDelay = 250;

    private readonly ZoomTool zoomTool;

    private readonly RotateTool2 rotateTool;

    private readonly PanTool2 panTool;

    private readonly DragTool dragTool;

    private Control overlayControl;

    private IDrawable drawable;

    private Timer redrawTimer;

    /// <summary>
    /// Holds Environment.TickCount from the last full draw or the last postponement. It is compared
    /// in DrawAllLayers.
    /// </summary>
    private long lastDrawTick;

    private ICamera camera;

    /// <summary>
    /// Reused across paints and replaced only when the control size changes.
    /// </summary>
    private Bitmap toolBuffer;

    private ZoomCamera zoomCamera;

    public ZoomCamera MouseReleased
    {
        get
        {
            return zoomCamera;
        }
        set
        {
            zoomCamera = value;
        }
    }

    public IDrawable MouseMoved
    {
        get
        {
            return drawable;
        }
        set
        {
            SetDrawable(value);
        }
    }

    public ICamera Mode
    {
        get
        {
            return camera;
        }
        set
        {
            // Sends the camera to all four tools so they share it.
            this.camera = value;
            zoomTool.Camera = value;
            rotateTool.Camera = value;
            panTool.Camera = value;
            dragTool.Camera = value;
        }
    }

    public LayeredCanvas()
    {
        zoomTool = new ZoomTool();
        rotateTool = new RotateTool2();
        panTool = new PanTool2();
        dragTool = new DragTool();
        redrawTimer = new Timer();
        // The camera is created before the try block so the catch can dispose it. A failure while
        // linking the tools disposes the camera without rethrowing, so construction still
        // completes.
        MouseReleased = new ZoomCamera();
        try
        {
            MouseReleased.View = this;
            zoomTool.Zoom = MouseReleased;
            zoomTool.MapControl = this;
            zoomTool.Changed += OnToolChanged;
            rotateTool.Zoom = MouseReleased;
            rotateTool.MapControl = this;
            rotateTool.Changed += OnToolChanged;
            panTool.Zoom = MouseReleased;
            panTool.MapControl = this;
            panTool.Changed += OnToolChanged;
            dragTool.Zoom = MouseReleased;
            dragTool.MapControl = this;
            dragTool.Changed += OnToolChanged;
            redrawTimer.Interval = 250;
            redrawTimer.Tick += OnRedrawTimerTick;
            Drawing += OnDrawing;
        }
        catch
        {
            MouseReleased.Dispose();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            redrawTimer?.Dispose();
            redrawTimer = null;
            if (MouseReleased != null)
            {
                MouseReleased.Dispose();
                MouseReleased = null;
            }

            toolBuffer?.Dispose();
            toolBuffer = null;
        }

        base.Dispose(disposing);
    }

    protected override void DrawAllLayers()
    {
        // Example: if lastDrawTick is 1000, the threshold is 1240. A call at 1100 is postponed and
        // the timer restarts. A call at 1240 draws at once. Each postponement also moves
        // lastDrawTick forward, so repeated calls keep delaying the draw. The 10 ms margin means
        // that when the 250 ms timer fires, the time is already past the threshold.
        long num = lastDrawTick + 250 - 10;
        long tickCount = Environment.TickCount;
        if (num > tickCount)
        {
            redrawTimer.Stop();
            ResetBuffer();
            redrawTimer.Start();
            lastDrawTick = Environment.TickCount;
            return;
        }

        base.DrawAllLayers();
        lastDrawTick = Environment.TickCount;
    }

    protected override void OnResize(EventArgs e)
    {
        // Restarting the timer delays the redraw until 250 ms after the last resize event.
        redrawTimer.Stop();
        MouseReleased?.Resize();
        redrawTimer.Start();
        base.OnResize(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // A Bitmap cannot have a zero dimension, so painting stops here for a collapsed control.
        if (Width == 0 || Height == 0)
        {
            return;
        }

        if (toolBuffer == null || toolBuffer.Width != Width || toolBuffer.Height != Height)
        {
            toolBuffer?.Dispose();
            toolBuffer = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        using (Graphics graphics = Graphics.FromImage(toolBuffer))
        {
            graphics.Clear(Color.Transparent);
            // SourceCopy is set after the clear, so tool pixels replace the transparent
            // backing instead of blending with it.
            graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // All four tools draw on the same buffer, in this fixed order. Because of SourceCopy,
            // a later tool's pixels replace earlier ones instead of blending with them.
            RenderEventArgs renderArgs = new RenderEventArgs(MouseReleased, graphics, 0);
            zoomTool.Apply(renderArgs);
            rotateTool.Apply(renderArgs);
            panTool.Apply(renderArgs);
            dragTool.Apply(renderArgs);
        }

        // The target Graphics keeps its default blending, so transparent parts of the buffer let
        // the base paint show through.
        e.Graphics.DrawImage(toolBuffer, 0, 0);
    }

    private void OnDrawing(object sender, EventArgs e)
    {
        MouseReleased?.AllView();
    }

    private void OnRedrawTimerTick(object sender, EventArgs e)
    {
        // Stopping first makes each postponement lead to exactly one Draw call.
        redrawTimer.Stop();
        Draw();
    }

    private void OnToolChanged(object sender, EventArgs e)
    {
        // A tool change asks the current drawable to redraw. Nothing happens when no drawable is
        // set.
        this.drawable?.Draw();
    }

    private void SetDrawable(IDrawable component)
    {
        // Setting the same instance again does nothing, which avoids subscribing to Paint twice.
        // The old handler is removed before the new one is added. The component must be a Control,
        // because the as-cast result is used directly.
        if (this.drawable != component)
        {
            if (this.drawable != null)
            {
                overlayControl = this.drawable as Control;
                overlayControl.Paint -= OnDrawablePaint;
            }

            if (component != null)
            {
                overlayControl = component as Control;
                overlayControl.Paint += OnDrawablePaint;
            }

            this.drawable = component;
        }
    }

    private void OnDrawablePaint(object sender, PaintEventArgs e)
    {
        DrawOverlay();
    }
}
