/*
 * Tests project sessions end to end through the files they write. Each test uses its own temp
 * folder and settings store and resets AppState2.Locale afterwards. Most tests first call
 * ProjectFileDialogs.SaveProject, which makes the new project the current Locale. They then raise
 * hub events or call session, tracker, window and worker methods. Finally they check the files
 * written or the state read back after Refresh or reopening. OpenProjectWithSamples and OnTimeline
 * set up a project with five one-second samples and one scan covering them. OnTimeline also sets
 * up a timeline over a GL view and a tracker, and detaches those windows from the hub afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    [Collection("AppState2")]
    public class ProjectStateTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h7-state-" + Guid.NewGuid().ToString("N"));

        public ProjectStateTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
        }

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void A_new_project_is_written_with_a_header_that_open_accepts()
        {
            string file = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(file));
            // The project data is a folder named after the project file with ".tdotproj" added
            // again.
            Assert.True(Directory.Exists(file + ".tdotproj"));

            AppState2.Locale.Header.Author = "Surveyor";
            // Raising the header change is what stores the new author, so it survives the Reset
            // and reopen below.
            AppState2.Locale.RaiseHeaderChanged();
            AppState2.Locale.Reset(false);

            Assert.True(ProjectFileDialogs.OpenProject(null, file));
            Assert.Equal(file, AppState2.Locale.ProjectFile);
            Assert.Equal("Surveyor", AppState2.Locale.Header.Author);
            // A project with no scan data opens as Incomplete.
            Assert.Equal(EditMode.Incomplete, AppState2.Locale.State);
        }

        [Fact]
        public void Mount_offsets_and_segments_are_written_on_their_events_and_read_on_reopen()
        {
            string file = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(file));
            ProjectSession session = AppState2.Locale;

            session.MountOffsetX = 1.23456;
            session.MountOffsetZ = -0.5;
            // The event writes PointOffset.dat as X, Y, Z lines with four decimals. 1.23456 rounds
            // to 1.2346, and the unset Y is written as 0.0000.
            AppState2.RaiseNotified(this, AppEvent.MountOffsetChanged);
            Assert.Equal(new[] { "1.2346", "0.0000", "-0.5000" }, File.ReadAllLines(session.FolderPath + "\\PointOffset.dat"));

            session.Segments.Add(new SegmentRange(true, 10, 20));
            // SegmentAdded writes the segment list, so Refresh can read it back.
            AppState2.RaiseNotified(this, AppEvent.SegmentAdded);

            session.Refresh();
            // The value comes back rounded to the file's four decimals, not as 1.23456.
            Assert.Equal(1.2346, session.MountOffsetX);
            Assert.Equal(-0.5, session.MountOffsetZ);
            Assert.Equal(20L, Assert.Single(session.Segments.Items).EndTicks);
        }

        [Fact]
        public void Settings_are_saved_and_read_back_at_their_levels()
        {
            Settings2 user = Settings2.Create();
            user.StepFine = 0.005;
            user.Save();
            // Reopening the store from its file shows that the value was saved to disk. The value
            // set through StepFine is read back through CalibStepS.
            AppState2.AppConfig = SettingsStore.Open(AppState2.AppConfig.FileName);
            Assert.Equal(0.005, Settings2.Create().CalibStepS);

            string folder = Path.Combine(dir, "data");
            Directory.CreateDirectory(folder);
            DisplaySettings display = DisplaySettings.CreateDefault();
            display.ShowPoints = false;     // SaveAlways: project
            display.PointPixelSize = 3;     // SaveInProjectAndInBundles: project
            display.TextSize = 21;          // SaveGlobally: user settings
            display.Save(folder);

            DisplaySettings reread = DisplaySettings.Load(folder);
            Assert.False(reread.ShowPoints);
            Assert.Equal(3, reread.PointPixelSize);
            Assert.Equal(21, reread.TextSize);

            DisplaySettings other = DisplaySettings.CreateDefault();
            Assert.True(other.ShowPoints);
            // A new default keeps ShowPoints at true because that setting is per project. TextSize
            // is 21 because it came from the user settings.
            Assert.Equal(21, other.TextSize);
        }

        /// <summary>
        /// A project with five samples 1 s apart (from t0) and one scan covering them.
        /// </summary>
        private ProjectSession OpenProjectWithSamples(string file, long t0)
        {
            Assert.True(ProjectFileDialogs.SaveProject(file));
            ProjectSession session = AppState2.Locale;
            var list = new System.Collections.Generic.LinkedList<LogSample>();
            for (int i = 0; i < 5; i++)
                list.AddLast(new LogSample { Time = t0 + i * 10000000L, X = 139.8 + i * 0.0001, Y = 35.7, Z = 10 + i, Heading = 90 });
            SampleIndex.Create(list, 6677, 0.5).Save(session.FolderPath);
            // The scan runs from t0 to t0 + 4 s, the last sample's time.
            var properties = new global::ZalriZo.Data.DataProperties { ScnStatuses = new[] { new global::ZalriZo.Data.ScnDataStatus { StartTime = t0, EndTime = t0 + 40000000L } } };
            properties.Save(session.FolderPath);
            session.Refresh();
            return session;
        }

        [Fact]
        public void A_segment_picked_on_the_trajectory_is_added_with_its_times()
        {
            const long t0 = 130000000000000000L;
            ProjectSession session = OpenProjectWithSamples(Path.Combine(dir, "survey.tdotproj"), t0);
            Assert.Equal(5, session.Samples.Count);
            // A time half a second after t0 falls between the first two samples (Z 10 and 11), and
            // the cursor's sample is expected to have Z 11.0.
            Assert.Equal(10.5 + 0.5, TimelineCursor.FromTime(t0 + 5000000L).Sample.Z, 6);

            using (var view = new IRedrawable())
            using (var tracker = new AppState())
            {
                tracker.Viewer = view;
                // Show(true) begins a new segment. The start is snapped to 1 s, the mode switches
                // to picking the stop, and the stop is snapped to 3 s before it is applied.
                Assert.True(tracker.Show(true));
                tracker.SnapAdjustmentStart(t0 + 10000000L);
                tracker.MouseSelect(AppState.AppMode.Stop);
                tracker.SnapAdjustmentStop(t0 + 30000000L);
                tracker.ApplyAdjustment();

                SegmentRange added = Assert.Single(session.Segments.Items);
                Assert.Equal(t0 + 10000000L, added.StartTicks);
                Assert.Equal(t0 + 30000000L, added.EndTicks);
                // Editing goes on with a new segment that starts where this one ended.
                Assert.Equal(AppState.AppMode.Start, tracker.Mode);
                Assert.Equal(t0 + 30000000L, tracker.EditingRange.StartTicks);
            }
        }

        [Fact]
        public void A_saved_subview_line_is_written_on_commit_and_undone()
        {
            string file = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(file));
            string folder = AppState2.Locale.FolderPath;
            using (var config = new WindowManager())
            {
                var line = new Msf.Geometry.Segment(1, 2, 3, 4);
                config.SaveSubviewLine(in line, 2.5);
                // SaveSubviewLine only stages the line: nothing reaches the folder until Commit.
                Assert.Empty(ExportSettings.Load(folder).SubviewLines);
                config.Commit();
                Assert.Equal(2.5, Assert.Single(ExportSettings.Load(folder).SubviewLines).Width);

                // Undo takes the committed line back out of the saved settings.
                config.Undo();
                Assert.Empty(ExportSettings.Load(folder).SubviewLines);
            }
        }

        [Fact]
        public void The_scan_in_the_data_folder_is_loaded_on_open_with_its_extent()
        {
            const long t0 = 130000000000000000L;
            ProjectSession session = OpenProjectWithSamples(Path.Combine(dir, "survey.tdotproj"), t0);
            Assert.Equal(EditMode.Incomplete, session.State);

            var fields = new System.Collections.Generic.List<PointField>
            {
                new PointField("X", MsfPointCloud.MPcAddFieldDataType.Double),
                new PointField("Y", MsfPointCloud.MPcAddFieldDataType.Double),
                new PointField("Z", MsfPointCloud.MPcAddFieldDataType.Double),
            };
            // Three points at (10, 20) with Z values 3.5, −1.25 and 2.0, so the extent's Z range
            // is −1.25 to 3.5.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(session.FolderPath, "GarlarelPoserRefer.txt"))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                foreach (double z in new[] { 3.5, -1.25, 2.0 })
                {
                    writer.Write(10.0);
                    writer.Write(20.0);
                    writer.Write(z);
                }
            }
            session.Refresh();

            // Once a scan is found in the folder, Refresh moves the state from Incomplete to
            // Partial and shows the data.
            Assert.Equal(EditMode.Partial, session.State);
            Assert.Equal(ViewMode.Data, session.ViewMode);
            Assert.Equal(-1.25, session.PrimaryScan.Extent.MinZ);
            Assert.Equal(3.5, session.PrimaryScan.Extent.MaxZ);
        }

        [Fact]
        public void Edit_opens_numbered_section_windows_up_to_the_limit()
        {
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            AppState2.Session = Settings2.Create();
            using (var view = new IRedrawable())
            using (var config = new WindowManager { Session = view })
            {
                AppState2.Config = config;
                int windows = 0;
                // Keeps the last WindowCountChanged value, so `windows` follows the count of open
                // section windows.
                EventHandler<ValueChangedEventArgs> count = (s, e) => { if (e.Source == AppEvent.WindowCountChanged) windows = (int)e.Value; };
                AppState2.Notified += count;
                config.Edit();
                config.Edit();
                Assert.Equal(2, windows);
                config.CloseAllForms();
                Assert.Equal(0, windows);
                AppState2.Notified -= count;
                // The handler and Config are removed, so later tests in the collection see
                // neither.
                AppState2.Config = null;
            }
        }

        void WriteSourceCloud()
        {
            var fields = new System.Collections.Generic.List<PointField>
            {
                new PointField("X", MsfPointCloud.MPcAddFieldDataType.Double),
                new PointField("Y", MsfPointCloud.MPcAddFieldDataType.Double),
                new PointField("Z", MsfPointCloud.MPcAddFieldDataType.Double),
            };
            using (var writer = new BinaryWriter(File.Create(Path.Combine(dir, ResourceStrings.GetString(37231)))))
            {
                PointCloudReader.WriteHeader(writer, fields);
                // One point at (1, 2, 3), so a successful conversion yields a one-point cloud.
                writer.Write(1.0); writer.Write(2.0); writer.Write(3.0);
            }
        }

        [Fact]
        public void The_background_conversion_replaces_the_source_with_the_converted_cloud()
        {
            WriteSourceCloud();
            // The companion file must exist for the conversion to complete; its content is checked
            // after it has been moved.
            File.WriteAllText(Path.Combine(dir, ResourceStrings.GetString(49398)), "companion");
            using (var export = new ExportWorker())
            using (var done = new System.Threading.ManualResetEventSlim())
            {
                export.Completed += (s, e) => done.Set();
                export.Start(dir);
                while (!done.IsSet) System.Windows.Forms.Application.DoEvents();
            }
            // A successful run removes the source, moves the companion under a new name and leaves
            // a readable one-point cloud.
            Assert.False(File.Exists(Path.Combine(dir, ResourceStrings.GetString(37231))));
            Assert.Equal("companion", File.ReadAllText(Path.Combine(dir, ResourceStrings.GetString(49379))));
            using (var reader = new PointCloudReader())
            {
                Assert.True(reader.Open(Path.Combine(dir, ResourceStrings.GetString(49391))));
                Assert.Equal(1, reader.PointCount);
            }
        }

        [Fact]
        public void A_background_conversion_that_fails_midway_reports_no_completion_and_throws_nothing()
        {
            WriteSourceCloud();
            // No companion file: moving it fails after the cloud has been converted.
            bool completed = false;
            using (var export = new ExportWorker())
            {
                export.Completed += (s, e) => completed = true;
                export.Start(dir);
                while (export.IsBusy) System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
            }
            Assert.False(completed);
        }

        /// <summary>
        /// Runs test on a timeline over a view, with the tracker in place and a project of samples
        /// from t0 open.
        /// </summary>
        void OnTimeline(long t0, Action<TimelineNavigator, AppState> test)
        {
            using (var host = new GlViewControl())
            using (var timeline = new TimelineNavigator { Host = host })
            using (var tracker = new AppState())
            {
                // The tracker draws on the host's canvas, and it is set on AppState2 before the
                // project opens, so the open's notifications reach it.
                tracker.Viewer = host.Canvas;
                AppState2.Tracker = tracker;
                OpenProjectWithSamples(Path.Combine(dir, "survey.tdotproj"), t0);
                test(timeline, tracker);
                // Cleared so later tests start without this tracker.
                AppState2.Tracker = null;
                // Neither window leaves the shared notifications by itself; later tests must not reach them.
                AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), timeline, "OnAppNotified");
                AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), host, "HandleMessage");
            }
        }

        [Fact]
        public void Marking_on_the_timeline_sets_the_edited_segment_range()
        {
            const long t0 = 130000000000000000L;
            OnTimeline(t0, (timeline, tracker) =>
            {
                // Calls a private click handler by name with a null sender and null event args.
                Action<string> click = name => typeof(TimelineNavigator).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(timeline, new object[] { null, null });

                Assert.True(tracker.Show(true));
                // The first mark sets the start and waits for the end. "Last" moves to the end of
                // the samples, and the second mark completes the range from t0 to t0 + 4 s.
                click("markButtonClicked");
                Assert.Equal(AppState.AppMode.PickEnd, tracker.Mode);
                click("lastButtonClicked");
                click("markButtonClicked");
                Assert.Equal(AppState.AppMode.RangeDone, tracker.Mode);
                Assert.Equal(t0, tracker.EditingRange.StartTicks);
                Assert.Equal(t0 + 40000000L, tracker.EditingRange.EndTicks);
            });
        }

        [Fact]
        public void Opening_another_project_during_playback_stops_the_play_timer()
        {
            OnTimeline(130000000000000000L, (timeline, tracker) =>
            {
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var timer = (System.Windows.Forms.Timer)typeof(TimelineNavigator).GetField("m_timerPlay", flags).GetValue(timeline);

                // Play starts the timer; saving a new project while the timer runs must stop it.
                typeof(TimelineNavigator).GetMethod("playButtonClicked", flags).Invoke(timeline, new object[] { null, null });
                Assert.True(timer.Enabled);
                Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "other.tdotproj")));
                Assert.False(timer.Enabled);
            });
        }
    }
}
