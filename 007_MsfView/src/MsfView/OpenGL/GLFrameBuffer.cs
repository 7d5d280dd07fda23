/*
 * Owns an offscreen OpenGL framebuffer with a color texture and, if requested at construction, a
 * depth texture, both sized by Create. Create rebuilds the framebuffer and its renderbuffer only
 * when the size changes, reusing the GLTexture objects and letting their own Create reallocate
 * storage. A framebuffer handle of -1 means none exists yet. Bind redirects drawing into the
 * framebuffer, Unbind returns to the default framebuffer, and Draw presents the color texture as a
 * full-screen quad.
 */
using OpenTK.Graphics.OpenGL4;
using System;

namespace MsfView.OpenGL
{
    public class GLFrameBuffer : IDisposable
    {
        public GLTexture Texture
        {
            get => m_colorTexture;
            private set => m_colorTexture = value;
        }
        public GLTexture DepthTexture
        {
            get => m_depthTexture;
            private set => m_depthTexture = value;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        public void Draw(GLViewContext glContext)
        {
            Texture.DrawToScreen(glContext);
        }
        public void Create(int width, int height)
        {
            // Example: Create(800, 600) called twice returns here on the second call, while a
            // later Create(1024, 768) falls through and replaces every handle. Texture is non-null
            // whenever the handle is set, because both are assigned in the same call.
            if (m_frameBufferHandle != -1 && width == Texture.Width && height == Texture.Height)
            {
                return;
            }
            if (m_frameBufferHandle != -1)
            {
                GL.DeleteFramebuffer(m_frameBufferHandle);
                GL.DeleteRenderbuffer(m_renderbufferHandle);
                m_frameBufferHandle = -1;
            }
            m_frameBufferHandle = GL.GenFramebuffer();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, m_frameBufferHandle);
            m_renderbufferHandle = GL.GenRenderbuffer();
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, m_renderbufferHandle);
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Rgba12, width, height);
            // The texture objects are created once and then reused; GLTexture.Create itself skips
            // reallocation when size and formats are unchanged.
            if (Texture is null)
            {
                Texture = new GLTexture();
            }
            Texture.Create(width, height, PixelInternalFormat.Rgba, PixelFormat.Bgra, PixelType.UnsignedByte);
            if (m_use_depth)
            {
                if (DepthTexture is null)
                {
                    DepthTexture = new GLTexture();
                }
                DepthTexture.Create(width, height, PixelInternalFormat.DepthComponent32, PixelFormat.DepthComponent, PixelType.UnsignedInt);
            }
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, m_renderbufferHandle);
            GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, Texture.ID, 0);
            if (m_use_depth)
            {
                GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, TextureTarget.Texture2D, DepthTexture.ID, 0);
            }
            // Unbinding the texture, renderbuffer and framebuffer leaves rendering aimed at the
            // default framebuffer until Bind is called.
            GLTexture.Unbind();
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, 0);
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }
        public void Bind()
        {
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, m_frameBufferHandle);
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, m_renderbufferHandle);
            Texture.Bind();
        }
        public static void Unbind()
        {
            GLTexture.Unbind();
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, 0);
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose a no-op, so the handles and textures are deleted
            // only once.
            if (m_disposedValue)
            {
                return;
            }
            if (disposing)
            {
                if (m_frameBufferHandle != -1)
                {
                    GL.DeleteFramebuffer(m_frameBufferHandle);
                    GL.DeleteRenderbuffer(m_renderbufferHandle);
                }
                Texture?.Dispose();
                DepthTexture?.Dispose();
            }
            m_disposedValue = true;
        }

        /// <summary>
        /// useDepth is fixed for the object's lifetime and decides whether Create builds and
        /// attaches DepthTexture.
        /// </summary>
        public GLFrameBuffer(bool useDepth)
        {
            m_frameBufferHandle = -1;
            m_use_depth = useDepth;
        }

        readonly bool m_use_depth;
        int m_renderbufferHandle;
        int m_frameBufferHandle;
        bool m_disposedValue;
        GLTexture m_colorTexture;
        GLTexture m_depthTexture;
    }
}
