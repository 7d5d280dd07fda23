/*
 * Collects points, lines, polylines, polygons and triangles into an ordered list of batch buffers
 * and replays them on Draw. Each Add call reuses the current buffer only if it is the right kind
 * and has room (and, for single lines, the same width and type). Otherwise it finishes the current
 * buffer, creates a new one with the present Offset, and appends it. Color, LineWidth, LineType
 * and Offset are read at add time, so set them before adding. The last buffer is finished only by
 * FinishAdding or by a later switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using MsfView;
using Msf.Geometry;
using Coordinate = Msf.Geometry.Point;
using TriangleSet = Msf.Geometry.Triangle2;

namespace MsfView.Drawer
{
	public sealed class GLDrawBuffer
	{
		/// <summary>
		/// Buffers in creation order; Draw walks this list, so primitives are drawn in the order
		/// they were added.
		/// </summary>
		readonly LinkedList<BufferBase> _drawers = new LinkedList<BufferBase>();
		/// <summary>
		/// Most recently appended buffer, the only one still accepting data; null until the first
		/// add.
		/// </summary>
		BufferBase _cur = null;
		BatchConfig _offset;
		Color _color;
		float _lineWidth;
		int _lineType;

		public BatchConfig Offset
		{
			get => _offset;
			set => _offset = value;
		}
		public Color Color
		{
			get => _color;
			set => _color = value;
		}
		public float LineWidth
		{
			get => _lineWidth;
			set => _lineWidth = value;
		}
		public int LineType
		{
			get => _lineType;
			set => _lineType = value;
		}

		public void AddPoint(double x, double y, double z, float size)
		{
			// The point size is stored in LineWidth, so it also applies to lines and polylines
			// added afterwards.
			LineWidth = size;

			if (!(_cur is PointBuffer sp) || sp.IsFull)
			{
				sp = new PointBuffer(Offset);

				_cur?.FinishAdding();
				_cur = sp;
				_drawers.AddLast(_cur);
			}

			sp.AddVertex(x, y, z, Color);
		}
		public void AddPoint(double x, double y, float size)
		{
			AddPoint(x, y, 0, size);
		}
		public void AddPoint(in Coordinate p, float size)
		{
			AddPoint(p.X, p.Y, 0, size);
		}
		public void AddPoint(in Point3 p, float size)
		{
			AddPoint(p.X, p.Y, p.Z, size);
		}

		public void AddLine(double sx, double sy, double sz, double ex, double ey, double ez)
		{
			// A style change forces a new LineItem even when the current one has room. For
			// example, a 1.0-wide line after a 2.0-wide one starts a new buffer.
			if (!(_cur is LineItem ss) || ss.IsFull ||
				ss.LineWidth != LineWidth || ss.LineType != LineType)
			{
				ss = new LineItem(LineWidth, LineType, Offset);

				_cur?.FinishAdding();
				_cur = ss;
				_drawers.AddLast(_cur);
			}

			ss.AddLine(sx, sy, sz, ex, ey, ez, Color);
		}
		public void AddLine(double sx, double sy, double ex, double ey)
		{
			AddLine(sx, sy, 0, ex, ey, 0);
		}
		public void AddLine(in Coordinate s, in Coordinate e)
		{
			AddLine(s.X, s.Y, 0, e.X, e.Y, 0);
		}
		public void AddLine(in Point3 s, in Point3 e)
		{
			AddLine(s.X, s.Y, s.Z, e.X, e.Y, e.Z);
		}

		public void AddPolyline(IEnumerable<Point3> polyline, int pointCount, bool isLoop)
		{
			// Width and type are passed per primitive here, so a style change does not split the
			// batch; only room for pointCount vertices matters.
			if (!(_cur is LineBatch ss) || !ss.HasRoom(pointCount))
			{
				ss = new LineBatch(Offset);

				_cur?.FinishAdding();
				_cur = ss;
				_drawers.AddLast(_cur);
			}

			ss.AddPrimitive(isLoop ? OpenTK.Graphics.OpenGL4.PrimitiveType.LineLoop : OpenTK.Graphics.OpenGL4.PrimitiveType.LineStrip,
				polyline, pointCount, Color, LineWidth, LineType);
		}
		public void AddPolyline(IList<Point3> polyline, bool isLoop)
		{
			AddPolyline(polyline, polyline.Count, isLoop);
		}
		public void AddConvexPolygon(IList<Point3> polygon)
		{
			if (!(_cur is LineBatch ss) || !ss.HasRoom(polygon.Count))
			{
				ss = new LineBatch(Offset);

				_cur?.FinishAdding();
				_cur = ss;
				_drawers.AddLast(_cur);
			}

			// Drawn as a filled triangle fan from the first vertex, sharing the LineBatch with
			// polylines.
			ss.AddPrimitive(OpenTK.Graphics.OpenGL4.PrimitiveType.TriangleFan, polygon, polygon.Count, Color, LineWidth, LineType);
		}

		public void AddTriangle(
			double x1, double y1, double z1,
			double x2, double y2, double z2,
			double x3, double y3, double z3)
		{
			if (!(_cur is TriangleBatch st) || st.IsFull)
			{
				st = new TriangleBatch(Offset);

				_cur?.FinishAdding();
				_cur = st;
				_drawers.AddLast(_cur);
			}

			st.AddTriangle(x1, y1, z1, x2, y2, z2, x3, y3, z3, Color);
		}
		public void AddTriangle(
			double x1, double y1,
			double x2, double y2,
			double x3, double y3)
		{
			AddTriangle(x1, y1, 0, x2, y2, 0, x3, y3, 0);
		}
		public void AddTriangle(in Coordinate p1, in Coordinate p2, in Coordinate p3)
		{
			AddTriangle(p1.X, p1.Y, 0, p2.X, p2.Y, 0, p3.X, p3.Y, 0);
		}
		public void AddTriangle(in Point3 p1, in Point3 p2, in Point3 p3)
		{
			AddTriangle(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z, p3.X, p3.Y, p3.Z);
		}
		public void AddTriangle(in TriangleSet triangle)
		{
			AddTriangle(triangle.A, triangle.B, triangle.C);
		}

		/// <summary>
		/// Earlier buffers were already finished when they were replaced, so only the current one
		/// needs it.
		/// </summary>
		public void FinishAdding()
		{
			_cur?.FinishAdding();
		}

		public void Draw(GLViewRenderingEventArgs e)
		{
			GLViewContext c = e.GLContext;
			Camera camera = e.Camera;

			// The view offset comes from this object's current Offset, not from each buffer's
			// creation-time value.
			c.SetOffset(camera, Offset);
			foreach (BufferBase d in _drawers)
				d.Draw(e, this);
		}
	}
}
