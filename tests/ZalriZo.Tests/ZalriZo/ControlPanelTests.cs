/*
 * Drives the mount-offset panel through its private controls and handlers, reached by reflection,
 * against a fresh settings store and a saved project in a unique temporary folder. The constructor
 * replaces the static AppState2 settings store and session and saves a project, so the panel has a
 * project folder to write PointOffset.dat into. Dispose resets the locale and deletes the folder.
 * Each test unhooks the panel's AppState2_Notified handler before disposing the panel, so the
 * shared notification keeps no handler of a disposed panel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The mount-offset panel as MainForm makes it (pending: ControlPanelForm needs ThresholdDialog
    /// in the build and its .resx the preserialized resources; then rename this file to .cs).
    /// </summary>
    [Collection("AppState2")]
    public class ControlPanelTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, so tests never share files; the "N" format gives 32
        /// hex digits with no dashes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h19-offsets-" + Guid.NewGuid().ToString("N"));

        public ControlPanelTests()
        {
            Directory.CreateDirectory(dir);
            // AppState2 is static and shared by every test in the collection, so each test
            // replaces the settings store and session before it creates any form.
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            // The assertion fails the test at setup if the project cannot be saved.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
        }

        public void Dispose()
        {
            // The locale is reset before the folder is removed, so the shared state does not carry
            // into the next test.
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// GetField returns null for a wrong name, and the call then fails with a
        /// NullReferenceException rather than a clear message.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void A_step_or_a_typed_offset_is_clamped_to_ten_and_written_to_PointOffset_dat()
        {
            AppState2.Session.StepUltraCoarse = 0.1;
            AppState2.Locale.MountOffsetX = 9.95;
            using (var panel = new ControlPanelForm())
            {
                panel.Show();
                // Starting at 9.95 with a step of 0.1, the plus click gives 10.05, which the panel
                // clamps to 10.
                Field<Button>(panel, "button_xPlusUltra").PerformClick();
                // -12.5 is past the lower limit and becomes -10; -0.25 is within range and is
                // kept.
                Field<DecimalEdit>(panel, "c1NumericEdit_cloudHeightFilterOffsetY").Value = -12.5;
                Field<DecimalEdit>(panel, "c1NumericEdit_cloudHeightFilterOffsetZ").Value = -0.25;

                // The file holds one line per axis, X then Y then Z, each with four decimals; the
                // path is joined with a backslash.
                Assert.Equal(new[] { "10.0000", "-10.0000", "-0.2500" }, File.ReadAllLines(AppState2.Locale.FolderPath + "\\PointOffset.dat"));
                // The clamped value is also shown in the edit control, not only written to the
                // file.
                Assert.Equal(-10.0, Field<DecimalEdit>(panel, "c1NumericEdit_cloudHeightFilterOffsetY").Value);
                // CreateDelegate binds the panel's private handler by name; an equal delegate
                // removes the one the panel subscribed, so later notifications do not reach the
                // disposed panel.
                AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), panel, "AppState2_Notified");
            }
        }

        [Fact]
        public void An_offset_added_to_the_list_under_a_decimal_comma_culture_is_applied_unchanged_when_picked()
        {
            // The thread's culture is kept here and restored in finally, so the decimal-comma
            // culture cannot leak into other tests.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5", so a list entry written and read back with different
            // separators would not return 1.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (var panel = new ControlPanelForm())
                {
                    panel.Show();
                    var offsetX = Field<DecimalEdit>(panel, "c1NumericEdit_cloudHeightFilterOffsetX");
                    offsetX.Value = 1.5;
                    // Invokes the add command's private click handler with a null sender and null
                    // arguments, which stores the current offsets as a new row in the list.
                    typeof(ControlPanelForm).GetMethod("c1Command_cloudHeightFilterOffsetAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, null });
                    // With X set back to zero, the final value of 1.5 can only come from picking
                    // the row.
                    offsetX.Value = 0.0;

                    // The added row, the last, is picked with a click on its Y field; the view counts from the first data row and column.
                    var grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(Field<EntryListForm>(panel, "_cloudHeightFilterOffsetForm"), "grid");
                    var cell = grid.GetCellDisplayRectangle(1, grid.Rows.Count - 2, false);
                    // The click goes to the centre of the cell, so it lands inside the cell
                    // whatever its size.
                    var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                    // OnMouseClick is protected on Control, so it is called by reflection to raise
                    // the grid's click as a left click would, without moving the mouse.
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
                    AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), panel, "AppState2_Notified");
                }
                // Checked after the panel is disposed: picking the row has already written X back
                // to the shared locale.
                Assert.Equal(1.5, AppState2.Locale.MountOffsetX);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
