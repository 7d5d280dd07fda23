/*
 * Writes series data through a BinaryWriter with the same entry layout as RecordWriter: a
 * length-prefixed name, an int tag and a pair of values. Dispose releases the writer once and then
 * clears it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class SeriesWriter : IDisposable
{
    internal RangeTracker PrimaryTracker { get; }

    internal RangeTracker SecondaryTracker { get; }

    public void Dispose()
    {
        if (_writer != null)
        {
            _writer.Dispose();
            _writer = null;
        }
    }

    private const int Delta = 5000000;
    private const int HeaderSize = 640;
    private readonly long _timestampNow;
    private readonly double _distUnit;
    private BinaryWriter _writer;
    private long _savedTimestamp;
    private double _savedX;
    private long _bufferedCount;
    private static readonly int srcs;

    private void WriteFooter(string name)
    {
        _writer.Write(name);
        _writer.Write(8);
        _writer.Write(0f);
        _writer.Write(0f);
    }

    private void WriteHeader(string name)
    {
        _writer.Write(name);
        _writer.Write(0);
        _writer.Write((byte)0);
        _writer.Write((byte)0);
    }

    /// <summary>
    /// Reads an eight-byte double from the buffer at index and writes it narrowed to a four-byte
    /// float, losing precision beyond single. The returned 8 is the number of source bytes
    /// consumed, so the caller can advance index.
    /// </summary>
    private int WriteFooter(int index, ref RecordBuffer written)
    {
        double x = BitConverter.ToDouble(
                written.bytes, index);

        _writer.Write((float)x);

        return 8;
    }

    [StructLayout(LayoutKind.Auto)]
    private struct RecordBuffer
    {
        public byte[] bytes;
        public SeriesWriter owner;
    }
}
