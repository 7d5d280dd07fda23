/*
 * Drives each view tool the way the main window does, by starting it on a CadHost bound to a 400
 * by 400 test view and feeding it synthetic mouse presses, clicks and keys. Each test first builds
 * a small project in a per-test temp folder, so that screen positions map to known world points.
 * The tests then check what the tool leaves behind: segments, subview lines, polygon corners, or
 * the windows it opens and closes. The constructor points the app settings and session at that
 * folder. Dispose cancels any running tool before it disposes the view, resets the locale and
 * deletes the folder.
 */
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
    /// The view tools as MainForm runs them: on a CadHost over the view, fed the view's mouse
    /// events and keys.
    /// </summary>
    [Collection("AppState2")]
    public partial class ToolTests : IDisposable
    {
        /// <summary>
        /// Base time for the samples; times step in units where 10000000 is one second, matching
        /// the samples' 1 s spacing.
        /// </summary>
        private const long T0 = 130000000000000000L;
        /// <summary>
        /// A new folder name per test instance, so parallel or repeated runs do not share project
        /// files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h18-tools-" + Guid.NewGuid().ToString("N"));
        private readonly TestView view = new TestView();
        private readonly CadHost host;

        public ToolTests()
        {
            Directory.CreateDirectory(dir);
            // Settings are read and written in a file inside the temp folder.
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            // The host is bound to the test view, so the tools receive the mouse events that
            // TestView raises.
            host = new CadHost(view);
        }

        public void Dispose()
        {
            // The tool is cancelled before the view goes, so any window it opened is closed while
            // the view still exists. The folder is deleted last because the project files live
            // there.
            host.CancelTool();
            view.Dispose();
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A project with five samples 1 s apart along X and a primary scan, viewed at 10 pixels a metre around the
        /// middle one.
        /// </summary>
        private List<LogSample> OpenProjectWithSamples()
        {
            // Saving creates the project whose folder the files below are written into.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            ProjectSession session = AppState2.Locale;
            var list = new LinkedList<LogSample>();
            for (int i = 0; i < 5; i++)
                list.AddLast(new LogSample { Time = T0 + i * 10000000L, X = 139.8 + i * 0.0001, Y = 35.7, Z = 10, Heading = 90 });
            SampleIndex.Create(list, 6677, 0.5).Save(session.FolderPath);
            // The scan status covers T0 to T0 + 4 s, the same span as the five samples.
            var properties = new global::ZalriZo.Data.DataProperties { ScnStatuses = new[] { new global::ZalriZo.Data.ScnDataStatus { StartTime = T0, EndTime = T0 + 40000000L } } };
            properties.Save(session.FolderPath);
            var fields = new List<PointField>();
            foreach (var name in new[] { "X", "Y", "Z" })
                fields.Add(new PointField(name, MsfPointCloud.MPcAddFieldDataType.Double));
            // A point file with an X, Y, Z double header and one point at the origin.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(session.FolderPath, "GarlarelPoserRefer.txt"))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                writer.Write(0.0); writer.Write(0.0); writer.Write(0.0);
            }
            // Reloads the session from the folder, so it picks up the files written above.
            session.Refresh();
            // Screen positions use the reloaded samples' Kind coordinates rather than the X and Y
            // values written above.
            List<LogSample> samples = session.Samples.First.List.ToList();
            // Centring on the third sample at scale 10 places it at the middle (200, 200) of the
            // 400 px view, where 50 px is 5 m.
            view.Camera.Center = new Msf.Geometry.Point3(samples[2].Kind.X, samples[2].Kind.Y, 0);
            view.Camera.Scale = 10;
            return samples;
        }

        /// <summary>
        /// Converts a sample's world position into the view pixel that a press must hit to land on
        /// that sample.
        /// </summary>
        private PointF At(LogSample s) => ViewScreen.ToScreen(view, s.Kind.X, s.Kind.Y);

        [Fact]
        public void The_palette_tool_marks_a_segment_with_clicks_and_keys()
        {
            using (var tracker = new AppState())
            {
                // The tracker is registered globally and bound to the view before the tool starts,
                // and it is cleared again before it is disposed.
                AppState2.Tracker = tracker;
                tracker.Viewer = view;
                List<LogSample> samples = OpenProjectWithSamples();
                Assert.True(tracker.Show(true));
                host.StartTool(new PaletteTool(), null);

                view.Press(At(samples[1]));             // start on the second sample
                // A true return means the tool handled the key.
                Assert.True(host.SendMessage(ResourceStrings.Get(42877), Keys.Right, false));   // end: start + 0.1 s + 0.1 s
                Assert.True(host.SendMessage(ResourceStrings.Get(42877), Keys.Return, false));  // to Confirm
                view.Press(At(samples[3]));             // commits

                // One segment is stored, starting at the second sample's time (T0 + 1 s) and
                // ending 0.2 s later.
                SegmentRange added = Assert.Single(AppState2.Locale.Segments.Items);
                Assert.Equal(T0 + 10000000L, added.StartTicks);
                Assert.Equal(T0 + 12000000L, added.EndTicks);
                // The next segment is picked at once; Escape at its start ends the tool.
                Assert.True(host.SendMessage(ResourceStrings.Get(42877), Keys.Escape, false));
                Assert.Null(host.ActiveTool);
                // Ending the tool also hides the tracker.
                Assert.False(tracker.Visible);
                AppState2.Tracker = null;
            }
        }

        [Fact]
        public void The_point_tool_picks_two_sections_and_points_and_opens_the_value_grid_with_them()
        {
            List<LogSample> samples = OpenProjectWithSamples();
            // Two segments: 0 to 1 s, and 3 to 4 s.
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0, T0 + 10000000L));
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0 + 30000000L, T0 + 40000000L));
            var tool = new PointSelectTool();
            host.StartTool(tool, null);
            // The fifth sample's time, T0 + 4 s, lies in the second segment.
            view.Press(At(samples[4]));              // left section: the second segment
            view.Press(At(samples[4]));              // the same one is not offered again
            view.Press(At(samples[0]));              // right section: the first segment
            view.Press(new PointF(200, 100));        // a point 10 m north of the centre
            view.Press(new PointF(250, 100));
            view.RightClick(new PointF(250, 100));   // drops the last point
            view.DoubleClick(new PointF(200, 100));

            // The double click opens exactly one value grid.
            ValueGridForm grid = Application.OpenForms.OfType<ValueGridForm>().Single();
            Func<string, object> field = name => typeof(ValueGridForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            // The left range is the second segment, which starts at T0 + 3 s. The right range is
            // the first segment, which ends at T0 + 1 s.
            Assert.Equal(T0 + 30000000L, ((SegmentRange)field("mLeftRange")).StartTicks);
            Assert.Equal(T0 + 10000000L, ((SegmentRange)field("mRightRange")).EndTicks);
            Assert.Single((System.Collections.IList)field("mItems"));
            // Cancelling the tool also closes the grid it opened.
            host.CancelTool();
            Assert.Empty(Application.OpenForms.OfType<ValueGridForm>());
        }

        [Fact]
        public void The_subview_tool_saves_the_dragged_line_with_the_default_width()
        {
            OpenProjectWithSamples();
            using (var config = new WindowManager())
            {
                // The tool needs a window manager set on AppState2 while it runs; it is cleared
                // before disposal.
                AppState2.Config = config;
                host.StartTool(new SubviewDragTool(), null);
                view.Press(new PointF(200, 200));        // line starts at the centre
                view.Press(new PointF(250, 200));        // end dragged 5 m east and placed
                view.RightClick(new PointF(250, 200));   // back to dragging
                view.Press(new PointF(200, 150));        // placed 5 m north instead
                view.Press(new PointF(200, 150));        // saved

                Assert.Null(host.ActiveTool);
                var line = Assert.Single(AppState2.Locale.Export.SubviewLines);
                // The final end point is 50 px above the start, which at 10 px a metre is 0 m in X
                // and 5 m in Y, because world Y grows upward on screen.
                Assert.Equal(0.0, line.EX - line.SX, 6);
                Assert.Equal(5.0, line.EY - line.SY, 6);
                Assert.Equal(AppState2.Session.DefaultWidth, line.Width);
                AppState2.Config = null;
            }
        }

        [Fact]
        public void The_state_tool_steps_back_on_right_clicks_and_closes_from_its_first_step()
        {
            OpenProjectWithSamples();
            var tool = new StateToggleTool();
            host.StartTool(tool, null);
            // One press moves the tool past its first step; the first right click steps back to it
            // with the tool still active, and the second closes it.
            view.Press(new PointF(100, 100));
            view.RightClick(new PointF(100, 100));
            Assert.Same(tool, host.ActiveTool);
            view.RightClick(new PointF(100, 100));
            Assert.Null(host.ActiveTool);
        }

        [Fact]
        public void The_profile_tool_closes_a_clicked_polygon_and_opens_the_grid_window_with_it()
        {
            OpenProjectWithSamples();
            var tool = new ProfileTool();
            host.StartTool(tool, null);
            // At 10 px a metre, the corners 200 px apart are 20 m apart.
            view.Press(new PointF(100, 100));
            view.Press(new PointF(300, 100));
            view.DoubleClick(new PointF(300, 300));  // two corners only: not closed
            view.Press(new PointF(300, 300));
            view.DoubleClick(new PointF(300, 300));  // closed with three corners
            view.Press(new PointF(200, 200));        // opens the window

            // Corners are read from the tool's private list.
            var corners = (PolygonPointList)typeof(ProfileTool).GetField("chkList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);
            Assert.Equal(3, corners.Count);
            Assert.Equal(20.0, corners[1].X - corners[0].X, 6);
            // Screen Y grows downward, so the third corner, 200 px below the second, is 20 m less
            // in world Y.
            Assert.Equal(-20.0, corners[2].Y - corners[1].Y, 6);
            // A press after the polygon is closed opens a visible report window; cancelling the
            // tool closes it.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is GridReportForm && f.Visible);
            host.CancelTool();
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is GridReportForm);
        }

        [Fact]
        public void The_profile_polygon_is_the_first_polygon_placemark_of_a_kml_file()
        {
            // The KML starts with a Point placemark and puts the polygon inside a Folder, with its
            // coordinates split by both spaces and a newline.
            const string kml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                + "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><name>area</name>"
                + "<Placemark><Point><coordinates>139.1,35.1,0</coordinates></Point></Placemark>"
                + "<Folder><Placemark><name>site</name><Polygon><outerBoundaryIs><LinearRing><coordinates>"
                + " 139.80,35.70,0 139.81,35.70,0\n139.81,35.71,0 139.80,35.70,0 </coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark></Folder>"
                + "</Document></kml>";
            GeometryDocument document;
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(kml)))
                document = GeometryFileReader.Read(stream).Content as GeometryDocument;

            MethodInfo find = typeof(ProfileTool).GetMethod("FindGeometry", BindingFlags.NonPublic | BindingFlags.Instance);
            // FindGeometry is private and is called on the document root; it must pass over the
            // Point and descend into the Folder to return the polygon.
            var polygon = (global::Geometry)find.Invoke(new ProfileTool(), new object[] { document.Root });

            // X is the latitude and Y the longitude, as ProfileTool transforms them.
            Assert.Equal(new[] { 35.70, 35.70, 35.71, 35.70 }, polygon.Boundary.Ring.Points.Select(c => c.X));
            Assert.Equal(new[] { 139.80, 139.81, 139.81, 139.80 }, polygon.Boundary.Ring.Points.Select(c => c.Y));
        }

        /// <summary>
        /// A 400 by 400 view whose centre, (200, 200), is where OpenProjectWithSamples puts the
        /// camera centre.
        /// </summary>
        private sealed class TestView : IRedrawable
        {
            internal TestView()
            {
                Size = new Size(400, 400);
            }

            /// <summary>
            /// Raises a single left click at the rounded point. The move between down and up lets a
            /// tool that follows the pointer see it at the press position.
            /// </summary>
            internal void Press(PointF at)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0);
                OnMouseDown(e);
                OnMouseMove(e);
                OnMouseUp(e);
                OnMouseClick(e);
            }

            /// <summary>
            /// Raises a right click with no move between down and up.
            /// </summary>
            internal void RightClick(PointF at)
            {
                var e = new MouseEventArgs(MouseButtons.Right, 1, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0);
                OnMouseDown(e);
                OnMouseUp(e);
                OnMouseClick(e);
            }

            /// <summary>
            /// Raises down, up and a double click with a click count of 2, without the single click
            /// event that Press raises.
            /// </summary>
            internal void DoubleClick(PointF at)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 2, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0);
                OnMouseDown(e);
                OnMouseUp(e);
                OnMouseDoubleClick(e);
            }
        }
    }
}
