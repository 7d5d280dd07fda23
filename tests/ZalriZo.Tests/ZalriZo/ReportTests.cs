/*
 * Exercises the report form and the report-settings dialog against real Excel templates. The
 * constructor gives AppState2 a fresh settings store, saves a project in a temporary folder,
 * empties its scan statuses and copies the repository's template workbooks into a Template folder
 * beside the test runner. It records whether it created that folder, so Dispose removes the folder
 * only in that case. Helpers call private members by reflection, read one cell of a written
 * workbook and write a binary check-point file. DialogCloser closes modal boxes on a timer, so a
 * report step that shows a message doesn't block the test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.C1Excel;
using Xunit;
using ZalriZo.Data;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The project report: ReportForm fills the Template\NN.xlsx forms with the project's
    /// report settings and check-point list and writes Report_NN.xlsx files.
    /// </summary>
    [Collection("AppState2")]
    public class ReportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h14-report-" + Guid.NewGuid().ToString("N"));
        private readonly string outDir;
        private readonly string templateDir = Path.Combine(Application.StartupPath, "Template");
        /// <summary>
        /// True only when this test created the Template folder; an existing folder stays on
        /// Dispose, though the copy overwrites same-named files in it.
        /// </summary>
        private readonly bool madeTemplates;

        public ReportTests()
        {
            Directory.CreateDirectory(dir);
            outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            // Later steps use AppState2.Locale and AppState2.AppPaths, so the test stops here if
            // the project can't be saved.
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
            AppState2.Locale.CurrentCase.ScnStatuses = new ScnDataStatus[0];
            // The program finds its templates beside the executable (here the test runner).
            madeTemplates = !Directory.Exists(templateDir);
            Directory.CreateDirectory(templateDir);
            foreach (string file in Directory.GetFiles(RepositoryTemplates(), "*.xlsx"))
                File.Copy(file, Path.Combine(templateDir, Path.GetFileName(file)), true);
        }

        public void Dispose()
        {
            // Resets the project state so the next test in the collection starts without it.
            AppState2.Locale.Reset(false);
            if (madeTemplates)
                Directory.Delete(templateDir, true);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Walks up from the test assembly's folder to the first ancestor holding
        /// 008_ZalriZo/Template, so the depth of the build output doesn't matter; past the
        /// file-system root it throws.
        /// </summary>
        internal static string RepositoryTemplates()
        {
            for (DirectoryInfo d = new FileInfo(typeof(ReportTests).Assembly.Location).Directory; d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "008_ZalriZo", "Template");
                if (Directory.Exists(candidate))
                    return candidate;
            }
            throw new DirectoryNotFoundException("008_ZalriZo/Template");
        }

        private static object Call(ReportForm form, string name, params object[] args)
        {
            return typeof(ReportForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        private static void Set(ReportForm form, string field, object value)
        {
            typeof(ReportForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        /// <summary>
        /// Opens the workbook again for every read and returns the cell of the first sheet as text.
        /// </summary>
        private static string Cell(string file, int row, int col)
        {
            using (var book = new C1XLBook())
            {
                book.Load(file);
                return book.Sheets[0][row, col].Value.ToString();
            }
        }

        /// <summary>
        /// GCP.dat in the report-settings folder holds an int 0, the point count, then for each
        /// point its name as a length-prefixed string and four doubles: the fixed 1.0 and 2.0, then
        /// the surveyed and measured values.
        /// </summary>
        private void WriteGcp(params (string name, double surveyed, double measured)[] points)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(AppState2.AppPaths.ReportSettingsPath, "GCP.dat"))))
            {
                writer.Write(0);
                writer.Write(points.Length);
                foreach (var p in points)
                {
                    writer.Write(p.name);
                    writer.Write(1.0);
                    writer.Write(2.0);
                    writer.Write(p.surveyed);
                    writer.Write(p.measured);
                }
            }
        }

        [Fact]
        public void Create_writes_every_selected_form_with_the_project_values()
        {
            // The saved settings supply the area name and worker cells checked below.
            new ReportSettings { AreaName = "North field", WorkOrganization = "Survey Co", Worker1 = "Kim" }.Save(AppState2.AppPaths.ReportSettingsPath);
            WriteGcp(("P1", 10.0, 10.01), ("P2", 20.0, 19.98));
            using (var form = new ReportForm())
            {
                form.Show();
                // Sets the private output folder directly rather than through the form's controls.
                Set(form, "_outFolderPath", outDir);
                Assert.True((bool)Call(form, "CreateReport"));
            }

            // No form was unselected, so each of the 16 templates gives its own Report_NN file.
            for (int i = 1; i <= 16; i++)
                Assert.True(File.Exists(Path.Combine(outDir, "Report_" + i.ToString("00") + ".xlsx")));
            // No file whose name starts with ~Report_ may remain in the output folder.
            Assert.Empty(Directory.GetFiles(outDir, "~Report_*"));
            string standard = Path.Combine(outDir, "Report_07.xlsx");
            Assert.Equal("North field", Cell(standard, 4, 5));
            Assert.Equal("Kim", Cell(standard, 5, 26));
            // Differences 0.010 and -0.020: count, mean, max, min and RMSE.
            Assert.Equal("2", Cell(standard, 26, 29));
            Assert.Equal("-0.005", Cell(standard, 28, 29));
            Assert.Equal("0.01", Cell(standard, 30, 29));
            Assert.Equal("-0.02", Cell(standard, 32, 29));
            // Mean (0.010 − 0.020) / 2 = −0.005; RMSE √((0.0001 + 0.0004) / 2) = √0.00025 ≈
            // 0.0158, shown as 0.016.
            Assert.Equal("0.016", Cell(standard, 34, 29));
        }

        [Fact]
        public void Only_selected_forms_are_written_and_a_missing_template_leaves_no_report()
        {
            // A template folder holding only 01.xlsx, so every later selected form has no
            // template.
            string partial = Directory.CreateDirectory(Path.Combine(dir, "templates")).FullName;
            File.Copy(Path.Combine(templateDir, "01.xlsx"), Path.Combine(partial, "01.xlsx"));
            using (var form = new ReportForm())
            {
                form.Show();
                Set(form, "_outFolderPath", outDir);
                ((Button)form.Controls.Find("_unselectAllButton", true)[0]).PerformClick();
                // With no form selected, CreateReport still returns true and writes nothing.
                Assert.True((bool)Call(form, "CreateReport"));
                Assert.Empty(Directory.GetFiles(outDir));

                ((Button)form.Controls.Find("_selectAllButton", true)[0]).PerformClick();
                Set(form, "_templateFolderpath", partial + Path.DirectorySeparatorChar);
                // A missing template makes CreateReport return false, and not even 01.xlsx, whose
                // template exists, is left in the output folder.
                using (DialogCloser.Start())
                    Assert.False((bool)Call(form, "CreateReport"));
                Assert.Empty(Directory.GetFiles(outDir));
            }
        }

        [Fact]
        public void The_settings_dialog_saves_the_fields_for_this_project_and_offers_them_to_the_next()
        {
            // The test swaps the shared Session, so the old one is restored in finally even if an
            // assertion fails.
            Settings2 previous = AppState2.Session;
            AppState2.Session = Settings2.Create();
            try
            {
                using (var dialog = new ReportSettingsDialog())
                {
                    dialog.Show();
                    var settings = (ReportSettings)typeof(ReportSettingsDialog).GetField("settings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    settings.WorkOrganization = "Survey Co";
                    ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
                }
                // The OK button wrote the edited value to the project's report-settings folder.
                Assert.Equal("Survey Co", ReportSettings.Load(AppState2.AppPaths.ReportSettingsPath, null).WorkOrganization);

                // With the project's own settings file gone, a new dialog still shows the
                // organisation saved before, so the value also comes from a store outside that
                // file.
                File.Delete(Path.Combine(AppState2.AppPaths.ReportSettingsPath, "ZalriZo.report"));
                using (var dialog = new ReportSettingsDialog())
                {
                    var settings = (ReportSettings)typeof(ReportSettingsDialog).GetField("settings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    Assert.Equal("Survey Co", settings.WorkOrganization);
                }
            }
            finally
            {
                AppState2.Session = previous;
            }
        }
    }

    /// <summary>
    /// Closes the message boxes a failing step shows, so the test goes on.
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it fires only while that thread pumps
        /// messages, as it does inside a modal box's message loop.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 200 };

        internal int Closed { get; private set; }

        internal static DialogCloser Start()
        {
            var closer = new DialogCloser();
            // Each tick closes at most one modal form and counts it in Closed; a second box waits
            // for the next tick, 200 ms later.
            closer.timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        closer.Closed++;
                        f.Close();
                        return;
                    }
                }
            };
            closer.timer.Start();
            return closer;
        }

        /// <summary>
        /// Disposing the timer stops further ticks.
        /// </summary>
        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
