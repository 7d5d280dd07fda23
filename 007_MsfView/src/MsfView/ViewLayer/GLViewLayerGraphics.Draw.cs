using System;
using System.Drawing;

namespace MsfView.ViewLayer
{
    public partial class GLViewLayerGraphics
    {
        /// <summary>
        /// Raised on each draw with a Graphics over a clear bitmap of the view's size; what the
        /// handlers paint is shown on the view.
        /// </summary>
        public event EventHandler<DrawEventArgs<Graphics>> Rendering;

        public void Draw(GLViewContext glContext, int times)
        {
            if (Camera is null)
            {
                return;
            }

            // Later passes are skipped once a pass has drawn; pass 0 always redraws.
            if (times > 0 && DrawFinished)
            {
                return;
            }

            int width = Camera.View.Width, height = Camera.View.Height;
            if (width <= 0 || height <= 0)
            {
                return;
            }

            if (bitmap == null || bitmap.Width != width || bitmap.Height != height)
            {
                bitmap?.Dispose();
                bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                Rendering?.Invoke(this, new DrawEventArgs<Graphics>(g));
            }
            texture.CreateFromBitmap(bitmap);
            DrawFinished = true;
        }
    }
}
