/*
 * Opens the program's dialogs modally against a fresh settings store and a saved project in a
 * unique temporary folder. The tests drive each dialog's private controls by reflection from its
 * Shown event, so every step runs inside the dialog's own message loop. A handler on
 * AppState2.Notified records each event source in the order raised, which lets tests check which
 * notifications a dialog sent and in what order. After the dialog closes, the tests read back the
 * shared session and locale or the files on disk, such as the project header, the exported LAS
 * files and the stored offset list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The dialogs opened as MainForm opens them (ShowDialog), driven from their Shown event.
    /// </summary>
    [Collection("AppState2")]
    public class DialogTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h13-dialogs-" + Guid.NewGuid().ToString("N"));
        private readonly string project;
        /// <summary>
        /// Filled by OnNotified in the order events are raised; a test that opens two dialogs
        /// clears it between them.
        /// </summary>
        private readonly List<AppEvent> events = new List<AppEvent>();

        public DialogTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            project = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(project));
            // The handler is subscribed only after the project is saved, so no notification from
            // the save is recorded.
            AppState2.Notified += OnNotified;
        }

        public void Dispose()
        {
            // The handler is removed first, because the static AppState2 outlives this test
            // instance.
            AppState2.Notified -= OnNotified;
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        private void OnNotified(object sender, ValueChangedEventArgs e)
        {
            events.Add(e.Source);
        }

        private static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Shows the dialog modally and runs act once it is on screen; act closes it.
        /// </summary>
        private static DialogResult ShowAndDo(Form dialog, Action act)
        {
            // If act does not close the dialog, ShowDialog never returns and the test hangs.
            dialog.Shown += (s, e) => act();
            return dialog.ShowDialog();
        }

        [Fact]
        public void Options_ok_writes_version_and_author_into_the_project_header()
        {
            using (OptionsDialog dialog = new OptionsDialog())
            {
                DialogResult result = ShowAndDo(dialog, () =>
                {
                    // As the assertions below show, txt_latitude supplies the header's Version and
                    // txt_longitude its Author.
                    Get<C1.Win.C1Input.C1TextBox>(dialog, "txt_latitude").Value = "2.5";
                    Get<C1.Win.C1Input.C1TextBox>(dialog, "txt_longitude").Value = "Kim";
                    Get<C1.Win.C1Input.C1Button>(dialog, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
            }
            // OK raises ProjectUpdated and writes the header, which is then reloaded from the file
            // on disk rather than read from memory.
            Assert.Contains(AppEvent.ProjectUpdated, events);
            ProjectHeader saved = ProjectHeader.Load(project);
            Assert.Equal("2.5", saved.Version);
            Assert.Equal("Kim", saved.Author);
        }

        [Fact]
        public void Options_cancel_leaves_the_header_as_it_was()
        {
            // The author as saved before the dialog opens.
            string author = ProjectHeader.Load(project).Author;
            using (OptionsDialog dialog = new OptionsDialog())
            {
                ShowAndDo(dialog, () =>
                {
                    Get<C1.Win.C1Input.C1TextBox>(dialog, "txt_longitude").Value = "Lee";
                    Get<C1.Win.C1Input.C1Button>(dialog, "btnCancel").PerformClick();
                });
            }
            // Cancel leaves both the file on disk and the in-memory header unchanged.
            Assert.Equal(author, ProjectHeader.Load(project).Author);
            Assert.Equal(author, AppState2.Locale.Header.Author);
        }

        [Fact]
        public void Settings_apply_writes_sizes_folder_drag_and_colours_with_their_events()
        {
            // The back-map folder is set to the temp folder, so the form shows it and the reset
            // button has a value to clear.
            AppState2.Session.BackMapFolder = dir;
            using (SettingsForm form = new SettingsForm())
            {
                Assert.Equal(dir, Get<Label>(form, "_back_map_folder_path").Text);
                ShowAndDo(form, () =>
                {
                    Get<SpinInput>(form, "_vbo_cache_size").Value = 2000;
                    // Negating the current value makes sure the setting changes, whatever its
                    // default is.
                    Get<CheckButton>(form, "_enable_lr_drag_check").Checked = !AppState2.Session.EnableLrDrag;
                    Get<ColorButton>(form, "_timeline3_color").SelectedColor = Color.Red;
                    Get<C1.Win.C1Input.C1Button>(form, "_folder_reset_button").PerformClick();
                    Get<C1.Win.C1Input.C1Button>(form, "_apply_button").PerformClick();
                });
            }
            Assert.Equal(2000, AppState2.Session.VboCacheSize);
            Assert.Equal(string.Empty, AppState2.Session.BackMapFolder);
            Assert.Equal(Color.Red.ToArgb(), AppState2.Locale.Display.Timeline3Color.ToArgb());
            // Apply raises one event per changed setting in this fixed order, the drag setting,
            // then the cache size, then the folder, and SettingsApplied last; the colour adds no
            // event of its own to the list.
            Assert.Equal(new[] { AppEvent.LrDragSettingChanged, AppEvent.CacheSizeChanged, AppEvent.BackMapFolderChanged, AppEvent.SettingsApplied }, events.ToArray());
        }

        [Fact]
        public void Settings_apply_unchanged_raises_only_settings_applied_and_sizes_stay_in_range()
        {
            using (SettingsForm form = new SettingsForm())
            {
                // With nothing changed, Apply raises SettingsApplied and nothing else.
                ShowAndDo(form, () => Get<C1.Win.C1Input.C1Button>(form, "_apply_button").PerformClick());
            }
            Assert.Equal(new[] { AppEvent.SettingsApplied }, events.ToArray());

            // Cleared so that the second dialog's events are checked on their own.
            events.Clear();
            using (SettingsForm form = new SettingsForm())
            {
                ShowAndDo(form, () =>
                {
                    // 5 is below the range accepted for the memory cache; Apply stores 32 instead,
                    // as the assertion shows, and still reports a cache-size change.
                    Get<SpinInput>(form, "_mem_cache_size").Value = 5;
                    Get<C1.Win.C1Input.C1Button>(form, "_apply_button").PerformClick();
                });
            }
            Assert.Equal(32, AppState2.Session.MemCacheSize);
            Assert.Equal(new[] { AppEvent.CacheSizeChanged, AppEvent.SettingsApplied }, events.ToArray());
        }

        /// <summary>
        /// The import's point file: X, Y, Z, intensity, time, scan angle, echo and scan file.
        /// </summary>
        private static void WritePoints(string path, params (double X, float Intensity, long Time, double Angle, byte Echo, byte Scn)[] points)
        {
            // Writes a header describing eight fields, then each point's values in the same order
            // and with the same widths as the header's types: doubles for X, Y, Z and angle, a
            // float for intensity, an Int64 for time, and a byte each for echo and scan file.
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, new List<PointField>
                {
                    new PointField("X", MPcAddFieldDataType.Double), new PointField("Y", MPcAddFieldDataType.Double),
                    new PointField("Z", MPcAddFieldDataType.Double), new PointField("Intensity", MPcAddFieldDataType.Float),
                    new PointField("Time", MPcAddFieldDataType.Int64), new PointField("Angle", MPcAddFieldDataType.Double),
                    new PointField("Echo", MPcAddFieldDataType.UInt8), new PointField("ScnFile", MPcAddFieldDataType.UInt8),
                });
                foreach (var p in points)
                {
                    // Y and Z are fixed at 200 and 10, so X is the only coordinate that tells the
                    // points apart in the output.
                    writer.Write(p.X); writer.Write(200.0); writer.Write(10.0); writer.Write(p.Intensity);
                    writer.Write(p.Time); writer.Write(p.Angle); writer.Write(p.Echo); writer.Write(p.Scn);
                }
            }
        }

        /// <summary>
        /// Opens the export dialog as MainForm does and runs its export into output, as OK does
        /// once the folder is chosen (Mono's folder browser cannot be driven); the message box
        /// the export shows is dismissed.
        /// </summary>
        private static List<string> Export(ExportMode mode, string output, Action<ExportDialog> setUp)
        {
            // Set from the export's out argument inside the Shown callback; it stays null if the
            // callback fails before that point.
            List<string> files = null;
            using (ExportDialog dialog = new ExportDialog(mode))
            {
                ShowAndDo(dialog, () =>
                {
                    // As under Application.Run, the worker's events come back to the window's thread.
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowContext(dialog));
                    // setUp runs after the context is installed, so its option changes happen on
                    // the dialog's thread while the dialog is shown.
                    setUp(dialog);
                    // ExportFiles takes the output folder and returns the list of written files
                    // through its second, out parameter, which reflection puts back into args[1].
                    object[] args = { output, null };
                    // The private ExportFiles is called directly, without the folder browser, and
                    // must return true.
                    Assert.True((bool)typeof(ExportDialog).GetMethod("ExportFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, args));
                    files = (List<string>)args[1];
                    // Closing the dialog ends ShowDialog so that Export can return the file list.
                    dialog.Close();
                });
            }
            return files;
        }

        /// <summary>
        /// Posts callbacks to the window's thread with BeginInvoke, so work a background worker
        /// posts runs in the dialog's message loop; Send is not overridden and keeps the base class
        /// behaviour of running on the caller's thread.
        /// </summary>
        private sealed class WindowContext : System.Threading.SynchronizationContext
        {
            private readonly Control window;

            internal WindowContext(Control window)
            {
                this.window = window;
            }

            public override void Post(System.Threading.SendOrPostCallback d, object state)
            {
                // BeginInvoke queues the callback and returns at once; the window's handle must
                // exist, which holds while the dialog is shown.
                window.BeginInvoke(d, state);
            }
        }

        [Fact]
        public void Export_writes_one_point_file_per_scan_file_and_none_for_a_scan_without_points()
        {
            string output = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            AppState2.Locale.Export.LastExportPath = output;
            // Three scan files are listed, but the points below name only scan files 1 and 2.
            AppState2.Locale.Project.ScnFilePaths = new[] { "first.scn", "second.scn", "third.scn" };
            // The import's point file goes into the project's data directory, under the name the
            // resource table gives it.
            WritePoints(Path.Combine(AppState2.Locale.DataDirectory, ResourceStrings.Get(39021)),
                (100.5, 40f, 20000000L, -Math.PI / 2, 1, 1), (101.5, 50f, 30000000L, -Math.PI / 2, 2, 1), (102.5, 60f, 40000000L, -Math.PI / 2, 1, 2));

            List<string> files = Export(ExportMode.FilesIntoSelectedFolder, output, dialog => Get<OptionButton>(dialog, "m_rbUseSequentialNumber").Checked = true);

            // Only first.las and second.las are written: third.scn has no points, so no file is
            // written for it.
            Assert.Equal(new[] { Path.Combine(output, "first.las"), Path.Combine(output, "second.las") }, files.ToArray());
            byte[] first = File.ReadAllBytes(Path.Combine(output, "first.las"));
            // Every LAS file starts with the ASCII signature "LASF".
            Assert.Equal("LASF", System.Text.Encoding.ASCII.GetString(first, 0, 4));
            // The 32-bit value at byte 107 is the LAS header's point record count: scan 1 has two
            // points.
            Assert.Equal(2u, BitConverter.ToUInt32(first, 107));
            // 229 bytes come before the points and each point record takes 28 bytes: 229 + 2 * 28
            // = 285 bytes.
            Assert.Equal(229 + 2 * 28, first.Length);
            // The double at byte 179 is the LAS header's maximum X: of 100.5 and 101.5 it is
            // 101.5.
            Assert.Equal(101.5, BitConverter.ToDouble(first, 179));
            Assert.Equal(1u, BitConverter.ToUInt32(File.ReadAllBytes(Path.Combine(output, "second.las")), 107));
            Assert.Equal(2, Directory.GetFiles(output).Length);
            // The export also stores the scope it used in the session.
            Assert.Equal(ExportScope.PerScnFile, AppState2.Session.Scope);
        }

        [Fact]
        public void Export_per_range_keeps_enabled_ranges_and_the_field_of_view()
        {
            string output = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            // In 100-ns ticks, where 10000000 is one second: an enabled range from 1 s to 2.5 s,
            // then a disabled range from just after 2.5 s to 3.5 s.
            AppState2.Locale.Segments.Add(new SegmentRange(true, 10000000L, 25000000L));
            AppState2.Locale.Segments.Add(new SegmentRange(false, 25000001L, 35000000L));
            WritePoints(Path.Combine(AppState2.Locale.DataDirectory, ResourceStrings.Get(39021)),
                (100.5, 40f, 20000000L, -Math.PI / 2, 1, 1), (101.5, 50f, 21000000L, 0.0, 1, 1), (102.5, 60f, 30000000L, -Math.PI / 2, 1, 1));

            List<string> files = Export(ExportMode.FilesIntoSelectedFolder, output, dialog =>
            {
                Get<OptionButton>(dialog, "m_rbUseNumbering").Checked = true;
                Get<CheckButton>(dialog, "m_rbScnFile").Checked = true;
                // A field of view of 90 set here leaves only one of the two in-range points, as
                // the record count checked below shows.
                Get<NumberBox>(dialog, "m_cbEncExtension").Value = 90.0;
            });

            // The expected name is the range's start and end times, formatted and joined by a
            // resource string, followed by .las.
            string name = FileTimeHelper.FormatFileTimeDetailed(10000000L) + Properties.Resources.gfx + FileTimeHelper.FormatFileTimeDetailed(25000000L) + ".las";
            Assert.Equal(new[] { Path.Combine(output, name) }, files.ToArray());
            Assert.Equal(1u, BitConverter.ToUInt32(File.ReadAllBytes(files[0]), 107));
            // The only file in the folder is that one: the disabled range produces no file.
            Assert.Equal(new[] { name }, Array.ConvertAll(Directory.GetFiles(output), Path.GetFileName));
            Assert.Equal(ExportScope.PerTimeRange, AppState2.Session.Scope);
            // The field-of-view value is stored in the session as EncExtension.
            Assert.Equal(90.0, AppState2.Session.EncExtension);
        }

        [Fact]
        public void Stored_offsets_are_saved_with_the_project()
        {
            using (EntryListForm list = new EntryListForm())
            {
                list.AppendRow("0.1", "0.2", "0.3");
                list.AppendRow("1", "2", "3");
            }
            // The file is read after the list is disposed; by then both appended rows are saved in
            // the project folder.
            string[] saved = File.ReadAllLines(Path.Combine(AppState2.Locale.FolderPath, "CloudHeightFilterOffset.txt"));
            Assert.Equal(2, saved.Length);
            // The second line begins with the second row's first two fields, joined by the
            // separator the resource table gives.
            Assert.StartsWith("1" + ResourceStrings.Get(32867) + "2", saved[1]);
        }

        [Fact]
        public void Clicking_the_last_stored_offset_picks_it_when_blank_and_short_lines_were_skipped()
        {
            // Of the five entries, the empty, the two-field and the whitespace-only ones are
            // skipped, which leaves two rows; the last row is 1, 2, 3 with the label "last".
            AppState2.AppPaths.Entries.AddRange(new[] { "0.1\t0.2\t0.3\tfirst", "", "1\t2", "1\t2\t3\tlast", "   " });
            string[] picked = null;
            using (Form owner = new Form())
            using (EntryListForm list = new EntryListForm())
            {
                owner.Show();
                list.Show(owner);
                // RowPicked returns the picked row's fields; the label in the fourth column is not
                // among them, as the assertion shows.
                list.RowPicked += (s, e) => picked = e.Data;
                list.LoadRows();
                var grid = Get<C1.Win.C1FlexGrid.C1FlexGrid>(list, "grid");
                // The last grid row's second field; grid row r and column c are the view's r - 1 and c - 1.
                Rectangle cell = grid.GetCellDisplayRectangle(1, grid.Rows.Count - 2, false);
                var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
            }
            Assert.Equal(new[] { "1", "2", "3" }, picked);
        }

        [Fact]
        public void File_list_returns_the_chosen_name()
        {
            using (FileListDialog dialog = new FileListDialog(new[] { Path.Combine(dir, "a.fccal"), Path.Combine(dir, "b.fccal") }))
            {
                DialogResult result = ShowAndDo(dialog, () =>
                {
                    // Setting row 1 selects b.fccal, the second of the two paths; the dialog
                    // returns only the file name, without its folder.
                    Get<C1.Win.C1FlexGrid.C1FlexGrid>(dialog, "inputFoldersPath").Row = 1;
                    Get<C1.Win.C1Input.C1Button>(dialog, "applyButton").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("b.fccal", dialog.SelectedItem);
            }
        }
    }
}
