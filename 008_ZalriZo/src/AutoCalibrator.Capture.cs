using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MsfView;
using MsfView.OpenGL;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// The rendering half of AutoCalibrator: the cloud's two passes (the first two enabled segments)
/// are drawn from above into an off-screen GL control, the second one moved by the offset tried.
/// Each point's colour is its height written as base-255 digits (what CostEvaluator.ToScalar reads
/// back). The first image keeps the highest point of either pass per pixel, the second the lowest,
/// so their difference is the height gap between the passes where both have points and zero where
/// only one has.
/// </summary>
internal sealed partial class AutoCalibrator
{
    private readonly BlockStats blockStats;
    private readonly ChunkIndexTable? chunkIndex;

    private sealed partial class FrameCapture
    {
        private const string ShaderName = "AutoCalibration";

        private readonly ScanCloud panelHost;
        private readonly BlockStats blockStats;
        private Form hostComponent;
        private PersistentBufferPool firstResource;
        private ChunkSet secondResource;
        private CaptureTarget thirdResource;
        private Viewport viewport;
        private OpenTK.Vector2 firstPass;
        private OpenTK.Vector2 secondPass;

        /// <summary>
        /// Puts the chosen chunks (all when chunks is null) into GPU memory and frames the cloud;
        /// id is the time the point times count from.
        /// </summary>
        internal void Setup(SegmentList segments, long id, ChunkIndexTable? chunks)
        {
            var passes = segments.Items.Where(s => s.IsEnabled).Take(2).ToArray();
            if (passes.Length < 2)
            {
                throw new InvalidOperationException(ResourceStrings.fzy(39370));
            }
            firstPass = new OpenTK.Vector2(passes[0].StartTicks - id, passes[0].EndTicks - id);
            secondPass = new OpenTK.Vector2(passes[1].StartTicks - id, passes[1].EndTicks - id);

            glControl = new CalibrationGlControl(frameWidth, frameHeight);
            hostComponent = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = new System.Drawing.Point(-frameWidth - 100, 0),
                ClientSize = new Size(frameWidth, frameHeight),
            };
            hostComponent.Controls.Add(glControl);
            hostComponent.Show();
            glControl.MakeCurrent();

            var used = panelHost.Chunks.Where(c => chunks == null || Array.IndexOf(chunks.Value.Chunks, c.Sequential) >= 0).ToList();
            firstResource = new PersistentBufferPool(Math.Max(1, used.Count), 0);
            secondResource = new ChunkSet(firstResource.StorageBuffer.Handle);
            byte[] buffer = new byte[panelHost.Depth * PersistentBufferPool.SlotPoints];
            foreach (var chunk in used)
            {
                int count = panelHost.ReadChunk(chunk, buffer);
                secondResource.Add(firstResource.Store(chunk.Sequential, buffer, count), count);
            }

            thirdResource = new CaptureTarget(frameWidth, frameHeight);
            thirdResource.Shaders.Add(ShaderName, EmbeddedResources.ReadEmbeddedText("AutoCalibrationVert.glsl"), EmbeddedResources.ReadEmbeddedText("AutoCalibrationFrag.glsl"));

            var (min, max) = panelHost.Bounds;
            var camera = new Camera(null)
            {
                Center = new Msf.Geometry.Point3((min.X + max.X) / 2, (min.Y + max.Y) / 2, min.Z),
                Scale = Math.Min(frameWidth / Math.Max(max.X - min.X, 1e-3), frameHeight / Math.Max(max.Y - min.Y, 1e-3)),
            };
            viewport = new Viewport(camera, frameWidth, frameHeight);
        }

        /// <summary>
        /// Draws both passes, the second moved by (x, y, z), into first (highest per pixel) and
        /// second (lowest per pixel) as BGRA rows; save also writes the frame to a PNG file.
        /// </summary>
        internal unsafe void Render(double x, double y, double z, byte* first, byte* second, bool save)
        {
            glControl.MakeCurrent();
            GL.Viewport(0, 0, frameWidth, frameHeight);
            GL.Enable(EnableCap.DepthTest);
            GL.DepthFunc(DepthFunction.Less);
            GLShaders.Unbind();
            thirdResource.Shaders.Bind(ShaderName);
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, thirdResource.FrameBuffer);

            var camera = viewport.Camera;
            var origin = panelHost.Origin.Position;
            GL.Uniform2(20, (float)(2.0 * camera.Scale / viewport.Width), (float)(2.0 * camera.Scale / viewport.Height));

            for (int image = 0; image < 2; image++)
            {
                GL.ClearColor(viewport.BackColor);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                // Heights are drawn nearer the higher they are for the first image, the lower for
                // the second.
                GL.Uniform1(23, image == 0 ? -1f : 1f);
                DrawPass(firstPass, origin, camera, 0, 0, 0);
                DrawPass(secondPass, origin, camera, x, y, z);
                GL.Finish();

                GL.ReadBuffer(ReadBufferMode.ColorAttachment0);
                GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
                GL.ReadPixels(0, 0, frameWidth, frameHeight, OpenTK.Graphics.OpenGL4.PixelFormat.Bgra, PixelType.UnsignedByte, (IntPtr)(image == 0 ? first : second));
                if (save)
                {
                    // SaveFrame reads the control's back buffer, so the frame is copied there.
                    GL.BlitNamedFramebuffer(thirdResource.FrameBuffer, 0, 0, 0, frameWidth, frameHeight, 0, 0, frameWidth, frameHeight, ClearBufferMask.ColorBufferBit, BlitFramebufferFilter.Nearest);
                    GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
                    SaveFrame(image);
                    GL.BindFramebuffer(FramebufferTarget.Framebuffer, thirdResource.FrameBuffer);
                }
            }
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            GLShaders.Unbind();
        }

        /// <summary>
        /// The frame the passes are drawn into: colour with 8 bits a channel and a 24-bit depth
        /// buffer, whatever the control's own buffers have; and the pass shader.
        /// </summary>
        private sealed class CaptureTarget : IDisposable
        {
            private readonly int colorBuffer;
            private readonly int depthBuffer;

            internal CaptureTarget(int width, int height)
            {
                GL.CreateFramebuffers(1, out int frame);
                GL.CreateRenderbuffers(1, out colorBuffer);
                GL.CreateRenderbuffers(1, out depthBuffer);
                GL.NamedRenderbufferStorage(colorBuffer, RenderbufferStorage.Rgba8, width, height);
                GL.NamedRenderbufferStorage(depthBuffer, RenderbufferStorage.DepthComponent24, width, height);
                GL.NamedFramebufferRenderbuffer(frame, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, colorBuffer);
                GL.NamedFramebufferRenderbuffer(frame, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depthBuffer);
                FrameBuffer = frame;
            }

            internal int FrameBuffer { get; }

            internal GLShaders Shaders { get; } = new GLShaders();

            public void Dispose()
            {
                Shaders.Dispose();
                GL.DeleteFramebuffer(FrameBuffer);
                GL.DeleteRenderbuffer(colorBuffer);
                GL.DeleteRenderbuffer(depthBuffer);
            }
        }

        private void DrawPass(OpenTK.Vector2 pass, Msf.Geometry.Point3 origin, Camera camera, double x, double y, double z)
        {
            GL.Uniform3(21, (float)(origin.X - camera.Center.X + x), (float)(origin.Y - camera.Center.Y + y), (float)(origin.Z - camera.Center.Z + z));
            GL.Uniform2(22, pass);
            secondResource.Draw();
        }
    }
}

