/*
 * Checks that a mount offset typed into the program's control panel is written to PointOffset.dat
 * and shifts the drawn secondary scan right away. Each test writes two identical synthetic clouds
 * into the run's folder and then works inside run.Run/run.Do, where the program started by
 * Program.Main is live. The shift is measured by snapshotting the GL view before and after the
 * edit. LeftEdge then finds the first non-background pixel on the middle row of each snapshot. The
 * test expects the gap between the two edges to match the offset times the camera scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The mount offsets as the program started by Program.Main draws them.
    /// </summary>
    [Collection("AppState2")]
    public class OffsetAndToggleTests : IDisposable
    {
        /// <summary>
        /// Shared by every step of the test and disposed with the class, so each test gets its own
        /// program run.
        /// </summary>
        private readonly ProgramRun run = new ProgramRun();

        public void Dispose() => run.Dispose();

        /// <summary>
        /// A 10 m square of points 5 m high at (1000, 2000) as an "MsfPcd" cloud.
        /// </summary>
        private static void WriteCloud(string path)
        {
            // One double field per axis, so each point below is written as three doubles in X, Y,
            // Z order.
            var fields = new List<PointField>();
            foreach (var name in new[] { "X", "Y", "Z" })
                fields.Add(new PointField(name, MPcAddFieldDataType.Double));
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, fields);
                // 0.25 is exact in binary, so both loops reach 10 exactly and write 41 × 41 = 1681
                // points.
                for (double x = 0; x <= 10; x += 0.25)
                    for (double y = 0; y <= 10; y += 0.25)
                    {
                        writer.Write(1000 + x);
                        writer.Write(2000 + y);
                        writer.Write(5.0);
                    }
            }
        }

        /// <summary>
        /// The first column from the left, on the view's middle row, that is not the background.
        /// </summary>
        private static int LeftEdge(GlViewControl view, string path)
        {
            view.SaveSnapshot(path);
            using (var bitmap = new Bitmap(path))
            {
                int y = bitmap.Height / 2;
                // The leftmost pixel of the middle row is taken as the background colour, so the
                // cloud must not reach the view's left border.
                int background = bitmap.GetPixel(0, y).ToArgb();
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() != background)
                        return x;
                // Every pixel on the row matches the background, so nothing is drawn on that row.
                return -1;
            }
        }

        [Fact]
        public void An_offset_changed_on_the_panel_is_saved_and_moves_the_drawn_secondary_scan_at_once()
        {
            // The project must exist before the clouds can be written into run.Folder.
            Assert.True(ProjectFileDialogs.SaveProject(run.Project));
            AppState2.Locale.Reset(false);
            // The same cloud goes under both names, so the primary and secondary scans cover the
            // same square.
            WriteCloud(Path.Combine(run.Folder, "GarlarelPoserRefer.txt"));
            WriteCloud(Path.Combine(run.Folder, "Trajectory.msf"));

            run.Run(() => run.Do(() =>
            {
                Assert.NotNull(AppState2.Locale.SecondaryScan);
                var view = ProgramRun.Field<GlViewControl>(run.Main, "glView");
                // The GL display is set up before the first snapshot, so `before` measures a drawn
                // frame.
                AppState2.RaiseNotified(null, AppEvent.InitializeGLDisplay);
                int before = LeftEdge(view, Path.Combine(run.Dir, "before.png"));

                // Setting Value on the panel's X edit is the only step between the two snapshots,
                // so no further event is needed to save the offset or redraw.
                ProgramRun.Field<DecimalEdit>(ProgramRun.Field<ControlPanelForm>(run.Main, "controlPanel"), "c1NumericEdit_cloudHeightFilterOffsetX").Value = 2.0;
                int after = LeftEdge(view, Path.Combine(run.Dir, "after.png"));

                // The first line of PointOffset.dat is the X offset, written with four decimals.
                Assert.Equal("2.0000", File.ReadAllLines(AppState2.Locale.FolderPath + "\\PointOffset.dat")[0]);
                Assert.True(before > 0);
                // A 2.0 offset moves the edge by 2.0 × Camera.Scale pixels. For example, at a
                // scale of 20 the gap must be 39 to 41, allowing one pixel of rounding either way.
                Assert.InRange(after - before, 2.0 * view.Canvas.Camera.Scale - 1, 2.0 * view.Canvas.Camera.Scale + 1);
            }));
        }
    }
}
