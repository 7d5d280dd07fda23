using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MsfView.TileMap;

/// <summary>
/// The designer half of GlViewControl: the GL view filling the control, the chunk set and cache
/// drawing the open project's points into it, the mouse and key handlers, and the view updates
/// the application messages ask for.
/// </summary>
internal partial class GlViewControl
{
    private IRedrawable m_openGLView;
    private ChunkSet m_chunkSet;
    private ChunkCache m_chunkCache;
    private ViewMouseHandler m_mouseHandler;
    private ViewKeyHandler m_keyHandler;
    private bool m_showGrid;
    private TileMapDrawer m_backMap;

    private void InitializeComponent()
    {
        components = new Container();
        m_openGLView = new IRedrawable();
        ((ISupportInitialize)m_openGLView).BeginInit();
        SuspendLayout();

        m_openGLView.Dock = DockStyle.Fill;
        m_openGLView.Name = "m_openGLView";
        // Ticks keep streaming chunks until every shown chunk is in the pool.
        m_openGLView.RedrawInterval = 50;
        m_backMap = new TileMapDrawer();
        m_openGLView.BackgroundLayer.Rendering += (sender, e) =>
        {
            // Finished unless the map asks for another pass for tiles still loading.
            e.DrawFinished = true;
            m_backMap.Draw(e);
        };
        m_openGLView.Disposed += (sender, e) => m_backMap.Dispose();
        m_openGLView.ContentPainting += (sender, context) => m_controller.Draw(context, m_openGLView.Camera, AppState2.Locale.Settings);
        m_openGLView.OverlayDrawing += DrawGrid;
        m_openGLView.OverlayDrawing += HaveGraphics;
        // The GL view makes its window again for its last GL calls while it closes with this
        // control; nothing is set up then.
        m_openGLView.HandleCreated += (sender, e) =>
        {
            if (!Disposing)
            {
                ResetView();
            }
        };
        m_openGLView.Resize += (sender, e) => m_openGLView.Redraw();

        m_openGLView.MouseMove += ShowCursorPosition;
        m_mouseHandler = new ViewMouseHandler(m_openGLView);
        m_mouseHandler.CameraChanged += CameraPositionChanged;
        m_keyHandler = new ViewKeyHandler(m_openGLView);

        Controls.Add(m_openGLView);
        Name = "GlViewControl";
        Size = new Size(640, 480);
        ((ISupportInitialize)m_openGLView).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Shows the view settings (background colour and map) once the view has its GL context (the
    /// constructor's call comes too early; the view's HandleCreated sets the whole view up).
    /// </summary>
    private void UpdateView()
    {
        if (!m_openGLView.IsHandleCreated)
        {
            return;
        }

        ShowBackground();
        m_openGLView.Redraw();
    }

    private void ShowBackground()
    {
        var settings = AppState2.Locale.Settings;
        m_openGLView.BackColor = settings != null && settings.BackgroundType == BackgroundMap.Black ? Color.Black : Color.White;

        // A map background shows the tiles of the map folder in the project's coordinate system;
        // white and black show none (EPSG 0 turns the map off).
        bool map = settings != null && settings.BackgroundType != BackgroundMap.Black && settings.BackgroundType != BackgroundMap.White;
        if (map)
        {
            m_backMap.MapType = settings.BackgroundType == BackgroundMap.MapBoxStreets ? TileMapType.MapBoxStreets
                : settings.BackgroundType == BackgroundMap.MapBoxSatellite ? TileMapType.MapBoxSatellite : TileMapType.GsiMap;
            m_backMap.CacheFolder = AppState2.Session?.BackMapFolder;
        }
        m_backMap.SetEpsgCode(map && AppState2.Locale.ProjectData != null ? AppState2.Locale.ProjectData.Epsg : 0);
    }

    /// <summary>
    /// Centres the camera on the points so that all of them fit, sets the background and draws.
    /// </summary>
    private void ResetView()
    {
        ShowBackground();

        // The pool, chunk set and cache are built with the view's context current, for the open
        // cloud; another project or scan gets a new cache. Without a cloud nothing is drawn.
        var cloud = AppState2.Locale.Color;
        if (cloud != null && (m_chunkCache == null || m_chunkCache.Owner != cloud || Model == null) && m_openGLView.IsHandleCreated)
        {
            m_openGLView.MakeCurrent();
            m_chunkCache = null;
            CreateOpenGLView();
        }
        m_openGLView.Worker = cloud == null ? null : m_chunkCache;
        if (cloud != null && cloud.Chunks.Count > 0)
        {
            var (min, max) = cloud.Bounds;
            m_openGLView.Camera.Center = new Msf.Geometry.Point3((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
            double width = Math.Max(max.X - min.X, 1e-3);
            double height = Math.Max(max.Y - min.Y, 1e-3);
            m_openGLView.Camera.Scale = 0.9 * Math.Min(Math.Max(m_openGLView.Width, 1) / width, Math.Max(m_openGLView.Height, 1) / height);
        }

        // The trajectory and its segments as line chunks.
        if (AppState2.AppPaths.Trajectory != null)
        {
            m_controller.Refresh();
        }

        m_chunkCache?.ClearCache();
        m_openGLView.Redraw();
    }

    private void PaintView()
    {
        m_openGLView.Redraw();
    }

    /// <summary>
    /// The message's value says whether the grid is shown.
    /// </summary>
    private void UpdateGrid(ValueChangedEventArgs m)
    {
        m_showGrid = (bool)m.Value;
        m_openGLView.RedrawOverride();
    }

    private void DrawGrid(object sender, ViewOverlayEventArgs e)
    {
        if (m_showGrid)
        {
            e.Painter.DrawGrid(AppState2.Locale.Settings.BackgroundType == BackgroundMap.Black);
        }
    }

    /// <summary>
    /// Shows the ground position under the mouse and the height of the point drawn there (read
    /// back from the depth the points were drawn with; none where no point is).
    /// </summary>
    private void ShowCursorPosition(object sender, MouseEventArgs e)
    {
        if (m_cursorPosition == null || m_elevation == null || !m_openGLView.IsHandleCreated)
        {
            return;
        }

        var camera = m_openGLView.Camera;
        double x = camera.Center.X + (e.X - m_openGLView.Width / 2.0) / camera.Scale;
        double y = camera.Center.Y - (e.Y - m_openGLView.Height / 2.0) / camera.Scale;
        m_cursorPosition.Text = TextFormatter.Format(x, 3) + ", " + TextFormatter.Format(y, 3);

        m_openGLView.MakeCurrent();
        float depth = 1f;
        OpenTK.Graphics.OpenGL4.GL.ReadPixels(e.X, m_openGLView.Height - 1 - e.Y, 1, 1,
            OpenTK.Graphics.OpenGL4.PixelFormat.DepthComponent, OpenTK.Graphics.OpenGL4.PixelType.Float, ref depth);
        // ChunkCache draws a height h above the camera centre at depth -1e-4 h (clip units).
        m_elevation.Text = depth < 1f ? TextFormatter.Format(camera.Center.Z - (2.0 * depth - 1.0) / 1e-4, 3) : string.Empty;
    }

    /// <summary>
    /// Writes the selected segment's time range in the top left corner.
    /// </summary>
    private void DrawSelection(ViewOverlayEventArgs e)
    {
        var selected = AppState2.Tracker?.Selected;
        if (selected != null)
        {
            e.Painter.DrawText(Brushes.Red, 23d, 12d, selected.ToString(), 12d, 0d, TextAnchor.TopLeft);
        }
    }
}

/// <summary>
/// What the main window hands the view's key and mouse handlers to (its command host).
/// </summary>
internal interface DialogForm
{
    ViewKeyHandler KeyHandler { set; }

    ViewMouseHandler MouseHandler { set; }

    void Initialize();
}

/// <summary>
/// Moves the view's camera with the mouse: the wheel zooms about the pointer, a left drag pans,
/// and a right drag pans too when EnableLRDrag is set.
/// </summary>
internal sealed class ViewMouseHandler
{
    private readonly IRedrawable view;
    private Point last;
    private bool dragging;

    internal ViewMouseHandler(IRedrawable view)
    {
        this.view = view;
        view.MouseDown += OnMouseDown;
        view.MouseMove += OnMouseMove;
        view.MouseUp += (sender, e) => dragging = false;
        view.MouseWheel += OnMouseWheel;
    }

    internal event EventHandler CameraChanged;

    internal bool EnableLRDrag { get; set; }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        dragging = e.Button == MouseButtons.Left || (EnableLRDrag && e.Button == MouseButtons.Right);
        last = e.Location;
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (!dragging)
        {
            return;
        }
        var camera = view.Camera;
        var c = camera.Center;
        camera.Center = new Msf.Geometry.Point3(c.X - (e.X - last.X) / camera.Scale, c.Y + (e.Y - last.Y) / camera.Scale, c.Z);
        last = e.Location;
        Changed();
    }

    private void OnMouseWheel(object sender, MouseEventArgs e)
    {
        var camera = view.Camera;
        double factor = e.Delta > 0 ? 1.2 : 1 / 1.2;
        // The world point under the pointer stays under it.
        double dx = e.X - view.Width / 2.0, dy = e.Y - view.Height / 2.0;
        var c = camera.Center;
        double wx = c.X + dx / camera.Scale, wy = c.Y - dy / camera.Scale;
        camera.Scale *= factor;
        camera.Center = new Msf.Geometry.Point3(wx - dx / camera.Scale, wy + dy / camera.Scale, c.Z);
        Changed();
    }

    private void Changed()
    {
        CameraChanged?.Invoke(this, EventArgs.Empty);
        view.Redraw();
    }
}

/// <summary>
/// Moves the view's camera with the keys: arrows pan by a tenth of the view, + and - zoom.
/// </summary>
internal sealed class ViewKeyHandler
{
    private readonly IRedrawable view;

    internal ViewKeyHandler(IRedrawable view)
    {
        this.view = view;
        view.KeyDown += OnKeyDown;
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        var camera = view.Camera;
        var c = camera.Center;
        double stepX = view.Width / 10.0 / camera.Scale, stepY = view.Height / 10.0 / camera.Scale;
        switch (e.KeyCode)
        {
            case Keys.Left: camera.Center = new Msf.Geometry.Point3(c.X - stepX, c.Y, c.Z); break;
            case Keys.Right: camera.Center = new Msf.Geometry.Point3(c.X + stepX, c.Y, c.Z); break;
            case Keys.Up: camera.Center = new Msf.Geometry.Point3(c.X, c.Y + stepY, c.Z); break;
            case Keys.Down: camera.Center = new Msf.Geometry.Point3(c.X, c.Y - stepY, c.Z); break;
            case Keys.Add: case Keys.Oemplus: camera.Scale *= 1.2; break;
            case Keys.Subtract: case Keys.OemMinus: camera.Scale /= 1.2; break;
            default: return;
        }
        view.Redraw();
    }
}
