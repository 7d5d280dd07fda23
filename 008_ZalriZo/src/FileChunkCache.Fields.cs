using System;

/// <summary>
/// The state of FileChunkCache (the chunk cache the tool-bar view reads a scan cloud with).
/// </summary>
sealed partial class FileChunkCache
{
    private static readonly int _blockBufferSize;
    private static readonly byte[] _blockBuffer;
    private readonly ScanCloud _index;
    private readonly PersistentBufferPool _param;
    private readonly ChunkSet _chunks;
    private readonly int _cacheSize;
    private readonly RenderHost _originalOrigin;
    private readonly byte[] _buffer;
    private IDisposable _point;
}
