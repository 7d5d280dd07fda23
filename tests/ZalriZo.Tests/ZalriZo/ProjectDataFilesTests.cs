/*
 * Round-trips two kinds of per-folder project data through a temp folder that each test gets new
 * and that is deleted afterwards. Export settings store the last export path, a height offset and
 * a list of subview lines, each with a width. Setting a width again for the same line replaces
 * that line's entry. The segment list is saved after sorting and read back in start order.
 */
using System;
using System.IO;
using Xunit;
using Segment = Msf.Geometry.Segment;

namespace ZalriZo.Tests.ZalriZo
{
    public class ProjectDataFilesTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance, so tests never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "h7-zalrizo-" + Guid.NewGuid().ToString("N"));

        public ProjectDataFilesTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Export_settings_are_saved_in_the_project_folder_and_read_back()
        {
            var settings = new ExportSettings { LastExportPath = @"C:\out", ExportHeightOffset = 1.25 };
            var line = new Segment(1, 2, 3, 4);
            // The line's endpoints (1, 2) and (3, 4) are stored with width 2.0.
            settings.SetSubviewWidth(line, 2.0);
            settings.Save(folder);

            ExportSettings read = ExportSettings.Load(folder);
            Assert.Equal(@"C:\out", read.LastExportPath);
            Assert.Equal(1.25, read.ExportHeightOffset);
            var only = Assert.Single(read.SubviewLines);
            // The read-back line keeps its start X/Y, end X/Y and width in that order.
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 2.0 }, new[] { only.SX, only.SY, only.EX, only.EY, only.Width });

            // The same line gets its width changed rather than a second entry.
            read.SetSubviewWidth(line, 0.5);
            Assert.Equal(0.5, Assert.Single(read.SubviewLines).Width);
        }

        [Fact]
        public void A_folder_without_export_settings_gives_the_defaults()
        {
            // Load on a folder with no saved settings still returns an object: an empty path and
            // no lines.
            ExportSettings read = ExportSettings.Load(folder);
            Assert.Equal(string.Empty, read.LastExportPath);
            Assert.Empty(read.SubviewLines);
        }

        [Fact]
        public void Segment_list_round_trips_through_ScanBlockinfo_dat()
        {
            var list = new SegmentList();
            // Added out of start order; SortByStart puts the 100–200 segment first, so the
            // read-back order is checked against the sort, not the add order.
            list.Add(new SegmentRange(true, 300, 400));
            list.Add(new SegmentRange(false, 100, 200));
            list.SortByStart();
            list.SaveToFolder(folder);

            SegmentList read = SegmentList.LoadFromFolder(folder);
            Assert.Equal(2, read.Count);
            Assert.Equal(new object[] { false, 100L, 200L }, new object[] { read.Items[0].IsEnabled, read.Items[0].StartTicks, read.Items[0].EndTicks });
            Assert.Equal(new object[] { true, 300L, 400L }, new object[] { read.Items[1].IsEnabled, read.Items[1].StartTicks, read.Items[1].EndTicks });
        }
    }
}
