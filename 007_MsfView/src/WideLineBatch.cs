internal partial class WideLineBatch : BatchBase
{
    internal WideLineBatch(float lineWidth, int layer, in BatchOptions options) : base(options)
    {
        // Width and layer are fixed per batch, so lines of another width need their own batch.
        g = lineWidth;
        h = layer;
    }
    /// <summary>
    /// f rises once per AddLine, so this is true only while f equals 4096.
    /// </summary>
    internal bool IsFlagged => f == 4096;
    internal float LineWidth => g;

    internal int Layer => h;

    internal void AddLine(double x1, double y1, double z1, double x2, double y2, double z2, System.Drawing.Color color)
    {
        a(x1, y1, z1, color);
        a(x2, y2, z2, color);
        f++;
    }
    protected override void Draw()
    {
        // Set just before drawing because GL.LineWidth is global state.
        OpenTK.Graphics.OpenGL4.GL.LineWidth(LineWidth);
        OpenTK.Graphics.OpenGL4.GL.DrawArrays(OpenTK.Graphics.OpenGL4.PrimitiveType.Lines, 0, a_);
    }
}
