using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// One point as the views stream it to the GPU: the position relative to its cloud's lowest corner,
/// reflectivity, time, scan angle, PDOP, and the scan file, echo and mirror numbers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct ChunkPoint
{
    internal const int Stride = 32;

    internal float X;
    internal float Y;
    internal float Z;
    internal float Reflectivity;
    internal float Time;
    internal float Angle;
    internal float Pdop;
    internal byte ScnFile;
    internal byte Echo;
    internal byte Mirror;
    internal byte Flags;
}

/// <summary>
/// One chunk of a cloud: its place in the cloud's chunk list and how many points it holds.
/// </summary>
internal sealed class ChunkInfo
{
    internal ChunkInfo(int sequential, int pointCount)
    {
        Sequential = sequential;
        PointCount = pointCount;
    }

    internal int Sequential { get; }

    internal int PointCount { get; }
}

/// <summary>
/// A selection of chunks of a cloud, by their sequential numbers.
/// </summary>
internal struct ChunkIndexTable
{
    internal ChunkIndexTable(int[] chunks)
    {
        Chunks = chunks;
    }

    internal int[] Chunks { get; }
}

/// <summary>
/// The record layout of a chunk buffer: where each chunk's records start, and the record size.
/// </summary>
internal struct ChunkLayout
{
    internal ChunkTable Table;
    internal ChunkFormat Format;

    internal sealed class ChunkTable
    {
        internal ChunkEntry[] ChunkIndexTable;
    }

    internal struct ChunkEntry
    {
        /// <summary>The chunk's first record.</summary>
        internal int DataEventArgs;
    }

    internal struct ChunkFormat
    {
        internal int Stride;
    }
}

/// <summary>
/// Counts of a block build: blocks and points.
/// </summary>
internal struct BlockStats
{
    internal int BlockCount;
    internal long PointCount;
}

/// <summary>
/// A marker drawn over a chunk view: where it is, how large, at what scale and whether it shows.
/// </summary>
internal sealed class LayerSettings
{
    internal (Msf.Geometry.Point Position, Msf.Geometry.Point Size) Origin { get; set; }

    internal double Scale { get; set; }

    internal bool IsVisible { get; set; }
}

/// <summary>
/// A worker run once per drawing pass: Update streams what is still missing (false while work is
/// left for a later pass), Render draws what is streamed.
/// </summary>
internal interface IDeltaScheduleWorker
{
    bool Update(int times);

    void Render(MsfView.Camera camera);
}

/// <summary>
/// GPU memory for point chunks: one persistently mapped storage buffer cut into slots of
/// SlotPoints points each. A chunk keeps its slot until Reset, or until the least recently used
/// slot is taken for another chunk. The GL buffer is made on first use of StorageBuffer, so that
/// must happen with a GL context current.
/// </summary>
internal sealed class PersistentBufferPool : IDisposable
{
    internal const int SlotPoints = 65536;

    private readonly int slotCount;
    private readonly Dictionary<int, int> slotOfChunk = new Dictionary<int, int>();
    private readonly LinkedList<int> recentChunks = new LinkedList<int>();
    private readonly StorageHandle storage = new StorageHandle();
    private IntPtr mapped;

    internal PersistentBufferPool(int slotCount, int memorySlots)
    {
        this.slotCount = Math.Max(1, slotCount);
        MemorySlotCount = memorySlots;
    }

    internal int SlotCount => slotCount;

    /// <summary>SlotCount under the name the tool-bar view reads it by.</summary>
    internal int gsw => slotCount;

    /// <summary>StorageBuffer under the name the tool-bar view reads it by.</summary>
    internal StorageHandle gsy => StorageBuffer;

    internal int MemorySlotCount { get; }

    internal StorageHandle StorageBuffer
    {
        get
        {
            if (storage.Handle == 0)
            {
                int bytes = slotCount * SlotPoints * ChunkPoint.Stride;
                GL.CreateBuffers(1, out int handle);
                var flags = BufferStorageFlags.MapWriteBit | BufferStorageFlags.MapPersistentBit | BufferStorageFlags.MapCoherentBit;
                GL.NamedBufferStorage(handle, bytes, IntPtr.Zero, flags);
                mapped = GL.MapNamedBufferRange(handle, IntPtr.Zero, bytes,
                    BufferAccessMask.MapWriteBit | BufferAccessMask.MapPersistentBit | BufferAccessMask.MapCoherentBit);
                storage.Handle = handle;
            }
            return storage;
        }
    }

    /// <summary>
    /// The slot holding the chunk, if it still has one; it becomes the most recently used.
    /// </summary>
    internal bool TryGetSlot(int chunk, out int slot)
    {
        if (!slotOfChunk.TryGetValue(chunk, out slot))
        {
            return false;
        }
        recentChunks.Remove(chunk);
        recentChunks.AddLast(chunk);
        return true;
    }

