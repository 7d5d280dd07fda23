/*
 * Capture builds a white 64 x 64 GLView inside a shown form, with a camera centred on world (32,
 * 32) at scale 1. It lets each test add layers through the setup callback, draws, and returns the
 * view's capture. Tests check the colour at pixels computed from world (x, y) as column x and row
 * 63 - y, and IsColor tolerates small differences from antialiasing. GLTileMapTests reuses Capture
 * to draw a cached map tile and also checks CoordinateProjector round trips. Both classes belong
 * to the "GLView" xUnit collection, so their tests do not run in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Msf.Geometry;
using MsfView;
using MsfView.TileMap;
using MsfView.ViewLayer;
using OpenTK.Graphics.OpenGL4;
using Xunit;

namespace ZalriZo.Tests.GLViews
{
    /// <summary>
    /// A GLView of 64 x 64 pixels in a form; the camera shows world (0..64, 0..64) one unit per
    /// pixel, so world (x, y) lands in capture column x and row 63 - y.
    /// </summary>
    [Collection("GLView")]
    public class GLViewTests
    {
        /// <summary>
        /// The form and view are disposed on return, but the bitmap from GetCapture belongs to the
        /// caller, who must dispose it.
        /// </summary>
        internal static Bitmap Capture(Action<GLView, Camera> setup)
        {
            using (var form = new Form { ClientSize = new Size(160, 120) })
            using (var view = new GLView { Size = new Size(64, 64), BackColor = Color.White })
            {
                form.Controls.Add(view);
                form.Show();
                ((ISupportInitialize)view).EndInit();
                var camera = new Camera(view) { Center = new Point3(32, 32, 0), Scale = 1 };
                setup(view, camera);
                view.Draw();
                return view.GetCapture();
            }
        }

        /// <summary>
        /// Each channel must differ by less than 40, so (220, 30, 30) still counts as red.
        /// </summary>
        static bool IsColor(Color c, Color expected) =>
            Math.Abs(c.R - expected.R) < 40 && Math.Abs(c.G - expected.G) < 40 && Math.Abs(c.B - expected.B) < 40;

        [Fact]
        public void Drawer_DrawsPointLinePolygonTextAndColouredArraysWhereTheyWereDrawn()
        {
            using (var bmp = Capture((view, camera) =>
            {
                var frame = new GLViewLayerFrame(camera);
                frame.Rendering += (s, e) =>
                {
                    // The .5 places each mark at a pixel centre: world (10.5, 50.5) lands in
                    // column 10, row 13.
                    e.Drawer.Point(Color.Red, 10.5, 50.5);
                    // At y 5.5 the segment covers row 58, and column 20 lies between x 5.5 and
                    // 40.5.
                    e.Drawer.Segment(Color.Lime, 5.5, 5.5, 40.5, 5.5);
                    // Only the outline is drawn: the bottom edge at world y 40 shows in row 23 and
                    // the top edge at y 60 in row 3, while (30, 30) outside stays white.
                    e.Drawer.Rect(Color.Blue, new Msf.Geometry.Rectangle(40.5, 40.5, 60.5, 60.5));
                    e.Drawer.Text(Color.Black, 12, 20, "E", 32);
                    // The vertices lie at world y 0.5, but the magenta is checked at column 15,
                    // row 43 (world y 20), where they land once the BatchConfig's 5 and 20 are
                    // added.
                    e.Drawer.Lines(new[] { new ColorVertex(0.5f, 0.5f, 0, Color.Magenta), new ColorVertex(20.5f, 0.5f, 0, Color.Magenta) }, new BatchConfig(5, 20, 0));
                    e.DrawFinished = true;
                };
                view.AddLayer(frame);
            }))
            {
                Assert.True(IsColor(bmp.GetPixel(10, 13), Color.Red));
                Assert.True(IsColor(bmp.GetPixel(20, 58), Color.Lime));
                Assert.True(IsColor(bmp.GetPixel(50, 23), Color.Blue));
                Assert.True(IsColor(bmp.GetPixel(50, 3), Color.Blue));
                Assert.True(IsColor(bmp.GetPixel(15, 43), Color.Magenta));
                Assert.True(IsColor(bmp.GetPixel(30, 30), Color.White));
                // The E should darken between 40 and 200 pixels in columns 12 to 27 and rows 15 to
                // 39, that is world y 24 to 48.
                int dark = 0;
                for (int x = 12; x < 28; x++)
                    for (int y = 63 - 48; y <= 63 - 24; y++)
                        if (IsColor(bmp.GetPixel(x, y), Color.Black)) dark++;
                Assert.InRange(dark, 40, 200);
                // The middle bar of the E, drawn after the first two strokes.
                Assert.True(IsColor(bmp.GetPixel(18, 27), Color.Black) || IsColor(bmp.GetPixel(18, 28), Color.Black));
            }
        }

        [Fact]
        public void GraphicsLayerOverlayLayerAndOverlayPaint_AllShowOnTheView()
        {
            using (var bmp = Capture((view, camera) =>
            {
                var graphics = new GLViewLayerGraphics(camera);
                // Graphics and OverlayPaint handlers draw with GDI in pixel coordinates from the
                // top left, so this rectangle covers pixels 0 to 9 and is checked at (5, 5).
                graphics.Rendering += (s, e) => e.Value.FillRectangle(Brushes.Red, 0, 0, 10, 10);
                view.AddLayer(graphics);
                var overlay = new GLViewLayerOverlay(camera);
                // The overlay layer draws in world coordinates: y 32.5 is row 31.
                overlay.Rendering += (s, e) => e.Drawer.Segment(Color.Blue, 20.5, 32.5, 60.5, 32.5);
                view.AddOverlayLayer(overlay);
                view.OverlayPaint += (s, e) => e.Value.FillRectangle(Brushes.Lime, 54, 54, 10, 10);
            }))
            {
                Assert.True(IsColor(bmp.GetPixel(5, 5), Color.Red));
                Assert.True(IsColor(bmp.GetPixel(40, 31), Color.Blue));
                Assert.True(IsColor(bmp.GetPixel(58, 58), Color.Lime));
                Assert.True(IsColor(bmp.GetPixel(32, 50), Color.White));
            }
        }

        [Fact]
        public void GetCapture_ReturnsWhileRedrawIsSuspended()
        {
            // Suspending redraw before Capture's Draw still yields a full 64 x 64 capture.
            using (var bmp = Capture((view, camera) => view.SuspendRedraw = true))
                Assert.Equal(new Size(64, 64), bmp.Size);
        }

        [Fact]
        public void Draw_AfterWaitRendering_StartsTheLayersAgainFromPassZero()
        {
            var passes = new List<int>();
            using (Capture((view, camera) =>
            {
                var frame = new GLViewLayerFrame(camera);
                frame.Rendering += (s, e) =>
                {
                    // A pass is finished from e.Times 1 onward, so each draw takes two passes.
                    passes.Add(e.Times);
                    e.DrawFinished = e.Times >= 1;
                };
                view.AddLayer(frame);
                view.Draw();
                view.WaitRendering();
                // Clearing after the wait leaves only the passes started by Capture's own Draw.
                passes.Clear();
            }))
            {
                // Capture draws once more, then waits for the second pass.
                Assert.Equal(new[] { 0, 1 }, passes);
            }
        }
    }

    [Collection("GLView")]
    public class GLTileMapTests
    {
        [Fact]
        public void TileMap_DrawsTilesFromItsCache()
        {
            string folder = Path.Combine(Path.GetTempPath(), "h5-tiles-" + Guid.NewGuid());
            // Zone IX origin (36N, 139.8333E); at this scale a level-15 tile is 256 pixels wide.
            double lat = 36;
            // The cache path format is a hidden string (W10593): its marker names one cache file,
            // relative to the working folder, for every tile.
            Directory.CreateDirectory(folder);
            string oldDirectory = Environment.CurrentDirectory;
            // The working folder is changed so that the cache path resolves inside the temporary
            // folder; it is restored in finally.
            Environment.CurrentDirectory = folder;
            using (var tile = new Bitmap(256, 256))
            {
                using (var g = Graphics.FromImage(tile)) g.Clear(Color.Red);
                // A solid red 256 x 256 PNG is saved under the cache marker's name, so any tile
                // served from the cache draws red.
                tile.Save("[#W10593]", System.Drawing.Imaging.ImageFormat.Png);
            }
            // Ground resolution of a level-15 tile: the circumference 40075016.686 m times
            // cos(36°) ≈ 0.809, divided by 256 << 15 = 8388608 pixels, which is about 3.865 m per
            // pixel.
            double metresPerPixel = 40075016.686 * Math.Cos(lat * Math.PI / 180) / (256 << 15);
            try
            {
                using (var tiles = new TileMapDrawer { CacheFolder = folder, Download = false })
                using (var bmp = GLViewTests.Capture((view, camera) =>
                {
                    tiles.SetEpsgCode(6677);
                    camera.Center = new Point3(0, 0, 0);
                    // One world metre is 1 / metresPerPixel pixels, so a tile is drawn at its
                    // native 256 pixels and covers the whole 64-pixel view.
                    camera.Scale = 1 / metresPerPixel;
                    var frame = new GLViewLayerFrame(camera);
                    frame.Rendering += (s, e) =>
                    {
                        // A frame layer keeps its buffer between draws: the handler clears it.
                        GL.ClearColor(Color.White);
                        GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                        tiles.Draw(e);
                    };
                    view.AddLayer(frame);
                }))
                {
                    // The centre pixel, at the zone origin, must show the cached red tile.
                    Color c = bmp.GetPixel(32, 32);
                    Assert.True(c.R > 200 && c.G < 50 && c.B < 50, c.ToString());
                }
            }
            finally
            {
                Environment.CurrentDirectory = oldDirectory;
                Directory.Delete(folder, true);
            }
        }

        [Theory]
        [InlineData(32631, 3.0, 45.0, 500000.0, 4982950.4)]
        [InlineData(6677, 139.0 + 50 / 60.0, 36.0, 0.0, 0.0)]
        public void Projector_MapsPlaneCoordinateToLongitudeLatitudeAndBack(int epsg, double lon, double lat, double x, double y)
        {
            var projector = new CoordinateProjector();
            projector.SetEpsgCode(epsg);
            var world = projector.ToWorld(lon, lat);
            // X is compared rounded to whole metres, and Y within 0.5 m: for EPSG 32631, longitude
            // 3 gives the false easting 500000.
            Assert.Equal(x, world.X, 0);
            Assert.InRange(world.Y - y, -0.5, 0.5);
            // Converting a point 1000 m east and north back to longitude and latitude and forward
            // again must return within 1 mm.
            var back = projector.ToGsiMap(world.X + 1000, world.Y + 1000);
            var again = projector.ToWorld(back.X, back.Y);
            Assert.InRange(again.X - world.X - 1000, -1e-3, 1e-3);
            Assert.InRange(again.Y - world.Y - 1000, -1e-3, 1e-3);
        }
    }
}
