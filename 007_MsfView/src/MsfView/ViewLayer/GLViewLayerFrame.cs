/*
 * Renders other content into an off-screen frame buffer during Draw and shows that stored image
 * during Paint. Draw resets the context to the camera, calls Create on the buffer with the camera
 * view size on pass 0, binds the buffer, and lets OnRendering and then the Rendering handlers draw
 * into it. The DrawFinished value the handlers leave decides whether later passes (times above 0)
 * are skipped. Paint copies the buffer to the view at DrawOffset once any Draw has completed, and
 * Close releases the buffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using MsfView.OpenGL;

namespace MsfView.ViewLayer
{
    /// <summary>
    /// 何らかの他のレイヤの描画結果を格納して、
    /// <see cref="Rendering"/> イベント内に表示します。
    /// </summary>
    public class GLViewLayerFrame : Component, IGLViewLayer
    {
        /// <summary>
        /// Create is called on every pass 0 with the camera view size, and the buffer is disposed
        /// only in Close.
        /// </summary>
        private readonly GLFrameBuffer frameBuffer = new GLFrameBuffer(true);
        /// <summary>
        /// Stays false until a Draw gets past all its early returns, so Paint shows nothing before
        /// the buffer holds content.
        /// </summary>
        private bool drawn = false;
        private Point drawOffset = Point.Empty;
        private EventHandler<GLViewRenderingEventArgs> rendering;
        private Camera camera;
        private bool drawFinished;

        #region Constructor
        /// <summary>
        /// <see cref="GLViewLayerFrame"/> の新しいインスタンスを初期化します。
        /// </summary>
        public GLViewLayerFrame()
        {
        }

        /// <summary>
        /// カメラを指定して、<see cref="GLViewLayerFrame"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="camera">ビューに設定するカメラ</param>
        public GLViewLayerFrame(Camera camera)
        {
            Camera = camera;
        }

        /// <summary>
        /// コンテナを指定して、<see cref="GLViewLayerFrame"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">使用するコンテナ</param>
        public GLViewLayerFrame(IContainer container)
        {
            container.Add(this);
        }
        #endregion

        #region Event
        /// <summary>
        /// 2Dバッファの再描画が必要な時に発生します。
        /// </summary>
        public event EventHandler<GLViewRenderingEventArgs> Rendering
        {
            // Lock-free add: read the current delegate, build the combined one, and store it only
            // if the field still holds the value read. If another thread changed the field in
            // between, CompareExchange returns the newer delegate and the loop retries with it.
            add
            {
                EventHandler<GLViewRenderingEventArgs> handler = rendering;
                EventHandler<GLViewRenderingEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<GLViewRenderingEventArgs> combined = (EventHandler<GLViewRenderingEventArgs>)Delegate.Combine(assumed, value);
                    handler = Interlocked.CompareExchange(ref rendering, combined, assumed);
                } while (handler != assumed);
            }
            // Same retry loop as add, using Delegate.Remove instead. Removing a handler that was
            // never added leaves the list unchanged, and the loop ends on its first pass.
            remove
            {
                EventHandler<GLViewRenderingEventArgs> handler = rendering;
                EventHandler<GLViewRenderingEventArgs> assumed;
                do
                {
                    assumed = handler;
                    EventHandler<GLViewRenderingEventArgs> removed = (EventHandler<GLViewRenderingEventArgs>)Delegate.Remove(assumed, value);
                    handler = Interlocked.CompareExchange(ref rendering, removed, assumed);
                } while (handler != assumed);
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// 表示に使用するカメラを取得または設定します。
        /// </summary>
        public Camera Camera
        {
            get
            {
                return camera;
            }
            set
            {
                camera = value;
            }
        }

        /// <summary>
        /// ビューに描画されるオフセットを取得または設定します。
        /// </summary>
        [DefaultValue(typeof(Point), "0,0")]
        public Point DrawOffset
        {
            get
            {
                return drawOffset;
            }
            set
            {
                drawOffset = value;
            }
        }

        /// <summary>
        /// 描画を終了するときに <c>true</c>、
        /// その後何回か描画を続けるときに <c>false</c> をそれぞれ設定します。
        /// </summary>
        [Browsable(false)]
        public bool DrawFinished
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
        #endregion

        #region IGLViewLayer
        public void Draw(GLViewContext glContext, int times)
        {
            if (Camera is null)
            {
                return;
            }

            // Pass 0 always draws. On later passes, a DrawFinished of true set by an earlier pass
            // stops the work, so the buffer keeps its last contents and Paint keeps showing them.
            // For example, if pass 0 sets DrawFinished, pass 1 returns here.
            if (times > 0 && DrawFinished)
            {
                return;
            }

            // A NaN or infinite view size is rejected before it reaches Create or the viewport,
            // and drawn keeps its previous value.
            if ((float.IsNaN(Camera.View.Width) || float.IsInfinity(Camera.View.Width)) ||
                (float.IsNaN(Camera.View.Height) || float.IsInfinity(Camera.View.Height)))
            {
                return;
            }

            // コンテキストの設定
            glContext.Reset(Camera);
            // Only the first pass calls Create, so later passes reuse the buffer as it was set up
            // on pass 0.
            if (times == 0)
            {
                // バッファの設定
                frameBuffer.Create(Camera.View.Width, Camera.View.Height);
            }

            // 描画
            frameBuffer.Bind();
            // OnRendering runs before the external handlers, so a subclass draws first and the
            // handlers draw over it. All of this output lands in the bound buffer until Unbind.
            GLViewRenderingEventArgs e = new GLViewRenderingEventArgs(Camera, glContext, times);
            OnRendering(e);
            rendering?.Invoke(this, e);
            GLFrameBuffer.Unbind();

            // This is read back after every handler has run, so the last value written to e wins
            // and governs the early return on the next pass.
            DrawFinished = e.DrawFinished;

            drawn = true;
        }

        public void Paint(GLViewContext glContext)
        {
            // Only a Draw that passed the camera checks sets drawn. The buffer is then placed in a
            // viewport of the camera view size at DrawOffset.
            if (drawn)
            {
                // 表示
                glContext.SetViewport(DrawOffset, Camera.View.Width, Camera.View.Height);
                frameBuffer.Draw(glContext);
            }
        }

        public void Close()
        {
            frameBuffer.Dispose();
        }
        #endregion

        #region Member
        /// <summary>
        /// Subclass hook called before the Rendering event with the same arguments, so it can draw
        /// into the bound buffer or set DrawFinished.
        /// </summary>
        protected virtual void OnRendering(GLViewRenderingEventArgs e)
        {
        }
        #endregion
    }
}
