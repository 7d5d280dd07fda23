using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests
{
    /// <summary>
    /// The main view with its point chunks and the snapshot, under Xvfb.
    /// </summary>
    [Collection("AppState2")]
    public class ViewTests
    {
        /// <summary>
        /// Opens a made-up project whose primary scan holds two 10 m blocks of points, 10 m apart:
        /// block A 5 m high with reflectivity 0.1, block B 15 m high with reflectivity 0.9; its
        /// trajectory runs straight past them, 5 m north of their middle.
        /// </summary>
        private static void OpenProject(string dir)
        {
            string project = Path.Combine(dir, "view.tdotproj");
            File.WriteAllText(project, string.Join(Environment.NewLine, "View", "2", "test", ""));
            string folder = project + ".tdotproj";
            Directory.CreateDirectory(folder);

            var fields = new List<PointField>();
            foreach (var name in new[] { "X", "Y", "Z" })
                fields.Add(new PointField(name, MPcAddFieldDataType.Double) { MinValue = 0.0, MaxValue = 0.0 });
            fields.Add(new PointField("Reflectivity", MPcAddFieldDataType.Float) { MinValue = 0f, MaxValue = 1f });
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "GarlarelPoserRefer.txt"))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                foreach (var (x0, z, reflectivity) in new[] { (1000.0, 5.0, 0.1f), (1020.0, 15.0, 0.9f) })
                    for (double x = 0; x <= 10; x += 0.25)
                        for (double y = 0; y <= 10; y += 0.25)
                        {
                            writer.Write(x0 + x);
                            writer.Write(2000 + y);
                            writer.Write(z);
                            writer.Write(reflectivity);
                        }
            }
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "Samples.dat"))))
            {
                writer.Write(25);
                for (int i = 0; i < 25; i++)
                {
                    writer.Write(1000L * i);
                    foreach (double value in new[] { 135.0, 35.0, 8.0, 0, 0, 90, 1003.0 + i, 2015.0, 8.0 })
                        writer.Write(value);
                    writer.Write(0f);
                    writer.Write(0.0);
                    writer.Write((byte)0);
                }
            }
            AppState2.Locale.DisplayProject(project, 2f);
        }

        private static Color Pixel(Bitmap bitmap, int x, int y) => Color.FromArgb(bitmap.GetPixel(x, y).ToArgb() | unchecked((int)0xff000000));

        private static Bitmap Snapshot(GlViewControl view, string path)
        {
            view.SaveSnapshot(path);
            using (var image = Image.FromFile(path))
                return new Bitmap(image);
        }

        [Fact]
        public void MainViewDrawsTheChunksWhereThePointsAreAndColourTypeRecolours()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zalrizo-view" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            OpenProject(dir);
            var settings = AppState2.Locale.Settings;
            settings.BackgroundType = BackgroundMap.White;
            settings.PointColorType = ColorType.Height;
            settings.HeightColorRampRangeMin = 5;
            settings.HeightColorRampRangeMax = 15;
            settings.ReflectivityRangeMin = 0;
            settings.ReflectivityRangeMax = 1;

            // The view writes its caption in the main window's font.
            using (var form = AppState2.MainForm = new Form { ClientSize = new Size(200, 200), FormBorderStyle = FormBorderStyle.None })
            using (var view = new GlViewControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                AppState2.RaiseNotified(null, AppEvent.Resized);

                // The 30 m wide cloud is framed over 90 % of the 200 px view: block A from x = 10 to
                // 70, the gap at x = 100, block B from x = 130 to 190, the trajectory at y = 40 from
                // x = 28 (the legend sits top right, the scale box's sides at x = 40 and 160).
                Color a, b;
                using (var bitmap = Snapshot(view, Path.Combine(dir, "height.png")))
                {
                    a = Pixel(bitmap, 25, 100);
                    b = Pixel(bitmap, 175, 100);
                    Assert.Equal(Color.White.ToArgb(), Pixel(bitmap, 100, 100).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), Pixel(bitmap, 5, 30).ToArgb());
                    Assert.Contains(new[] { 39, 40, 41 }, y => Pixel(bitmap, 32, y).ToArgb() == settings.RouteColor.ToArgb());
                    Assert.NotEqual(Color.White.ToArgb(), a.ToArgb());
                    Assert.NotEqual(Color.White.ToArgb(), b.ToArgb());
                    Assert.NotEqual(a.ToArgb(), b.ToArgb());
                }

                settings.PointColorType = ColorType.Reflectivity;
                AppState2.RaiseNotified(null, AppEvent.UpdateColor);
                using (var bitmap = Snapshot(view, Path.Combine(dir, "reflectivity.png")))
                {
                    Color a2 = Pixel(bitmap, 25, 100), b2 = Pixel(bitmap, 175, 100);
                    Assert.NotEqual(a.ToArgb(), a2.ToArgb());
                    // The reflectivity ramp is grey: the brighter block is the more reflective one.
                    Assert.True(a2.R == a2.G && a2.G == a2.B && b2.R > a2.R);
                }
            }
            AppState2.MainForm = null;
            AppState2.Locale.Shutdown(false);
            Directory.Delete(dir, true);
        }
    }
}
