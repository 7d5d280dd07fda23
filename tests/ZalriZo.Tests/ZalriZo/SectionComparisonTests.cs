using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The two-section comparison as MainForm runs its tool: on a CadHost over the view.
    /// </summary>
    public partial class ToolTests
    {
        [Fact]
        public void The_search_gives_each_point_the_heights_of_both_sections_near_it_and_opens_the_results()
        {
            // Five samples 1 s apart along X; the two sections are its first and last second.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            ProjectSession session = AppState2.Locale;
            var list = new LinkedList<LogSample>();
            for (int i = 0; i < 5; i++)
                list.AddLast(new LogSample { Time = T0 + i * 10000000L, X = 139.8 + i * 0.0001, Y = 35.7, Z = 10, Heading = 90 });
            SampleIndex index = SampleIndex.Create(list, 6677, 0.5);
            index.Save(session.FolderPath);
            new global::ZalriZo.Data.DataProperties { ScnStatuses = new[] { new global::ZalriZo.Data.ScnDataStatus { StartTime = T0, EndTime = T0 + 40000000L } } }.Save(session.FolderPath);

            // Points (x, y, z, time from the first sample) around the middle sample: two of the first
            // section, one of the second, one of neither, and one of the first too far away.
            Msf.Geometry.Point3 c = index.First.List.ElementAt(2).Kind;
            double[][] points =
            {
                new[] { c.X + 0.1, c.Y, 10.0, 5e6 }, new[] { c.X, c.Y - 0.2, 10.2, 6e6 }, new[] { c.X - 0.1, c.Y + 0.1, 10.5, 35e6 },
                new[] { c.X, c.Y, 77.0, 20e6 }, new[] { c.X + 3, c.Y, 99.0, 5e6 },
            };
            var fields = new[] { "X", "Y", "Z", "time" }.Select(n => new PointField(n, MsfPointCloud.MPcAddFieldDataType.Double)).ToList();
            using (var writer = new BinaryWriter(File.Create(Path.Combine(session.FolderPath, "GarlarelPoserRefer.txt"))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                foreach (double value in points.SelectMany(p => p))
                    writer.Write(value);
            }
            session.Refresh();
            session.Segments.Add(new SegmentRange(true, T0, T0 + 10000000L));
            session.Segments.Add(new SegmentRange(true, T0 + 30000000L, T0 + 40000000L));
            view.Camera.Center = new Msf.Geometry.Point3(c.X, c.Y, 0);
            view.Camera.Scale = 10;
            PointF At(int i) => ViewScreen.ToScreen(view, index.First.List.ElementAt(i).Kind.X, index.First.List.ElementAt(i).Kind.Y);

            host.StartTool(new PointSelectTool(), null);
            view.Press(At(0));                        // left section: the first
            view.Press(At(4));                        // right section: the second
            view.Press(new PointF(200, 200));         // the point: the middle sample
            view.DoubleClick(new PointF(200, 200));
            ValueGridForm grid = Application.OpenForms.OfType<ValueGridForm>().Single();
            Func<string, Control> control = name => (Control)typeof(ValueGridForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            ((global::TelneTo.UI.MDoubleEdit)control("mNumReferenceRady")).DoubleValue = 0.5;
            ((Button)control("mBtnSearchResult")).PerformClick();

            GridData item = Assert.Single(grid.Items);
            Assert.Equal(new[] { 10.0, 10.2 }, item.GetFilteredRows(0).Select(r => Math.Round(r.Source.Z, 3)));
            Assert.Equal(new[] { 10.5 }, item.GetFilteredRows(1).Select(r => Math.Round(r.Source.Z, 3)));
            Assert.True(control("mPanelMain").Enabled);
            Assert.Equal(new[] { "10.100", "10.500" }, new[] { "mLblLeftTotalValue", "mLblRightTotalValue" }.Select(n => control(n).Text));
        }
    }
}
