/*
 * Holds drawing state for one archive: a vertex array format, a file reader and stream, a scratch
 * buffer sized from the archive's BlockSize, and a list of records. ApplyState picks the record at
 * an index. It reloads when the chunk index changes, or, on the current chunk when options are not
 * Visible, when the key of the fill mode differs from the one last loaded. The key is then stored
 * in lastState. EnsureCapacity reshapes a chunked cache to fit a given count. Render switches the
 * draw state to a single tint for applying uniforms and then puts it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MsfView.OpenGL;
using OpenTK.Graphics.OpenGL4;

public sealed partial class NativeSizeHolder : IDisposable
{
    /// <summary>
    /// 0x2000 is 8192 cache entries per full chunk.
    /// </summary>
    private const int ChunkCapacity = 0x2000;
    private const int FooterSize = 22;

    private readonly BlockArchive container;
    private readonly byte[] scratch;
    private VertexFormat vertexFormat;
    private PointField context;

    private bool isOpen = false;
    private IList<Record> records;
    private System.IO.BinaryReader reader;
    private System.IO.FileStream stream;

    private int currentChunk;
    private string lastState;

    public NativeSizeHolder(BlockArchive archive)
    {
        this.container = archive;
        // Sized once here, so a later change to BlockSize does not resize it.
        scratch = new byte[archive.BlockSize];
    }

    public void Dispose()
    {
        Close();
    }

    public void Close()
    {
        // Does nothing while isOpen is false, so Dispose after Close releases nothing twice.
        if (!isOpen)
            return;

        if (vertexFormat != null)
        {
            vertexFormat.Dispose();
            vertexFormat = null;
        }

        if (reader != null)
        {
            reader.Dispose();
            reader = null;
        }

        if (stream != null)
        {
            stream.Dispose();
            stream = null;
        }

        isOpen = false;
    }

    private void ApplyState(DrawState state, ViewOptions options, int index)
    {
        Record record = records[index];

        // On the same chunk a reload happens only when options are not Visible. Intensity and Rgb
        // compare lastState with fixed string-table entries, and Field compares it with the
        // caption. Any other fill mode never reloads here.
        if (currentChunk == index)
        {
            if (!options.Visible)
            {
                if (state.Fill == DrawMode.Intensity)
                {
                    if (lastState != StringTable.Get(33480))
                        LoadRecord(record, state);
                }
                else if (state.Fill == DrawMode.Rgb)
                {
                    if (lastState != StringTable.Get(33476))
                        LoadRecord(record, state);
                }
                else if (state.Fill == DrawMode.Field && lastState != state.Caption)
                {
                    LoadRecord(record, state);
                }
            }
        }
        else
        {
            // On a new chunk the cache is sized from the record's Index and the record is loaded
            // in every case before currentChunk moves.
            EnsureCapacity(record.Index);
            LoadRecord(record, state);
            currentChunk = index;
        }

        // lastState is updated whether or not a reload happened; for other fill modes it keeps its
        // previous value.
        if (state.Fill == DrawMode.Intensity)
            lastState = StringTable.Get(33480);
        else if (state.Fill == DrawMode.Rgb)
            lastState = StringTable.Get(33476);
        else if (state.Fill == DrawMode.Field)
            lastState = state.Caption;
    }

    private void EnsureCapacity(long size)
    {
        if (cacheOctree == null)
            cacheOctree = new List<PackedSizeRecord[]>();

        // e.g. size 20000 gives col 2 full chunks (16384 entries) and row 3616, so a third array
        // of 3616 is added; size 8192 gives one chunk and no remainder.
        int col = (int)(size / ChunkCapacity);

        for (int i = 0; i < col; i++)
        {
            // Full chunks that already have the right length are kept with their contents; others
            // are replaced by empty arrays.
            if (cacheOctree.Count == i)
                cacheOctree.Add(new PackedSizeRecord[ChunkCapacity]);
            else if (cacheOctree[i].Length != ChunkCapacity)
                cacheOctree[i] = new PackedSizeRecord[ChunkCapacity];
        }

        // The trim runs before the remainder is added, so an earlier partial tail chunk is always
        // dropped and rebuilt empty.
        if (cacheOctree.Count > col)
            cacheOctree.RemoveRange(col, cacheOctree.Count - col);


        int row = (int)(size % ChunkCapacity);
        if (row > 0)
        {
            cacheOctree.Add(new PackedSizeRecord[row]);
        }
    }

    private void Render(MsfView.GLViewRenderingEventArgs e, DrawState state, ViewOptions options)
    {
        // Fill and Outline are saved and restored, so the caller's state is unchanged afterward;
        // an exception from ApplyUniforms leaves the override in place.
        var oldType = state.Fill;
        var oldColor = state.Outline;

        state.Fill = DrawMode.Single;
        state.Outline = options.Tint;

        UniformApplier.ApplyUniforms(e, state, context);

        state.Fill = oldType;
        state.Outline = oldColor;
    }

    private sealed class VertexFormat : GLDrawFormat
    {

        internal VertexFormat(int vbo)
        {
            // Attributes are interleaved on binding 0. Starting from a Size of 0, they sit at
            // offsets 0 (three floats), 12 (four normalized bytes), 16 (one byte) and 17 (one
            // float), with a stride of 21.
            this.ID = GL.GenVertexArray();
            GL.BindVertexArray(this.ID);
            GL.VertexArrayAttribBinding(ID, 0, 0);
            GL.VertexArrayAttribBinding(ID, 1, 0);
            GL.VertexArrayAttribBinding(ID, 2, 0);
            GL.VertexArrayAttribBinding(ID, 3, 0);
            GL.VertexArrayAttribFormat(ID, 0, 3, VertexAttribType.Float, false, 0);
            Size += 12;
            GL.VertexArrayAttribFormat(ID, 1, 4, VertexAttribType.UnsignedByte, true, Size);
            Size += 4;
            GL.VertexArrayAttribFormat(ID, 2, 1, VertexAttribType.UnsignedByte, false, Size);
            Size += 1;
            GL.VertexArrayAttribFormat(ID, 3, 1, VertexAttribType.Float, false, Size);
            Size += 4;
            GL.EnableVertexArrayAttrib(ID, 0);
            GL.EnableVertexArrayAttrib(ID, 1);
            GL.EnableVertexArrayAttrib(ID, 2);
            GL.EnableVertexArrayAttrib(ID, 3);
            GL.BindVertexArray(0);
            // The buffer is attached only after the layout is complete, with the final Size as
            // stride.
            GL.VertexArrayVertexBuffer(ID, 0, vbo, IntPtr.Zero, Size);
        }
    }
}
