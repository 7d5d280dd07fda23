internal partial class TriangleBatch : BatchBase
{
    internal TriangleBatch(in BatchOptions options) : base(options)
    {
    }
    /// <summary>
    /// Compares by equality against m, which rises once per AddTriangle.
    /// </summary>
    internal bool IsFull => m == l;

    internal void AddTriangle(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, System.Drawing.Color color)
    {
        a(x1, y1, z1, color);
        a(x2, y2, z2, color);
        a(x3, y3, z3, color);
        // m counts triangles, one step per call, apart from the three vertices added above.
        m++;
    }

    protected override void Draw()
    {
        OpenTK.Graphics.OpenGL4.GL.DrawArrays(OpenTK.Graphics.OpenGL4.PrimitiveType.Triangles, 0, a_);
    }
}
