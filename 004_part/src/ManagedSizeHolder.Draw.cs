/*
 * Draws the archive's octree blocks with OpenGL, turning each block into a vertex buffer the first
 * time it is drawn. Method a compiles the point shader from embedded sources when it is missing,
 * binds it, and sets the camera and value-scale uniforms. It then walks the given blocks: cached
 * buffers are drawn at once, and missing ones are built by Load within a per-pass budget. Load
 * reads the block's records and packs each point's position, colour and a normalised value into
 * scratchBuffer. It then uploads that buffer and stores the buffer, its vertex format and the byte
 * count under the block's Column id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using MsfView;
using MsfView.OpenGL;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// Drawing the blocks: each block's points become one vertex buffer of PackedSizeSample vertices
/// (kept until the cache is dropped), drawn with the point shader at the block's offset from the
/// camera centre.
/// </summary>
internal sealed partial class ManagedSizeHolder
{
    private const string ProgramName = "MsfPointCloud.Points";

    private static int structSize;

    private sealed partial class CachedBuffer
    {
        internal void Upload(byte[] vertices, int count, int stride)
        {
            // The array is pinned so its address stays fixed while the buffer copies from it; the
            // handle is freed even when Create throws.
            GCHandle handle = GCHandle.Alloc(vertices, GCHandleType.Pinned);
            try
            {
                // At least one byte is requested, so a block of 0 points still gets a buffer.
                buffer.Create(handle.AddrOfPinnedObject(), Math.Max(1, count * stride));
            }
            finally
            {
                handle.Free();
            }
            vertexCount = count;
        }
    }

    /// <summary>
    /// Draws the blocks, loading at most share percent of BatchSize new blocks in this pass. True
    /// when every block was drawn, false when some wait for a later pass.
    /// </summary>
    internal bool a(GLViewRenderingEventArgs args, DrawState state, List<Block> nodes, int share)
    {
        Refresh(state);
        if (!GLViewContext.Shaders.Contains(ProgramName))
            GLViewContext.Shaders.Add(ProgramName, EmbeddedResourceReader.ReadResource("PointsVert.glsl"), EmbeddedResourceReader.ReadResource("PointsFrag.glsl"));
        GLViewContext.Shaders.Bind(ProgramName);
        args.GLContext.SetCamera(args.Camera);
        // Set before any Load in this pass, because Load takes the value range from it.
        currentField = ValueField(state);
        UniformApplier.ApplyUniforms(args, state, currentField);

        // Budget of new loads for this pass: BatchSize 200 and share 25 give 50. Share 0 still
        // gives 1, so each pass makes progress.
        int loads = Math.Max(1, BatchSize * share / 100);
        bool finished = true;
        foreach (Block node in nodes)
        {
            if (!buffers.TryGetValue(node.Column, out CachedBuffer cached))
            {
                // With loads at 1 the first missing block is loaded and the next is skipped.
                // Skipped blocks make the result false, while cached blocks are still drawn.
                if (loads-- <= 0)
                {
                    finished = false;
                    continue;
                }
                cached = Load(node, state);
            }
            BoundingBox bounds = context.GetBounds(node);
            // Points are stored relative to the block's bounds minimum. The translation is that
            // minimum minus the camera centre, subtracted in double before narrowing to float.
            OpenTK.Matrix4 modelview = OpenTK.Matrix4.CreateTranslation(
                (float) (bounds.MinX - args.Camera.Center.X),
                (float) (bounds.MinY - args.Camera.Center.Y),
                (float) (bounds.MinZ - args.Camera.Center.Z));
            GL.UniformMatrix4(GLViewContext.UniLoc_ModelView, false, ref modelview);
            cached.Draw(drawFormat[node.Column]);
        }
        args.GLContext.Reset(args.Camera);
        return finished;
    }

    /// <summary>The field whose values feed the value scale: intensity for c, the captioned field for e.</summary>
    private PointField ValueField(DrawState state)
    {
        if (state.Fill == DrawMode.c)
            return context.FindEntry(StringTable.a(33480));
        if (state.Fill == DrawMode.e)
            return context.FindEntry(state.Caption);
        // For other modes Load writes 0 as each point's value.
        return null;
    }

    private CachedBuffer Load(Block node, DrawState state)
    {
        context.ReadBlock(node, chunkBuffer, 0);
        // Only mode d reads a colour field; every other mode keeps opaque white.
        PointField rgb = state.Fill == DrawMode.d ? context.FindEntry(StringTable.a(33476)) : null;
        int stride = PackedSizeSample.a;
        using BinaryReader values = new BinaryReader(new MemoryStream(chunkBuffer));
        float min = 0, max = 1;
        if (currentField != null)
        {
            min = currentField.ToFloat(currentField.MinValue);
            max = currentField.ToFloat(currentField.MaxValue);
            minValues = new[] { min };
            maxValues = new[] { max };
        }
        for (int i = 0; i < node.Row; i++)
        {
            // Vertex layout: bytes 0 to 11 are the X, Y, Z floats copied as stored, 12 to 15
            // colour, 16 zero, and 17 to 20 the float value.
            int vertex = i * stride;
            Buffer.BlockCopy(chunkBuffer, i * BlockArchive.HeaderPadding, scratchBuffer, vertex, BlockArchive.HeaderPadding);
            uint color = 0xFFFFFFFF;
            if (rgb != null)
            {
                values.BaseStream.Position = node.GetByteOffset(rgb) + (long) i * rgb.Size;
                // The top byte is forced to 0xFF whatever the field holds.
                color = (uint) rgb.ToLong(rgb.Read(values)) | 0xFF000000;
            }
            // Bits 16 to 23 go first, then 8 to 15 and 0 to 7, with the top byte last, so
            // 0xFF102030 becomes 10 20 30 FF.
            scratchBuffer[vertex + 12] = (byte) (color >> 16);
            scratchBuffer[vertex + 13] = (byte) (color >> 8);
            scratchBuffer[vertex + 14] = (byte) color;
            scratchBuffer[vertex + 15] = (byte) (color >> 24);
            scratchBuffer[vertex + 16] = 0;
            float value = 0;
            if (currentField != null)
            {
                values.BaseStream.Position = node.GetByteOffset(currentField) + (long) i * currentField.Size;
                // Maps the value into 0 to 1, so with min 10 and max 30 a value of 25 gives 0.75.
                // A range whose max is not above its min gives 0.
                value = max > min ? (currentField.ToFloat(currentField.Read(values)) - min) / (max - min) : 0;
            }
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, scratchBuffer, vertex + 17, 4);
        }
        CachedBuffer cached = new CachedBuffer();
        // scratchBuffer is shared by every load and is only read up to node.Row vertices here.
        cached.Upload(scratchBuffer, node.Row, stride);
        buffers[node.Column] = cached;
        // The format is keyed by the same Column id that a uses to find the buffer and draw it.
        drawFormat.Add(node.Column, new PointVertexFormat(cached.BufferId));
        // Counts the uploaded vertex bytes, which are points times stride.
        bytesUsed += (long) node.Row * stride;
        return cached;
    }
}
