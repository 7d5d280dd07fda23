/*
 * Batches colored line segments sharing one width and type, adding both endpoints per line and
 * counting lines in f up to 4096.
 */
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
internal class LineItem : ColorBuffer
{
	readonly float g;
	readonly int h;
	int f;

	internal LineItem(float lineWidth, int lineType, in BatchConfig config) : base(in config)
	{
		g = lineWidth;
		h = lineType;
	}

	internal bool IsFull => f == 4096;

	internal float LineWidth => g;

	internal int LineType => h;

	internal void AddLine(double x1, double y1, double z1, double x2, double y2, double z2, Color color)
	{
		AddVertex(x1, y1, z1, color);
		AddVertex(x2, y2, z2, color);
		f++;
	}

	protected override void OnFlush()
	{
		// Line width is OpenGL state shared by later draws, so it is set just before this batch.
		GL.LineWidth(this.LineWidth);
		GL.DrawArrays(PrimitiveType.Lines, 0, VertexCount);
	}
}
