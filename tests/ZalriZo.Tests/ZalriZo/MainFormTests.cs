/*
 * Starts the real program on its own STA thread and drives its windows from the test thread.
 * RunProgram runs Program.Main, hands over the main window once it shows, closes every main
 * window, waits up to 30 s for the thread, then rethrows the program's error before the test's
 * own. Work on a form is marshalled with Invoke or BeginInvoke, and WaitFor polls for windows that
 * open asynchronously. Static state the program replaces is captured when the test instance is
 * built and put back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The program as Program.Main starts it (on its own UI thread, under Xvfb): the project given
    /// as the argument, the start page with the recent projects, and the main window's commands.
    /// </summary>
    [Collection("AppState2")]
    public class MainFormTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h16-main-" + Guid.NewGuid().ToString("N"));
        private readonly string project;
        /// <summary>
        /// Captured at construction, before any program run replaces them.
        /// </summary>
        private readonly Settings2 session = AppState2.Session;
        private readonly AppState tracker = AppState2.Tracker;
        private readonly WindowManager config = AppState2.Config;

        public MainFormTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            // Only the path: each test either saves it first or lets the program create it.
            project = Path.Combine(dir, "survey.tdotproj");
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

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        internal static T WaitFor<T>(Func<T> probe) where T : class
        {
            // 600 tries 50 ms apart give about 30 s before TimeoutException.
            for (int i = 0; i < 600; i++)
            {
                T found = null;
                // The list of open forms changes under the program's thread while it is read.
                try { found = probe(); }
                catch (InvalidOperationException) { }
                if (found != null)
                    return found;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        internal static TForm OpenForm<TForm>(Func<TForm, bool> ready = null) where TForm : Form
        {
            // The ready check touches the form, so it runs on the form's own thread through
            // Invoke; only a visible form of the type counts, and the first match is returned.
            return WaitFor(() => Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && (ready == null || (bool)f.Invoke(new Func<bool>(() => ready(f))))));
        }

        /// <summary>
        /// Runs Program.Main with args on an STA thread, hands the shown main window to act, then
        /// closes it and waits for the program to end.
        /// </summary>
        internal static void RunProgram(string[] args, Action<MainForm> act)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // Lets an exception in the program's message loop propagate out of Main into
                    // the catch instead of being shown in a dialog.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                    Program.Main(args);
                }
                catch (Exception e) { error = e; }
            });
            // Windows Forms and its dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Exception failure = null;
            try
            {
                // A failure in act is held back so the windows are still closed and the thread
                // joined before it is rethrown.
                act(OpenForm<MainForm>());
            }
            catch (Exception e)
            {
                failure = e;
            }
            foreach (MainForm form in Application.OpenForms.OfType<MainForm>().ToArray())
                try { form.BeginInvoke(new Action(form.Close)); }
                catch (Exception) { }
            bool ended = thread.Join(30000);
            // The window's panels stay on the shared notification after it is gone (one window per
            // process in the program); the next start here must not reach them.
            var notified = (Delegate)typeof(AppState2).GetField("Notified", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Only handlers on disposed controls and any TaskProgressComponent are removed; other
            // subscribers stay.
            foreach (Delegate handler in notified?.GetInvocationList() ?? new Delegate[0])
                if (handler.Target is Control control && control.IsDisposed || handler.Target is TaskProgressComponent)
                    AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)handler;
            // The program's own exception wins over the test's; Capture keeps the original stack
            // trace.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            // Checked last, so a real exception is reported ahead of a bare timeout.
            Assert.True(ended);
        }

        /// <summary>
        /// Closes a modal dialog and waits until its loop has ended (MainForm disposes each one).
        /// </summary>
        private static void CloseDialog(Form dialog, Action close = null)
        {
            // The close runs on the dialog's thread; the wait ends only when the modal loop has
            // disposed the dialog.
            dialog.Invoke(close ?? dialog.Close);
            WaitFor(() => dialog.IsDisposed ? dialog : null);
        }

        private static void Click(C1Command command)
        {
            // Calls C1Command's non-public Invoke with no source and an empty point, as a click
            // does; it runs on the caller's thread, so callers marshal it to the form.
            typeof(C1Command).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(command, new object[] { null, null, System.Drawing.Point.Empty });
        }

        [Fact]
        public void A_project_given_on_start_opens_and_the_start_page_then_lists_it_and_reopens_it()
        {
            Assert.True(ProjectFileDialogs.SaveProject(project));
            // Reset so the first run has to open the project from its argument.
            AppState2.Locale.Reset(false);

            RunProgram(new[] { project }, main =>
            {
                // The title becomes the project path plus " - MainForm" once it has opened, and no
                // start page may appear when a project is given.
                WaitFor(() => (string)main.Invoke(new Func<string>(() => main.Text)) == project + " - MainForm" ? main : null);
                Assert.Empty(Application.OpenForms.OfType<ItemListDialog>());
            });
            AppState2.Locale.Reset(false);

            RunProgram(new string[0], main =>
            {
                ItemListDialog start = OpenForm<ItemListDialog>();
                start.Invoke(new Action(() =>
                {
                    var grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(start, "projectGrid");
                    // The same settings store serves both runs, so the recent list from the first
                    // run puts the project in row 0.
                    Assert.Equal(project, grid[0, 0]);
                    grid.Row = 0;
                    Field<Button>(start, "openButton").PerformClick();
                }));
                WaitFor(() => start.IsDisposed ? start : null);
                Assert.Equal(project, (string)main.Invoke(new Func<string>(() => AppState2.Locale.ProjectFile)));
            });
        }

        [Fact]
        public void New_project_writes_the_header_and_data_folder_opens_it_and_then_the_options()
        {
            RunProgram(new string[0], main =>
            {
                CloseDialog(OpenForm<ItemListDialog>());
                var holder = Field<C1CommandHolder>(main, "c1CommandHolder1");
                // BeginInvoke because the command opens modal dialogs: Invoke would block until
                // they closed, while the test has to reach them meanwhile.
                main.BeginInvoke(new Action(() => Click(holder.Commands.Single(c => c.Name == "c1Command1"))));

                // The save dialog (Mono's own) gets the path typed in and its Save button pressed.
                Form saveForm = OpenForm<Form>(f => f.GetType().Name == "DialogForm");
                // Mono's DialogForm keeps its FileDialog in a private owner field, whose file name
                // box and Save button are then worked.
                var saver = (FileDialog)saveForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(saveForm);
                saveForm.Invoke(new Action(() =>
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(saver)).Text = project;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(saver)).PerformClick();
                }));

                OptionsDialog options = OpenForm<OptionsDialog>();
                // The header's first line starts with m_DataFile, and the data folder is the full
                // project path with a second .tdotproj appended.
                Assert.StartsWith("m_DataFile", File.ReadAllLines(project)[0]);
                Assert.True(Directory.Exists(project + ".tdotproj"));
                Assert.Equal(project + " - MainForm", (string)main.Invoke(new Func<string>(() => main.Text)));
                CloseDialog(options);
            });
        }

        [Fact]
        public void Each_command_runs_its_handler()
        {
            RunProgram(new string[0], main =>
            {
                CloseDialog(OpenForm<ItemListDialog>());
                var holder = Field<C1CommandHolder>(main, "c1CommandHolder1");
                string HandlerOf(string name)
                {
                    C1Command command = holder.Commands.Single(c => c.Name == name);
                    // The private Click field holds the subscribed delegate; Method.Name gives the
                    // handler, or null when nothing is subscribed.
                    var click = (Delegate)typeof(C1Command).GetField("Click", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(command);
                    return click?.Method.Name;
                }
                var handlers = new Dictionary<string, string>
                {
                    ["c1Command1"] = "OnNewProjectClick", ["c1Command2"] = "OnOpenProjectClick", ["c1Command3"] = "OnOptionsClick",
                    ["c1Command4"] = "OnSettingsClick", ["c1Command5"] = "OnRefreshClick", ["c1Command6"] = "OnExitClick",
                    ["importCommand"] = "OnImportClick", ["c1Command7"] = "OnExportZoneClick", ["c1Command8"] = "OnExportProfileClick",
                    ["c1Command9"] = "OnExportChainageClick", ["c1Command10"] = "OnExportMiscClick", ["c1Command11"] = "OnExportDataClick",
                    ["c1Command12"] = "OnReportClick", ["c1Command13"] = "OnSaveSnapshotClick", ["timelineCommand"] = "OnTimelineClick",
                    ["c1Command29"] = "OnEditClick", ["c1Command32"] = "OnUndoClick", ["c1Command37"] = "OnStateToggleClick",
                    ["c1Command38"] = "OnSubviewDragClick", ["c1Command33"] = "OnPaletteToolClick", ["c1Command40"] = "OnModeToggleToolClick",
                    ["c1Command14"] = "OnTileWindowsClick", ["c1Command39"] = "OnCloseWindowsClick", ["c1Command24"] = "OnWindowLauncherClick",
                    ["c1Command25"] = "OnPointSelectToolClick", ["c1Command26"] = "OnProfileToolClick", ["c1Command34"] = "OnCalibrationClick",
                    ["controlPanelMenu"] = "OnControlPanelClick", ["c1Command35"] = "OnControlPanelHideClick", ["c1Command16"] = "OnHelpClick",
                    ["c1Command17"] = "OnWebsiteClick", ["c1Command18"] = "OnAboutClick",
                };
                // The whole map is compared at once, so every missing or different handler shows
                // in one failure.
                Assert.Equal(handlers, handlers.Keys.ToDictionary(name => name, HandlerOf));

                // About opens its dialog; exit ends the program.
                main.BeginInvoke(new Action(() => Click(holder.Commands.Single(c => c.Name == "c1Command18"))));
                AboutDialog about = OpenForm<AboutDialog>();
                Assert.StartsWith(global::ZalriZo.Properties.Resources.PelbedorTdotVer + "1" + global::ZalriZo.Properties.Resources.gjq + "0", ((Label)typeof(AboutDialog).GetField("versionLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(about)).Text);
                // Closed through its accept button, as a user would.
                CloseDialog(about, ((Button)about.AcceptButton).PerformClick);
                // Invoke waits for the exit handler to return, so the window's state can be
                // checked right after.
                main.Invoke(new Action(() => Click(holder.Commands.Single(c => c.Name == "c1Command6"))));
                Assert.True(main.IsDisposed || !main.Visible);
            });
        }
    }
}
