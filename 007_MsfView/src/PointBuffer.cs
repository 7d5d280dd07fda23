/*
 * Batches colored points, full at 8192 vertices, and draws them all as GL point primitives.
 */
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
internal class PointBuffer : ColorBuffer
{
	const int i = 8192;

	internal PointBuffer(in BatchConfig config) : base(in config)
	{
	}

	internal bool IsFull => VertexCount == i;

	internal void AddVertex(double x, double y, double z, Color color)
	{
		base.AddVertex(x, y, z, color);
	}

	protected override void OnFlush()
	{
		GL.DrawArrays(PrimitiveType.Points, 0, VertexCount);
	}
}
