using System;
using System.Runtime.InteropServices;

/// <summary>
/// The position records of the main file: each starts with HeaderPattern and a FileHeader (its
/// Timestamp is the record's time), followed by latitude, longitude and height, then roll, pitch
/// and heading, six little-endian doubles.
/// </summary>
internal partial class ParameterFileLoader
{
    private const int PayloadSize = 6 * sizeof(double);

    internal override SheetMetadata Data => Result;

    /// <summary>
    /// Collects every complete record as a sample (those of an earlier load are dropped) and widens the bounds (X longitude, Y latitude)
    /// and the time span to hold it.
    /// </summary>
    private void ReadBounds()
    {
        samples.Clear();
        PatternSearcher searcher = new PatternSearcher(HeaderPattern);
        int index = searcher.Search(buffer, 0, buffer.Length);
        while (index != -1 && index + FileHeader.StructSize + PayloadSize <= buffer.Length)
        {
            FileHeader header;
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                header = (FileHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject() + index, typeof(FileHeader));
            }
            finally
            {
                handle.Free();
            }
            int p = index + FileHeader.StructSize;
            LogSample sample = new LogSample
            {
                Time = header.Timestamp,
                Y = BitConverter.ToDouble(buffer, p),
                X = BitConverter.ToDouble(buffer, p + 8),
                Z = BitConverter.ToDouble(buffer, p + 16),
                Roll = BitConverter.ToDouble(buffer, p + 24),
                Pitch = BitConverter.ToDouble(buffer, p + 32),
                Heading = BitConverter.ToDouble(buffer, p + 40),
            };
            samples.Add(sample);
            Result.MinX = Math.Min(Result.MinX, sample.X);
            Result.MaxX = Math.Max(Result.MaxX, sample.X);
            Result.MinY = Math.Min(Result.MinY, sample.Y);
            Result.MaxY = Math.Max(Result.MaxY, sample.Y);
            Result.MinTimestamp = samples.Count == 1 ? sample.Time : Math.Min(Result.MinTimestamp, sample.Time);
            Result.MaxTimestamp = Math.Max(Result.MaxTimestamp, sample.Time);
            index = searcher.Search(buffer, p + PayloadSize, buffer.Length);
        }
    }
}
