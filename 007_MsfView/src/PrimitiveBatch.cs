internal partial class PrimitiveBatch : BatchBase
{
    internal bool HasRoom(int vertexCount) => a_ + vertexCount <= j;

    internal void AddPrimitives(OpenTK.Graphics.OpenGL4.PrimitiveType mode, System.Collections.Generic.IList<Vertex> vertices, System.Drawing.Color color, float width, int layer)
    {
        // A list that does not fit is dropped whole and silently, not split, so callers should
        // check HasRoom first.
        if (
            !HasRoom(vertices.Count)
        )
        {
            return;
        }

        // Recorded before the loop, so FirstVertex holds a_ as it stood before these vertices; for
        // example a_ of 10 with four vertices gives FirstVertex 10, VertexCount 4.
        k.Add(new(mode, a_ ,vertices.Count ,width ,layer));
        for (int index = 0; index < vertices.Count; index++)
        {
            Vertex vertex = vertices[index];
            b(in vertex, color);
        }
    }

    private readonly partial struct DrawCall
    {
        /// <summary>
        /// One recorded DrawArrays range together with the width and layer it was added with.
        /// </summary>
        internal DrawCall(OpenTK.Graphics.OpenGL4.PrimitiveType mode, int firstVertex, int vertexCount, float width, int layer)
        {
            a = mode;
            b = firstVertex;
            c = vertexCount;
            d = width;
            e = layer;
        }
        internal OpenTK.Graphics.OpenGL4.PrimitiveType Mode => a;
        internal int FirstVertex => b;

        internal int VertexCount => c;

        internal float Width => d;

        internal int Layer => e;
    }
    protected override void Draw()
    {
        foreach (DrawCall call in k)
        {
            // GL.LineWidth is global state, so it is reset before every range; the width only
            // affects line modes.
            OpenTK.Graphics.OpenGL4.GL.LineWidth(call.Width);
            OpenTK.Graphics.OpenGL4.GL.DrawArrays(call.Mode, call.FirstVertex, call.VertexCount);
        }
    }
}
