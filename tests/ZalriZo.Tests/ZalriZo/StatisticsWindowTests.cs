/*
 * Exercises three result windows through their real forms. The statistics window reads a saved
 * table into a project and shows its counts, and unticking a point changes them and survives a
 * save and reopen. The comparison window shows per-side averages and difference statistics for
 * hand-built sections, and the threshold dialog drops rows outside the chosen height range from
 * both sides of a section.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The statistics, comparison and threshold windows.
    /// </summary>
    public partial class StatisticsTests
    {
        /// <summary>
        /// Searches every nested control for the name and reads the first match's Text; if no
        /// control has that name, indexing the empty result throws.
        /// </summary>
        private static string Label(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void The_statistics_window_shows_the_saved_table_and_keeps_unticked_points_out()
        {
            // The test runs inside a saved project, and the finally block resets the locale
            // whatever the asserts do, so the next test starts without it.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            try
            {
                // The table the tool saved when it last ended.
                Import().dgy(Path.Combine(AppState2.AppPaths.gxv, ResourceStrings.fzy(33116)));
                using (var viewer = new IRedrawable())
                {
                    using (var form = new MainForm2(viewer))
                    {
                        form.Show();
                        // The first label is the point count, which drops from 3 to 2 once a point
                        // is unticked.
                        Assert.Equal(new[] { "3", "0.100", "0.191", "-0.100", "0.300" },
                            new[] { "label649", "label370", "label438", "label675", "label691" }.Select(n => Label(form, n)));

                        // Untick the first point (height 10.3, the nearest): the statistics follow.
                        var grid = (C1.Win.C1FlexGrid.C1FlexGrid)form.Controls.Find("flexGrid2", true)[0];
                        // Assigning the cell from code does not run the form's edit handling, so
                        // the private flexGrid2_AfterEdit is invoked by reflection for row 1,
                        // column 0, as a user edit would do.
                        grid[1, 0] = false;
                        typeof(MainForm2).GetMethod("flexGrid2_AfterEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(form, new object[] { grid, new C1.Win.C1FlexGrid.RowColEventArgs(1, 0) });
                        Assert.Equal(new[] { "2", "0.000" }, new[] { "label649", "label370" }.Select(n => Label(form, n)));
                        // Writes the current ticks out; the second form built on the same viewer
                        // below must read the count of 2 back, which shows the untick was stored.
                        form.SaveToDataFile();
                    }
                    using (var form = new MainForm2(viewer))
                    {
                        form.Show();
                        Assert.Equal("2", Label(form, "label649"));
                    }
                }
            }
            finally
            {
                AppState2.Locale.Reset(false);
            }
        }

        /// <summary>
        /// Builds one position's data around the pick (200, 100). Left values run along X from 100
        /// at Y = 200, and right values run along Y from 200 at X = 100. For example, left {1.0,
        /// 1.2} gives (100, 200, 1.0) and (101, 200, 1.2). Each count is its array's length.
        /// </summary>
        private static GridData Section(string label, double[] left, double[] right)
        {
            var picked = new SampleLine(200, 100);
            var data = new GridData(label, in picked);
            data.ReloadPrimary(left.Select((z, i) => new Msf.Geometry.Point3(100 + i, 200, z)).ToArray(), in picked, left.Length);
            data.ReloadSecondary(right.Select((z, i) => new Msf.Geometry.Point3(100, 200 + i, z)).ToArray(), in picked, right.Length);
            return data;
        }

        [Fact]
        public void The_comparison_window_shows_each_sides_average_and_the_spread_of_their_differences()
        {
            using (var viewer = new IRedrawable())
            using (var form = new ValueGridForm(viewer))
            {
                form.LoadItems(new SegmentRange(true, 0, 10), new SegmentRange(true, 20, 30), new[] { new SampleLine(200, 100), new SampleLine(210, 100) });
                form.Show();
                // The pick tool's search fills both sides of each position.
                var items = Field<System.Collections.Generic.IList<GridData>>(form, "mItems");
                // Replaces the loaded items with known values, so the labels depend only on these
                // two sections.
                items[0] = Section("A", new[] { 1.001, 1.003 }, new[] { 1.010 });
                items[1] = Section("B", new[] { 2.0 }, new[] { 1.99 });
                var list = Field<C1.Win.C1FlexGrid.C1FlexGrid>(form, "mGridSegIndex");
                // Moving the list to row 1 and back gives it a row change onto row 0, after which
                // the labels show section A.
                list.Row = 1;
                list.Row = 0;

                // Left holds 1.001 and 1.003, so 2 points averaging 1.002; right holds the one
                // value 1.010.
                Assert.Equal(new[] { "2", "1.002", "1", "1.010" },
                    new[] { "mLblLeftTotalCount", "mLblLeftTotalValue", "mLblRightTotalCount", "mLblRightTotalValue" }.Select(n => Field<Label>(form, n).Text));
                // Left minus right: -0.008 and 0.010, so mean 0.001, max 0.010, min -0.008, RMS 0.009.
                Assert.Equal(new[] { "0.001", "0.010", "-0.008", "0.009" },
                    new[] { "mLblLeftMin", "mLblRightSigma", "mLblLeftMax", "mLblMaxPosOnLeft" }.Select(n => Field<Label>(form, n).Text));
            }
        }

        [Fact]
        public void The_threshold_dialog_keeps_only_the_rows_inside_the_chosen_height_range_on_both_sides()
        {
            // Left heights 1.0, 1.2, 1.4 and right heights 1.1, 1.3, with histogram handles
            // checked against both sides below.
            var items = new[] { Section("A", new[] { 1.0, 1.2, 1.4 }, new[] { 1.1, 1.3 }) };
            using (var form = new DualHistogramForm(items, 0, "left", "right"))
            {
                form.Show();
                // Both boxes take the handles at 0 and 0.5, as moving either one copies them to the
                // other; each side's bins of 0.1 give its own range: left 1.0 to 1.25, right 1.1 to 1.25.
                foreach (string box in new[] { "histogramBox1", "histogramBox2" })
                    Field<global::ZalriZo.Commands.HistogramBox>(form, box).HandleRatios = new MultiImageModel.BrightnessMprStretch(0, 0.5);
                // OK applies the ranges to the items, so the asserts read the filtered section
                // after the dialog is disposed.
                Field<Button>(form, "okButton").PerformClick();
            }
            // Left keeps 1.0 and 1.2, averaging 1.1 over 2 rows, and loses 1.4. Right keeps only
            // 1.1, averaging 1.1 over 1 row, and loses 1.3.
            Assert.Equal(1.1, items[0].GetAverageValue(0, out int left, false), 9);
            Assert.Equal(1.1, items[0].GetAverageValue(1, out int right, false), 9);
            Assert.Equal(new[] { 2, 1 }, new[] { left, right });
        }
    }
}
