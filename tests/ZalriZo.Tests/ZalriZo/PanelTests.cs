/*
 * Builds the segment list and the range slider on a plain Form and drives them through their
 * private controls, using reflection. The constructor makes a fresh settings store and project in
 * a temp folder, with five samples and one scan from T0 to T0 + 4 s. It then installs a tracker
 * and records every event raised on the AppState2 hub. Each test adds segments, raises DocOpened
 * so the panels load them, and acts through the tracker or the panels' commands. Before its
 * controls are disposed, each test detaches its panels' handlers from the hub. Dispose undoes the
 * constructor's global state in reverse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The segment list, the range slider and the mount-offset panel, made as MainForm makes them
    /// and driven through their controls.
    /// </summary>
    [Collection("AppState2")]
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// A start time in ticks, with the other times built from it by adding whole seconds.
        /// </summary>
        private const long T0 = 130000000000000000L;
        /// <summary>
        /// One second in 100-nanosecond ticks.
        /// </summary>
        private const long Second = 10000000L;
        /// <summary>
        /// A new GUID per instance, so tests never share a folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h19-panels-" + Guid.NewGuid().ToString("N"));
        private readonly IRedrawable view = new IRedrawable();
        /// <summary>
        /// Filled by OnNotified with the Source of each hub event, so a test can assert that an
        /// event was raised.
        /// </summary>
        private readonly List<AppEvent> raised = new List<AppEvent>();

        public PanelTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            // Saving the project makes it AppState2.Locale, whose FolderPath the sample and scan
            // files below are written into.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            // Five samples 1 s apart, so the slider spans T0 to T0 + 4 s.
            var samples = new LinkedList<LogSample>();
            for (int i = 0; i < 5; i++)
                samples.AddLast(new LogSample { Time = T0 + i * Second, X = 139.8 + i * 0.0001, Y = 35.7, Z = 10 + i, Heading = 90 });
            SampleIndex.Create(samples, 6677, 0.5).Save(AppState2.Locale.FolderPath);
            // One scan from T0 to T0 + 4 s, which the slider's 0–1 range maps onto.
            new global::ZalriZo.Data.DataProperties { ScnStatuses = new[] { new global::ZalriZo.Data.ScnDataStatus { StartTime = T0, EndTime = T0 + 4 * Second } } }.Save(AppState2.Locale.FolderPath);
            // Refresh re-reads the folder, so the session sees the samples and scan saved above.
            AppState2.Locale.Refresh();
            AppState2.Tracker = new AppState { Viewer = view };
            AppState2.Notified += OnNotified;
        }

        public void Dispose()
        {
            // The handler is taken off the hub first, so the teardown below records nothing into
            // `raised`.
            AppState2.Notified -= OnNotified;
            AppState2.Tracker.Dispose();
            // Cleared so the next test in the collection starts without this test's tracker.
            AppState2.Tracker = null;
            view.Dispose();
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        private void OnNotified(object sender, ValueChangedEventArgs e) => raised.Add(e.Source);

        /// <summary>
        /// The panels listen to the hub for the program's life; a test's panel is taken off it so
        /// the next test's notifications don't reach it.
        /// </summary>
        private static void Detach(object panel, string handler) =>
            AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), panel, handler);

        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void The_range_slider_edits_the_selected_segment_and_the_list_follows()
        {
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0 + Second, T0 + 3 * Second));
            using (var form = new Form())
            using (var list = new CellGridView { Dock = DockStyle.Fill })
            using (var slider = new RangeSliderPanel { Dock = DockStyle.Bottom })
            {
                form.Controls.Add(list);
                form.Controls.Add(slider);
                // DocOpened makes both panels load the session's segments.
                AppState2.RaiseNotified(this, AppEvent.DocOpened);
                AppState tracker = AppState2.Tracker;
                tracker.SelectedIndex = 0;
                Assert.True(tracker.Show(false));

                // The end thumb moves the end; the slider then shows the edited range (start at
                // 1 s of 4 s), and the list's detail panel its times.
                var bar = Field<C1RangeSlider>(slider, "c1RangeSliderFilter");
                // The slider is a fraction of the scan's 4 s span. Upper 0.5 puts the end at T0 +
                // 2 s, and the unchanged start at T0 + 1 s reads back as 0.25.
                bar.UpperValue = 0.5;
                Assert.Equal(0.25, bar.LowerValue, 6);
                var detail = Field<ActionBarControl>(list, "detailPanel");
                Assert.NotEmpty(Field<Label>(detail, "labelModeView").Text);
                // Lower 0.0 moves the start to T0.
                bar.LowerValue = 0.0;

                // Applying writes the edited range over the selected segment: T0 to T0 + 2 s, from
                // the two thumb moves above.
                tracker.ApplyAdjustment();
                SegmentRange segment = Assert.Single(AppState2.Locale.Segments.Items);
                Assert.Equal(T0, segment.StartTicks);
                Assert.Equal(T0 + 2 * Second, segment.EndTicks);
                Assert.Contains(AppEvent.AdjustmentsChanged, raised);
                // Detached before the using blocks dispose the controls, so later hub events
                // cannot reach them.
                Detach(list, "m_onEventMgrStateChanged");
                Detach(slider, "HandleMessage");
            }
        }

        [Fact]
        public void The_segment_list_shows_the_segments_and_opens_a_new_or_the_selected_one()
        {
            AppState2.Locale.Segments.Add(new SegmentRange(true, T0, T0 + Second));
            AppState2.Locale.Segments.Add(new SegmentRange(false, T0 + 2 * Second, T0 + 4 * Second));
            using (var form = new Form())
            using (var list = new CellGridView { Dock = DockStyle.Fill })
            {
                form.Controls.Add(list);
                AppState2.RaiseNotified(this, AppEvent.DocOpened);
                // EvtSel is raised after DocOpened, so the grid is filled before the assertions
                // read it.
                AppState2.RaiseNotified(this, AppEvent.EvtSel);

                var grid = Field<C1FlexGrid>(list, "grid");
                Assert.Equal(2, grid.Rows.Count);
                // Row 1 holds the second segment: its enabled flag in column 1 and its label in
                // column 2.
                Assert.Equal(false, grid[1, 1]);
                Assert.Equal(AppState2.Locale.Segments.Items[1].Label, grid[1, 2]);

                // The first command opens a new segment for editing; the second opens the selected
                // one, and none without a selection.
                InvokeCommand(Field<C1.Win.C1Command.C1Command>(list, "expandCommand"));
                Assert.True(AppState2.Tracker.IsNewAdjustment);
                AppState2.Tracker.Hide();
                var open = Field<C1.Win.C1Command.C1Command>(list, "collapseCommand");
                // No segment is selected yet, so this call opens nothing and the tracker stays
                // hidden.
                InvokeCommand(open);
                Assert.False(AppState2.Tracker.Visible);
                AppState2.Tracker.SelectedIndex = 1;
                InvokeCommand(open);
                // With index 1 selected, the same command opens that segment.
                Assert.Equal(1, AppState2.Tracker.ShowIndex);
                Detach(list, "m_onEventMgrStateChanged");
            }
        }

        private static void InvokeCommand(C1.Win.C1Command.C1Command command)
        {
            // Calls the command's non-public Invoke with null arguments and an empty point, in
            // place of a click on the command's UI.
            typeof(C1.Win.C1Command.C1Command).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(command, new object[] { null, null, System.Drawing.Point.Empty });
        }
    }
}
