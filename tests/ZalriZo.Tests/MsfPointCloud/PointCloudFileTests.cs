/*
 * Each test writes MsfPcd files into its own temporary folder through Write. Write puts a
 * PointCloudReader header with X, Y and Z as doubles and Id as int32 before one record per point,
 * numbering Id from 0 in write order. Tests then read the file back record by record, or convert
 * it with PointCloudWriter.ConvertFile and inspect the resulting BlockArchive and a PointQuery
 * over it. Others check progress, cancellation, a failing progress sink and malformed input. Cloud
 * gives a repeatable point list from a fixed seed, and Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Msf.UI;
using MsfPointCloud;
using Xunit;

namespace ZalriZo.Tests.PointCloud
{
    /// <summary>MsfPcd files, their conversion to an octree archive, and queries over the archive.</summary>
    public class PointCloudFileTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "msfpc-" + Guid.NewGuid().ToString("N"));

        public PointCloudFileTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Offsets are 0, 8, 16 and 24, for a 28-byte record, as the first test checks.
        /// </summary>
        static PointField[] Fields() => new[]
        {
            new PointField("X", MPcAddFieldDataType.Double), new PointField("Y", MPcAddFieldDataType.Double),
            new PointField("Z", MPcAddFieldDataType.Double), new PointField("Id", MPcAddFieldDataType.Int32),
        };

        /// <summary>Writes an MsfPcd file of (x, y, z, id) records.</summary>
        string Write(string name, IEnumerable<(double x, double y, double z)> points)
        {
            string path = Path.Combine(dir, name);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                PointCloudReader.WriteHeader(writer, Fields());
                // Id comes from the position in points, so points[i] is written with id i; the box
                // test relies on this to match found points to the source.
                int id = 0;
                foreach (var p in points)
                {
                    writer.Write(p.x);
                    writer.Write(p.y);
                    writer.Write(p.z);
                    writer.Write(id++);
                }
            }
            return path;
        }

        static List<(double x, double y, double z)> Cloud(int count)
        {
            var random = new Random(7);
            // The fixed seed 7 makes every call with the same count return the same list: x in
            // 500000 to 500100, y in 4000000 to 4000080, z in 0 to 20.
            return Enumerable.Range(0, count).Select(_ => (500000 + random.NextDouble() * 100, 4000000 + random.NextDouble() * 80, random.NextDouble() * 20)).ToList();
        }

        [Fact]
        public void Points_written_to_an_MsfPcd_file_read_back_record_by_record()
        {
            var points = Cloud(5);
            using var reader = new PointCloudReader();
            Assert.True(reader.Open(Write("a.msfpcd", points)));
            Assert.Equal(new[] { "X", "Y", "Z", "Id" }, reader.Fields.Select(f => f.Name));
            Assert.Equal(new[] { 0, 8, 16, 24 }, reader.Fields.Select(f => f.Offset));
            Assert.Equal(28, reader.RecordSize);
            // DataEnd counts records, not bytes: 5 for five points.
            Assert.Equal(5, reader.DataEnd);

            var record = new byte[28];
            // Record index 3 is the fourth point, so Y at offset 8 is points[3].y and Id at offset
            // 24 is 3.
            reader.SeekRecord(3);
            Assert.True(reader.ReadRecord(record, 0));
            Assert.Equal(points[3].y, BitConverter.ToDouble(record, 8));
            Assert.Equal(3, BitConverter.ToInt32(record, 24));

            // After Rewind the records come back in write order, and a sixth read returns false at
            // the end of the data.
            reader.Rewind();
            for (int i = 0; i < 5; i++)
            {
                Assert.True(reader.ReadRecord(record, 0));
                Assert.Equal(points[i].x, BitConverter.ToDouble(record, 0));
                Assert.Equal(i, BitConverter.ToInt32(record, 24));
            }
            Assert.False(reader.ReadRecord(record, 0));
        }

        [Fact]
        public void A_converted_archive_queried_for_a_box_gives_exactly_the_points_in_it()
        {
            var points = Cloud(100000);
            string target = Path.Combine(dir, "a.msfoct");
            Assert.True(new PointCloudWriter(null).ConvertFile(Write("a.msfpcd", points), target, 0));

            using var archive = new BlockArchive();
            Assert.True(archive.d(target));
            Assert.Equal(100000, archive.RecordCount);
            Assert.True(archive.Nodes.Count > 1);
            // The nodes' Row counts add up to the record count, so every point is stored in the
            // blocks.
            Assert.Equal(100000, archive.Nodes.Sum(n => n.Row));
            // For a valid archive CreateBuilder yields nothing; the last test shows what it yields
            // for a file that is not an archive.
            Assert.Equal(0, BlockArchive.CreateBuilder(target).Length);
            // The archive keeps per-field extremes: the largest Id is 99999, the last one written,
            // and Z's minimum equals the source minimum exactly.
            Assert.Equal(99999, (int) archive.FindEntry("Id").MaxValue);
            Assert.Equal(points.Min(p => p.z), (double) archive.FindEntry("Z").MinValue);

            // A box 20 x 10 x 7 inside the cloud's 100 x 80 x 20 extent, given as minimum corner
            // then maximum corner.
            var box = new BoundingBox(500010, 4000020, 5, 500030, 4000030, 12);
            archive.SetOptions(new ConversionOptions { Bounds = box });
            var query = new PointQuery(archive, true);
            var hits = query.Enumerate().ToList();
            Assert.Equal(hits.Count, query.Count());
            // Fewer hits than nodes shows that the query skips nodes lying outside the box.
            Assert.True(hits.Count < archive.Nodes.Count);

            var found = new List<int>();
            PointField x = archive.FindEntry("X"), y = archive.FindEntry("Y"), z = archive.FindEntry("Z"), id = archive.FindEntry("Id");
            var buffer = new byte[65536 * archive.BlockSize];
            foreach (NodeHit hit in hits)
            {
                Block node = hit.Node;
                archive.ReadBlock(node, buffer, 0);
                for (int i = 0; i < node.Row; i++)
                {
                    // Fields are stored in runs within a block: value i of a field lies at its
                    // byte offset plus i times the field size (8 for doubles, 4 for Id).
                    double px = BitConverter.ToDouble(buffer, node.GetByteOffset(x) + i * 8);
                    double py = BitConverter.ToDouble(buffer, node.GetByteOffset(y) + i * 8);
                    double pz = BitConverter.ToDouble(buffer, node.GetByteOffset(z) + i * 8);
                    // The leading float part is the position relative to the block's minimum corner.
                    Assert.Equal(pz - archive.GetBounds(node).MinZ, BitConverter.ToSingle(buffer, i * BlockArchive.HeaderPadding + 8), 1e-4);
                    // A hit node can also hold points outside the box, so each point is tested
                    // again. The sorted ids must then equal those computed from the source, which
                    // shows that no node holding a box point was missed.
                    if (box.Contains(px, py, pz))
                        found.Add(BitConverter.ToInt32(buffer, node.GetByteOffset(id) + i * 4));
                }
            }
            var expected = Enumerable.Range(0, points.Count).Where(i => box.Contains(points[i].x, points[i].y, points[i].z));
            // Guards against an empty box, which would make the comparison pass trivially.
            Assert.NotEmpty(expected);
            Assert.Equal(expected, found.OrderBy(i => i));
        }

        /// <summary>
        /// Records every percent it is given; IsCancelled can be set to make the conversion stop.
        /// </summary>
        sealed class Sink : IProgressSink
        {
            public readonly List<int> Percents = new List<int>();
            public bool IsCancelled { get; set; }
            public void SetStatus(int stage, string text) { }
            public void SetProgress(int percent) => Percents.Add(percent);
        }

        [Fact]
        public void Conversion_reports_progress_and_stops_when_cancelled()
        {
            string source = Write("a.msfpcd", Cloud(1000));
            var sink = new Sink();
            Assert.True(new PointCloudWriter(new ProgressReporter(sink)).ConvertFile(source, Path.Combine(dir, "a.msfoct"), 0));
            // A successful conversion ends by reporting 100.
            Assert.Equal(100, sink.Percents.Last());

            var cancelled = new Sink { IsCancelled = true };
            // Cancelling from the start makes ConvertFile return false rather than throw.
            Assert.False(new PointCloudWriter(new ProgressReporter(cancelled)).ConvertFile(source, Path.Combine(dir, "b.msfoct"), 0));
        }

        /// <summary>
        /// Remembers the last stage it was given, and throws on the first positive percent reported
        /// in the Writing stage.
        /// </summary>
        sealed class FailingWriteSink : IProgressSink
        {
            int stage;
            public bool IsCancelled => false;
            public void SetStatus(int stage, string text) => this.stage = stage;
            public void SetProgress(int percent)
            {
                if (stage == (int) ProgressStage.Writing && percent > 0)
                    throw new IOException("progress sink failed");
            }
        }

        [Fact]
        public void A_failure_while_writing_makes_the_conversion_throw_instead_of_hanging()
        {
            string source = Write("a.msfpcd", Cloud(1000));
            // Running on a task lets the test tell a hang apart from a result.
            var run = Task.Run(() => new PointCloudWriter(new ProgressReporter(new FailingWriteSink())).ConvertFile(source, Path.Combine(dir, "a.msfoct"), 0));
            // WhenAny returns run only if the conversion ends within 20 seconds; otherwise it
            // returns the delay task and the assertion fails.
            Assert.Same(run, Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(20))).Result);
            // The task's AggregateException wraps the sink's IOException unchanged, so the failure
            // reaches the caller of ConvertFile.
            Assert.Equal("progress sink failed", Assert.IsType<IOException>(run.Exception?.InnerException).Message);
        }

        [Theory]
        [InlineData("empty", EMessage.InvalidFile)]
        [InlineData("signature", EMessage.InvalidFile)]
        [InlineData("version", EMessage.InvalidFile)]
        [InlineData("two records", EMessage.FileHeaderTooSmall)]
        [InlineData("no coordinates", EMessage.InvalidPointFormatId)]
        public void A_malformed_source_gives_MException(string fault, EMessage message)
        {
            string path = Path.Combine(dir, "bad.msfpcd");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                if (fault == "no coordinates")
                {
                    PointCloudReader.WriteHeader(writer, new[] { new PointField("Id", MPcAddFieldDataType.Int32) });
                    // After an Id-only header, 12 zero bytes form three 4-byte records without any
                    // X, Y or Z field.
                    writer.Write(new byte[12]);
                }
                else if (fault != "empty")
                {
                    // A header written by hand: six ASCII signature bytes, an int32 version (1 in
                    // the "version" case) and an int32 0.
                    writer.Write(System.Text.Encoding.ASCII.GetBytes(fault == "signature" ? "MsfPcX" : "MsfPcd"));
                    writer.Write(fault == "version" ? 1 : PointCloudReader.FormatVersion);
                    writer.Write(0);
                }
            }
            // For this case the test converts a well-formed file of only two points instead.
            if (fault == "two records")
                path = Write("two.msfpcd", Cloud(2));

            var error = Assert.Throws<MException>(() => new PointCloudWriter(null).ConvertFile(path, Path.Combine(dir, "bad.msfoct"), 0));
            // The exception's message is the name of the EMessage value.
            Assert.Equal(message.ToString(), error.Message);
        }

        [Fact]
        public void A_file_that_is_no_archive_does_not_open_and_is_reported()
        {
            string path = Write("a.msfpcd", Cloud(3));
            using var archive = new BlockArchive();
            // archive.d returns false both for an MsfPcd source file and for a path that does not
            // exist.
            Assert.False(archive.d(path));
            Assert.False(archive.d(Path.Combine(dir, "missing.msfoct")));
            Assert.Equal("[#33613]", BlockArchive.CreateBuilder(path).ToString().Trim());
        }
    }
}
