/*
 * Drives the export dialog and the report form against a throwaway project and checks the files
 * they write. The constructor gives each test a fresh temp folder, settings store, session and
 * saved project, and Dispose resets the shared locale and deletes the folder. Private controls,
 * fields and methods are reached by reflection once the form is showing. The export test builds
 * its inputs with WriteCloud; the report test copies a template beside the test runner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.C1Excel;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The export dialog's GNSS-quality and mirror options and the report's one-character
    /// text keys.
    /// </summary>
    [Collection("AppState2")]
    public class ExportOptionTests : IDisposable
    {
        /// <summary>
        /// Unique per instance, and xUnit builds one instance per test, so tests never share files;
        /// the "N" format gives 32 hex digits without hyphens.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "i24-export-" + Guid.NewGuid().ToString("N"));

        public ExportOptionTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
            Assert.True(ProjectFileDialogs.SaveProject(Path.Combine(dir, "survey.tdotproj")));
        }

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a non-public instance field by name; a wrong name makes GetField return null so
        /// the call throws NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Pairs names[i] with types[i], so types must be at least as long as names; the records
        /// callback must then write each point's values in exactly that field order and binary
        /// width, since nothing here checks them.
        /// </summary>
        private static void WriteCloud(string path, string[] names, MPcAddFieldDataType[] types, Action<BinaryWriter> records)
        {
            var fields = new List<PointField>();
            for (int i = 0; i < names.Length; i++)
                fields.Add(new PointField(names[i], types[i]));
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, fields);
                records(writer);
            }
        }

        [Fact]
        public void Export_leaves_out_a_switched_off_mirror_and_samples_below_the_least_quality()
        {
            const MPcAddFieldDataType D = MPcAddFieldDataType.Double, B = MPcAddFieldDataType.UInt8;
            ProjectSession session = AppState2.Locale;
            // The session's status map comes with the converted scan: status 95 from 1 s, 30 from 3.5 s.
            WriteCloud(Path.Combine(session.FolderPath, "Trajectory.msf"), new[] { "X", "Y", "Z" }, new[] { D, D, D },
                w => { w.Write(100.0); w.Write(200.0); w.Write(10.0); });
            File.WriteAllLines(Path.Combine(session.FolderPath, "TSrtkReflectionPoints.txt"), new[] { "10000000 95", "35000000 30" });
            // Points at 2, 2.1, 3 and 4 s on mirrors 1, 2, 3, 1.
            var points = new[] { (100.5, 20000000L, 1), (101.5, 21000000L, 2), (102.5, 30000000L, 3), (103.5, 40000000L, 1) };
            // The writes below must match this field order: three doubles, a float intensity, an
            // Int64 time in the same 100 ns ticks (20000000 is 2 s), a double angle, then bytes
            // for echo, scan file and mirror. Every point names scan file 1, and the single scan
            // path set below is first.scn, matching the first.las read back.
            WriteCloud(Path.Combine(session.DataDirectory, ResourceStrings.Get(39021)),
                new[] { "X", "Y", "Z", "Intensity", "Time", "Angle", "Echo", "ScnFile", "Mirror" },
                new[] { D, D, D, MPcAddFieldDataType.Float, MPcAddFieldDataType.Int64, D, B, B, B }, w =>
                {
                    foreach (var p in points)
                    {
                        w.Write(p.Item1); w.Write(200.0); w.Write(10.0); w.Write(40f);
                        w.Write(p.Item2); w.Write(-Math.PI / 2); w.Write((byte)1); w.Write((byte)1); w.Write((byte)p.Item3);
                    }
                });
            session.Refresh();
            session.Project.ScnFilePaths = new[] { "first.scn" };
            session.Display.Mirror2 = false;
            string output = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;

            // Options are set and ExportFiles is invoked from Shown because the controls are live
            // only once the dialog shows; the Close at the end lets ShowDialog return.
            using (ExportDialog dialog = new ExportDialog(ExportMode.FilesIntoSelectedFolder))
            {
                dialog.Shown += (s, e) =>
                {
                    Get<OptionButton>(dialog, "m_rbUseSequentialNumber").Checked = true;
                    Get<CheckButton>(dialog, "m_rbUseCache").Checked = true;
                    Get<C1.Win.C1Input.C1ComboBox>(dialog, "m_cbAreaTypez").SelectedIndex = 1;   // 90
                    Get<CheckButton>(dialog, "m_rbNotCreateList").Checked = true;
                    object[] args = { output, null };
                    Assert.True((bool)typeof(ExportDialog).GetMethod("ExportFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, args));
                    dialog.Close();
                };
                dialog.ShowDialog();
            }

            // Trace: the 2.1 s point is on mirror 2, which is off; the 4 s point falls after 3.5
            // s, where status 30 is below the least quality 90; the 2 s and 3 s points with status
            // 95 remain. The LAS header holds the point count at byte 107 (2), maximum X at 179
            // (102.5) and minimum X at 187 (100.5).
            byte[] las = File.ReadAllBytes(Path.Combine(output, "first.las"));
            Assert.Equal(2u, BitConverter.ToUInt32(las, 107));
            Assert.Equal(100.5, BitConverter.ToDouble(las, 187), 3);
            Assert.Equal(102.5, BitConverter.ToDouble(las, 179), 3);
        }

        [Fact]
        public void Report_form_01_shows_the_one_character_keys_of_the_report_texts()
        {
            AppState2.Locale.CurrentCase.ScnStatuses = new global::ZalriZo.Data.ScnDataStatus[0];
            File.WriteAllLines(Path.Combine(AppState2.AppPaths.ReportSettingsPath, "ReportTexts.txt"), new[] { "롤=0.5", "요=60" });
            string output = Directory.CreateDirectory(Path.Combine(dir, "report")).FullName;
            // The program finds its templates beside the executable (here the test runner).
            string templates = Path.Combine(Application.StartupPath, "Template");
            // Remembered so that only a Template folder this test created is deleted; an existing
            // folder keeps its other files, though its 01.xlsx is overwritten.
            bool madeTemplates = !Directory.Exists(templates);
            Directory.CreateDirectory(templates);
            File.Copy(Path.Combine(ReportTests.RepositoryTemplates(), "01.xlsx"), Path.Combine(templates, "01.xlsx"), true);
            try
            {
                using (var form = new ReportForm())
                {
                    form.Show();
                    Get<List<ReportForm.ReportRow>>(form, "_reportTargets").ForEach(r => r.Selected = r.Code == "01");
                    typeof(ReportForm).GetField("_outFolderPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, output);
                    Assert.True((bool)typeof(ReportForm).GetMethod("CreateReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
                }
            }
            finally
            {
                if (madeTemplates)
                    Directory.Delete(templates, true);
            }
            using (var book = new C1XLBook())
            {
                book.Load(Path.Combine(output, "Report_01.xlsx"));
                // C1XLBook cells are indexed [row, column] from zero; the first key's value must
                // land at 8, 9 and the second's at 10, 23.
                Assert.Equal("0.5", book.Sheets[0][8, 9].Value.ToString());
                Assert.Equal("60", book.Sheets[0][10, 23].Value.ToString());
            }
        }
    }
}
