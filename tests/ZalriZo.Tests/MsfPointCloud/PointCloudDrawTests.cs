/*
 * Writes a small MsfPcd file of 20000 random points and converts it into an archive with
 * PointCloudWriter. The archive is opened as a BlockArchive and drawn through a ScenePainter
 * attached to a frame layer in a 64 x 64 GLView. The test then counts red pixels inside the
 * cloud's area of the capture and checks that pixels outside it stay white.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using MsfPointCloud;
using MsfView.OpenGL;
using MsfView.ViewLayer;
using Xunit;
using System.ComponentModel;
using System.Windows.Forms;
using Msf.Geometry;
using MsfView;

namespace ZalriZo.Tests.PointCloud
{
    /// <summary>An archive drawn by ScenePainter in a GLView (world x, y land in column x, row 63 - y).</summary>
    [Collection("GLView")]
    public class PointCloudDrawTests
    {
        [Fact]
        public void An_archive_drawn_by_ScenePainter_shows_its_points_in_the_capture()
        {
            string dir = Path.Combine(Path.GetTempPath(), "msfpc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string source = Path.Combine(dir, "a.msfpcd"), target = Path.Combine(dir, "a.msfoct");
                // The fixed seed gives the same cloud on every run.
                var random = new Random(3);
                using (var writer = new BinaryWriter(File.Create(source)))
                {
                    // The header declares three double fields, X, Y and Z, and each record below
                    // is written as three doubles in that order.
                    PointCloudReader.WriteHeader(writer, new[] { "X", "Y", "Z" }.Select(n => new PointField(n, MPcAddFieldDataType.Double)).ToArray());
                    for (int i = 0; i < 20000; i++)
                    {
                        // x lies in [10, 22), y in [40, 52) and z in [0, 1).
                        writer.Write(10 + random.NextDouble() * 12);
                        writer.Write(40 + random.NextDouble() * 12);
                        writer.Write(random.NextDouble());
                    }
                }
                Assert.True(new PointCloudWriter(null).ConvertFile(source, target, 0));

                using var archive = new BlockArchive();
                Assert.True(archive.d(target));
                // Outline red is the colour the pixel count looks for.
                var state = new DrawState { Index = 1000000, Fill = DrawMode.b, Outline = Color.Red };
                using (var form = new Form { ClientSize = new Size(160, 120) })
                using (var view = new GLView { Size = new Size(64, 64), BackColor = Color.White })
                {
                    form.Controls.Add(view);
                    form.Show();
                    ((ISupportInitialize) view).EndInit();
                    using var formats = new GLDrawFormats();
                    using var painter = new ScenePainter(archive, state, formats);
                    var frame = new GLViewLayerFrame(new Camera(view) { Center = new Point3(32, 32, 0), Scale = 1 });
                    // The result of painter.Render becomes DrawFinished, so the layer is drawn
                    // again on later passes until Render returns true.
                    frame.Rendering += (s, e) => e.DrawFinished = painter.Render(e);
                    view.AddLayer(frame);
                    view.Draw();
                    using var bmp = view.GetCapture();
                    int red = 0;
                    // Columns 11 to 20 and rows 12 to 21 are world x 11 to 20 and y 42 to 51,
                    // inside the cloud's 10 to 22 and 40 to 52, so edge pixels do not matter.
                    for (int x = 11; x < 21; x++)
                        for (int y = 63 - 51; y < 63 - 41; y++)
                            if (bmp.GetPixel(x, y).R > 200 && bmp.GetPixel(x, y).G < 60)
                                red++;
                    // More than 80 of these 100 pixels must be red (R over 200, G under 60); the
                    // failure message shows the count.
                    Assert.True(red > 80, red.ToString());
                    // (40, 20) is world (40, 43), right of the cloud, and (5, 5) is world (5, 58),
                    // left of and above it; both must stay exact white.
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(40, 20).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
