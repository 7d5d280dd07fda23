using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenTK;
using OpenTK.Graphics;

using MsfView.ViewLayer;

namespace MsfView
{
    public partial class GLView
    {
        private readonly WndProcOverrider winProcOverrider = new WndProcOverrider();

        /// <summary>
        /// The first overlay layer: what OverlayPaint handlers paint with GDI+ is shown over the
        /// content layers.
        /// </summary>
        private readonly GLViewLayerGraphics overlayGraphics;

        /// <summary>
        /// A view with an OpenGL 4.5 context (32-bit colour, 24-bit depth). It draws once
        /// EndInit has run.
        /// </summary>
        public GLView()
            : base(new GraphicsMode(new ColorFormat(32), 24), GL_MAJOR_VERSION, GL_MINOR_VERSION, GraphicsContextFlags.Default)
        {
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            drawTimer = new Timer();
            drawTimer.Tick += View_ExplicitDrawTimer_Tick;
            layers = new List<IGLViewLayer>();
            overlayLayers = new List<IGLViewLayer>();
            viewContext = new GLViewContext();

            overlayGraphics = new GLViewLayerGraphics(new Camera(this));
            overlayGraphics.Rendering += View_OverlayPaint;
            overlayLayers.Add(overlayGraphics);

            MouseDown += View_MouseDown;
            MouseMove += View_MouseMove;
            MouseUp += View_MouseUp;
            BackColor = Color.White;
        }

        /// <summary>
        /// Ends initialization: from now on the view draws, except in the designer.
        /// </summary>
        protected void EndInit()
        {
            inited = !designMode;
        }

        /// <summary>
        /// The mouse location follows the pointer, as it does on a press.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            MouseLocation = new TileIndex(e.X, e.Y);
            base.OnMouseMove(e);
        }

        void View_OverlayPaint(object sender, DrawEventArgs<Graphics> e)
        {
            overlayPaintEventHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Window messages the view handles itself: the background is never erased, since GL
        /// paints the whole client area.
        /// </summary>
        private sealed class WndProcOverrider
        {
            private const int WM_ERASEBKGND = 0x0014;

            internal bool WndProc(Control control, ref Message m)
            {
                if (m.Msg == WM_ERASEBKGND)
                {
                    m.Result = (IntPtr)1;
                    return true;
                }
                return false;
            }
        }
    }
}
