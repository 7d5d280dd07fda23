using System;
using System.Drawing;
using MsfView;
using MsfView.OpenGL;
using MsfView.ViewLayer;
using OpenTK.Graphics.OpenGL4;

internal partial class EyeDomeEffect
{
    private const int UniLoc_Mode = 30;
    private const int UniLoc_Strength = 31;
    private const int UniLoc_TexelSize = 32;

    /// <summary>
    /// Camera of the view the layer draws for.
    /// </summary>
    internal Camera Camera { get; set; }

    /// <summary>
    /// Pass 0 (and every pass until the handlers report finished) draws the Rendering handlers'
    /// content into the frame buffer with its depth; Paint then shades it onto the view.
    /// </summary>
    public void Draw(GLViewContext glContext, int times)
    {
        if (Camera is null || (times > 0 && DrawFinished))
        {
            return;
        }
        int width = Camera.View.Width, height = Camera.View.Height;
        if (width <= 0 || height <= 0)
        {
            return;
        }
        if (!m_initialized)
        {
            GLViewContext.Shaders.Add(EffectName, ShaderResources.ReadResource("EyeDome.vert"), ShaderResources.ReadResource("EyeDome.frag"));
            m_initialized = true;
        }

        glContext.Reset(Camera);
        m_frameBuffer.Create(width, height);
        m_width = width;
        m_height = height;
        m_frameBuffer.Bind();
        if (times == 0)
        {
            GL.ClearColor(0f, 0f, 0f, 0f);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }
        GL.Enable(EnableCap.DepthTest);
        GL.DepthFunc(DepthFunction.Lequal);
        GLViewRenderingEventArgs e = new GLViewRenderingEventArgs(Camera, glContext, times);
        OnRendering(e);
        Rendering?.Invoke(this, e);
        GL.Disable(EnableCap.DepthTest);
        GLFrameBuffer.Unbind();
        DrawFinished = e.DrawFinished;
    }

    /// <summary>
    /// Draws the frame buffer over the view with eye-dome shading: each pixel is darkened by how
    /// far its neighbours stand above it.
    /// </summary>
    public unsafe void Paint(GLViewContext glContext)
    {
        if (!m_initialized || m_width == 0)
        {
            return;
        }
        glContext.SetViewport(Point.Empty, m_width, m_height);
        Vertex* quad = stackalloc Vertex[6]
        {
            new Vertex(-1f, -1f, 0f), new Vertex(1f, -1f, 0f), new Vertex(1f, 1f, 0f),
            new Vertex(-1f, -1f, 0f), new Vertex(1f, 1f, 0f), new Vertex(-1f, 1f, 0f)
        };
        GL.Disable(EnableCap.DepthTest);
        GL.NamedBufferSubData(GLViewContext.Buffer.ID, IntPtr.Zero, Vertex.SIZE * 6, (IntPtr)quad);
        glContext.SetShader(EffectName);
        glContext.SetDrawFormat(GLViewPresetFormat.Xyz);
        GL.Uniform1(UniLoc_Mode, m_showDepth ? 1 : m_showOcclusion ? 2 : 0);
        // The camera's projection maps 2e6 world units of height to one unit of depth; at the
        // camera's scale a depth step becomes pixels of height.
        GL.Uniform1(UniLoc_Strength, (float)(2e6 * Camera.Scale));
        GL.Uniform2(UniLoc_TexelSize, 1f / m_width, 1f / m_height);
        GL.ActiveTexture(TextureUnit.Texture1);
        m_frameBuffer.DepthTexture.Bind();
        GL.ActiveTexture(TextureUnit.Texture0);
        m_frameBuffer.Texture.Bind();
        GL.DrawArrays(PrimitiveType.Triangles, 0, 6);
        GL.ActiveTexture(TextureUnit.Texture1);
        GLTexture.Unbind();
        GL.ActiveTexture(TextureUnit.Texture0);
        GLTexture.Unbind();
        glContext.Reset(null);
    }
}
