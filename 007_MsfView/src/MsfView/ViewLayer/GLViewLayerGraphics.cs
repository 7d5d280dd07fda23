/*
 * Shows an image on the GL view. Paint draws the layer's texture in a viewport of the camera view
 * size at DrawOffset, but only while a bitmap is held. Close disposes the texture, and Dispose
 * releases the bitmap once.
 */
using System.ComponentModel;
using System.Drawing;
using MsfView.OpenGL;

namespace MsfView.ViewLayer
{
    /// <summary>
    /// <see cref="System.Drawing.Bitmap"/> を GL ビュー上に表示します。
    /// </summary>
    public partial class GLViewLayerGraphics : Component, IGLViewLayer
    {
        private bool disposed;
        /// <summary>
        /// Paint draws only while this is non-null. Dispose disposes it and sets it back to null.
        /// </summary>
        private Bitmap bitmap;
        private Point drawOffset = Point.Empty;
        private Camera camera;
        private bool drawFinished;
        /// <summary>
        /// Owned by the layer and released in Close, separately from the bitmap, which is released
        /// in Dispose.
        /// </summary>
        private readonly GLTexture texture = new GLTexture();

        #region Constructor
        /// <summary>
        /// <see cref="GLViewLayerGraphics"/> の新しいインスタンスを初期化します。
        /// </summary>
        public GLViewLayerGraphics()
        {
        }

        /// <summary>
        /// カメラを指定して、<see cref="GLViewLayerGraphics"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="camera">ビューに設定するカメラ</param>
        public GLViewLayerGraphics(Camera camera)
        {
            Camera = camera;
        }

        /// <summary>
        /// コンテナを指定して、<see cref="GLViewLayerGraphics"/> の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">使用するコンテナ</param>
        public GLViewLayerGraphics(IContainer container)
        {
            container.Add(this);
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
        public void Paint(GLViewContext glContext)
        {
            // With no bitmap held the layer draws nothing and leaves the viewport untouched.
            if (bitmap != null)
            {
                // 表示
                glContext.SetViewport(DrawOffset, Camera.View.Width, Camera.View.Height);
                texture.DrawToScreen(glContext, true);
            }
        }

        public void Close()
        {
            texture.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose returns here, so the bitmap is not disposed twice and base.Dispose
            // runs only once.
            if (disposed)
            {
                return;
            }

            // The bitmap is a managed object, so it is only touched on the Dispose() path, not
            // when called with disposing false.
            if (disposing)
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            // This is set even when disposing is false, so any later call does nothing.
            disposed = true;

            base.Dispose(disposing);
        }
        #endregion
    }
}
