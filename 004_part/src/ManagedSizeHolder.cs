/*
 * Caches GPU point buffers keyed by an integer and keeps the shared GLDrawFormats in step with
 * that cache. Refresh drops the whole cache when Dirty is set, when the Fill mode's source key
 * changes, or, for other modes, when bytesUsed passes 1 GiB. ReleaseBuffers is the single place
 * that empties the cache. It removes each key from drawFormat before disposing the buffer and
 * resets the byte count. PointVertexFormat describes the interleaved vertex layout that
 * CachedBuffer.Draw uses.
 */
using MsfView.OpenGL;
using OpenTK.Graphics.OpenGL4;
using System;
using System.Collections.Generic;

internal sealed partial class ManagedSizeHolder : IDisposable
{
    private sealed partial class CachedBuffer : IDisposable
    {
        private readonly GLBuffer buffer = new GLBuffer(BufferTarget.ArrayBuffer);

        private int vertexCount;

        internal int BufferId => buffer.ID;

        public void Dispose()
        {
            buffer.Dispose();
        }

        /// <summary>
        /// Binds the buffer and then the format, draws vertexCount points from vertex 0, and
        /// unbinds in reverse order. The format's layout must match the bytes stored in the buffer.
        /// </summary>
        internal void Draw(GLDrawFormat format)
        {
            buffer.Bind();
            format.Bind();
            GL.DrawArrays(PrimitiveType.Points, 0, vertexCount);
            GLDrawFormat.Unbind();
            buffer.Unbind();
        }
    }

    private sealed class PointVertexFormat : GLDrawFormat
    {
        /// <summary>
        /// Builds a 21-byte interleaved layout by adding each attribute's size to Size: three
        /// floats at offset 0, four normalized bytes at 12 read as 0 to 1, one raw byte at 16, and
        /// one float at 17.
        /// </summary>
        internal PointVertexFormat(int bufferId)
        {
            base.ID = GL.GenVertexArray();
            GL.BindVertexArray(base.ID);
            // All four attributes read from binding point 0, so they come from one interleaved
            // buffer.
            GL.VertexArrayAttribBinding(base.ID, 0, 0);
            GL.VertexArrayAttribBinding(base.ID, 1, 0);
            GL.VertexArrayAttribBinding(base.ID, 2, 0);
            GL.VertexArrayAttribBinding(base.ID, 3, 0);
            GL.VertexArrayAttribFormat(base.ID, 0, 3, VertexAttribType.Float, normalized: false, 0);
            base.Size += 12;
            GL.VertexArrayAttribFormat(base.ID, 1, 4, VertexAttribType.UnsignedByte, normalized: true, base.Size);
            base.Size += 4;
            GL.VertexArrayAttribFormat(base.ID, 2, 1, VertexAttribType.UnsignedByte, normalized: false, base.Size);
            base.Size += 1;
            GL.VertexArrayAttribFormat(base.ID, 3, 1, VertexAttribType.Float, normalized: false, base.Size);
            base.Size += 4;
            GL.EnableVertexArrayAttrib(base.ID, 0);
            GL.EnableVertexArrayAttrib(base.ID, 1);
            GL.EnableVertexArrayAttrib(base.ID, 2);
            GL.EnableVertexArrayAttrib(base.ID, 3);
            GL.BindVertexArray(0);
            // Attaches the buffer with stride Size, so this call must follow the offset arithmetic
            // above; an earlier call would use a stride of zero.
            GL.VertexArrayVertexBuffer(base.ID, 0, bufferId, IntPtr.Zero, base.Size);
        }
    }

    private const float ScaleLimit = 1350f;

    /// <summary>
    /// 1073741824 bytes is 1 GiB, the point at which non-source fill modes drop the cache.
    /// </summary>
    private const long MemoryLimitBytes = 1073741824L;

    private const int TagFirst = 43;

    private const int TagSecond = 44;

    private const int TagThird = 45;

    private const int TagFourth = 47;

    private const int BatchSize = 200;

    private readonly BlockArchive context;

    private readonly GLDrawFormats drawFormat;

    private readonly Dictionary<int, CachedBuffer> buffers = new Dictionary<int, CachedBuffer>();

    private readonly byte[] chunkBuffer;

    /// <summary>
    /// Holds 65536 entries of PackedSizeSample.a bytes each.
    /// </summary>
    private readonly byte[] scratchBuffer = new byte[65536 * PackedSizeSample.a];

    private long bytesUsed;

    private PointField currentField;

    private string currentSource = string.Empty;

    private float[] minValues;

    private float[] maxValues;

    private bool dirty;

    internal bool Dirty
    {
        get
        {
            return dirty;
        }
        set
        {
            dirty = value;
        }
    }

    internal ManagedSizeHolder(BlockArchive archive, GLDrawFormats drawFormats)
    {
        context = archive;
        drawFormat = drawFormats;
        // Sized to hold 65536 entries of archive.BlockSize bytes each.
        chunkBuffer = new byte[65536 * archive.BlockSize];
    }

    public void Dispose()
    {
        ReleaseBuffers();
    }

    /// <summary>
    /// Dirty takes precedence: it clears the cache, resets the flag and returns, so no other check
    /// runs on that call. For DrawMode.e with Caption "A" and then "B", the cache is cleared once
    /// and "B" is recorded. Later calls with "B" keep the buffers.
    /// </summary>
    private void Refresh(DrawState state)
    {
        if (Dirty)
        {
            ReleaseBuffers();
            Dirty = false;
            return;
        }

        if (state.Fill == DrawMode.c)
        {
            if (currentSource != StringTable.a(33480))
            {
                ReleaseBuffers();
                currentSource = StringTable.a(33480);
            }
        }
        else if (state.Fill == DrawMode.d)
        {
            if (currentSource != StringTable.a(33476))
            {
                ReleaseBuffers();
                currentSource = StringTable.a(33476);
            }
        }
        else if (state.Fill == DrawMode.e)
        {
            if (currentSource != state.Caption)
            {
                ReleaseBuffers();
                currentSource = state.Caption;
            }
        }
        else if (bytesUsed > MemoryLimitBytes)
        {
            ReleaseBuffers();
        }
    }

    private void ReleaseBuffers()
    {
        foreach (KeyValuePair<int, CachedBuffer> item in buffers)
        {
            drawFormat.Remove(item.Key);
            item.Value.Dispose();
        }

        buffers.Clear();
        // Resetting the count keeps the 1 GiB check in Refresh from firing again on an empty
        // cache.
        bytesUsed = 0L;
    }
}
