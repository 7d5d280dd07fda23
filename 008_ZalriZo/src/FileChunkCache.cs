/*
 * Pairs a render host with a chunk source. The host can raise its inherited before-rendering step
 * on demand. The chunk source stores its collaborators and gives each instance its own chunk
 * buffer, while a static block buffer is allocated once for all instances.
 */
using System;
using System.Collections.Concurrent;

class RenderHost : IRedrawable
{
    internal void RaiseBeforeRendering()
    {
        // Calling base skips the empty override below, so the inherited work runs when this is
        // raised.
        base.OnBeforeRendering();
    }

    protected override void OnBeforeRendering()
    {
    }
}
sealed partial class FileChunkCache : IChunkSource, IDisposable
{
    internal FileChunkCache(ScanCloud index,PersistentBufferPool param,ChunkSet chunks,int cacheSize,RenderHost originalOrigin)
    {
        this._index = index;
        this._param = param;
        this._chunks = chunks;
        this._cacheSize = cacheSize;
        this._originalOrigin= originalOrigin;
        if (_buffer == null) _buffer = new byte[index.DataChunkSize * 65536];
    }
    public void Dispose()
    {
        _point?.Dispose();
    }
    public bool IsShowChunk(ChunkInfo chunk)
    {
        return true;
    }
    public void ClearCache()
    {
        _param?.Reset();
    }
    static FileChunkCache()
    {
        // Room for 65536 block headers.
        _blockBufferSize = BlockHeader.Size * 65536;
        _blockBuffer = new byte[_blockBufferSize];
    }
}
