/*
 * Manages one 2D OpenGL texture with nearest filtering, remembering its size and pixel formats so
 * that repeat Create calls with identical arguments do nothing. CreateFromBitmap uploads a
 * System.Drawing bitmap into that storage. DrawToScreen draws the texture over the whole viewport,
 * using the shared vertex buffer and the shader and draw format selected through GLViewContext. ID
 * starts at -1, meaning no texture exists.
 */
using OpenTK.Graphics.OpenGL4;
using System;

namespace MsfView.OpenGL
{
    public class GLTexture : IDisposable
    {
        public int ID
        {
            get => m_id;
            private set => m_id = value;
        }
        public int Width
        {
            get => m_width;
            private set => m_width = value;
        }
        public int Height
        {
            get => m_height;
            private set => m_height = value;
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        public void Create(int width, int height,
            PixelInternalFormat pixelInternalFormat_ = PixelInternalFormat.Rgba,
            PixelFormat pixelFormat_ = PixelFormat.Bgra,
            PixelType pixelType_ = PixelType.UnsignedByte)
        {
            // Example: Create(640, 480) called twice allocates once. A following Create(640, 480,
            // PixelInternalFormat.DepthComponent32, ...) differs in format, so it deletes and
            // regenerates the texture.
            if (ID != -1 && width == Width && height == Height
                && pixelInternalFormat == pixelInternalFormat_
                && pixelFormat == pixelFormat_
                && pixelType == pixelType_)
            {
                return;
            }
            if (ID != -1)
            {
                GL.DeleteTexture(ID);
                ID = -1;
            }
            Width = width;
            Height = height;
            pixelInternalFormat = pixelInternalFormat_;
            pixelFormat = pixelFormat_;
            pixelType = pixelType_;
            ID = GL.GenTexture();
            Bind();
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            // Passing IntPtr.Zero allocates storage for width by height texels without uploading
            // pixels; the contents stay undefined until written.
            GL.TexImage2D(TextureTarget.Texture2D, 0, pixelInternalFormat, width, height, 0, pixelFormat, pixelType, IntPtr.Zero);
            Unbind();
        }
        public void CreateFromBitmap(System.Drawing.Bitmap bitmap)
        {
            // Only a size difference triggers reallocation; otherwise the existing storage is
            // overwritten in place.
            if (ID == -1 || bitmap.Width != Width || bitmap.Height != Height)
            {
                Create(bitmap.Width, bitmap.Height);
            }
            Bind();
            // Format32bppArgb stores each pixel in memory as blue, green, red, alpha on
            // little-endian machines, which matches the Bgra and unsigned byte upload below. The
            // bits stay locked only for the TexSubImage2D call.
            var bmpData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexSubImage2D(TextureTarget.Texture2D, 0, 0, 0, bitmap.Width, bitmap.Height, PixelFormat.Bgra, PixelType.UnsignedByte, bmpData.Scan0);
            bitmap.UnlockBits(bmpData);
            Unbind();
        }

        public void DrawToScreen(GLViewContext glContext, bool flip = false)
        {
            unsafe
            {
                // Two triangles covering normalized device coordinates from -1 to 1 form a quad
                // that fills the viewport.
                Vertex* rectange = stackalloc Vertex[6]
                {
                   new Vertex(-1f, -1f, 0f),
                   new Vertex(1f, -1f, 0f),
                   new Vertex(1f, 1f, 0f),
                   new Vertex(-1f, -1f, 0f),
                   new Vertex(1f, 1f, 0f),
                   new Vertex(-1f, 1f, 0f)
                };
                // Depth testing is turned off so that depth values already in the target cannot
                // reject the quad.
                GL.Disable(EnableCap.DepthTest);
                // The quad overwrites the first six vertices of the shared buffer, starting at
                // offset zero.
                GL.NamedBufferSubData(GLViewContext.Buffer.ID, IntPtr.Zero, Vertex.SIZE * 6, (IntPtr)rectange);
                glContext.SetShader(GLViewPresetShader.ScreenTexture);
                glContext.SetDrawFormat(GLViewPresetFormat.Xyz);
                // Uniform location 20 receives -1 when flip is requested and 1 otherwise; the
                // shader bound just before decides how that value is used.
                GL.Uniform1(20, flip ? -1f : 1f);
            }
            Bind();
            GL.DrawArrays(PrimitiveType.Triangles, 0, 6);
            Unbind();
            glContext.Reset(null);
        }
        public void Bind()
        {
            GL.BindTexture(TextureTarget.Texture2D, ID);
        }
        public static void Unbind()
        {
            GL.BindTexture(TextureTarget.Texture2D, 0);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_disposedValue)
            {
                return;
            }
            if (disposing)
            {
                // アンマネージド リソース (アンマネージド オブジェクト) を解放
                if (ID != -1)
                {
                    GL.DeleteTexture(ID);
                }
            }
            m_disposedValue = true;
        }

        bool m_disposedValue;
        int m_id = -1;
        int m_width;
        int m_height;
        PixelInternalFormat pixelInternalFormat;
        PixelFormat pixelFormat;
        PixelType pixelType;
    }
}
