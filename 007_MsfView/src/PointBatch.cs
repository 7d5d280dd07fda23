internal partial class PointBatch : BatchBase
{
    internal PointBatch(in BatchOptions options) : base(options)
    {
    }
    internal bool IsPointMode => a_ == i;
    internal void AddPoint(double x, double y, double z, System.Drawing.Color color) => base.a(x, y, z, color);

    protected override void Draw()
    {
        // Draws a_ vertices from index 0 as separate points, with no per-point size or layer.
        OpenTK.Graphics.OpenGL4.GL.DrawArrays(OpenTK.Graphics.OpenGL4.PrimitiveType.Points, 0, a_);
    }
}
