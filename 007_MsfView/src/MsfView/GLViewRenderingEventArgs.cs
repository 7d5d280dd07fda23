using System;
using MsfView.Drawer;
using MsfView.ViewLayer;

namespace MsfView
{
    /// <summary>
    /// <see cref="MsfView.GLView.Rendering"/>のイベント引数を提供します。
    /// </summary>
    public partial class GLViewRenderingEventArgs : EventArgs
    {
        private readonly Camera camera;
        private readonly GLDrawer drawer;
        private readonly GLViewContext glContext;
        /// <summary>
        /// Pass index the layer was handed for this draw; the overlay layer always passes -1, so
        /// handlers cannot assume it is zero or positive.
        /// </summary>
        private readonly int times;
        /// <summary>
        /// Starts false, so a handler that never sets it leaves the layer asking for further
        /// passes.
        /// </summary>
        private bool drawFinished;

        /// <summary>
        /// 描画に使用されるカメラを取得します。
        /// </summary>
        public Camera Camera
        {
            get
            {
                return camera;
            }
        }

        /// <summary>
        /// 描画に使用される <see cref="GLDrawer"/> を取得します。
        /// </summary>
        public GLDrawer Drawer
        {
            get
            {
                return drawer;
            }
        }

        /// <summary>
        /// 描画に使用される <see cref="GLViewContext"/> を取得します。
        /// </summary>
        public GLViewContext GLContext
        {
            get
            {
                return glContext;
            }
        }

        /// <summary>
        /// レイヤインスタンスが <see cref="GLView"/> の描画処理で処理されている（一連の処理中で処理されたことがある）回数を取得します。
        /// 現在の描画において最初に処理しているときに、値は 0 になります。
        /// </summary>
        public int Times
        {
            get
            {
                return times;
            }
        }

        /// <summary>
        /// 描画を終了するときに <see langword="true"/>、
        /// その後何回か描画を続けるときに <see langword="false"/> をそれぞれ設定します。
        /// </summary>
        public bool DrawFinished
        {
            get
            {
                return drawFinished;
            }
            // Handlers set this during the event; the layer copies it back into its own
            // DrawFinished after all handlers have run, so the last handler to write wins.
            set
            {
                drawFinished = value;
            }
        }
    }
}
