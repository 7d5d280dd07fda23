using System;
using System.Drawing;
using Msf.Geometry;
using MsfView;
using MsfView.Drawer;
using MsfView.ViewLayer;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// The point-cloud view the screens draw into: MsfView's GLView under the names 008 calls it by.
/// Redraw streams and draws the points again (Worker), RedrawOverride only repaints so that the
/// overlay handlers (OverlayDrawing) run again; Camera is the top-down camera the points are drawn
/// with.
/// </summary>
internal class IRedrawable : GLView
{
    private readonly ChunkLayer chunkLayer;

    internal IRedrawable()
    {
        Camera = new Camera(this);
        BackgroundLayer = new GLViewLayerFrame(Camera);
        AddLayer(BackgroundLayer);
        chunkLayer = new ChunkLayer(this);
        AddLayer(chunkLayer);
        OverlayPaint += RaiseOverlayDrawing;
    }

    internal event EventHandler<ViewOverlayEventArgs> OverlayDrawing;

    /// <summary>
    /// Raised in each paint after the points, for what is drawn over them with the view's context.
    /// </summary>
    internal event EventHandler<GLViewContext> ContentPainting;

    internal Camera Camera { get; }

    /// <summary>
    /// The layer under the points (a background map draws into it).
    /// </summary>
    internal GLViewLayerFrame BackgroundLayer { get; }

    /// <summary>
    /// What streams and draws the points in each pass; none draws nothing.
    /// </summary>
    internal IDeltaScheduleWorker Worker { get; set; }

    internal void Redraw()
    {
        Draw();
    }

    internal void RedrawOverride()
    {
        DrawOverlay();
    }

    internal Bitmap TakeScreenShot()
    {
        return GetCapture();
    }

    /// <summary>
    /// The point on the ground (z = 0) under the last mouse position. The camera looks straight
    /// down, so eps (the parallel-ray tolerance) never comes into play.
    /// </summary>
    internal Point3 GetMouseXyz(double eps)
    {
        return new Point3(
            Camera.Center.X + (MouseLocation.X - Width / 2.0) / Camera.Scale,
            Camera.Center.Y - (MouseLocation.Y - Height / 2.0) / Camera.Scale,
            0.0);
    }

    /// <summary>
    /// Runs before the points are drawn in each paint: the viewport covers the view and depth is
    /// tested, so nearer points hide farther ones.
    /// </summary>
    protected virtual void OnBeforeRendering()
    {
        GL.Viewport(0, 0, Width, Height);
        GL.Clear(ClearBufferMask.DepthBufferBit);
        GL.Enable(EnableCap.DepthTest);
        GL.Enable(EnableCap.ProgramPointSize);
    }

    private void RaiseOverlayDrawing(object sender, DrawEventArgs<Graphics> e)
    {
        OverlayDrawing?.Invoke(this, new ViewOverlayEventArgs(this, e.Value));
    }

    /// <summary>
    /// The content layer: each progressive pass lets the worker stream, each paint lets it draw.
    /// </summary>
    private sealed class ChunkLayer : IGLViewLayer
    {
        private readonly IRedrawable view;

        internal ChunkLayer(IRedrawable view)
        {
            this.view = view;
        }

        public bool DrawFinished { get; private set; } = true;

        public void Draw(GLViewContext glContext, int times)
        {
            DrawFinished = view.Worker == null || view.Worker.Update(times);
        }

        public void Paint(GLViewContext glContext)
        {
            view.OnBeforeRendering();
            view.Worker?.Render(view.Camera);
            GL.Disable(EnableCap.DepthTest);
            view.ContentPainting?.Invoke(view, glContext);
        }

        public void Close()
        {
        }
    }
}

/// <summary>
/// What an overlay handler draws with: the view (Viewport), its GDI+ surface and a painter for
/// text, scale bar and scale box. Width is the width of the area being drawn.
/// </summary>
internal sealed class ViewOverlayEventArgs : EventArgs
{
    internal ViewOverlayEventArgs(IRedrawable view, Graphics graphics)
    {
        Viewport = view;
        Graphics = graphics;
        Width = view.Width;
        Painter = new ViewOverlayPainter(view, graphics);
    }

    internal IRedrawable Viewport { get; }

    internal Graphics Graphics { get; }

    internal int Width { get; }

    internal ViewOverlayPainter Painter { get; }

    internal ViewOverlayPainter Renderer => Painter;
}

/// <summary>
/// MsfView's MapPainter over the GL view's camera: its zoom is the world length of one pixel.
/// </summary>
internal sealed class ViewOverlayPainter
{
    private readonly MapPainter painter;
    private readonly double zoom;

    internal ViewOverlayPainter(IRedrawable view, Graphics graphics)
    {
        zoom = 1.0 / view.Camera.Scale;
        var camera = new ZoomCamera { View = view, Zoom = zoom };
        painter = new MapPainter(camera, graphics);
    }

    /// <summary>
    /// Grey grid lines a round world distance apart, at least 100 pixels; inverted for a dark
    /// background.
    /// </summary>
    internal void DrawGrid(bool inverted)
    {
        painter.DrawGreyLine(inverted, 80, 1f, 50, zoom);
    }

    internal void DrawText(Brush brush, double x, double y, string text, double emSize, double azimuth, TextAnchor alignment)
    {
        painter.DrawText(brush, x, y, text, emSize, azimuth, alignment);
    }

    internal void DrawScaleBar(int size, PopupAnchor corner)
    {
        painter.DrawScaleBar(size, ToCorner(corner));
    }

    internal void DrawScaleBox(Color color, int size)
    {
        painter.DrawScaleBox(color, size);
    }

    internal void DrawViewScaleBox(Color color, int size)
    {
        painter.DrawScaleBox(color, size);
    }

    private static CornerType ToCorner(PopupAnchor anchor)
    {
        switch (anchor)
        {
            case PopupAnchor.TopLeft:
                return CornerType.LeftTop;
            case PopupAnchor.TopRight:
                return CornerType.RightTop;
            case PopupAnchor.BottomLeft:
                return CornerType.LeftBottom;
            case PopupAnchor.BottomRight:
                return CornerType.RightBottom;
            default:
                return CornerType.Hide;
        }
    }
}
