using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// The conversion step of the import: the exported points are put in time order with a time index
/// beside them, and counted per second of the survey into the two comparison tables.
/// </summary>
internal partial class StepRunner
{
    private readonly StepWorker worker;

    private RangeTracker firstMatrix;

    private RangeTracker secondMatrix;

    /// <summary>
    /// Writes the points of pointsPath in time order to outputPath and, to indexPath, one line
    /// "second,first record" for each second after startTime that has points. FirstMatrix gets
    /// "second, points" and SecondMatrix "second, mean height" per such second. False when
    /// cancelled or when the file holds another number of points than expected.
    /// </summary>
    internal bool Convert(string pointsPath, string outputPath, string indexPath, long startTime, long pointCount, string label)
    {
        worker.SetStep(label);
        List<byte[]> records = new List<byte[]>();
        List<PointField> fields;
        int timeOffset;
        using (PointCloudReader reader = new PointCloudReader())
        {
            if (!reader.Open(pointsPath) || reader.PointCount != pointCount)
            {
                return false;
            }
            fields = reader.Fields.ToList();
            timeOffset = fields.First((PointField f) => f.Name == "Time").Offset;
            byte[] record = new byte[reader.RecordSize];
            while (reader.ReadRecord(record, 0))
            {
                records.Add((byte[])record.Clone());
                if (records.Count % BatchSize == 0)
                {
                    if (worker.CancellationPending)
                    {
                        return false;
                    }
                    worker.SetProgress(50.0 * records.Count / Math.Max(1L, pointCount));
                }
            }
        }
        List<byte[]> sorted = records.OrderBy((byte[] r) => BitConverter.ToInt64(r, timeOffset)).ToList();
        FirstMatrix = new RangeTracker();
        SecondMatrix = new RangeTracker();
        using (BinaryWriter output = new BinaryWriter(File.Create(outputPath)))
        using (StreamWriter index = new StreamWriter(indexPath))
        {
            PointCloudReader.WriteHeader(output, fields);
            long second = long.MinValue;
            int count = 0;
            double heights = 0.0;
            for (int i = 0; i < sorted.Count; i++)
            {
                long s = (BitConverter.ToInt64(sorted[i], timeOffset) - startTime) / TimeSpan.TicksPerSecond;
                if (s != second)
                {
                    AddSecond(second, count, heights);
                    second = s;
                    count = 0;
                    heights = 0.0;
                    index.WriteLine(s.ToString(CultureInfo.InvariantCulture) + "," + i.ToString(CultureInfo.InvariantCulture));
                }
                count++;
                heights += BitConverter.ToDouble(sorted[i], 16);
                output.Write(sorted[i]);
            }
            AddSecond(second, count, heights);
        }
        worker.SetProgress(100.0);
        return true;
    }

    private void AddSecond(long second, int count, double heights)
    {
        if (count == 0)
        {
            return;
        }
        FirstMatrix.Add(second, count);
        SecondMatrix.Add(second, heights / count);
    }
}
