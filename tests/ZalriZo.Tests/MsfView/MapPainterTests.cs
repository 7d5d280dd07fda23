/*
 * Paints scale decorations through MapPainter onto a 200x150 bitmap and checks pixels, and checks
 * the default stops of a ColorGradient. Paint sets up a zoom camera over a fixed 200x150 view at
 * 1.5 world units a pixel, clears the bitmap to white, hands the painter from RenderEventArgs to
 * the callback and returns the bitmap, which the caller disposes.
 */
using System.Drawing;
using MsfView.Drawer;
using Xunit;

namespace ZalriZo.Tests.Map
{
    // libgdiplus draws text through pango, which crashes when two threads draw at once.
    [Collection("MapCanvas")]
    public class MapPainterTests
    {
        /// <summary>
        /// Gives the camera a view the same size as the bitmap, so camera pixels and bitmap pixels
        /// match.
        /// </summary>
        sealed class Size200x150 : ISizeProvider
        {
            public int Width => 200;
            public int Height => 150;
        }

        static Bitmap Paint(System.Action<MapPainter> draw)
        {
            var camera = new ZoomCamera { View = new Size200x150(), Zoom = 1.5 };
            var bitmap = new Bitmap(200, 150);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                draw(new RenderEventArgs(camera, g, 0).Transform);
            }
            return bitmap;
        }

        [Theory]
        [InlineData(CornerType.LeftTop, 0)]
        [InlineData(CornerType.RightTop, 1)]
        [InlineData(CornerType.LeftBottom, 2)]
        [InlineData(CornerType.RightBottom, 3)]
        [InlineData(CornerType.Hide, -1)]
        public void DrawScaleBar_DrawsOnlyInTheChosenCorner(CornerType corner, int quadrant)
        {
            using (Bitmap bitmap = Paint(p => p.DrawScaleBar(3, corner)))
            {
                // Counts dark pixels per quadrant with index (right ? 1 : 0) + (bottom ? 2 : 0);
                // for example (150, 100) goes to 1 + 2 = 3, the RightBottom quadrant.
                var dark = new int[4];
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 150; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                            dark[(x < 100 ? 0 : 1) + (y < 75 ? 0 : 2)]++;
                // The chosen quadrant needs more than 100 dark pixels and every other quadrant
                // none; with Hide, quadrant -1 matches no q, so all four must be empty.
                for (int q = 0; q < 4; q++)
                    Assert.True(q == quadrant ? dark[q] > 100 : dark[q] == 0, $"quadrant {q}: {dark[q]} dark pixels");
            }
        }

        [Fact]
        public void DrawScaleBox_DrawsTheScaleLengthSquareInTheMiddle()
        {
            // 1.5 units a pixel: the round length is 100 units, 66.7 px, so the square spans about
            // x 67..133 and y 42..108.
            using (Bitmap bitmap = Paint(p => p.DrawScaleBox(Color.Red, 3)))
            {
                // (67, 75) lies on the left edge and (100, 42) on the top edge of the square,
                // while the white centre shows that only the outline is drawn.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(67, 75).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 42).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 75).ToArgb());
            }
        }

        [Fact]
        public void ColorGradient_DefaultStops_RunFromBlueToRed()
        {
            var stops = new System.Collections.Generic.List<ColorStop>(new ColorGradient(ColorSpace.Rgb).Stops);
            // Five stops evenly spaced from 0 to 1.
            Assert.Equal(new[] { 0.0, 0.25, 0.5, 0.75, 1.0 }, stops.ConvertAll(s => s.Position));
            Assert.Equal(Color.FromArgb(0, 0, 255), stops[0].Color);
            Assert.Equal(Color.FromArgb(255, 0, 0), stops[4].Color);
            // ColorStop equality compares position and components, so a green of 254 instead of
            // 255 makes the stops unequal.
            Assert.True(stops[2] == new ColorStop(0.5, 0, 255, 0));
            Assert.True(stops[2] != new ColorStop(0.5, 0, 254, 0));
        }
    }
}
