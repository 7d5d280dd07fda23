using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DialogState = Msf.Geometry.Segment;

/// <summary>
/// Reading the walker's entries from the reference CSV of the data folder.
/// </summary>
internal partial class NodeWalker
{
    private partial class TimedEntry
    {
        private readonly DialogState sampleValue;

        internal TimedEntry(long timeStampTick, in DialogState sampleValue)
        {
            this.timeStampTick = timeStampTick;
            this.sampleValue = sampleValue;
        }
    }

    /// <summary>
    /// Each line is "time,x1,y1,x2,y2" (time in ticks); lines that do not parse, and times
    /// outside the samples of index, are skipped. A missing file gives an unset walker.
    /// </summary>
    internal static NodeWalker Create(string path, SampleIndex index)
    {
        LinkedList<TimedEntry> entries = new LinkedList<TimedEntry>();
        if (!File.Exists(path))
            return new NodeWalker(entries);
        foreach (string line in File.ReadLines(path))
        {
            string[] cols = line.Split(',');
            if (cols.Length < 5 || !long.TryParse(cols[0].Trim(), out long time))
                continue;
            double[] v = new double[4];
            bool ok = true;
            for (int i = 0; i < 4 && ok; i++)
                ok = double.TryParse(cols[i + 1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]);
            if (!ok)
                continue;
            if (index != null && index.Count > 0 && (time < index.First.Value.Time || time > index.Last.Value.Time))
                continue;
            entries.AddLast(new TimedEntry(time, new DialogState(v[0], v[1], v[2], v[3])));
        }
        return new NodeWalker(entries);
    }
}
