/*
 * Holds the state for reading scan-cloud point data in chunks. The constructor stores the index,
 * segment list, file size and optional table. It takes grid bounds and the EPSG code from the
 * index, allocates a chunk buffer, and turns the cache size into a record count. Dispose releases
 * the current chunk and the reader. ExistParamInChunk tests a value against the enabled segments,
 * and GetX turns a layer into a pointer within point data.
 */
using ChunkBounds = (int XCount, int YCount, int Epsg);
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

internal sealed partial class ChunkCache2 : IChunkSource, IDisposable
{
    internal ChunkCache2(ScanCloud index, int cacheSize,SegmentList chunks, long fileSize,ChunkIndexTable? param)
    {
        Index = index;
        Chunks=chunks;
        FileSize= fileSize;
        Param = param;
        ParamBounds = new ChunkBounds((int)index.Param.Grid.XCount, (int)index.Param.Grid.YCount, (int)index.Origin.Epsg);
        // The buffer holds 65536 chunks of DataChunkSize bytes, so a chunk size of 16 gives
        // 1,048,576 bytes.
        _chunkBuffer = new byte[index.DataChunkSize * 65536];
        // cacheSize is in megabytes and becomes a count of records: 64 MB with a 32-byte record
        // gives 64*1048576/32 = 2,097,152.
        _maxCacheAbsolactSize = (cacheSize * 1024 * 1024) / ChunkRecord.Size;
    }
    internal double MinRatio
    {
        private get { return _minRatio; }
        set { _minRatio = value; }
    }
    internal double MaxRatio
    {
        private get { return _maxRatio; }
        set { _maxRatio = value; }
    }
    internal double Ratio
    {
        private get { return _ratio; }
        set { _ratio = value; }
    }
    internal bool IsEnabled
    {
        private get { return _isEnabled; }
        set { _isEnabled = value; }
    }
    public void Dispose()
    {
        _currentChunk?.Dispose();
        _currentChunk = null;
        _chunkReader?.Dispose();
        _chunkReader = null;
    }
    public bool IsShowChunk(ChunkInfo chunk)
    {
        return true;
    }
    public void ClearCache()
    {
    }
    private bool ExistParamInChunk(float minX)
    {
        // Both tick bounds are shifted down by FileSize and compared inclusively, and disabled
        // segments are skipped. An empty list gives false.
        return Chunks.Items.Any(c => c.IsEnabled && c.StartTicks - FileSize <= minX && c.EndTicks - FileSize >= minX);
    }
    unsafe byte* GetX(byte* pointHeader, int layer, ref PointCache cache)
    {
        // The offset is in strides: ChunkIndex plus the layer's chunk offset, multiplied by the
        // point stride and added to the header pointer.
        return pointHeader + (ChunkIndex + Index.LayerChunks[layer].Offset) * cache.Point.Stride;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal partial struct ChunkRecord
    {
        static ChunkRecord()
        {
            // Pack = 1 leaves no padding, so Size is the exact byte length that the cache-size
            // division uses.
            Size = Marshal.SizeOf(typeof(ChunkRecord));
        }
    }
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal partial struct BlockHeader
{
    static BlockHeader()
    {
        Size = Marshal.SizeOf(typeof(BlockHeader));
    }
}
