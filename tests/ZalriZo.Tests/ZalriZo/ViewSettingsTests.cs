/*
 * Tests the view-settings panel, its wrapper's range checks, the colour ramp and range dialogs,
 * and the project info grid against projects written into a per-test temp folder. The constructor
 * points app settings at that folder and records every notification raised on AppState2. The tests
 * use that record to check that edits announce themselves. OpenProject writes a project file and
 * its data folder, optionally with one trajectory sample and four points, and opens it through the
 * locale. Panels that subscribe to notifications are unsubscribed by hand before disposal. Dispose
 * removes the recorder, resets the locale and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MsfPointCloud;
using Xunit;
using ZalriZo.ViewSettingsUI;

namespace ZalriZo.Tests
{
    /// <summary>
    /// The view-settings panel with its ramp and range dialogs, and the project info grid,
    /// under Xvfb.
    /// </summary>
    [Collection("AppState2")]
    public class ViewSettingsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h15vs" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every notification raised while the test runs, in order; asserts search it for a given
        /// source.
        /// </summary>
        private readonly List<ValueChangedEventArgs> events = new List<ValueChangedEventArgs>();

        public ViewSettingsTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Notified += Record;
        }

        public void Dispose()
        {
            AppState2.Notified -= Record;
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Collects each notification for the asserts.
        /// </summary>
        private void Record(object sender, ValueChangedEventArgs e) => events.Add(e);

        /// <summary>
        /// Reads a private instance field declared on the owner's runtime type; a field declared
        /// only on a base class is not found.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// A project with one trajectory sample and a small primary scan, so it opens in editing mode;
        /// without them it opens incomplete.
        /// </summary>
        private void OpenProject(bool withData)
        {
            // The project file holds four lines; the info grid test later expects "Survey" at row
            // 0 and "Surveyor" at row 2.
            string project = Path.Combine(dir, withData ? "data.tdotproj" : "empty.tdotproj");
            File.WriteAllText(project, string.Join(Environment.NewLine, "Survey", "2", "Surveyor", ""));
            // The data folder is the full project path with the suffix added again, so it ends in
            // ".tdotproj.tdotproj".
            string folder = project + ".tdotproj";
            Directory.CreateDirectory(folder);
            if (withData)
            {
                // One sample record: a count of 1, then a long, nine doubles, a float, a double
                // and a byte.
                using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "Samples.dat"))))
                {
                    writer.Write(1);
                    writer.Write(100L);
                    for (int i = 0; i < 9; i++)
                        writer.Write(1.0);
                    writer.Write(0f);
                    writer.Write(0.0);
                    writer.Write((byte)0);
                }
                var fields = new List<PointField>();
                foreach (var name in new[] { "X", "Y", "Z" })
                    fields.Add(new PointField(name, MPcAddFieldDataType.Double) { MinValue = 0.0, MaxValue = 0.0 });
                using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "GarlarelPoserRefer.txt"))))
                {
                    PointCloudReader.WriteHeader(writer, fields);
                    // Four points at X 1000 to 1003, Y 2000, Z 5.
                    for (int i = 0; i < 4; i++)
                    {
                        writer.Write(1000.0 + i);
                        writer.Write(2000.0);
                        writer.Write(5.0);
                    }
                }
            }
            AppState2.Locale.DisplayProject(project, 1f);
        }

        /// <summary>
        /// The panels stay subscribed to the hub for their lifetime; a test takes a disposed one off.
        /// </summary>
        private static void Unsubscribe(Control panel, string handler) =>
            AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), panel, handler);

        /// <summary>
        /// Flattens the item and all its descendants depth first, so any property can be found
        /// however deeply it is nested in categories.
        /// </summary>
        private static IEnumerable<GridItem> Items(GridItem item) =>
            new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        [Fact]
        public void PanelShowsTheDisplaySettingsAndAnEditReachesThemAndTheView()
        {
            OpenProject(true);
            using (var panel = new PropertyInspectorView())
            {
                // The panel loads its settings when it receives DocOpened, so its handle is
                // created before the notification is raised.
                panel.CreateControl();
                AppState2.RaiseNotified(this, AppEvent.DocOpened);
                var grid = panel.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var wrapper = Assert.IsType<ViewSettingsWrapper>(grid.SelectedObject);

                // Only the Point category stays open.
                var root = grid.SelectedGridItem;
                // Walks up from the selected item to the root, where the categories hang.
                while (root.Parent != null)
                    root = root.Parent;
                var categories = root.GridItems.Cast<GridItem>().Where(g => g.GridItemType == GridItemType.Category).ToList();
                // Eight categories, with only the one whose label contains the Point resource text
                // expanded.
                Assert.Equal(8, categories.Count);
                Assert.Equal(new[] { true }, categories.Where(g => g.Expanded).Select(g => g.Label.Contains(Properties.Resources.gms)));

                GridItem size = Items(root).Single(i => i.PropertyDescriptor?.Name == nameof(ViewSettingsWrapper.PointSize));
                object old = size.Value;
                // Setting through the descriptor does not raise the grid's change handling, so the
                // protected OnPropertyValueChanged is invoked by reflection with the old value, as
                // an edit in the grid would.
                size.PropertyDescriptor.SetValue(wrapper, 12);
                typeof(System.Windows.Forms.PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(size, old) });
                Assert.Equal(10, AppState2.Locale.DisplaySettings.PointPixelSize);
                // The edit reaches the session's display settings and raises an InfoProvider
                // notification.
                Assert.Contains(events, e => e.Source == AppEvent.InfoProvider);

                AppState2.Locale.Reset(false);
                OpenProject(false);
                // With the incomplete project open, DocOpened leaves the grid with no selected
                // object.
                AppState2.RaiseNotified(this, AppEvent.DocOpened);
                Assert.Null(grid.SelectedObject);
                Unsubscribe(panel, "m_onViewerChanged");
            }
        }

        [Fact]
        public void WrapperKeepsEachRangeWithinItsBoundsAndIgnoresText()
        {
            OpenProject(false);
            DisplaySettings settings = AppState2.Locale.DisplaySettings;
            settings.HeightColorRampRangeMin = 10;
            settings.HeightColorRampRangeMax = 50;
            settings.ReflectivityRangeMin = 30;
            settings.ReflectivityRangeMax = 60;
            var wrapper = new ViewSettingsWrapper(settings);

            // The low value of 80 is above the max of 50, so it is clamped to 50. The text "x"
            // does not parse, so the max stays 50.
            wrapper.PointColorRampRangeLow = "80";
            wrapper.PointColorRampRangeHigh = "x";
            // A max of 10 is below the min of 30, so it stays at 30. A min of -5 becomes 0. A
            // scale bar size of 0 becomes 1.
            wrapper.PointReflectivityRangeMax = "10";
            wrapper.PointReflectivityRangeMin = "-5";
            wrapper.ScaleBarSize = 0;

            Assert.Equal(50, settings.HeightColorRampRangeMin);
            Assert.Equal(50, settings.HeightColorRampRangeMax);
            Assert.Equal(30f, settings.ReflectivityRangeMax);
            Assert.Equal(0f, settings.ReflectivityRangeMin);
            Assert.Equal(1, settings.ScaleBarSize);
        }

        [Fact]
        public void RampDialogReordersAndRemovesColoursAndOkWritesTheRamp()
        {
            OpenProject(false);
            ColorRamp ramp = AppState2.Locale.DisplaySettings.Subview1Options;
            // The list shows the stops from last to first, so its top entry is the ramp's last
            // colour.
            Color[] before = ramp.RampColors.Select(c => c.Color.ToColor()).ToArray();
            using (var dialog = new ColorRampDialog(ColorRampKind.DisplayColor))
            {
                dialog.Show();
                var list = Field<ListBox>(dialog, "listBoxColors");
                Assert.Equal(Enumerable.Reverse(before), list.Items.Cast<Color>());

                // The initial selection is the top entry, so moving it down swaps the ramp's last
                // two stops. On the bottom entry, Down is disabled.
                Field<Button>(dialog, "btnDown").PerformClick();           // top two swap
                list.SelectedIndex = list.Items.Count - 1;
                Assert.False(Field<Button>(dialog, "btnDown").Enabled);
                Field<Button>(dialog, "btnRemove").PerformClick();         // the first stop goes
                Field<Button>(dialog, "butCancel").PerformClick();         // OK: applies and closes
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            // The expected ramp is the old one without its first colour and with its last two
            // swapped. Its positions must still run from 0 to 1.
            var expected = before.Skip(1).ToList();
            expected.Reverse(expected.Count - 2, 2);
            Assert.Equal(expected, ramp.RampColors.Select(c => c.Color.ToColor()));
            Assert.Equal(0.0, ramp.RampColors.First().Position);
            Assert.Equal(1.0, ramp.RampColors.Last().Position);
            Assert.Contains(events, e => e.Source == AppEvent.UpdateColor);
        }

        [Fact]
        public void RangeDialogLoadsTheStoredRangeAndReturnsTheEditedOne()
        {
            OpenProject(false);
            DisplaySettings settings = AppState2.Locale.DisplaySettings;
            settings.HeightColorRampRangeMin = 12.5;
            settings.HeightColorRampRangeMax = 40;
            using (var dialog = new RangeDialog(AppState2.Locale.HeightRangeTracker))
            {
                dialog.Show();
                // The dialog opens with the stored min of 12.5 and max of 40; closing it writes
                // the edited low of 20.25 back and raises RefreshView.
                var low = Field<DecimalEdit>(dialog, "m_NumericInputValue");
                Assert.Equal(12.5, low.Value);
                Assert.Equal(40, Field<DecimalEdit>(dialog, "m_ValueOutNumeric").Value);
                low.Value = 20.25;
                dialog.Close();
            }
            Assert.Equal(20.25, settings.HeightColorRampRangeMin);
            Assert.Equal(40, settings.HeightColorRampRangeMax);
            Assert.Contains(events, e => e.Source == AppEvent.RefreshView);

            settings.ReflectivityRangeMin = 10;
            settings.ReflectivityRangeMax = 90;
            using (var dialog = new RangeDialog(AppState2.Locale.ReflectivityRangeTracker))
            {
                dialog.Show();
                var slider = Field<C1.Win.C1Input.C1RangeSlider>(dialog, "m_RampRangeSlider");
                // A reflectivity max of 90 shows as 0.9 on the slider, so 0.456 stands for 45.6,
                // which is rounded to 46.
                Assert.Equal(0.9, slider.UpperValue, 6);
                slider.UpperValue = 0.456;                                 // whole numbers for reflectivity
                Assert.Equal(46, Field<DecimalEdit>(dialog, "m_ValueOutNumeric").Value);
            }
            Assert.Equal(46f, settings.ReflectivityRangeMax);
            Assert.Equal(10f, settings.ReflectivityRangeMin);
        }

        [Fact]
        public void InfoGridShowsTheOpenProjectAndEmptiesOnClose()
        {
            // The control is created before the project opens and fills itself from the
            // open-project notification. A ProjectClosed notification empties it again.
            using (var control = new ThemedGridControl())
            {
                OpenProject(false);
                var grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(control, "c1FlexGrid");
                // Twelve rows: name at row 0, surveyor at row 2 and the data folder at row 11.
                Assert.Equal(12, grid.Rows.Count);
                Assert.Equal("Survey", grid[0, 1]);
                Assert.Equal("Surveyor", grid[2, 1]);
                Assert.Equal(AppState2.Locale.DataFolder, grid[11, 1]);

                AppState2.RaiseNotified(this, AppEvent.ProjectClosed);
                Assert.Null(grid[0, 1]);
                Unsubscribe(control, "OnItemSelectorEvent");
            }
        }
    }
}
