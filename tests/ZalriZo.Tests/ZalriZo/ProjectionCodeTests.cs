/*
 * Drives the import dialog's projection-code drop-down through reflection. The test opens the
 * drop-down, finds the selection form the dialog owns, counts its grid rows, narrows them with a
 * search text and picks a row by moving the current cell. The constructor points the shared
 * AppState2 settings, session and main form at fresh objects in a temporary folder, and Dispose
 * releases that form and deletes the folder. The xUnit collection keeps these tests from running
 * at the same time as others that share AppState2.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Xunit;
using global::ZalriZo.Parts;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The import dialog's projection-code drop-down: the list it opens, its search and the chosen code.
    /// </summary>
    [Collection("AppState2")]
    public class ProjectionCodeTests : IDisposable
    {
        /// <summary>
        /// A unique folder for each test instance, so runs never share a settings file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h21-code-" + Guid.NewGuid().ToString("N"));

        public ProjectionCodeTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            AppState2.MainForm = new Form();
        }

        public void Dispose()
        {
            AppState2.MainForm.Dispose();
            AppState2.MainForm = null;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a private instance field by name; if the field doesn't exist, GetField returns
        /// null and the call throws, so a renamed field fails the test here.
        /// </summary>
        private static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void The_code_drop_down_lists_the_projector_codes_filters_them_and_sets_the_chosen_code()
        {
            using (var dialog = new FileImportDialog())
            {
                dialog.Show();
                var dropDown = (C1DropDownControl)Field(dialog, "parameterDropDown");
                // OpenDropDown isn't public, so it is invoked by reflection; the next line then
                // looks for the selection form among the dialog's owned forms.
                typeof(C1DropDownControl).GetMethod("OpenDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dropDown, null);
                DropDownSelectProjectionCode form = dialog.OwnedForms.OfType<DropDownSelectProjectionCode>().Single();
                var grid = (C1FlexGrid)Field(form, "grid");
                // One header row plus 2 × 19 and 2 × 60 code rows, 159 rows in all.
                Assert.Equal(1 + 2 * 19 + 2 * 60, grid.Rows.Count);

                ((Control)Field(form, "textSearch")).Text = "jgd2011 / japan plane rectangular cs ix";
                // Only the header row and one matching code row remain; the search text is lower
                // case and the row's name is mixed case, so the filter ignores case.
                Assert.Equal(2, grid.Rows.Count);
                // A click on a row: the header row can't be chosen, a code row is chosen and closes the list.
                var rows = (DataGridView)grid;
                // Row 0 is the header, so moving onto it must not choose a code or close the form.
                rows.CurrentCell = rows.Rows[0].Cells[0];
                Assert.False(form.IsDisposed);
                rows.CurrentCell = rows.Rows[1].Cells[0];
                // Processes pending window messages so the choice and the form's closing take
                // effect before the checks.
                Application.DoEvents();

                // The drop-down keeps the numeric code in Tag and the display name in Value.
                Assert.Equal(6677, dropDown.Tag);
                Assert.Equal("JGD2011 / Japan Plane Rectangular CS IX", dropDown.Value);
                Assert.True(form.IsDisposed);
            }
        }
    }
}
