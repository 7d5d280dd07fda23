/*
 * Accumulates coloured triangles in a shared vertex buffer and draws all of them with one triangle
 * draw call when flushed.
 */
using System.Drawing;

using OpenTK.Graphics.OpenGL4;

internal partial class TriangleBatch : ColorBuffer
{
    internal TriangleBatch(in BatchConfig config)
        : base(in config)
    {
    }

    /// <summary>
    /// Full only at exactly MaxTriangles; AddTriangle does no check, so IsFull is tested before
    /// adding.
    /// </summary>
    internal bool IsFull => this.triangleCount == TriangleBatch.MaxTriangles;

    internal void AddTriangle(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, Color color)
    {
        this.AddVertex(x1, y1, z1, color);
        this.AddVertex(x2, y2, z2, color);
        this.AddVertex(x3, y3, z3, color);

        this.triangleCount++;
    }

    protected override void OnFlush()
    {
        GL.DrawArrays(PrimitiveType.Triangles, 0, VertexCount);
    }
}
