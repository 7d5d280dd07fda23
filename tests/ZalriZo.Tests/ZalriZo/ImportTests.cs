/*
 * Tests the scan block reader, the log loader, the import dialog's discovery of companion files,
 * project data export and the background conversion started on open. The constructor gives each
 * test its own temp folder, settings store and session, and Dispose resets the shared locale and
 * deletes the folder. ScanBlock builds scanner blocks byte by byte, and ReadScan writes them into
 * one file and collects what CycleReader yields per block. The dialog tests fill private controls
 * and call private methods by reflection; the conversion test pumps the message loop until the
 * completion notice arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Msf.UI;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// Import (scan and log readers, the import dialog's file discovery), export of project data and
    /// the background conversion on open, each through the classes the program runs them with.
    /// </summary>
    [Collection("AppState2")]
    public class ImportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "h17-import-" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Directory.CreateDirectory(dir);
            AppState2.AppConfig = new SettingsStore(Path.Combine(dir, "settings.xml"));
            AppState2.Session = Settings2.Create();
        }

        public void Dispose()
        {
            AppState2.Locale.Reset(false);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// One "GSCN" block of the scanner stream, big-endian: shots of the given echoes in the given
        /// format, ending with the "MSF\0" sentinel, the MD5 head of the block or a wrong tail.
        /// </summary>
        private static byte[] ScanBlock(int format, int echoes, int[] distances, string tail, uint seconds = 1600000000)
        {
            var body = new List<byte>();
            // Appends the low 32 bits of v, most significant byte first.
            Action<long> put = v => body.AddRange(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            int shots = distances.Length / echoes;
            // Fourteen header values; the thirteenth is the seconds value, which must not be zero,
            // and the last is the shot count.
            foreach (long v in new long[] { 12, 1, 1000, 45000, 90000, echoes, 0, 0, 0, format, 7, 2000, seconds, shots })
                put(v);
            // Each distance is followed by format-specific extras: format 8 adds another 4-byte
            // value, format 12 two bytes whose first alternates 1, 2, and format 16 nothing.
            for (int i = 0; i < distances.Length; i++)
            {
                put(distances[i]);
                if (format == 8)
                    put(4096);
                else if (format == 12)
                    body.AddRange(new[] { (byte)(i % 2 + 1), (byte)100 });
            }
            var block = new List<byte> { 71, 83, 67, 78 };
            // Magic, size field, body and tail, so the stored size, length - 12, is just the body
            // length. Example: format 8 with two distances gives a body of 56 + 2 × 8 = 72 bytes
            // and an 84-byte block.
            int length = 4 + 4 + body.Count + 4;
            int size = length - 12;
            block.AddRange(new[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size });
            block.AddRange(body);
            if (tail == "sentinel")
                block.AddRange(new byte[] { 77, 83, 70, 0 });
            else if (tail == "md5")
                block.AddRange(System.Security.Cryptography.MD5.Create().ComputeHash(block.ToArray()).Take(4));
            else
                block.AddRange(new byte[] { 1, 2, 3, 4 });
            return block.ToArray();
        }

        private List<SampleRecord[]> ReadScan(params byte[][] blocks)
        {
            string path = Path.Combine(dir, "scan.scn");
            // Each call rewrites the same scan.scn, so blocks from an earlier call in a test never
            // carry over.
            File.WriteAllBytes(path, blocks.SelectMany(b => b).ToArray());
            using (var reader = new CycleReader(path, 0, 0))
                return reader.Blocks().ToList();
        }

        [Theory]
        [InlineData(8, 1)]
        [InlineData(12, 2)]
        [InlineData(16, 4)]
        public void Scan_blocks_give_one_record_per_echo_and_drop_out_of_range_returns(int format, int echoes)
        {
            // Three shots of echoes returns each, with only the very last set to int.MaxValue, so
            // exactly one record is invalid; 12345 reads back as 1.2345, and the first shot's
            // records carry kinds 1 to echoes.
            int[] distances = Enumerable.Repeat(12345, 3 * echoes).ToArray();
            distances[distances.Length - 1] = int.MaxValue;

            SampleRecord[] records = Assert.Single(ReadScan(ScanBlock(format, echoes, distances, "sentinel")));

            Assert.Equal(3 * echoes, records.Length);
            Assert.Equal(3 * echoes - 1, records.Count(r => r.IsValid));
            Assert.Equal(1.2345, records[0].Minimum, 6);
            Assert.Equal(Enumerable.Range(1, echoes).Select(k => (byte)k), records.Take(echoes).Select(r => r.Kind));
        }

        [Fact]
        public void Scan_blocks_are_checked_by_their_md5_tail_and_a_block_without_seconds_fails()
        {
            int[] distances = { 10000, 20000 };
            // The first block's tail is neither the sentinel nor its MD5, so it is dropped and
            // only the second block's two records come back.
            List<SampleRecord[]> blocks = ReadScan(ScanBlock(8, 1, distances, "wrong"), ScanBlock(8, 1, distances, "md5"));
            Assert.Equal(2, Assert.Single(blocks).Length);

            // Same block, but with zero seconds in the header: the reader throws instead of
            // skipping it.
            Assert.Throws<MException>(() => ReadScan(ScanBlock(8, 1, distances, "sentinel", seconds: 0)));
        }

        [Fact]
        public void A_last_block_that_runs_past_the_end_of_the_read_buffer_is_still_read()
        {
            byte[] first = ScanBlock(8, 1, new[] { 10000, 20000 }, "sentinel");
            byte[] last = ScanBlock(8, 1, new[] { 30000, 40000, 50000 }, "md5");
            // Zero padding sized so the first block ends 8 bytes before 1 MiB; the last block's
            // magic and size field fill those 8 bytes and its body and tail lie past the boundary.
            byte[] padding = new byte[1048576 - 8 - first.Length];

            List<SampleRecord[]> blocks = ReadScan(padding, first, last);

            Assert.Equal(2, blocks.Count);
            // Distances 30000, 40000 and 50000 scale to 3, 4 and 5; rounding to six places absorbs
            // floating-point error.
            Assert.Equal(new[] { 3.0, 4.0, 5.0 }, blocks[1].Select(r => Math.Round(r.Minimum, 6)));
        }

        [Theory]
        [InlineData(10, 3)]
        [InlineData(200, 2)]
        public void A_log_that_is_too_short_or_of_another_header_version_is_no_log(int length, ushort version)
        {
            string path = Path.Combine(dir, "ins.log");
            // The version fills the first two bytes in the machine's byte order: the first case
            // has version 3 but only 10 bytes, the second 200 bytes but version 2.
            byte[] data = new byte[length];
            BitConverter.GetBytes(version).CopyTo(data, 0);
            File.WriteAllBytes(path, data);

            var error = Assert.Throws<MException>(() => new SheetLoader().Read(path));
            Assert.Equal(EMessage.InvalidFile.ToString(), error.Message);
        }

        [Fact]
        public void The_import_dialog_finds_the_calibration_output_and_scans_beside_the_log()
        {
            string log = Path.Combine(dir, "20200102_030405.log");
            // The companion files stay empty, so the dialog can only be finding them by name and
            // extension next to the log.
            File.WriteAllText(log, "");
            File.WriteAllText(Path.Combine(dir, "20200102_030405.fccal"), "");
            File.WriteAllText(Path.Combine(dir, "20200102_030405.erdts"), "");
            // Created in reverse order, so the expected a-then-b list shows the dialog sorts them;
            // the grid then shows bare file names.
            foreach (string name in new[] { "b.rcloud", "a.rcloud" })
                File.WriteAllText(Path.Combine(dir, name), "");

            using (var dialog = new FileImportDialog())
            {
                Func<string, object> field = name => typeof(FileImportDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((Control)field("dataFilePath")).Text = log;
                typeof(FileImportDialog).GetMethod("FindFileAndSetTextFromFileExtension", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);

                Assert.Equal(Path.Combine(dir, "20200102_030405.fccal"), ((Control)field("pathFilePath")).Text);
                Assert.Equal(Path.Combine(dir, "20200102_030405.erdts"), ((Control)field("exportDir")).Text);
                Assert.Equal(new[] { Path.Combine(dir, "a.rcloud"), Path.Combine(dir, "b.rcloud") }, (List<string>)field("Items"));
                var grid = (C1.Win.C1FlexGrid.C1FlexGrid)field("itemsGrid");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("a.rcloud", grid[0, 0]);
            }
        }

        [Fact]
        public void Without_an_fccal_the_calibration_archive_with_a_raw_entry_gives_both_paths()
        {
            string log = Path.Combine(dir, "20200102_030405.log");
            File.WriteAllText(log, "");
            // No .fccal exists here, so the archive, with a calibrations YAML entry and a .raw
            // entry, must fill both the path and the export field.
            string archive = Path.Combine(dir, "20200102_030405.yaml.calibration");
            using (var zip = System.IO.Compression.ZipFile.Open(archive, System.IO.Compression.ZipArchiveMode.Create))
            {
                zip.CreateEntry("unit.SettingsForCarriedLiDAR.calibrations.yaml");
                zip.CreateEntry("unit.raw");
            }

            using (var dialog = new FileImportDialog())
            {
                Func<string, Control> field = name => (Control)typeof(FileImportDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                field("dataFilePath").Text = log;
                typeof(FileImportDialog).GetMethod("FindFileAndSetTextFromFileExtension", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);

                Assert.Equal(archive, field("pathFilePath").Text);
                Assert.Equal(archive, field("exportDir").Text);
            }
        }

        [Fact]
        public void Changing_the_time_zone_before_a_data_file_is_chosen_leaves_the_dialog_usable()
        {
            using (var dialog = new FileImportDialog())
            {
                var timeZones = (C1.Win.C1Input.C1ComboBox)typeof(FileImportDialog).GetField("timeZones", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                // Moves to the next zone, wrapping to 0 past the end; Items must hold at least one
                // zone or the modulo divides by zero.
                int next = (timeZones.SelectedIndex + 1) % timeZones.Items.Count;

                // Record.Exception returns null when the setter throws nothing.
                Assert.Null(Xunit.Record.Exception(() => timeZones.SelectedIndex = next));
                Assert.Same(timeZones.Items[next], timeZones.SelectedItem);
            }
        }

        [Fact]
        public void Export_project_data_copies_the_offset_report_over_the_chosen_file()
        {
            string file = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(file));
            File.WriteAllText(Path.Combine(AppState2.Locale.FolderPath, "PointOffset.txt"), "0.1 0.2 0.3");
            string target = Path.Combine(dir, "offsets.txt");
            // Pre-filled, so the assert shows the old content is replaced rather than kept or
            // appended to.
            File.WriteAllText(target, "old");

            AppState2.Locale.ExportTo(target);

            Assert.Equal("0.1 0.2 0.3", File.ReadAllText(target));
        }

        private static void WriteCloud(string path, int points)
        {
            var fields = new List<PointField>
            {
                new PointField("X", MPcAddFieldDataType.Double),
                new PointField("Y", MPcAddFieldDataType.Double),
                new PointField("Z", MPcAddFieldDataType.Double),
            };
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, fields);
                for (int i = 0; i < points; i++)
                {
                    // Points lie 1 apart along X starting at 10, all at Y 20 and Z 1.5.
                    writer.Write(10.0 + i); writer.Write(20.0); writer.Write(1.5);
                }
            }
        }

        [Fact]
        public void Opening_a_project_to_convert_runs_the_conversion_with_progress_on_the_status_strip()
        {
            string file = Path.Combine(dir, "survey.tdotproj");
            Assert.True(ProjectFileDialogs.SaveProject(file));
            ProjectSession session = AppState2.Locale;
            var samples = new LinkedList<LogSample>();
            for (int i = 0; i < 3; i++)
                samples.AddLast(new LogSample { Time = 130000000000000000L + i * 10000000L, X = 139.8, Y = 35.7 });
            SampleIndex.Create(samples, 6677, 0.0).Save(session.FolderPath);
            WriteCloud(Path.Combine(session.FolderPath, "GarlarelPoserRefer.txt"), 1);
            // Refreshed with only the index and the one-point reference cloud present; the mode
            // must already be Export before the 5000-point cloud and companion file are written.
            session.Refresh();
            Assert.Equal(EditMode.Export, session.Mode);
            WriteCloud(Path.Combine(session.FolderPath, ResourceStrings.GetString(37231)), 5000);
            File.WriteAllText(Path.Combine(session.FolderPath, ResourceStrings.GetString(49398)), "companion");

            bool completed = false;
            // |= keeps the flag set once ExportCompleted has been seen, whatever notices follow
            // it.
            EventHandler<ValueChangedEventArgs> onCompleted = (s, e) => completed |= e.Source == AppEvent.ExportCompleted;
            AppState2.Notified += onCompleted;
            var status = new ToolStripLabel();
            var bar = new ToolStripProgressBar();
            using (var container = new Container())
            {
                var task = new TaskProgressComponent(container) { StatusLabel = status, ProgressBar = bar };
                try
                {
                    AppState2.RaiseNotified(this, AppEvent.DataLoaded);
                    Assert.True(bar.Available);
                    // Waits up to 30 s while DoEvents processes this thread's messages, so the bar
                    // and label can be updated and the completion notice can arrive.
                    DateTime end = DateTime.Now.AddSeconds(30);
                    while (!completed && DateTime.Now < end)
                        Application.DoEvents();
                }
                finally
                {
                    AppState2.Notified -= onCompleted;
                    // The component subscribed its private handler to the static event; a delegate
                    // built from the same target and method compares equal, so this removes it
                    // before later tests raise the event.
                    AppState2.Notified -= (EventHandler<ValueChangedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ValueChangedEventArgs>), task, "TaskProgressComponent_Notified");
                }
            }

            Assert.True(completed);
            Assert.False(bar.Available);
            // The hidden bar keeps its last value, which must lie between 1 and 100.
            Assert.InRange(bar.Value, 1, 100);
            Assert.Equal(global::ZalriZo.Properties.Resources.LoadingMessage, status.Text);
            using (var reader = new PointCloudReader())
            {
                // The conversion output in the project folder must hold all 5000 points of the
                // input cloud.
                Assert.True(reader.Open(Path.Combine(session.FolderPath, ResourceStrings.GetString(49391))));
                Assert.Equal(5000, reader.PointCount);
            }
        }
    }
}
