using System;

/// <summary>
/// The state of ChunkCache2 (a chunk cache over a scan cloud file, filtered by the enabled
/// segments): the cloud, segments, file size, chosen chunks, the point-record buffer and the
/// display ratios.
/// </summary>
internal sealed partial class ChunkCache2
{
    private readonly ScanCloud Index;
    private readonly SegmentList Chunks;
    private readonly long FileSize;
    private readonly ChunkIndexTable? Param;
    private readonly (int XCount, int YCount, int Epsg) ParamBounds;
    private readonly byte[] _chunkBuffer;
    private readonly int _maxCacheAbsolactSize;
    private double _minRatio;
    private double _maxRatio;
    private double _ratio;
    private bool _isEnabled;
    private IDisposable _currentChunk;
    private IDisposable _chunkReader;

    /// <summary>The record of the current chunk in the buffer.</summary>
    private int ChunkIndex;

    /// <summary>
    /// One cached chunk record: which chunk, and where its points sit in the cache.
    /// </summary>
    internal partial struct ChunkRecord
    {
        internal static readonly int Size;

        internal int Chunk;
        internal int Slot;
        internal int Count;
    }

    /// <summary>
    /// The point layout a chunk cache reads: Point.Stride bytes per point.
    /// </summary>
    private struct PointCache
    {
        internal ChunkLayout.ChunkFormat Point;
    }
}

/// <summary>
/// One block of rows in a chunk: its first record and record count.
/// </summary>
internal partial struct BlockHeader
{
    internal static readonly int Size;

    internal int Start;
    internal int Count;
}
