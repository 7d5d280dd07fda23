using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The mount offsets as the program started by Program.Main draws them (job 15).
    /// </summary>
    [Collection("AppState2")]
    public class OffsetAndToggleTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h22-offsets-" + Guid.NewGuid().ToString("N"));
        private readonly Settings2 session = AppState2.Session;
        private readonly AppState tracker = AppState2.Tracker;
        private readonly WindowManager config = AppState2.Config;

        public OffsetAndToggleTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
        }

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            AppState2.MainForm = null;
            AppState2.Session = session;
            AppState2.Tracker = tracker;
            AppState2.Config = config;
            Directory.Delete(dir, true);
        }

        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// A 10 m square of points 5 m high at (1000, 2000) as an "MsfPcd" cloud.
        /// </summary>
        private static void WriteCloud(string path)
        {
            var fields = new List<PointField>();
            foreach (var name in new[] { "X", "Y", "Z" })
                fields.Add(new PointField(name, MPcAddFieldDataType.Double));
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, fields);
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
        /// Runs Program.Main with the project on an STA thread and hands the main window to act on
        /// its own thread, then closes it.
        /// </summary>
        private static void RunProgram(string project, Action<MainForm> act)
        {
            Exception error = null, failure = null;
            var thread = new Thread(() =>
            {
                try { Program.Main(new[] { project }); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            MainForm main = null;
            for (int i = 0; i < 600 && main == null; i++, Thread.Sleep(50))
                try { main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible && f.IsHandleCreated); }
                catch (InvalidOperationException) { }
            try { main.Invoke(new Action(() => act(main))); }
            catch (Exception e) { failure = e; }
            main.BeginInvoke(new Action(main.Close));
            Assert.True(thread.Join(30000));
            var notified = (Delegate)typeof(AppState2).GetField("Notified", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (Delegate handler in notified?.GetInvocationList() ?? new Delegate[0])
                if (handler.Target is Control control && control.IsDisposed || handler.Target is TaskProgressComponent)
                    AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)handler;
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure.InnerException ?? failure).Throw();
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
                int background = bitmap.GetPixel(0, y).ToArgb();
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() != background)
                        return x;
                return -1;
            }
        }

        [Fact]
        public void An_offset_changed_on_the_panel_is_saved_and_moves_the_drawn_secondary_scan_at_once()
        {
            string project = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(project));
            AppState2.Locale.Reset(false);
            WriteCloud(Path.Combine(project + ".tdotproj", "GarlarelPoserRefer.txt"));
            WriteCloud(Path.Combine(project + ".tdotproj", "Trajectory.msf"));

            RunProgram(project, main =>
            {
                Assert.NotNull(AppState2.Locale.SecondaryScan);
                var view = Field<GlViewControl>(main, "glView");
                AppState2.RaiseNotified(null, AppEvent.InitializeGLDisplay);
                int before = LeftEdge(view, Path.Combine(dir, "before.png"));

                Field<DecimalEdit>(Field<ControlPanelForm>(main, "controlPanel"), "c1NumericEdit_cloudHeightFilterOffsetX").Value = 2.0;
                int after = LeftEdge(view, Path.Combine(dir, "after.png"));

                Assert.Equal("2.0000", File.ReadAllLines(AppState2.Locale.FolderPath + "\\PointOffset.dat")[0]);
                Assert.True(before > 0);
                Assert.InRange(after - before, 2.0 * view.Canvas.Camera.Scale - 1, 2.0 * view.Canvas.Camera.Scale + 1);
            });
        }
    }
}
