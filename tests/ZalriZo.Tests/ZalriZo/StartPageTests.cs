/*
 * Tests the start page dialog in two ways. The first runs the whole program and checks that each
 * button lies inside the client area, clear of the project grid, and has text. The second runs the
 * dialog alone over a recent-project list built from a CommandMenuBuilder. The constructor gives
 * AppState2 a fresh settings store in a temporary folder; Dispose resets the project, clears the
 * main form and deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The start page (ItemListDialog): the recent projects with their header details, open and
    /// remove. Pending: the page reads ZalriZo's AssemblyCopyright, which AssemblyInfo.cs does not
    /// set yet; then drop ".pending".
    /// </summary>
    [Collection("AppState2")]
    public class StartPageTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h14-start-" + Guid.NewGuid().ToString("N"));

        public StartPageTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
        }

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            AppState2.MainForm = null;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a private field of the dialog; a wrong name throws, because GetField returns null.
        /// </summary>
        private static T Field<T>(ItemListDialog dialog, string name)
        {
            return (T)typeof(ItemListDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        [Fact]
        public void The_start_page_shows_its_buttons_beside_the_list_and_Cancel_closes_it()
        {
            // The dialog runs on the program's own UI thread, so its controls are read and clicked
            // only through Invoke.
            MainFormTests.RunProgram(new string[0], main =>
            {
                ItemListDialog start = MainFormTests.OpenForm<ItemListDialog>();
                start.Invoke(new Action(() =>
                {
                    Rectangle grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(start, "projectGrid").Bounds;
                    foreach (string name in new[] { "okButton", "showButton", "openButton", "removeButton", "cancelButton" })
                    {
                        Button button = Field<Button>(start, name);
                        // Button bounds are relative to the button's parent; going through screen
                        // coordinates gives them in the dialog's client coordinates.
                        Rectangle bounds = start.RectangleToClient(button.Parent.RectangleToScreen(button.Bounds));
                        Assert.True(start.ClientRectangle.Contains(bounds) && !bounds.IntersectsWith(grid) && button.Text != "", name);
                    }
                    Field<Button>(start, "cancelButton").PerformClick();
                }));
                // Waits until Cancel has disposed the dialog; the lambda returns null until then.
                MainFormTests.WaitFor(() => start.IsDisposed ? start : null);
            });
        }

        [Fact]
        public void A_recent_project_shows_its_header_and_opens_and_a_removed_one_leaves_the_list()
        {
            string project = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(project));
            // The author is set after saving; the label check further down shows that
            // RaiseHeaderChanged carried it to the header the dialog reads.
            AppState2.Locale.Header.Author = "Surveyor";
            AppState2.Locale.RaiseHeaderChanged();
            // Closes the project, so the Open button has something to open.
            AppState2.Locale.Reset(false);
            var recent = new CommandMenuBuilder(new C1.Win.C1Command.C1CommandMenu(), new SettingsStore(Path.Combine(dir, "user.xml")), "Recent");
            // This file is never created. It is added before the project, yet row 1 removes it, so
            // the list shows the most recently added entry first.
            recent.AddItem(Path.Combine(dir, "gone.tdotproj"));
            recent.AddItem(project);

            using (var main = new Form())
            using (var dialog = new ItemListDialog(recent))
            {
                AppState2.MainForm = main;
                dialog.Show();
                var grid = Field<C1.Win.C1FlexGrid.C1FlexGrid>(dialog, "projectGrid");
                grid.Row = 1;
                Field<Button>(dialog, "removeButton").PerformClick();
                // Only the existing project remains in the recent list.
                Assert.Equal(new[] { project }, recent.PageNames);

                grid.Row = 0;
                Assert.Equal("Surveyor", Field<Label>(dialog, "authorValueLabel").Text);
                Field<Button>(dialog, "openButton").PerformClick();
                // Opening reports Opened and loads the chosen file as the current project.
                Assert.Equal(ItemListDialog.DialogResultKind.Opened, dialog.Result);
                Assert.Equal(project, AppState2.Locale.ProjectFile);
            }
        }
    }
}
