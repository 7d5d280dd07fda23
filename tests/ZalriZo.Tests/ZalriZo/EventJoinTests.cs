/*
 * Starts the whole program through Program.Main on its own STA thread, with a generated project as
 * its argument, and checks that actions in one part of the program reach the parts that react to
 * them. ProgramRun builds the project files, waits for MainForm and the opened project, and then
 * posts each test step to the UI thread while polling, so a program that has ended fails the step
 * instead of hanging it. When the test's action is done, ProgramRun closes any modal windows and
 * then the main window, waits up to 30 s for the thread to end, and rethrows the program's
 * exception first and then the step's. Before and after each run it removes handlers of disposed
 * controls and of the program's state objects from the static notification.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// Starts the program as Program.Main does on a made-up project and runs steps on its UI
    /// thread.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        /// <summary>
        /// T0 is the time of the first sample; Second, 10000000 ticks of 100 ns, spaces the samples
        /// and sets the segment boundaries.
        /// </summary>
        internal const long T0 = 130000000000000000L;
        internal const long Second = 10000000L;
        /// <summary>
        /// The static session, tracker and window config from before the run; Dispose puts them
        /// back so whatever the run puts in their place does not carry into later tests.
        /// </summary>
        private readonly Settings2 session = AppState2.Session;
        private readonly AppState tracker = AppState2.Tracker;
        private readonly WindowManager config = AppState2.Config;
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "h19-events-" + Guid.NewGuid().ToString("N"));
        internal readonly string Project;
        internal MainForm Main;

        internal ProgramRun()
        {
            Directory.CreateDirectory(Dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(Dir, "settings.xml"));
            Project = Path.Combine(Dir, "survey.tdotproj");
        }

        /// <summary>
        /// The project's data folder is the project file's path with a second extension added, for
        /// example survey.tdotproj.tdotproj.
        /// </summary>
        internal string Folder => Project + ".tdotproj";

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            // Cleared so that later tests do not see the closed window.
            AppState2.MainForm = null;
            AppState2.Session = session;
            AppState2.Tracker = tracker;
            AppState2.Config = config;
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// A processed project: 20 samples 1 s apart along X, a primary scan of 11 x 11 points
        /// rising from 5 m to 15 m, two saved segments and saved mount offsets; no display settings.
        /// </summary>
        internal void MakeProject()
        {
            Assert.True(ProjectFileDialogs.SaveProject(Project));
            var samples = new LinkedList<LogSample>();
            for (int i = 0; i < 20; i++)
                samples.AddLast(new LogSample { Time = T0 + i * Second, X = 139.8 + i * 0.0001, Y = 35.7, Z = 10, Heading = 90 });
            SampleIndex.Create(samples, 6677, 0.5).Save(Folder);
            new global::ZalriZo.Data.DataProperties { ScnStatuses = new[] { new global::ZalriZo.Data.ScnDataStatus { StartTime = T0, EndTime = T0 + 19 * Second } } }.Save(Folder);
            var fields = new List<PointField>();
            foreach (var name in new[] { "X", "Y", "Z" })
                fields.Add(new PointField(name, MPcAddFieldDataType.Double) { MinValue = 0.0, MaxValue = 0.0 });
            using (var writer = new BinaryWriter(File.Create(Path.Combine(Folder, "GarlarelPoserRefer.txt"))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                // X runs from 1000 to 1010, Y from 2000 to 2010, and Z = 5 + x, so the 121 points
                // rise from 5 to 15 along X, around the centre (1005, 2005).
                for (int x = 0; x <= 10; x++)
                    for (int y = 0; y <= 10; y++)
                    {
                        writer.Write(1000.0 + x);
                        writer.Write(2000.0 + y);
                        writer.Write(5.0 + x);
                    }
            }
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0 + Second, T0 + 3 * Second));
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0 + 5 * Second, T0 + 8 * Second));
            // The two segments, from 1 s to 3 s and from 5 s to 8 s after T0, are saved in the
            // folder, where SavedSegments reads their count back.
            AppState2.Locale.Segments.SaveToFolder(Folder);
            File.WriteAllLines(Path.Combine(Folder, "PointOffset.dat"), new[] { "0.1", "-0.2", "0.05" });
            // The locale is reset, so the run takes the project from the files written above.
            AppState2.Locale.Reset(false);
        }

        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        internal static T WaitFor<T>(Func<T> probe) where T : class => MainFormTests.WaitFor(probe);

        internal static TForm OpenForm<TForm>() where TForm : Form => MainFormTests.OpenForm<TForm>();

        /// <summary>
        /// The program's thread, and any exception Program.Main let escape; Get checks the thread
        /// while it waits.
        /// </summary>
        private Thread thread;
        private Exception error;

        /// <summary>
        /// Runs a step on the program's UI thread; a program that ends meanwhile fails the step.
        /// </summary>
        internal T Get<T>(Func<T> probe)
        {
            // BeginInvoke queues the probe on MainForm's thread; waiting in 100 ms slices lets the
            // loop notice a thread that has ended instead of waiting forever.
            IAsyncResult result = Main.BeginInvoke(probe);
            while (!result.AsyncWaitHandle.WaitOne(100))
                if (!thread.IsAlive)
                    throw new ApplicationException("the program ended", error);
            // EndInvoke returns the probe's result and rethrows any exception the probe threw.
            return (T)Main.EndInvoke(result);
        }

        /// <summary>
        /// Wraps the action as a probe that returns true, so it gets the same checks as Get.
        /// </summary>
        internal void Do(Action step) => Get(() => { step(); return true; });

        /// <summary>
        /// Single throws unless exactly one command has the given name.
        /// </summary>
        internal C1Command Command(string name) =>
            Field<C1CommandHolder>(Main, "c1CommandHolder1").Commands.Single(c => c.Name == name);

        /// <summary>
        /// Calls C1Command's non-public Invoke with null arguments and an empty point, running the
        /// command as a click would.
        /// </summary>
        internal static void Click(C1Command command) =>
            typeof(C1Command).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, new object[] { null, null, Point.Empty });

        /// <summary>
        /// Runs Program.Main with the project as its argument, waits until the project is open,
        /// runs act, then closes the window and waits for the program to end.
        /// </summary>
        internal void Run(Action act)
        {
            // Handlers left over from an earlier run are removed before this run starts.
            Detach();
            error = null;
            thread = new Thread(() =>
            {
                try
                {
                    // ThrowException lets an exception on the UI thread leave Application.Run and
                    // reach the catch below, instead of the default error dialog being shown.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                    Program.Main(new[] { Project });
                }
                catch (Exception e) { error = e; }
            });
            // Windows Forms needs a single-threaded apartment for its windows and dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Exception failure = null;
            try
            {
                Main = OpenForm<MainForm>();
                // The probe returns Main once the locale's project file equals the path passed to
                // Main and null until then, and WaitFor keeps polling while it gets null.
                WaitFor(() => Get(() => AppState2.Locale.ProjectFile) == Project ? Main : null);
                act();
            }
            catch (Exception e) { failure = e; }
            // Modal windows are closed before the main window; each close is posted to the
            // window's own thread, and errors from windows that are already gone are ignored.
            foreach (Form form in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToArray())
                try { form.BeginInvoke(new Action(form.Close)); }
                catch (Exception) { }
            foreach (MainForm form in Application.OpenForms.OfType<MainForm>().ToArray())
                try { form.BeginInvoke(new Action(form.Close)); }
                catch (Exception) { }
            // Waits at most 30 s for Program.Main to return; whether it ended is asserted only
            // after any captured exception has been rethrown.
            bool ended = thread.Join(30000);
            Detach();
            // ExceptionDispatchInfo rethrows with the original stack trace; the program's own
            // exception takes precedence over the step's.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.True(ended);
        }

        /// <summary>
        /// Closed windows' panels and the state objects of an ended run stay on the shared
        /// notification; a start must not reach them.
        /// </summary>
        private static void Detach()
        {
            // Reflection reads the event's private backing delegate, which is null when no handler
            // is subscribed.
            var notified = (Delegate)typeof(AppState2).GetField("Notified", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (Delegate handler in notified?.GetInvocationList() ?? new Delegate[0])
                if (handler.Target is Control control && control.IsDisposed || handler.Target is TaskProgressComponent || handler.Target is AppState || handler.Target is WindowManager)
                    AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)handler;
        }

        /// <summary>
        /// Clicks the Yes button of the message box the next step shows.
        /// </summary>
        internal void AnswerYes()
        {
            // The box is found by its type name among the visible open forms.
            Form box = WaitFor(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm"));
            // Button text may contain an & for its access key, so it is removed before comparing
            // with "Yes"; Single throws unless exactly one button matches.
            box.Invoke(new Action(() => box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick()));
            // Returns once the box is gone, so the step that was waiting on it can continue.
            WaitFor(() => box.IsDisposed || !box.Visible ? box : null);
        }

        internal static int SavedSegments(string folder)
        {
            // The file begins with the segment count as a 32-bit integer.
            using (var reader = new BinaryReader(File.OpenRead(Path.Combine(folder, "ScanBlockinfo.dat"))))
                return reader.ReadInt32();
        }
    }

    /// <summary>
    /// The notifications one part of the program raises reach the parts that act on them, each
    /// job seen from the program's start.
    /// </summary>
    [Collection("AppState2")]
    public class EventJoinTests : IDisposable
    {
        private readonly ProgramRun run = new ProgramRun();

        /// <summary>
        /// Each test gets its own ProgramRun and project; Dispose deletes them and restores the
        /// static state.
        /// </summary>
        public EventJoinTests()
        {
            run.MakeProject();
        }

        public void Dispose() => run.Dispose();

        private IRedrawable Canvas => ProgramRun.Field<GlViewControl>(run.Main, "glView").Canvas;

        [Fact]
        public void A_project_given_on_start_is_drawn_fitted_with_a_height_ramp_from_its_points()
        {
            run.Run(() => run.Do(() =>
            {
                // The ramp spans the points' Z values, 5 to 15, and the camera is centred on
                // (1005, 2005), the middle of the point grid.
                Assert.Equal(5.0, AppState2.Locale.Settings.HeightColorRampRangeMin);
                Assert.Equal(15.0, AppState2.Locale.Settings.HeightColorRampRangeMax);
                Assert.Equal(1005.0, Canvas.Camera.Center.X, 6);
                Assert.Equal(2005.0, Canvas.Camera.Center.Y, 6);
                string png = Path.Combine(run.Dir, "view.png");
                ProgramRun.Field<GlViewControl>(run.Main, "glView").SaveSnapshot(png);
                using (var bitmap = new Bitmap(png))
                {
                    // Below the legend, the fitted square's low (5 m) side is blue at the left and its
                    // high (15 m) side red at the right.
                    bool Seen(int from, int to, Func<Color, bool> match) =>
                        Enumerable.Range(from, to - from).Any(x => Enumerable.Range(bitmap.Height / 6, bitmap.Height * 5 / 6).Any(y => match(bitmap.GetPixel(x, y))));
                    // Seen scans x over [from, to) and y from a sixth of the height down to the
                    // bottom; the left third must contain a strongly blue pixel and the right half
                    // a strongly red one.
                    Assert.True(Seen(0, bitmap.Width / 3, c => c.B > 200 && c.R < 50));
                    Assert.True(Seen(bitmap.Width / 2, bitmap.Width, c => c.R > 200 && c.B < 50 && c.G < 50));
                }
            }));
        }

        [Fact]
        public void A_black_background_chosen_in_the_view_settings_shows_at_once()
        {
            run.Run(() => run.Do(() =>
            {
                // The view settings panel holds exactly one PropertyGrid; its root item is reached
                // by walking up from the selected item.
                var grid = ProgramRun.Field<PropertyInspectorView>(run.Main, "viewSettingsPanel").Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                // BackgroundMaps is looked for among the children of the root's children, that is,
                // inside a category; Single fails if it is missing or appears twice.
                GridItem background = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                    .Single(i => i.PropertyDescriptor?.Name == nameof(ViewSettingsWrapper.BackgroundMaps));
                void Choose(BackgroundMap map)
                {
                    object old = background.Value;
                    // Setting the value through the descriptor does not raise the grid's change
                    // event, so OnPropertyValueChanged is called with the old value, as an edit by
                    // the user would.
                    background.PropertyDescriptor.SetValue(grid.SelectedObject, map);
                    typeof(System.Windows.Forms.PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(background, old) });
                }
                // Choosing white first makes the switch to black a real change, whatever colour
                // the view starts with.
                Choose(BackgroundMap.White);
                Assert.Equal(Color.White.ToArgb(), Canvas.BackColor.ToArgb());
                Choose(BackgroundMap.Black);
                Assert.Equal(Color.Black.ToArgb(), Canvas.BackColor.ToArgb());
            }));
        }

        [Fact]
        public void Application_settings_reach_the_view_and_survive_a_restart()
        {
            run.Run(() =>
            {
                // The click is posted rather than run through Do, because it opens SettingsForm
                // modally and would block the step until the form closed.
                run.Main.BeginInvoke(new Action(() => ProgramRun.Click(run.Command("c1Command4"))));
                SettingsForm form = ProgramRun.OpenForm<SettingsForm>();
                form.Invoke(new Action(() =>
                {
                    ProgramRun.Field<CheckButton>(form, "_enable_lr_drag_check").Checked = false;
                    ProgramRun.Field<SpinInput>(form, "_vbo_cache_size").Value = 2000;
                }));
                // Apply is posted too, because it closes the modal form; the test then waits until
                // the form is disposed.
                form.BeginInvoke(new Action(ProgramRun.Field<Button>(form, "_apply_button").PerformClick));
                ProgramRun.WaitFor(() => form.IsDisposed ? form : null);
                // The cleared drag setting has reached the view's mouse handler.
                run.Do(() => Assert.False(ProgramRun.Field<ViewMouseHandler>(ProgramRun.Field<GlViewControl>(run.Main, "glView"), "m_mouseHandler").EnableLRDrag));
            });

            // The next start reads the user settings file afresh.
            AppState2.AppConfig = SettingsStore.Open(Path.Combine(run.Dir, "settings.xml"));
            // A Settings2 built from the reopened store shows that both values were written to the
            // settings file.
            Settings2 restarted = Settings2.Create();
            Assert.False(restarted.EnableLrDrag);
            Assert.Equal(2000, restarted.VboCacheSize);
        }

        [Fact]
        public void The_mount_offset_panel_shows_the_saved_offsets_with_its_commands_enabled()
        {
            run.Run(() => run.Do(() =>
            {
                var panel = ProgramRun.Field<ControlPanelForm>(run.Main, "controlPanel");
                // The three edits show the values written to PointOffset.dat when the project was
                // made.
                Assert.Equal(new[] { 0.1, -0.2, 0.05 }, new[] { "X", "Y", "Z" }.Select(a => ProgramRun.Field<DecimalEdit>(panel, "c1NumericEdit_cloudHeightFilterOffset" + a).DoubleValue));
                Assert.True(ProgramRun.Field<C1Command>(panel, "c1Command_hidePanel").Enabled);
                Assert.True(ProgramRun.Field<C1Command>(panel, "c1Command_panelAction").Enabled);
            }));
        }

        [Fact]
        public void A_finished_conversion_loads_the_converted_scan_and_the_project_is_registered()
        {
            run.Run(() =>
            {
                // The project opens as Processed, before the converted scan exists.
                Assert.Equal(EditMode.Processed, run.Get(() => AppState2.Locale.Mode));
                // The converted scan under the name the project reads it by (the conversion's own
                // output name is a hidden value), then the end of the background work.
                File.Copy(Path.Combine(run.Folder, "GarlarelPoserRefer.txt"), Path.Combine(run.Folder, "Trajectory.msf"));
                run.Do(() =>
                {
                    var progress = ProgramRun.Field<TaskProgressComponent>(run.Main, "taskProgress");
                    // The worker's completion handler is called directly, with arguments that
                    // report no error and no cancellation, as if the conversion had ended.
                    typeof(TaskProgressComponent).GetMethod("progressEngine_RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(progress, new object[] { null, new System.ComponentModel.RunWorkerCompletedEventArgs(null, null, false) });
                    // Once completion finds the scan in place, the project is Registered and the
                    // timeline command is enabled.
                    Assert.Equal(EditMode.Registered, AppState2.Locale.Mode);
                    Assert.True(run.Command("timelineCommand").Enabled);
                });
            });
        }

        [Fact]
        public void A_deleted_segment_is_gone_from_the_saved_file()
        {
            run.Run(() =>
            {
                var list = ProgramRun.Field<CellGridView>(run.Main, "segmentListPanel");
                // Selects the first segment row on the UI thread.
                run.Do(() => ProgramRun.Field<C1.Win.C1FlexGrid.C1FlexGrid>(list, "grid").Row = 0);
                // The command is posted rather than run through Do, because it shows a message box
                // that blocks until it is answered.
                run.Main.BeginInvoke(new Action(() => ProgramRun.Click(ProgramRun.Field<C1Command>(list, "addRowCommand"))));
                run.AnswerYes();
                // The delete runs once the message box's loop has ended.
                ProgramRun.WaitFor(() => run.Get(() => AppState2.Locale.Segments.Count == 1 ? run : null));
                // The saved file also holds one segment, not two.
                Assert.Equal(1, ProgramRun.SavedSegments(run.Folder));
            });
        }

        [Fact]
        public void The_timeline_offers_its_range_button_while_a_segment_is_edited()
        {
            // A registered project: the converted scan is there.
            File.Copy(Path.Combine(run.Folder, "GarlarelPoserRefer.txt"), Path.Combine(run.Folder, "Trajectory.msf"));
            run.Run(() => run.Do(() =>
            {
                // Opening the timeline leaves its range bar hidden while no segment is being
                // edited.
                ProgramRun.Click(run.Command("timelineCommand"));
                var timeline = ProgramRun.Field<TimelineNavigator>(run.Main, "timelineNavigator");
                var rangeBar = ProgramRun.Field<Control>(timeline, "m_btbPlayback");
                Assert.False(rangeBar.Visible);
                // After c1Command33 runs, the range bar is shown.
                ProgramRun.Click(run.Command("c1Command33"));
                Assert.True(rangeBar.Visible);
                // Cancelling the CAD tool and hiding the tracker hides the bar again.
                ProgramRun.Field<CadHost>(run.Main, "cadHost").CancelTool();
                AppState2.Tracker.Hide();
                Assert.False(rangeBar.Visible);
            }));
        }
    }
}
