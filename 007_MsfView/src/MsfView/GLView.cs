/*
 * A WinForms OpenGL control that renders a list of main layers and a list of overlay layers, and
 * offers events, redraw settings and screen capture. Rendering is split in two. DrawAllLayers asks
 * each main layer to Draw with a pass counter and records whether all of them report finished.
 * OnPaint clears the buffer, has each layer Paint and swaps buffers. Draw starts a sequence at
 * pass 0, and View_ExplicitDrawTimer_Tick adds further passes until every layer finishes; the
 * timer or WaitRendering's loop drives these ticks. The shared viewContext is bracketed by Begin
 * and End around every batch of layer calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using OpenTK.Platform;

using MsfView.ViewLayer;
using IViewSize = ISizeProvider;
using MouseAction = IMouseTool;

namespace MsfView
{
    public partial class GLView : GLControl, ISupportInitialize, IViewSize, IRenderSurface
    {
        private const int GL_MAJOR_VERSION = 4;
        private const int GL_MINOR_VERSION = 5;

        /// <summary>
        /// Timer whose interval RedrawInterval sets; Draw restarts it only while implicitDrawTimer
        /// is true, and Dispose disposes it before the layers are closed.
        /// </summary>
        private readonly Timer drawTimer;
        /// <summary>
        /// Main layers, processed in list order; duplicates are not rejected, so a layer added
        /// twice is drawn and painted twice per pass.
        /// </summary>
        private readonly List<IGLViewLayer> layers;
        /// <summary>
        /// Overlay layers, handled only in OnPaint, after every main layer.
        /// </summary>
        private readonly List<IGLViewLayer> overlayLayers;
        /// <summary>
        /// Shared context handed to every layer call; each batch of calls is wrapped in Begin(this)
        /// and End.
        /// </summary>
        private readonly GLViewContext viewContext;

        /// <summary>
        /// Lets Dispose run its cleanup once, even when it is called again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// When true, OnPaint shows a GDI text message instead of rendering, and Draw,
        /// DrawAllLayers and WaitRendering do nothing.
        /// </summary>
        private bool designMode;
        /// <summary>
        /// Until true, OnPaint, OnResize, DrawAllLayers and WaitRendering skip all rendering.
        /// </summary>
        private bool inited;

        /// <summary>
        /// True once RedrawInterval was set to a positive value; it decides whether Draw restarts
        /// drawTimer and whether RedrawInterval reports the interval or 0.
        /// </summary>
        private bool implicitDrawTimer;

        /// <summary>
        /// Client position of the last press that OnMouseDown recorded, which it does only when no
        /// active mouse tool is set.
        /// </summary>
        private Point movePosition;

        /// <summary>
        /// True after a left or right press recorded by OnMouseDown, false after any other button
        /// and whenever the pointer leaves the control.
        /// </summary>
        private bool mouseDown;

        /// <summary>
        /// Backing delegate for MouseEnter; OnMouseEnter invokes it before the base handler runs.
        /// </summary>
        private EventHandler mouseEnterEventHandler;

        private EventHandler mouseLeaveEventHandler;

        /// <summary>
        /// Backing delegate for DrawStart, raised by DrawAllLayers before viewContext.Begin.
        /// </summary>
        private EventHandler drawStartEventHandler;

        /// <summary>
        /// Backing delegate for DrawEnd, raised by DrawAllLayers after viewContext.End.
        /// </summary>
        private EventHandler drawEndEventHandler;

        private EventHandler<DrawEventArgs<Graphics>> overlayPaintEventHandler;

        /// <summary>
        /// Backing delegates for the internal Extra mouse events, invoked by the View_Mouse*
        /// forwarders.
        /// </summary>
        private EventHandler<MouseEventArgs> extraMouseDownEventHandler;

        private EventHandler<MouseEventArgs> extraMouseUpEventHandler;

        private EventHandler<MouseEventArgs> extraMouseMoveEventHandler;

        /// <summary>
        /// Current mouse tool; OnMouseDown records press state only while this is null or its
        /// MouseMode is None.
        /// </summary>
        private MouseAction action;
        /// <summary>
        /// Pass counter handed to each layer's Draw. Draw resets it to 0, and
        /// View_ExplicitDrawTimer_Tick increments it before each follow-up pass.
        /// </summary>
        private int drawTimes;

        /// <summary>
        /// After a pass, this is true only if every main layer reported finished. A pass that
        /// DrawAllLayers skips leaves it unchanged.
        /// </summary>
        private bool drawFinished;

        /// <summary>
        /// Hides the inherited Control.MouseEnter. Handlers added through a GLView reference are
        /// stored in mouseEnterEventHandler, and handlers added through a Control reference go to
        /// the base event; OnMouseEnter raises both.
        /// </summary>
        [Category("MsfView")]
        public event EventHandler MouseEnter
        {
            // Lock-free add: Combine builds a new delegate from a snapshot, and CompareExchange
            // stores it only if the field still holds that snapshot. Otherwise the value it
            // returns becomes the new snapshot and the loop retries, so concurrent adds and
            // removes are not lost.
            add
            {
                EventHandler eventHandler = mouseEnterEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref mouseEnterEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            // Same retry loop with Delegate.Remove; removing a handler that is not subscribed
            // returns the snapshot unchanged, so the first exchange succeeds.
            remove
            {
                EventHandler eventHandler = mouseEnterEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref mouseEnterEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Hides Control.MouseLeave the same way MouseEnter does; OnMouseLeave raises it after
        /// clearing the press state.
        /// </summary>
        [Category("MsfView")]
        public event EventHandler MouseLeave
        {
            add
            {
                EventHandler eventHandler = mouseLeaveEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref mouseLeaveEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler eventHandler = mouseLeaveEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref mouseLeaveEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised at the start of every pass that DrawAllLayers actually runs, including passes
        /// driven by the timer and by WaitRendering.
        /// </summary>
        [Category("MsfView")]
        public event EventHandler DrawStart
        {
            add
            {
                EventHandler eventHandler = drawStartEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref drawStartEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler eventHandler = drawStartEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref drawStartEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised after each pass, by which time DrawFinished already holds that pass's combined
        /// layer result.
        /// </summary>
        [Category("MsfView")]
        public event EventHandler DrawEnd
        {
            add
            {
                EventHandler eventHandler = drawEndEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref drawEndEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler eventHandler = drawEndEventHandler;
                EventHandler comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref drawEndEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        [Category("MsfView")]
        public event EventHandler<DrawEventArgs<Graphics>> OverlayPaint
        {
            add
            {
                EventHandler<DrawEventArgs<Graphics>> eventHandler = overlayPaintEventHandler;
                EventHandler<DrawEventArgs<Graphics>> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<DrawEventArgs<Graphics>> value2 = (EventHandler<DrawEventArgs<Graphics>>)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref overlayPaintEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler<DrawEventArgs<Graphics>> eventHandler = overlayPaintEventHandler;
                EventHandler<DrawEventArgs<Graphics>> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<DrawEventArgs<Graphics>> value2 = (EventHandler<DrawEventArgs<Graphics>>)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref overlayPaintEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Re-declared with attributes that hide it from the property grid and code completion; add
        /// and remove pass straight to the base event, so subscribed handlers still fire.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler Click
        {
            add
            {
                base.Click += value;
            }
            remove
            {
                base.Click -= value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event EventHandler DoubleClick
        {
            add
            {
                base.DoubleClick += value;
            }
            remove
            {
                base.DoubleClick -= value;
            }
        }

        /// <summary>
        /// Hidden like Click, and likewise forwarded to the base event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MouseEventHandler MouseClick
        {
            add
            {
                base.MouseClick += value;
            }
            remove
            {
                base.MouseClick -= value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new event MouseEventHandler MouseDoubleClick
        {
            add
            {
                base.MouseDoubleClick += value;
            }
            remove
            {
                base.MouseDoubleClick -= value;
            }
        }

        /// <summary>
        /// Raised by View_MouseDown with the sender that method received, which need not be this
        /// control.
        /// </summary>
        internal event EventHandler<MouseEventArgs> ExtraMouseDown
        {
            add
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseDownEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseDownEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseDownEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseDownEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        internal event EventHandler<MouseEventArgs> ExtraMouseUp
        {
            add
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseUpEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseUpEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseUpEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseUpEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        internal event EventHandler<MouseEventArgs> ExtraMouseMove
        {
            add
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseMoveEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Combine(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseMoveEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            remove
            {
                EventHandler<MouseEventArgs> eventHandler = extraMouseMoveEventHandler;
                EventHandler<MouseEventArgs> comparand;

                do
                {
                    comparand = eventHandler;
                    EventHandler<MouseEventArgs> value2 = (EventHandler<MouseEventArgs>)Delegate.Remove(comparand, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref extraMouseMoveEventHandler, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// DefaultValue only tells the designer which color counts as default for serialization and
        /// reset; it does not set the color. The value is the GL clear color in OnPaint and the GDI
        /// fill in design mode.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance")]
        public sealed override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Timer interval in milliseconds, or 0 when implicit redraw is off. Example: setting 40
        /// stores 40 and the getter returns 40; setting 0 or -5 stops the timer and the getter
        /// returns 0, while drawTimer.Interval keeps 40.
        /// </summary>
        [DefaultValue(0)]
        public int RedrawInterval
        {
            get
            {
                return (!implicitDrawTimer) ? 0 : drawTimer.Interval;
            }
            set
            {
                // A positive value does not start the timer here; the next Draw starts it.
                if (value > 0)
                {
                    drawTimer.Interval = value;
                    implicitDrawTimer = true;
                }
                else
                {
                    drawTimer.Stop();
                    implicitDrawTimer = false;
                }
            }
        }

        /// <summary>
        /// While true, DrawAllLayers and OnPaint skip rendering and WaitRendering returns at once;
        /// clearing it does not redraw by itself.
        /// </summary>
        [Browsable(false)]
        public bool SuspendRedraw { get; set; }

        /// <summary>
        /// Pixel position of the last mouse press, set on every press whatever mouse tool is
        /// active.
        /// </summary>
        [Browsable(false)]
        public TileIndex MouseLocation { get; private set; }

        [Browsable(false)]
        public MouseAction Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        protected int DrawTimes
        {
            get
            {
                return drawTimes;
            }
            set
            {
                drawTimes = value;
            }
        }

        protected bool DrawFinished
        {
            get
            {
                return drawFinished;
            }
            set
            {
                drawFinished = value;
            }
        }

        /// <summary>
        /// Designer-generated initialization calls BeginInit and EndInit through this interface;
        /// both are forwarded to the protected methods with the same names.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            BeginInit();
        }

        void ISupportInitialize.EndInit()
        {
            EndInit();
        }

        /// <summary>
        /// Appends without a redraw; the layer first takes part in the next Draw pass or repaint.
        /// </summary>
        public void AddLayer(IGLViewLayer layer)
        {
            layers.Add(layer);
        }

        /// <summary>
        /// The GL context is made current so that Close runs with it. Close is called even when the
        /// layer was not in the list.
        /// </summary>
        public void RemoveLayer(IGLViewLayer layer)
        {
            layers.Remove(layer);
            MakeCurrent();
            layer.Close();
        }

        public void AddOverlayLayer(IGLViewLayer layer)
        {
            overlayLayers.Add(layer);
        }

        public void RemoveOverlayLayer(IGLViewLayer layer)
        {
            overlayLayers.Remove(layer);
            MakeCurrent();
            layer.Close();
        }

        /// <summary>
        /// Runs follow-up passes synchronously on the calling thread until every layer reports
        /// finished, with the wait cursor shown meanwhile. The loop tests the same conditions
        /// DrawAllLayers checks, so it stops when a pass would be skipped instead of repeating a
        /// pass that does nothing.
        /// </summary>
        public void WaitRendering()
        {
            Cursor = Cursors.WaitCursor;
            while (!DrawFinished && !designMode && inited && !SuspendRedraw && Visible && ClientSize != Size.Empty)
            {
                object sender = null;
                EventArgs e = null;
                View_ExplicitDrawTimer_Tick(sender, e);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Starts a new pass sequence: resets the counter to 0, restarts the timer in implicit
        /// mode, runs pass 0 and repaints synchronously through Refresh. A hidden control does
        /// nothing here, not even the counter reset.
        /// </summary>
        public void Draw()
        {
            if (Visible)
            {
                if (designMode)
                {
                    return;
                }

                DrawTimes = 0;
                if (implicitDrawTimer)
                {
                    // Stop then Start resets the timer phase so the first tick comes a full
                    // interval after this pass.
                    drawTimer.Stop();
                    drawTimer.Start();
                }
                DrawAllLayers();
                Refresh();
            }
        }

        /// <summary>
        /// Repaints without a main Draw pass: in OnPaint the main layers only Paint, and overlay
        /// layers Draw with pass 0 and then Paint.
        /// </summary>
        public void DrawOverlay()
        {
            Refresh();
        }

        /// <summary>
        /// Finishes pending passes, then reads the back buffer into a new bitmap of the control's
        /// full size, which the caller owns.
        /// </summary>
        public Bitmap GetCapture()
        {
            WaitRendering();
            MakeCurrent();
            Bitmap bitmap = null;
            try
            {
                bitmap = new Bitmap(Width, Height);
                // Format24bppRgb pads each row to a multiple of 4 bytes, matching PackAlignment 4
                // below. At Width 10 a row holds 30 pixel bytes padded to 32 on both sides, so
                // ReadPixels fills Scan0 row for row, and the Bgr byte order matches GDI's layout
                // for this format.
                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                GL.ReadBuffer(ReadBufferMode.Back);
                GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
                GL.ReadPixels(0, 0, Width, Height, OpenTK.Graphics.OpenGL4.PixelFormat.Bgr, PixelType.UnsignedByte, bitmapData.Scan0);
                bitmap.UnlockBits(bitmapData);
                // GL returns the bottom row first; a 180° rotation followed by a horizontal flip
                // is a vertical flip, which puts the top row first.
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                return bitmap;
            }
            catch
            {
                // A partly built bitmap is disposed before the exception is rethrown, so only a
                // successful call returns a bitmap.
                bitmap?.Dispose();
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // The timer is disposed first. The context is then made current so each main
                // layer's Close runs with it, and the shared view context is disposed last, after
                // the layers that used it.
                drawTimer.Dispose();
                MakeCurrent();
                foreach (var layer in layers)
                {
                    layer.Close();
                }
                viewContext.Dispose();
            }
            disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empty, so ISupportInitialize.BeginInit has no effect.
        /// </summary>
        protected void BeginInit()
        {
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // When winProcOverrider.WndProc returns true the message counts as handled, and the
            // base control never sees it.
            if (!winProcOverrider.WndProc(this, ref m))
            {
                base.WndProc(ref m);
            }
        }

        protected virtual void DrawAllLayers()
        {
            // Skips only when ClientSize is exactly empty, whereas OnPaint also skips when a
            // single dimension is 0. A skipped pass raises no events and leaves DrawFinished
            // unchanged.
            if (!designMode && inited && !SuspendRedraw && base.Visible && base.ClientSize != Size.Empty)
            {
                // Assume finished, then let any unfinished layer clear the flag. Example: with
                // layer A finished and layer B not, DrawFinished ends false, and the next tick
                // runs pass DrawTimes + 1 for both layers.
                DrawFinished = true;
                drawStartEventHandler?.Invoke(this, EventArgs.Empty);
                
                viewContext.Begin(this);
                // Every layer draws in each pass, including layers that already reported finished.
                foreach (var layer in layers)
                {
                    layer.Draw(viewContext, DrawTimes);

                    if (!layer.DrawFinished)
                    {
                        DrawFinished = false;
                    }
                }
                viewContext.End();

                drawEndEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Without a usable GL context, a red GDI message is painted in the top-left corner
            // instead.
            if (designMode)
            {
                e.Graphics.Clear(BackColor);
                e.Graphics.DrawString(Msf.Resources.GLView_CannotFindOpenglContext, Font, Brushes.Red, 4, 4);
                return;
            }

            if (!inited)
            {
                return;
            }

            // A zero width or height alone is enough to skip, so no GL calls run on a collapsed
            // control.
            if (!SuspendRedraw && base.Visible && !(ClientSize.Width == 0 || ClientSize.Height == 0))
            {
                viewContext.Begin(this);

                // Color and depth are cleared, and everything painted afterwards is alpha-blended
                // over what is already in the buffer.
                GL.ClearColor(BackColor);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

                // Main layers only Paint here; their Draw runs only in DrawAllLayers, so a plain
                // repaint neither advances nor repeats their passes.
                foreach (var layer in layers)
                {
                    layer.Paint(viewContext);
                }
                // Overlay layers come after all main layers and get Draw with pass 0 right before
                // Paint on every repaint.
                foreach (var layer in overlayLayers)
                {
                    layer.Draw(viewContext, 0);
                    layer.Paint(viewContext);
                }
                viewContext.End();
                SwapBuffers();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (!inited)
            {
                return;
            }

            // After initialization, every resize calls Draw, which restarts the pass sequence at 0
            // at the new size.
            Draw();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            MouseLocation = new TileIndex(e.X, e.Y);

            // With no tool, or a tool whose mode is None, the press position and left/right state
            // are recorded; with any other tool they keep their previous values.
            if (Action == null || Action.MouseMode == MouseMode.None)
            {
                movePosition = e.Location;
                mouseDown = ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right));
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseEnterEventHandler?.Invoke(this, e);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control cancels a pending drag and resets the mouse location to
            // (0, 0).
            mouseDown = false;
            MouseLocation = default;
            mouseLeaveEventHandler?.Invoke(this, e);
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Handles timer ticks and WaitRendering calls, the latter with null arguments. Once all
        /// layers have finished it does nothing, so further ticks cost no GL work. Otherwise it
        /// advances the counter, for example from 2 to 3, runs that pass and shows it through
        /// Refresh.
        /// </summary>
        void View_ExplicitDrawTimer_Tick(object sender, EventArgs e)
        {
            if (!DrawFinished)
            {
                int drawTimes = DrawTimes;
                DrawTimes = drawTimes + 1;
                DrawAllLayers();
                Refresh();
            }
        }

        /// <summary>
        /// The size interface reports the full control Width and Height, not ClientSize.
        /// </summary>
        int IViewSize.Width => Width;

        int IViewSize.Height => Height;

        /// <summary>
        /// Pass mouse events on to the internal Extra events, keeping the sender they received.
        /// </summary>
        void View_MouseDown(object sender, MouseEventArgs e)
        {
            extraMouseDownEventHandler?.Invoke(sender, e);
        }

        void View_MouseMove(object sender, MouseEventArgs e)
        {
            extraMouseMoveEventHandler?.Invoke(sender, e);
        }

        void View_MouseUp(object sender, MouseEventArgs e)
        {
            extraMouseUpEventHandler?.Invoke(sender, e);
        }
    }
}
