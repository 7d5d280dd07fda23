/*
 * Draws straight into the current GL target instead of into a buffer. Each Draw resets the context
 * to the camera, sets a viewport of the camera view size at DrawOffset, and raises OnRendering and
 * then the Rendering event for handlers to draw. Nothing is stored between calls, so Paint and
 * Close have no work. Unlike the frame layer, it draws on every Draw call and ignores times and
 * DrawFinished.
 */
using System.ComponentModel;
using System.Drawing;
using System;
using System.Threading;
using System.Windows.Forms;

namespace MsfView.ViewLayer
{
    /// <summary>
    /// GL を <see cref="Control"/> 上に直接描画します。
    /// </summary>
    public class GLViewLayerOverlay : Component, IGLViewLayer
    {
        /// <summary>
        /// Backing delegate for Rendering, changed only through the compare-exchange loops below
        /// and invoked from Draw.
        /// </summary>
        private EventHandler<GLViewRenderingEventArgs> rendering;
        private Point drawOffset = Point.Empty;
        private Camera camera;
        private bool drawFinished;

        #region Constructor
        /// <summary>
        /// <see cref="GLViewLayerOverlay"/> の新しいインスタンスを初期化します。
        /// </summary>
        public GLViewLayerOverlay()
        {
        }

        /// <summary>
        /// カメラを指定して、<see cref="GLViewLayerOverlay"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="camera">ビューに設定するカメラ</param>
        public GLViewLayerOverlay(Camera camera)
        {
            Camera = camera;
        }

        /// <summary>
        /// コンテナを指定して、<see cref="GLViewLayerOverlay"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">使用するコンテナ</param>
        public GLViewLayerOverlay(IContainer container)
        {
            container.Add(this);
        }
        #endregion

        #region Event
        /// <summary>
        /// 描画する必要があるときに発生します。
        /// </summary>
        public event EventHandler<GLViewRenderingEventArgs> Rendering
        {
            // Lock-free add: the combined delegate is stored only if the field still equals the
            // value read. A concurrent change makes CompareExchange return the newer delegate, and
            // the loop retries with it.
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
            // Mirror of add using Delegate.Remove. The loop likewise retries when another thread
            // changes the list mid-update.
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
        /// <summary>
        /// Runs its handlers on each call with no times or DrawFinished check, so the drawing
        /// repeats on every pass.
        /// </summary>
        public void Draw(GLViewContext glContext, int times)
        {
            if (Camera is null)
            {
                return;
            }

            // Skips the call when the view size is NaN or infinite, before the context or viewport
            // is touched.
            if ((float.IsNaN(Camera.View.Width) || float.IsInfinity(Camera.View.Width)) ||
                (float.IsNaN(Camera.View.Height) || float.IsInfinity(Camera.View.Height)))
            {
                return;
            }

            // コンテキストの設定
            glContext.Reset(Camera);
            // The viewport is set here rather than in Paint because handlers draw immediately into
            // the current target.
            glContext.SetViewport(DrawOffset, Camera.View.Width, Camera.View.Height);

            // Handlers always receive Times -1, whatever times was passed, and any DrawFinished
            // they set is never read back.
            GLViewRenderingEventArgs e = new GLViewRenderingEventArgs(Camera, glContext, -1);
            OnRendering(e);
            rendering?.Invoke(this, e);
        }

        /// <summary>
        /// Empty because output was written directly during Draw, so there is no stored image to
        /// show.
        /// </summary>
        public void Paint(GLViewContext glContext)
        {
        }

        /// <summary>
        /// Empty because the layer creates no GL resources of its own to release.
        /// </summary>
        public void Close()
        {
        }
        #endregion

        #region Member
        /// <summary>
        /// Subclass hook that runs before the Rendering handlers, with the same arguments.
        /// </summary>
        protected virtual void OnRendering(GLViewRenderingEventArgs e)
        {
        }
        #endregion
    }
}
