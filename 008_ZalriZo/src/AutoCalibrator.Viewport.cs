/*
 * Holds a camera, a fixed width and height, and a white background behind read-only properties for
 * code that uses IPreview. The constructor sets every field once and nothing changes them
 * afterwards.
 */
using System.Drawing;
using CellCollection = MsfView.Camera;

internal sealed partial class AutoCalibrator
{
    private sealed class Viewport : IPreview
    {
        private readonly CellCollection camera;
        private readonly double width;
        private readonly double height;
        private readonly Color backColor;

        public Viewport(CellCollection camera, double width, double height)
        {
            // The background is always white whatever the constructor arguments are.
            this.backColor = Color.White;
            this.camera = camera;
            this.width = width;
            this.height = height;
        }

        public CellCollection Camera
        {
            get
            {
                return camera;
            }
        }

        public double Width
        {
            get
            {
                return width;
            }
        }

        public double Height
        {
            get
            {
                return height;
            }
        }

        public Color BackColor
        {
            get
            {
                return backColor;
            }
        }

        /// <summary>
        /// Redraw has no body, so calls to it return without any effect.
        /// </summary>
        public void Redraw()
        {
        }
    }
}
