using System.Collections.Generic;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// Polylines and convex polygons of any width and type, each drawn by its own call.
/// </summary>
internal partial class LineBatch
{
    internal const int MaxVertices = 8192;

    private readonly List<LineBatch.DrawCall> drawCalls = new List<LineBatch.DrawCall>();

    internal LineBatch(in BatchConfig config) : base(in config)
    {
    }

    private readonly partial struct DrawCall
    {
        private readonly PrimitiveType mode;
        private readonly int first;
        private readonly int count;
        private readonly float width;
        private readonly int limit;
    }
}

/// <summary>
/// Filled triangles of one colour each.
/// </summary>
internal partial class TriangleBatch
{
    internal const int MaxTriangles = 4096;

    private int triangleCount;
}
