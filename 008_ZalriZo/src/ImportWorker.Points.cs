using System;
using System.Collections.Generic;
using System.IO;
using MsfPointCloud;

/// <summary>
/// The import's worker fields and the scan export: every valid return of the SCN files is placed
/// on the trajectory at its time and written as a point file (X, Y, Z, then intensity, time, scan
/// angle, echo and scan-file number).
/// </summary>
internal partial class ImportWorker
{
    private partial class ImportState
    {
        private BlockStats pointList;
    }

    private StepWorker worker;

    private RangeTracker firstMatrix;

    private RangeTracker secondMatrix;

    /// <summary>
    /// False when cancelled or when no point lies within the trajectory's time span (returns at or
    /// before the first sample are skipped, as FindSamples needs a sample before the time). Each scan's
    /// status goes into Properties.ScnStatuses, the point count into Properties.PointCount, and
    /// every point time into writer for the time file.
    /// </summary>
    private bool ExportPoints(string path, WorldFileWriter writer)
    {
        string[] scans = Properties.ScnFilePaths ?? new string[0];
        int zoneSeconds = (int)FileTimeHelper.FindTimeZoneOrUtc(Properties.TimeZoneId).BaseUtcOffset.TotalSeconds;
        List<ZalriZo.Data.ScnDataStatus> statuses = new List<ZalriZo.Data.ScnDataStatus>();
        long count = 0;
        using (BinaryWriter output = new BinaryWriter(File.Create(path)))
        {
            PointCloudReader.WriteHeader(output, PointFields());
            for (int i = 0; i < scans.Length; i++)
            {
                worker.SetStep(Path.GetFileName(scans[i]));
                currentNode = Points.First;
                using (CycleReader reader = new CycleReader(scans[i], zoneSeconds, Properties.TimeOffset))
                {
                    foreach (SampleRecord[] block in reader.Blocks())
                    {
                        foreach (SampleRecord record in block)
                        {
                            if (record == null || !record.IsValid || record.Timestamp <= Points.First.Value.Time || !FindSamples(record.Timestamp, out LogSample previous, out LogSample next))
                            {
                                continue;
                            }
                            WritePoint(output, record, previous, next, (byte)(i + 1));
                            writer.AddTimestamp(record.Timestamp);
                            count++;
                        }
                        if (worker.CancellationPending)
                        {
                            return false;
                        }
                        worker.SetProgress(reader.Progress);
                    }
                    reader.Status.PointCount = count;
                    statuses.Add(reader.Status);
                }
            }
        }
        Properties.ScnStatuses = statuses.ToArray();
        Properties.PointCount = count;
        return count > 0;
    }

    private static List<PointField> PointFields()
    {
        return new List<PointField>
        {
            new PointField("X", MPcAddFieldDataType.Double),
            new PointField("Y", MPcAddFieldDataType.Double),
            new PointField("Z", MPcAddFieldDataType.Double),
            new PointField("Intensity", MPcAddFieldDataType.Float),
            new PointField("Time", MPcAddFieldDataType.Int64),
            new PointField("Angle", MPcAddFieldDataType.Double),
            new PointField("Echo", MPcAddFieldDataType.UInt8),
            new PointField("ScnFile", MPcAddFieldDataType.UInt8),
        };
    }

    /// <summary>
    /// The scanner turns in the plane across the direction of travel: angle -90 degrees points
    /// straight down, 0 to the right of the heading. The position and heading are taken on the
    /// straight line between the two samples around the return's time.
    /// </summary>
    private static void WritePoint(BinaryWriter output, SampleRecord record, LogSample previous, LogSample next, byte scan)
    {
        long span = next.Time - previous.Time;
        double t = span == 0 ? 0.0 : (double)(record.Timestamp - previous.Time) / span;
        double x = previous.Kind.X + (next.Kind.X - previous.Kind.X) * t;
        double y = previous.Kind.Y + (next.Kind.Y - previous.Kind.Y) * t;
        double z = previous.Kind.Z + (next.Kind.Z - previous.Kind.Z) * t;
        double turn = ((next.Heading - previous.Heading) % 360.0 + 540.0) % 360.0 - 180.0;
        double heading = (previous.Heading + turn * t) * Math.PI / 180.0;
        double across = record.Minimum * Math.Cos(record.Maximum);
        double up = record.Minimum * Math.Sin(record.Maximum);
        output.Write(x + across * Math.Cos(heading));
        output.Write(y - across * Math.Sin(heading));
        output.Write(z + up);
        output.Write(record.Scale);
        output.Write(record.Timestamp);
        output.Write(record.Maximum);
        output.Write(record.Kind);
        output.Write(scan);
    }
}
