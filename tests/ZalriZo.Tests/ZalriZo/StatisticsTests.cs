/*
 * Tests the check-point statistics table. Import writes a small text file and loads it. The tests
 * check the per-point deviation statistics, the histogram and range flag, saving and reopening the
 * table, the CSV, shapefile and KML exports, the column-order dialog and the grid-coverage window.
 * Each test instance has its own temporary folder and settings store, which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZalriZo.Properties;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// Check-point statistics: the table imported from text, its statistics, the
    /// histogram threshold, its own file and the CSV/shapefile/KML exports.
    /// </summary>
    [Collection("AppState2")]
    public partial class StatisticsTests : IDisposable
    {
        /// <summary>
        /// The separator comes from the program's resources, so the test files use the separator
        /// the import expects.
        /// </summary>
        private static readonly string Sep = ResourceStrings.fzy(38316);
        /// <summary>
        /// The four column entries passed to dgx; with only the first of them, dgx throws
        /// ArgumentException, as a later test checks.
        /// </summary>
        private static readonly string[] Columns = { Resources.glw, ResourceStrings.fzy(50217), ResourceStrings.fzy(50215), ResourceStrings.fzy(50213) };
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h14-stats-" + Guid.NewGuid().ToString("N"));

        public StatisticsTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Check point P1 at height 10 with measured heights 10.1, 9.9 and 10.3 (deviations 0.1,
        /// -0.1, 0.3); P2 at height 5 with one point at 5.5. A heading line is skipped.
        /// </summary>
        private SeriesTable Import()
        {
            string file = Path.Combine(dir, "points.txt");
            File.WriteAllLines(file, new[]
            {
                string.Join(Sep, "name", "y", "x", "z"),
                string.Join(Sep, "P1", "200", "100", "10"),
                string.Join(Sep, "P1", "200.5", "100", "10.1"),
                string.Join(Sep, "P1", "201", "100", "9.9"),
                string.Join(Sep, "P1", "200", "100.2", "10.3"),
                string.Join(Sep, "P2", "300", "400", "5"),
                string.Join(Sep, "P2", "300", "400.1", "5.5"),
            }, Encoding.UTF8);
            // The last argument is the option index; the column-dialog test passes its
            // SelectedOptionIndex in the same place.
            return SeriesTable.dgx(file, Columns, 0);
        }

        [Fact]
        public void Imported_check_points_give_count_mean_rms_min_and_max_of_their_deviations()
        {
            SeriesTable table = Import();
            // Six data lines give two rows, one for each name; a row's value is its first height
            // (10 for P1), and the later lines count as its measurements.
            Assert.Equal(2, table.RowCount);
            Assert.Equal("P1", table.GetRowName(0));
            Assert.Equal(10.0, table.GetValue(0));
            // Mean (0.1 − 0.1 + 0.3) / 3 = 0.1; rms √((0.01 + 0.01 + 0.09) / 3) = √0.0367 ≈ 0.191.
            // This is the root mean square of the deviations, not their standard deviation, which
            // would be about 0.163.
            Assert.Equal(3, table.ComputeStatistics(0, out double mean, out double rms, out double min, out double max));
            Assert.Equal(0.1, mean, 9);
            Assert.Equal(0.191, rms, 9);
            Assert.Equal(-0.1, min, 9);
            Assert.Equal(0.3, max, 9);

            string csv = Path.Combine(dir, "stats.csv");
            table.dha(csv);
            // Each CSV line holds the name, the two coordinates and the height to three decimals,
            // then the count, mean, rms, min and max.
            Assert.Equal(string.Join(Sep, "P1", "200.000", "100.000", "10.000", "3", "0.100", "0.191", "-0.100", "0.300"), File.ReadAllLines(csv)[0]);
        }

        [Fact]
        public void Flagging_a_height_range_limits_the_statistics_and_survives_save_and_open()
        {
            SeriesTable table = Import();
            // Bins of 0.1 from 9.9: heights 9.9, 10.1 and 10.3 fall in bins 0, 2 and 4.
            var histogram = table.dhl(0, 0.1, true);
            Assert.Equal(5, histogram.HIST_SIZE);
            Assert.Equal(9.9, histogram.Range.Min, 9);
            Assert.Equal(new[] { 1, 0, 1, 0, 1 }, Enumerable.Range(0, 5).Select(histogram.HistVal));

            // Of 9.9, 10.1 and 10.3, only 10.1 lies between 10.0 and 10.2, so one point with
            // deviation 0.1 is left.
            table.FlagPointsInRange(0, new MultiImageModel.BrightnessMprStretch(10.0, 10.2));
            Assert.Equal(1, table.ComputeStatistics(0, out double mean, out _, out _, out _));
            Assert.Equal(0.1, mean, 9);
            Assert.Equal(1, table.dhl(0, 0.1, false).HistMax);

            string file = Path.Combine(dir, "table.dat");
            // dgy writes the table and dgw reads it back; the count of one shows that the flag was
            // saved too.
            table.dgy(file);
            SeriesTable read = SeriesTable.dgw(file);
            Assert.Equal(1, read.ComputeStatistics(0, out mean, out _, out _, out _));
            // dgv returns null for a file that doesn't exist.
            Assert.Null(SeriesTable.dgv(Path.Combine(dir, "none.dat")));
            Assert.Throws<ArgumentException>(() => SeriesTable.dgx(Path.Combine(dir, "points.txt"), new[] { Resources.glw }, 0));
        }

        [Fact]
        public void Shapefile_and_kml_exports_hold_one_feature_per_check_point()
        {
            SeriesTable table = Import();
            string shp = Path.Combine(dir, "points.shp");
            table.dhb(shp, false);
            byte[] bytes = File.ReadAllBytes(shp);
            // A shapefile has a 100-byte header. Each point record takes 28 bytes: an 8-byte
            // record header, a 4-byte shape type and two 8-byte coordinates. There are two
            // records, one per check point.
            Assert.Equal(100 + 2 * 28, bytes.Length);
            // Offset 32 of the header holds the shape type; 1 is Point.
            Assert.Equal(1, BitConverter.ToInt32(bytes, 32));
            // Offset 112 is the first record's X: 100 header bytes, 8 record-header bytes and 4
            // shape-type bytes.
            Assert.Equal(100.0, BitConverter.ToDouble(bytes, 100 + 12));
            // Offset 4 of a dBase file holds the record count.
            Assert.Equal(2, BitConverter.ToInt32(File.ReadAllBytes(Path.ChangeExtension(shp, ".dbf")), 4));

            table.dhb(shp, true);
            // With true the file holds four records, matching the four measured points (three of
            // P1, one of P2).
            Assert.Equal(100 + 4 * 28, new FileInfo(shp).Length);
            string polygons = Path.Combine(dir, "areas.shp");
            table.dhc(polygons, false);
            // Shape type 5 is Polygon.
            Assert.Equal(5, BitConverter.ToInt32(File.ReadAllBytes(polygons), 32));

            string kml = Path.Combine(dir, "points.kml");
            table.dhc(kml, true);
            var doc = System.Xml.Linq.XDocument.Load(kml);
            // The KML's name elements list the check points in table order.
            Assert.Equal(new[] { "P1", "P2" }, doc.Descendants().Where(e => e.Name.LocalName == "name").Select(e => e.Value));
        }

        [Fact]
        public void The_column_dialog_gives_the_import_the_order_of_the_file_columns()
        {
            string file = Path.Combine(dir, "xyz.txt");
            // Two data lines with no heading line; the second height is 0.2 above the first.
            File.WriteAllLines(file, new[] { string.Join(Sep, "P9", "100", "200", "10"), string.Join(Sep, "P9", "100.1", "200", "10.2") });
            SeriesTable table;
            using (var dialog = new FileEncodingDialog(file))
            {
                dialog.Show();
                var source = Field<System.Windows.Forms.ListBox>(dialog, "sourceListBox");
                var add = Field<System.Windows.Forms.Button>(dialog, "addButton");
                // OK stays disabled until the file's columns are assigned.
                Assert.False(Field<System.Windows.Forms.Button>(dialog, "okButton").Enabled);
                source.SelectedIndex = 0;
                add.PerformClick();
                // The last entry puts X, Y and Z at once.
                source.SelectedIndex = 6;
                add.PerformClick();
                Assert.True(Field<System.Windows.Forms.Button>(dialog, "okButton").Enabled);
                // The dialog's TargetItems takes the place of the fixed Columns list used by
                // Import.
                table = SeriesTable.dgx(file, dialog.TargetItems, dialog.SelectedOptionIndex);
            }
            table.GetSample(0, out double x, out double y, out double z);
            Assert.Equal(new[] { 100.0, 200.0, 10.0 }, new[] { x, y, z });
            Assert.Equal(1, table.ComputeStatistics(0, out double mean, out _, out _, out _));
            // The one measurement deviates by 10.2 − 10.0 = 0.2.
            Assert.Equal(0.2, mean, 9);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void The_grid_coverage_window_counts_the_covered_cells_and_the_thin_ones_inside_the_outline()
        {
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "area.tdotproj")));
            try
            {
                // A 4 m square of 1 m cells with 5 points each, except: the corner cell (0,0) empty
                // (reached from outside, so left out), the cell (1,2) empty, (1,1) with 1 point and
                // (2,2) with 2 points (thin at a threshold of 3).
                var fields = new System.Collections.Generic.List<PointField>
                {
                    new PointField("X", MsfPointCloud.MPcAddFieldDataType.Double),
                    new PointField("Y", MsfPointCloud.MPcAddFieldDataType.Double),
                    new PointField("Z", MsfPointCloud.MPcAddFieldDataType.Double),
                };
                using (var writer = new BinaryWriter(File.Create(Path.Combine(AppState2.Locale.FolderPath, "GarlarelPoserRefer.txt"))))
                {
                    PointCloudReader.WriteHeader(writer, fields);
                    // Sixteen 1 m cells; the nested conditional gives each cell the point count
                    // listed in the comment above.
                    for (int cx = 0; cx < 4; cx++)
                        for (int cy = 0; cy < 4; cy++)
                        {
                            int n = cx == 0 && cy == 0 || cx == 1 && cy == 2 ? 0 : cx == 1 && cy == 1 ? 1 : cx == 2 && cy == 2 ? 2 : 5;
                            for (int k = 0; k < n; k++)
                            {
                                // Every point sits at its cell's centre, so each point falls
                                // clearly inside one cell.
                                writer.Write(cx + 0.5);
                                writer.Write(cy + 0.5);
                                writer.Write(0.0);
                            }
                        }
                }
                AppState2.Locale.Refresh();
                var outline = new PolygonPointList { new PolygonPoint(0, 0), new PolygonPoint(4, 0), new PolygonPoint(4, 4), new PolygonPoint(0, 4) };
                using (var viewer = new IRedrawable())
                using (var form = new GridReportForm(viewer))
                {
                    form.SetResults(outline);
                    form.Show();
                    Field<global::TelneTo.UI.MDoubleEdit>(form, "fbb").DoubleValue = 1.0;
                    Field<global::TelneTo.UI.MDoubleEdit>(form, "fay").DoubleValue = 3;
                    Field<Button>(form, "button1").PerformClick();

                    // 16 cells minus the left-out corner gives 15; the thin cells are (1,2) with 0
                    // points, (1,1) with 1 and (2,2) with 2; 3 of 15 is 20.00 percent.
                    Assert.Equal(new[] { "15", "3", "20.00" }, new[] { "label8", "label9", "label10" }.Select(n => Field<Label>(form, n).Text));
                    form.SaveStateIfEnabled();
                    // Saving the state writes a file into the AppPaths.gxv folder.
                    Assert.True(File.Exists(Path.Combine(AppState2.AppPaths.gxv, ResourceStrings.fzy(33124))));
                }
            }
            finally
            {
                // Resets the project even if an assertion fails, so no project stays open for the
                // next test.
                AppState2.Locale.Reset(false);
            }
        }
    }
}
