// Stand-in for OpenTK.GLControl (the OpenTK Windows Forms control with an OpenGL context), which no
// registry here serves. Written from what MsfView.GLView, MsfView.GLTestView and 008's
// CalibrationGlControl use; the context itself comes from OpenTK 2.0.
using System;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    /// <summary>
    /// A control that owns an OpenGL context for its own window. The context is made, made current
    /// and given its entry points when the handle is created, and is disposed with the handle.
    /// </summary>
    public class GLControl : UserControl
    {
        private readonly GraphicsMode mode;
        private readonly int major;
        private readonly int minor;
        private readonly GraphicsContextFlags flags;
        private IWindowInfo windowInfo;
        private IGraphicsContext context;

        public GLControl() : this(GraphicsMode.Default, 1, 0, GraphicsContextFlags.Default)
        {
        }

        public GLControl(GraphicsMode mode, int major, int minor, GraphicsContextFlags flags)
        {
            this.mode = mode;
            this.major = major;
            this.minor = minor;
            this.flags = flags;
            // GL paints the whole client area, so the background is never erased.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }

        /// <summary>The control's context; null while it has no handle.</summary>
        public IGraphicsContext Context => context;

        /// <summary>Makes the context current on this thread, creating the handle first if needed.</summary>
        public void MakeCurrent()
        {
            if (context == null && !IsDisposed)
            {
                CreateHandle();
            }
            context?.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            context?.SwapBuffers();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            Toolkit.Init(new ToolkitOptions { Backend = PlatformBackend.PreferNative });
            windowInfo = CreateWindowInfo(Handle);
            var created = new GraphicsContext(mode, windowInfo, major, minor, flags);
            context = created;
            created.MakeCurrent(windowInfo);
            created.LoadAll();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
            windowInfo?.Dispose();
            windowInfo = null;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// On Windows the handle is an HWND. Under Mono on X11 it is an X window, and the display,
        /// screen and root window come from Mono's X11 driver.
        /// </summary>
        private static IWindowInfo CreateWindowInfo(IntPtr handle)
        {
            if (Configuration.RunningOnWindows)
            {
                return Utilities.CreateWindowsWindowInfo(handle);
            }
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            BindingFlags any = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            IntPtr display = (IntPtr)x11.GetField("DisplayHandle", any).GetValue(null);
            int screen = (int)x11.GetField("ScreenNo", any).GetValue(null);
            IntPtr root = (IntPtr)x11.GetField("RootWindow", any).GetValue(null);
            return Utilities.CreateX11WindowInfo(display, screen, handle, root, IntPtr.Zero);
        }
    }
}
