/*
 * Holds an ordered list of SegmentRange values and stores it in a binary file, by default
 * ScanBlockinfo.dat in a data folder. The format is an Int32 count followed, for each range, by a
 * Boolean enabled flag and two Int64 values, start ticks then end ticks. LoadFromFile reads fields
 * in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;

class SegmentList
{
    private readonly List<SegmentRange> _scanBlocks = new List<SegmentRange>();
    internal int Count
    {
        get { return _scanBlocks.Count; }
    }

    /// <summary>
    /// Returns the backing list itself, so changes made through it alter this object and what
    /// SaveToFile writes.
    /// </summary>
    internal IList<SegmentRange> Items
    {
        get { return _scanBlocks; }
    }

    internal static SegmentList LoadFromFolder(string dataPath)
    {
        return LoadFromFile(Path.Combine(dataPath, "ScanBlockinfo.dat"));
    }

    internal static SegmentList LoadFromFile(string filePath)
    {
        SegmentList result = new SegmentList();
        // A missing file gives an empty list rather than an error. A file shorter than its count
        // says makes BinaryReader throw EndOfStreamException.
        if(File.Exists(filePath))
        {
            FileStream fileStream = null;
            try
            {
                fileStream = File.OpenRead(filePath);
                using (BinaryReader binaryReader = new BinaryReader(fileStream))
                {
                    // Disposing the reader closes the stream, so the local is cleared. The finally
                    // block then disposes the stream only if the reader constructor failed.
                    fileStream = null;
                    int count = binaryReader.ReadInt32();
                    for (int num = 0; num < count; num++)
                    {
                        SegmentRange item = new SegmentRange(binaryReader.ReadBoolean(), binaryReader.ReadInt64(), binaryReader.ReadInt64());
                        result._scanBlocks.Add(item);
                    }
                    return result;
                }
            }
            finally
            {
                fileStream?.Dispose();
            }
        }
        return result;
    }

    internal void SaveToFolder(string dataFolder)
    {
        SaveToFile(Path.Combine(dataFolder, "ScanBlockinfo.dat"));
    }

    internal void SaveToFile(string filePath)
    {
        FileStream fileStream = null;
        try
        {
            // File.Create truncates any existing file, so the written content fully replaces the
            // old list.
            fileStream = File.Create(filePath);
            using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
            {
                fileStream = null;
                binaryWriter.Write(_scanBlocks.Count);
                foreach (var item in _scanBlocks)
                {
                    binaryWriter.Write(item.IsEnabled);
                    binaryWriter.Write(item.StartTicks);
                    binaryWriter.Write(item.EndTicks);
                }
            }
        }
        finally
        {
            fileStream?.Dispose();
        }
    }

    internal void Add(SegmentRange argNewScanBlock)
    {
        _scanBlocks.Add(argNewScanBlock);
    }

    internal void RemoveSegment(int idx)
    {
        _scanBlocks.RemoveAt(idx);
    }

    internal void ClearSegments()
    {
        _scanBlocks.Clear();
    }

    internal void SortByStart()
    {
        // List.Sort is not stable, so ranges with equal StartTicks may change their relative
        // order.
        _scanBlocks.Sort((left, right) => left.StartTicks.CompareTo(right.StartTicks));
    }
}
