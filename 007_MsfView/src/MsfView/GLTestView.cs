/*
 * A WinForms OpenGL control that requests a 24-bit color and 24-bit depth framebuffer, with an
 * OpenGL 4.3 context and default flags.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using OpenTK.Platform;

namespace MsfView
{
    public class GLTestView : GLControl
    {
        private const int versionMajor = 4;

        private const int versionMinor = 3;

        public GLTestView() :
            base(new GraphicsMode(new ColorFormat(24), 24), versionMajor, versionMinor, GraphicsContextFlags.Default)
        {
        }
    }
}