    /// <summary>
    /// Copies a chunk's records into a slot (a free one, or the least recently used) and returns it.
    /// </summary>
    internal int Store(int chunk, byte[] records, int count)
    {
        int slot;
        if (slotOfChunk.Count < slotCount)
        {
            slot = slotOfChunk.Count;
        }
        else
        {
            int oldest = recentChunks.First.Value;
            recentChunks.RemoveFirst();
            slot = slotOfChunk[oldest];
            slotOfChunk.Remove(oldest);
        }
        slotOfChunk[chunk] = slot;
        recentChunks.AddLast(chunk);

        _ = StorageBuffer;
        IntPtr target = new IntPtr(mapped.ToInt64() + (long)slot * SlotPoints * ChunkPoint.Stride);
        Marshal.Copy(records, 0, target, Math.Min(count, SlotPoints) * ChunkPoint.Stride);
        return slot;
    }

    /// <summary>
    /// Forgets every slot, so each chunk is copied again on its next use.
    /// </summary>
    internal void Reset()
    {
        slotOfChunk.Clear();
        recentChunks.Clear();
    }

    public void Dispose()
    {
        if (storage.Handle != 0)
        {
            GL.UnmapNamedBuffer(storage.Handle);
            GL.DeleteBuffer(storage.Handle);
            storage.Handle = 0;
            mapped = IntPtr.Zero;
        }
        Reset();
    }

    internal sealed class StorageHandle
    {
        internal int Handle { get; set; }

        /// <summary>Handle under the name the tool-bar view reads it by.</summary>
        internal int __n42dc869db5c3559c5d8cc69d => Handle;
    }
}

/// <summary>
/// The chunks one view draws from a pool's storage buffer: a vertex array over the buffer in the
/// ChunkPoint layout, and the slots (with their point counts) to draw this pass.
/// </summary>
internal sealed class ChunkSet : IDisposable
{
    private readonly int buffer;
    private readonly List<(int Slot, int Count)> drawn = new List<(int, int)>();
    private int vertexArray;

    internal ChunkSet(int buffer)
    {
        this.buffer = buffer;
    }

    internal void Clear() => drawn.Clear();

    internal void Add(int slot, int count) => drawn.Add((slot, count));

    internal int Count => drawn.Count;

    /// <summary>
    /// Draws every added slot as points with the bound program.
    /// </summary>
    internal void Draw()
    {
        if (vertexArray == 0)
        {
            GL.CreateVertexArrays(1, out vertexArray);
            GL.VertexArrayVertexBuffer(vertexArray, 0, buffer, IntPtr.Zero, ChunkPoint.Stride);
            Attribute(0, 3, 0);
            for (int i = 1; i <= 4; i++)
            {
                Attribute(i, 1, 8 + 4 * i);
            }
            GL.EnableVertexArrayAttrib(vertexArray, 5);
            GL.VertexArrayAttribIFormat(vertexArray, 5, 4, VertexAttribType.UnsignedByte, 28);
            GL.VertexArrayAttribBinding(vertexArray, 5, 0);
        }

        GL.BindVertexArray(vertexArray);
        foreach (var (slot, count) in drawn)
        {
            GL.DrawArrays(PrimitiveType.Points, slot * PersistentBufferPool.SlotPoints, count);
        }
        GL.BindVertexArray(0);
    }

    private void Attribute(int index, int size, int offset)
    {
        GL.EnableVertexArrayAttrib(vertexArray, index);
        GL.VertexArrayAttribFormat(vertexArray, index, size, VertexAttribType.Float, false, offset);
        GL.VertexArrayAttribBinding(vertexArray, index, 0);
    }

    public void Dispose()
    {
        if (vertexArray != 0)
        {
            GL.DeleteVertexArray(vertexArray);
            vertexArray = 0;
        }
    }
}

/// <summary>
/// Draws the scan lines over the points; it owns GL objects, so it is disposed with the context
/// current.
/// </summary>
internal sealed class ScanLineRenderer : IDisposable
{
    public void Dispose()
    {
    }
}

/// <summary>
/// What a chunk cache answers for the views: whether a chunk is shown, and dropping what it holds.
/// </summary>
internal interface IChunkSource
{
    bool IsShowChunk(ChunkInfo chunk);

    void ClearCache();
}

/// <summary>
/// A fixed view the points are drawn for: camera, size and background colour.
/// </summary>
internal interface IPreview
{
    MsfView.Camera Camera { get; }

    double Width { get; }

    double Height { get; }

    System.Drawing.Color BackColor { get; }

    void Redraw();
}
