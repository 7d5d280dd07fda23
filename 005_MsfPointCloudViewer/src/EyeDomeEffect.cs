/*
 * A view-layer component that keeps the layer's size, initialised, draw-finished and display
 * flags, and owns a frame buffer until Close disposes it. The second constructor lets a designer
 * container hold the component. The nested reader loads shader text embedded in the executing
 * assembly, whose resource names start with "MsfPointCloudViewer.Shaders.".
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using MsfView;
using MsfView.OpenGL;
using MsfView.ViewLayer;

/// <summary>
/// Eye-dome shading layer of the view.
/// </summary>
internal partial class EyeDomeEffect : Component, IGLViewLayer
{
    private const string EffectName = "EyeDome";
    private int m_width;
    private int m_height;
    private bool m_initialized;
    private bool m_drawFinished;
    private bool m_showDepth;
    private bool m_showOcclusion;
    /// <summary>
    /// One frame buffer is created per instance, and only Close releases it.
    /// </summary>
    private readonly GLFrameBuffer m_frameBuffer = new GLFrameBuffer(true);

    public EyeDomeEffect()
    {
    }

    public EyeDomeEffect(IContainer container)
    {
        // Once added, the component is disposed together with the container.
        container.Add(this);
    }

    public event EventHandler<GLViewRenderingEventArgs> Rendering;

    [Browsable(false)]
    public bool DrawFinished
    {
        get
        {
            return m_drawFinished;
        }
        set
        {
            m_drawFinished = value;
        }
    }
    internal bool ShowDepth
    {
        get
        {
            return m_showDepth;
        }
        set
        {
            m_showDepth = value;
        }
    }
    internal bool ShowOcclusion
    {
        get
        {
            return m_showOcclusion;
        }
        set
        {
            m_showOcclusion = value;
        }
    }

    public void Close()
    {
        m_frameBuffer.Dispose();
    }

    protected virtual void OnRendering(GLViewRenderingEventArgs e)
    {
    }

    /// <summary>
    /// Reads the embedded shader sources.
    /// </summary>
    private static class ShaderResources
    {
        internal static string ReadResource(string name)
        {
            Stream stream = null;
            try
            {
                // A missing resource name returns a null stream, and the StreamReader constructor
                // then throws.
                stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MsfPointCloudViewer.Shaders." + name);
                using (StreamReader reader = new StreamReader(stream))
                {
                    // The reader now owns the stream and will dispose it. Clearing the variable
                    // stops the finally block from disposing it a second time. If the StreamReader
                    // constructor throws, the finally block still closes the stream.
                    stream = null;
                    return reader.ReadToEnd();
                }
            }
            finally
            {
                stream?.Dispose();
            }
        }
    }
}
