/*
 * Hosts an OpenGL view that reacts to application notifications by redrawing, forcing an override
 * redraw, resetting the view or rebuilding chunks. It subscribes to AppState2.Notified when built
 * and unsubscribes when disposed. A static buffer pool (Model) is shared by every instance, while
 * each instance keeps its own chunk set and chunk cache built on that pool. Releasing GL objects
 * first makes the view's context current.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL4;

#pragma warning disable 0067

internal partial class GlViewControl : UserControl
{
    /// <summary>
    /// Passed as the first argument when the shared pool is created.
    /// </summary>
    private const int Resolution = 80;

    private readonly PointBufferManager m_controller = new PointBufferManager();
    private ToolStripItem m_cursorPosition;
    private ToolStripItem m_elevation;
    private ScanLineRenderer m_scanLineRenderer;
    /// <summary>
    /// Shared by all instances: disposing any instance disposes the pool and clears it, and the
    /// next CreateOpenGLView builds a new one.
    /// </summary>
    private static PersistentBufferPool s_model;
    private IContainer components = null;  // The container for designer created components.

    public GlViewControl()
    {
        InitializeComponent();
        // The view is set up before the control subscribes, so no notification reaches it while it
        // is only partly built.
        UpdateView();

        AppState2.Notified += HandleMessage;
    }

    internal static PersistentBufferPool Model
    {
        get { return s_model; }
        private set { s_model = value; }
    }

    internal IRedrawable Canvas
    {
        get { return m_openGLView; }
    }

    /// <summary>
    /// Must run before the camera moves, because CameraPositionChanged writes to both status items
    /// and they stay null until this is called. The form receives its key and mouse handlers before
    /// Initialize.
    /// </summary>
    internal void AttachStatusItems(DialogForm form, ToolStripItem cursorPosition, ToolStripItem elevation)
    {
        m_cursorPosition = cursorPosition;
        m_elevation = elevation;
        form.KeyHandler = m_keyHandler;
        form.MouseHandler = m_mouseHandler;
        form.Initialize();

        m_mouseHandler.EnableLRDrag = AppState2.Session.RotatePan;
    }

    internal void SaveSnapshot(string outPath)
    {
        using (var bmp = m_openGLView.TakeScreenShot())
        {
            bmp.Save(outPath, ImageFormat.Png);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unsubscribing first stops notifications from reaching a control whose resources are
            // being released.
            AppState2.Notified -= HandleMessage;

            // clean up any components being used
            if (components != null)
            {
                components.Dispose();
                components = null;
            }

            // The pool is static, so this also takes it away from every other live instance.
            if (Model != null)
            {
                Model.Dispose();
                Model = null;
            }

            if (m_chunkSet != null)
            {
                // GL objects can only be deleted with their context current, so each release is
                // preceded by MakeCurrent.
                m_openGLView.MakeCurrent();
                m_chunkSet.Dispose();
                m_chunkSet = null;
            }

            if (m_scanLineRenderer != null)
            {
                m_openGLView.MakeCurrent();
                m_scanLineRenderer.Dispose();
                m_scanLineRenderer = null;
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Notification sources not listed here are ignored. ShowGridBase expects m.Value to be a bool
    /// and ChunkUpdated expects an int; other value types fail at the cast.
    /// </summary>
    private void HandleMessage(object sender, ValueChangedEventArgs m)
    {
        switch (m.Source)
        {
            case AppEvent.Paint:
                PaintView();
                break;
            case AppEvent.Resized:
            case AppEvent.Reset:
                ResetView();
                break;
            case AppEvent.DragModeChanged:
                m_mouseHandler.EnableLRDrag = AppState2.Session.RotatePan;
                break;
            case AppEvent.ShowGrid:
                UpdateGrid(m);
                break;
            case AppEvent.InitializeGLDisplay:
                UpdateView();
                break;
            case AppEvent.UpdateColor:
            case AppEvent.SelectionChanged:
                m_openGLView.Redraw();
                break;
            case AppEvent.ShowGridBase:
                ShowGridBase((bool) m.Value);
                break;
            case AppEvent.ChunkUpdated:
                m_controller.UpdateChunk((int) m.Value);
                break;
            case AppEvent.DataReset:
                UpdateRangeDisplay();
                break;
            case AppEvent.UpdateScale:
            case AppEvent.OverlayChanged:
                m_openGLView.RedrawOverride();
                break;
            case AppEvent.Displayed:
                m_openGLView.Redraw();
                break;
            case AppEvent.DataCleared:
                RedrawUnlessFull();
                break;
        }
    }

    /// <summary>
    /// When rebuild is true, every chunk is rebuilt before the view is redrawn.
    /// </summary>
    private void ShowGridBase(bool rebuild)
    {
        if (rebuild)
        {
            m_controller.RebuildAll();
        }

        m_openGLView.Redraw();
    }

    /// <summary>
    /// With the Full display range a normal redraw is enough; any other range needs RedrawOverride.
    /// </summary>
    private void UpdateRangeDisplay()
    {
        if (AppState2.Locale.Settings.PointDisplayRanges == DisplayRangeList.Full)
        {
            m_openGLView.Redraw();
            return;
        }

        m_openGLView.RedrawOverride();
    }

    /// <summary>
    /// After data is cleared, a view in Full range mode is left as it is.
    /// </summary>
    private void RedrawUnlessFull()
    {
        if (AppState2.Locale.Settings.PointDisplayRanges != DisplayRangeList.Full)
        {
            m_openGLView.Redraw();
        }
    }

    private void CameraPositionChanged(object sender, EventArgs e)
    {
        m_cursorPosition.Text = m_elevation.Text = string.Empty;
    }

    /// <summary>
    /// Clears color and depth only when e.Width is 0; any other width returns without touching the
    /// frame.
    /// </summary>
    private void ViewChanged(object sender, ViewOverlayEventArgs e)
    {
        int w = e.Width;
        if (w != 0)
        {
            return;
        }

        GL.ClearColor(e.Viewport.BackColor);
        GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
    }

    /// <summary>
    /// Browse and lower modes draw no overlay, and Edit and higher also draw the selection. On a
    /// White or Black background, text is drawn with a brush of alpha 192 in that same color, 23
    /// units from the left and the font height plus 12 above the bottom edge. The scale box is
    /// optional, but the scale bar and color popup are always drawn.
    /// </summary>
    private void HaveGraphics(object sender, ViewOverlayEventArgs e)
    {
        if (AppState2.Locale.Mode <= EditMode.Browse)
        {
            return;
        }

        var settings = AppState2.Locale.Settings;
        if (AppState2.Locale.Mode >= EditMode.Edit)
        {
            DrawSelection(e);
        }

        if (settings.BackgroundType == BackgroundMap.White || settings.BackgroundType == BackgroundMap.Black)
        {
            using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(192,
                        settings.BackgroundType == BackgroundMap.Black
                            ? Color.Black
                            : Color.White)))
            {
                e.Painter.DrawText(
                    backgroundBrush,
                    23d,
                    e.Viewport.Height - AppState2.MainForm.Font.Height - 12d,
                    ResourceStrings.Get(48186),
                    12d,
                    0d,
                    TextAnchor.Left);
            }
        }

        if (settings.ViewScaleBox)
        {
            e.Painter.DrawScaleBox(settings.ScaleBoxColor, settings.ScaleBarSize);
        }

        e.Painter.DrawScaleBar(settings.ScaleBarSize, settings.ScaleBarCorner);

        ColorPopupRenderer.DrawColorPopup(e.Graphics, m_openGLView, settings);
    }

    /// <summary>
    /// The pool is created only while Model is null, and each instance's chunk set is created from
    /// the current pool's storage buffer, again whenever the pool is new.
    /// </summary>
    private void CreateOpenGLView()
    {
        if (Model == null)
        {
            Model = new PersistentBufferPool(Resolution, 0);
            // A chunk set made on an earlier pool points at that pool's deleted buffer.
            m_chunkSet?.Dispose();
            m_chunkSet = null;
        }

        if (m_chunkSet == null)
        {
            // The chunk set is built on the pool's storage buffer handle, so it has to be created
            // after the pool.
            m_chunkSet = new ChunkSet(Model.StorageBuffer.Handle);
        }

        if (m_chunkCache == null)
        {
            m_chunkCache = new ChunkCache(AppState2.Locale.Color,
                Model, m_chunkSet, Model.SlotCount, false, false);
        }
    }
}
