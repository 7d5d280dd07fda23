/*
 * Gathers line primitives into one shared vertex buffer, noting each one's mode, first vertex,
 * count and width; on flush, each recorded call is drawn in order with its own width.
 */
using OpenTK.Graphics.OpenGL4;

using System.Collections.Generic;
using System.Drawing;
using Msf.Geometry;

internal partial class LineBatch : ColorBuffer
{
    internal bool HasRoom(int count)
    {
        // Example: with 10 vertices stored, adding 5 fits only if MaxVertices is at least 15.
        return VertexCount + count <= LineBatch.MaxVertices;
    }

    internal void AddPrimitive(PrimitiveType mode, IEnumerable<Point3> points, int count, Color color, float width, int limit)
    {
        if (!this.HasRoom(count))
        {
            // A primitive that does not fit is dropped silently.
            return;
        }

        // VertexCount is read before appending, so First is this primitive's starting offset.
        this.drawCalls.Add(new LineBatch.DrawCall(mode, VertexCount, count, width, limit));
        foreach (Point3 point in points)
        {
            this.AddVertex(point, color);
        }
    }

    protected override void OnFlush()
    {
        foreach (LineBatch.DrawCall call in this.drawCalls)
        {
            // Line width is global GL state, so it is set before each draw.
            GL.LineWidth(call.Width);
            GL.DrawArrays(call.Mode, call.First, call.Count);
        }
    }

    private readonly partial struct DrawCall
    {
        internal DrawCall(PrimitiveType mode, int first, int count, float width, int limit)
        {
            this.mode = mode;
            this.first = first;
            this.count = count;
            this.width = width;
            this.limit = limit;
        }

        internal PrimitiveType Mode => this.mode;

        internal int First => this.first;

        internal int Count => this.count;

        internal float Width => this.width;

        internal int Limit => this.limit;
    }
}
