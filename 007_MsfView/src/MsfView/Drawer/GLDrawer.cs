using System;
using System.Collections.Generic;
using System.Drawing;
using MsfView;
using Msf.Geometry;
using Coordinate = Msf.Geometry.Point;
using Envelope = Msf.Geometry.Rectangle;
using Segment3 = Msf.Geometry.Box32;
using Box = Msf.Geometry.Box3;
using Angle = Msf.Geometry.Direction2D;
using OpenTK.Graphics.OpenGL4;

namespace MsfView.Drawer
{
	public partial class GLDrawer
	{
		#region constructor

		/// <summary>
		/// OpenGlドローイングオブジェクトを作成します。
		/// </summary>
		/// <param name="camera">カメラ</param>
		/// <param name="glContext">描画コンテキスト</param>
		public GLDrawer(Camera camera, GLViewContext glContext)
		{
			_camera = camera;
			_context = glContext;
		}

		#endregion

		#region method

		#region 矩形

		/// <summary>
		/// 描画コンテキストのスケールを基に描く矩形を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="rect">描く矩形</param>
		public void Rect(Color color, in Envelope rect)
		{
			foreach (Segment line in rect.Edges)
			{
				Segment(color, in line);
			}
		}

		#endregion

		#region 三角形

		/// <summary>
		/// 元のデータを基に描く三角形を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="triangle">描く三角形</param>
		public void Triangle(Color color, in Triangle triangle)
		{
			foreach (Segment line in triangle.Edges)
			{
				Segment(color, in line);
			}
		}

		#endregion

		#region 矩形

		/// <summary>
		/// 元のデータを基に描く矩形を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="quad">描く矩形</param>
		public void Rect(Color color, in Quad quad)
		{
			foreach (Segment line in quad.Edges)
			{
				Segment(color, in line);
			}
		}

		#endregion

		#region 立方体

		/// <summary>
		/// 元のデータを基に描く立方体を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="box">描く立方体</param>
		public void Box(Color color, in Box box)
		{
			foreach (Segment3 line in box.Edges)
			{
				Segment(color, in line);
			}
		}

		#endregion

		#region 円

		/// <summary>
		/// 円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="radius">半径</param>
		public void Circle(Color color, double cx, double cy, double radius)
		{
			Arc(color, cx, cy, 0, radius, AngleMath.Start, AngleMath.Round);
		}

		/// <summary>
		/// 円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点座標</param>
		/// <param name="radius">半径</param>
		public void Circle(Color color, in Coordinate center, double radius)
		{
			Arc(color, center.X, center.Y, 0, radius, AngleMath.Start, AngleMath.Round);
		}

		/// <summary>
		/// 3次元上の円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="z">z座標</param>
		/// <param name="radius">半径</param>
		public void Circle(Color color, double cx, double cy, double z, double radius)
		{
			Arc(color, cx, cy, z, radius, AngleMath.Start, AngleMath.Round);
		}

		/// <summary>
		/// 3次元上の円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点座標</param>
		/// <param name="radius">半径</param>
		public void Circle(Color color, in Point3 center, double radius)
		{
			Arc(color, center.X, center.Y, center.Z, radius, AngleMath.Start, AngleMath.Round);
		}

		#endregion

		#region 円弧

		/// <summary>
		/// 円弧を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="radius">弧の半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		public void Arc(Color color, double cx, double cy, double radius, Angle startAngle, Angle endAngle)
		{
			Arc(color, cx, cy, 0, radius, startAngle, endAngle);
		}

		/// <summary>
		/// 円弧を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点</param>
		/// <param name="radius">弧の半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		public void Arc(Color color, in Coordinate center, double radius, Angle startAngle, Angle endAngle)
		{
			Arc(color, center.X, center.Y, 0, radius, startAngle, endAngle);
		}

		/// <summary>
		/// 3次元上の円弧を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="z">z座標</param>
		/// <param name="radius">円弧の半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		public unsafe void Arc(Color color, double cx, double cy, double z, double radius, Angle startAngle, Angle endAngle)
		{
			// Radius must be strictly positive, and both angles must report Visible, or nothing is
			// drawn.
			if (radius <= 0.0) throw new ArgumentException(null, nameof(radius));
			if (!startAngle.Visible) throw new ArgumentException();
			if (!endAngle.Visible) throw new ArgumentException();

			// Vertices are sent as float offsets from a whole-number origin, which keeps precision
			// for large coordinates; the integer part goes to SetOffset, and only the small
			// remainder is stored in the buffer.
			var center = new BatchConfig((int)cx, (int)cy, (int)z);
			_context.SetOffset(_camera, center);
			_context.SetColor(color);

			var dx = (cx - center.X);
			var dy = (cy - center.Y);
			var dz = (z - center.Z);

			// Holds the start point, one point per 3-degree step and the end point; a sweep of up
			// to 360 degrees needs at most 120 step points plus 2, so 124 leaves headroom.
			Vertex* buf = stackalloc Vertex[124];
			int n = 0;
			buf[n].X = (float)(startAngle.Cos * radius) + (float)dx;
			buf[n].Y = (float)(startAngle.Sin * radius) + (float)dy;
			buf[n].Z = (float)dz;
			n++;
			// Rounds the start up to the next multiple of 3 so step points fall on whole 3-degree
			// marks; for example, a start of 10 degrees gives 12.
			int sa = (int)Math.Ceiling(startAngle.Double / 3.0) * 3;
			// When the end angle is below the start, the sweep wraps past 0, so 360 is added; for
			// example, a start of 350 and an end of 20 runs the loop from 351 up to 380.
			int ea = (int)(endAngle < startAngle ? endAngle.Double + 360 : endAngle.Double);
			for (int i = sa; i < ea; i += 3)
			{
				buf[n].X = (float)(AngleMath.Cos(i) * radius) + (float)dx;
				buf[n].Y = (float)(AngleMath.Sin(i) * radius) + (float)dy;
				buf[n].Z = (float)dz;
				n++;
			}
			buf[n].X = (float)(endAngle.Cos * radius) + (float)dx;
			buf[n].Y = (float)(endAngle.Sin * radius) + (float)dy;
			buf[n].Z = (float)dz;
			n++;

			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
			// LineStrip joins consecutive vertices, so n points give n-1 segments.
			GL.DrawArrays(PrimitiveType.LineStrip, 0, n);
		}

		/// <summary>
		/// 3次元上の円弧を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点</param>
		/// <param name="radius">半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		public void Arc(Color color, in Point3 center, double radius, Angle startAngle, Angle endAngle)
		{
			Arc(color, center.X, center.Y, center.Z, radius, startAngle, endAngle);
		}

		#endregion

		#region 楕円

		/// <summary>
		/// 楕円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="radiusX">x方向の半径</param>
		/// <param name="radiusY">y方向の半径</param>
		public void Ellipse(Color color, double cx, double cy, double radiusX, double radiusY, Angle startAngle, Angle endAngle, Angle rotation)
		{
			Ellipse(color, cx, cy, 0, radiusX, radiusY, startAngle, endAngle, rotation);
		}

		/// <summary>
		/// 楕円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点</param>
		/// <param name="radiusX">x方向の半径</param>
		/// <param name="radiusY">y方向の半径</param>
		public void Ellipse(Color color, in Coordinate center, double radiusX, double radiusY, Angle startAngle, Angle endAngle, Angle rotation)
		{
			Ellipse(color, center.X, center.Y, 0, radiusX, radiusY, startAngle, endAngle, rotation);
		}

		/// <summary>
		/// 3次元上の楕円を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="cx">中心点x座標</param>
		/// <param name="cy">中心点y座標</param>
		/// <param name="z">z座標</param>
		/// <param name="radiusX">x方向の半径</param>
		/// <param name="radiusY">y方向の半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		/// <param name="rotation">中心点を中心に回転させる角度</param>
		public unsafe void Ellipse(Color color, double cx, double cy, double z, double radiusX, double radiusY, Angle startAngle, Angle endAngle, Angle rotation)
		{
			if (radiusX <= 0) throw new ArgumentException(null, nameof(radiusX));
			if (radiusY <= 0) throw new ArgumentException(null, nameof(radiusY));
			if (!startAngle.Visible) throw new ArgumentException(null, nameof(startAngle));
			if (!endAngle.Visible) throw new ArgumentException(null, nameof(endAngle));

			var center = new BatchConfig((int)cx, (int)cy, (int)z);
			_context.SetOffset(_camera, center);
			_context.SetColor(color);

			// Order is scale, then rotate, then translate: the unit circle is first stretched to
			// the radii, then turned about the centre, then moved to the fractional offset from
			// the batch origin.
			var m = new Matrix4();
			m.SetScale(radiusX, radiusY, 1);
			m.SetRotation(rotation, 0, 0, 1);
			m.SetTranslate((float)(cx - center.X), (float)(cy - center.Y), (float)(z - center.Z));

			// Same bound as Arc: at most 120 three-degree steps plus the start and end points.
			Vertex* buf = stackalloc Vertex[124];
			int n = 0;
			buf[n++] = (Vertex)m.TransformPoint(startAngle.Cos, startAngle.Sin, 0);
			int sa = (int)Math.Ceiling(startAngle.Double / 3.0) * 3;
			int ea = (int)(endAngle < startAngle ? endAngle.Double + 360 : endAngle.Double);
			for (int i = sa; i < ea; i += 3)
			{
				buf[n++] = (Vertex)m.TransformPoint(AngleMath.Cos(i), AngleMath.Sin(i), 0);
			}
			buf[n++] = (Vertex)m.TransformPoint(endAngle.Cos, endAngle.Sin, 0);

			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
			GL.DrawArrays(PrimitiveType.LineStrip, 0, n);
		}

		/// <summary>
		/// 3次元上の楕円を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="center">中心点</param>
		/// <param name="radiusX">x方向の半径</param>
		/// <param name="radiusY">y方向の半径</param>
		/// <param name="startAngle">始点の角度</param>
		/// <param name="endAngle">終点の角度</param>
		/// <param name="rotation">中心点を中心に回転させる角度</param>
		public void Ellipse(Color color, in Point3 center, double radiusX, double radiusY, Angle startAngle, Angle endAngle, Angle rotation)
		{
			Ellipse(color, center.X, center.Y, center.Z, radiusX, radiusY, startAngle, endAngle, rotation);
		}

		#endregion

		#region グリッド線

		/// <summary>
		/// 等間隔に格子状のグリッドを引きます。
		/// </summary>
		/// <param name="backColorWhite">背景色が白か</param>
		/// <param name="intensity">明るさ[0-100]</param>
		/// <param name="lineWidth">線の太さ</param>
		/// <param name="widthPixelMin">一番小さい格子の間隔[pixel]</param>
		/// <param name="yScale">Yスケール</param>
		public unsafe void Grid(bool backColorWhite, int intensity, float lineWidth, int widthPixelMin, double yScale)
		{
			// If GetGridScale reports no usable grid for this view, nothing is drawn.
			if (!GridBounds.GetGridScale(_camera, widthPixelMin, yScale, out var gridSize, out var drawRect))
			{
				return;
			}

			// Each start is rounded down to its own step, so rows fall on multiples of gridSize.Y
			// and columns on multiples of gridSize.X.
			double xs = DimensionHelper.Round(drawRect.Start.X, gridSize.X);
			double ys = DimensionHelper.Round(drawRect.Start.Y, gridSize.Y);
			var center = new BatchConfig((int)xs, (int)ys, 0);
			double left = xs - center.X;
			double right = drawRect.End.X - center.X;
			double bottom = ys - center.Y;
			double top = drawRect.End.Y - center.Y;

			// Intensity 0-100 maps to a grey level of 0-1; on a white background it is inverted so
			// that a higher intensity still contrasts more, for example 30 gives 0.7.
			float iv = intensity / 100f;
			if (backColorWhite)
			{
				iv = 1 - iv;
			}
			_context.Reset(_camera);
			_context.SetOffset(_camera, center);
			_context.SetColor(iv, iv, iv);
			GL.LineWidth(lineWidth);

			// Holds 20 lines of 2 vertices with 3 floats each, so the batch is flushed at exactly
			// 120 floats.
			float* buf = stackalloc float[120];
			int n = 0;
			double yy = bottom;
			while (yy <= top)
			{
				buf[n++] = (float)left;
				buf[n++] = (float)yy;
				buf[n++] = 0;
				buf[n++] = (float)right;
				buf[n++] = (float)yy;
				buf[n++] = 0;

				if (n == 120)
				{
					GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, 4 * n, new IntPtr(buf));
					// Each vertex is 3 floats, so the vertex count is n/3; a full buffer draws 40
					// vertices, which is 20 lines.
					GL.DrawArrays(PrimitiveType.Lines, 0, n / 3);
					n = 0;
				}

				yy += gridSize.Y;
			}

			// Vertical lines continue in the same buffer that the horizontal pass left partly
			// filled, and one final flush sends the remainder.
			double xx = left;
			while (xx <= right)
			{
				buf[n++] = (float)xx;
				buf[n++] = (float)bottom;
				buf[n++] = 0;
				buf[n++] = (float)xx;
				buf[n++] = (float)top;
				buf[n++] = 0;
				if (n == 120)
				{
					GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, 4 * n, new IntPtr(buf));
					GL.DrawArrays(PrimitiveType.Lines, 0, n / 3);
					n = 0;
				}

				xx += gridSize.X;
			}

			// Sends whatever is left after both passes; when both loops ended on an exact flush
			// this block is skipped.
			if (n > 0)
			{
				GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, 4 * n, new IntPtr(buf));
				GL.DrawArrays(PrimitiveType.Lines, 0, n / 3);
			}
		}

		#endregion

		#region 点

		/// <summary>
		/// 点座標を色指定で描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">点x座標</param>
		/// <param name="y">点y座標</param>
		public void Point(Color color, double x, double y)
		{
			Point(color, x, y, 0);
		}

		/// <summary>
		/// 点座標を色指定で描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">描く点座標</param>
		public void Point(Color color, in Coordinate p)
		{
			Point(color, p.X, p.Y, 0);
		}

		/// <summary>
		/// 3次元上の点を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">x座標</param>
		/// <param name="y">y座標</param>
		/// <param name="z">高さ</param>
		public unsafe void Point(Color color, double x, double y, double z)
		{
			// The integer casts truncate toward zero rather than take the ceiling, but either way
			// the remainder stays below 1 in size, which keeps the float offsets small.
			int ceilx = (int)x, ceily = (int)y, ceilz = (int)z;
			var center = new BatchConfig(ceilx, ceily, ceilz);
			_context.SetOffset(_camera, center);
			_context.SetColor(color);

			Vertex* buf = stackalloc Vertex[1];
			buf->X = (float)(x - center.X);
			buf->Y = (float)(y - center.Y);
			buf->Z = (float)(z - center.Z);

			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size, new IntPtr(buf));
			GL.DrawArrays(PrimitiveType.Points, 0, 1);
		}

		/// <summary>
		/// 3次元上の点を色指定で描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">描く点</param>
		public void Point(Color color, in Point3 p)
		{
			Point(color, p.X, p.Y, p.Z);
		}

		#endregion

		#region 折れ線

		/// <summary>
		/// 折れ線を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="polyline">描く折れ線</param>
		public unsafe void Polyline(Color color, IEnumerable<Coordinate> polyline)
		{
			Vertex* buf = stackalloc Vertex[32];
			int n;
			{
				// The offset and color are set once, from the first point; every later vertex is
				// stored relative to that first point.
				var center = BatchConfig.Zero;
				n = 0;
				foreach (Coordinate p in polyline)
				{
					if (n == 0)
					{
						center = new BatchConfig((int)p.X, (int)p.Y, 0);
						_context.SetOffset(_camera, center);
						_context.SetColor(color);
					}

					buf[n].X = (float)(p.X - center.X);
					buf[n].Y = (float)(p.Y - center.Y);
					buf[n].Z = 0.0f;

					if (++n != 32)
					{
						continue;
					}

					GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
					// After a full batch, the last vertex is copied to slot 0 so the next strip
					// continues from it with no gap between batches.
					GL.DrawArrays(PrimitiveType.LineStrip, 0, 32);

					// Every later batch therefore begins with the repeated joint vertex.
					buf[0] = buf[31];
					n = 1;
				}
			}

			// An empty polyline reaches here with n of 0 and without setting offset or color.
			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
			GL.DrawArrays(PrimitiveType.LineStrip, 0, n);
		}

		/// <summary>
		/// 3次元上の折れ線を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="polyline">描く折れ線</param>
		public unsafe void Polyline(Color color, IEnumerable<Point3> polyline)
		{
			Vertex* buf = stackalloc Vertex[32];
			int n;
			{
				var center = BatchConfig.Zero;
				n = 0;
				foreach (Point3 p in polyline)
				{
					if (n == 0)
					{
						center = new BatchConfig((int)p.X, (int)p.Y, (int)p.Z);
						_context.SetOffset(_camera, center);
						_context.SetColor(color);
					}

					buf[n].X = (float)(p.X - center.X);
					buf[n].Y = (float)(p.Y - center.Y);
					buf[n].Z = (float)(p.Z - center.Z);

					if (++n != 32)
					{
						continue;
					}

					GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
					GL.DrawArrays(PrimitiveType.LineStrip, 0, 32);

					// The last vertex is carried over so consecutive strips share an endpoint.
					buf[0] = buf[31];
					n = 1;
				}
			}

			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * n, new IntPtr(buf));
			GL.DrawArrays(PrimitiveType.LineStrip, 0, n);
		}

		#endregion

		#region 線分

		/// <summary>
		/// 2次元上の線分を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="sx">始点x座標</param>
		/// <param name="sy">始点y座標</param>
		/// <param name="ex">終点x座標</param>
		/// <param name="ey">終点y座標</param>
		public void Segment(Color color, double sx, double sy, double ex, double ey)
		{
			Segment(color, sx, sy, 0, ex, ey, 0);
		}

		/// <summary>
		/// 3次元上の線分を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="sx">始点x座標</param>
		/// <param name="sy">始点y座標</param>
		/// <param name="sz">始点z座標</param>
		/// <param name="ex">終点x座標</param>
		/// <param name="ey">終点y座標</param>
		/// <param name="ez">終点z座標</param>
		public unsafe void Segment(Color color, double sx, double sy, double sz, double ex, double ey, double ez)
		{
			int ceilsx = (int)sx, ceilsy = (int)sy, ceilsz = (int)sz;
			var center = new BatchConfig(ceilsx, ceilsy, ceilsz);
			_context.SetOffset(_camera, center);
			_context.SetColor(color);

			Vertex* buf = stackalloc Vertex[2];
			buf->X = (float)(sx - center.X);
			buf->Y = (float)(sy - center.Y);
			buf->Z = (float)(sz - center.Z);

			buf[1].X = (float)(ex - center.X);
			buf[1].Y = (float)(ey - center.Y);
			buf[1].Z = (float)(ez - center.Z);

			GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * 2, new IntPtr(buf));
			GL.DrawArrays(PrimitiveType.Lines, 0, 2);
		}

		/// <summary>
		/// 線分を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="sp">始点</param>
		/// <param name="ep">終点</param>
		public void Segment(Color color, in Coordinate sp, in Coordinate ep)
		{
			Segment(color, sp.X, sp.Y, 0, ep.X, ep.Y, 0);
		}

		/// <summary>
		/// 3次元上の線分を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="sp">始点</param>
		/// <param name="ep">終点</param>
		public void Segment(Color color, in Point3 sp, in Point3 ep)
		{
			Segment(color, sp.X, sp.Y, sp.Z, ep.X, ep.Y, ep.Z);
		}

		/// <summary>
		/// 線を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="line">描く線</param>
		public void Segment(Color color, in Segment line)
		{
			Segment(color, line.Start.X, line.Start.Y, 0, line.End.X, line.End.Y, 0);
		}

		/// <summary>
		/// 3次元上の線を描きます。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="line">描く線分</param>
		public void Segment(Color color, in Segment3 line)
		{
			Segment(color, line.Start.X, line.Start.Y, line.Start.Z, line.End.X, line.End.Y, line.End.Z);
		}

		#endregion

		#region 文字列

		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">開始点x座標</param>
		/// <param name="y">開始点y座標</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, double x, double y, string text, double height, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, x, y, 0.0, text, height, AngleMath.Start, align);
		}

		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">開始点x座標</param>
		/// <param name="y">開始点y座標</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="angle">文字列を回転する角度</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, double x, double y, string text, double height, Angle angle, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, x, y, 0.0, text, height, angle, align);
		}

		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">開始点</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, in Coordinate p, string text, double height, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, p.X, p.Y, 0.0, text, height, AngleMath.Start, align);
		}

		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">開始点</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="angle">文字列を回転する角度</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, in Coordinate p, string text, double height, Angle angle, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, p.X, p.Y, 0.0, text, height, angle, align);
		}

		#region 追加書式

		/// <summary>
		/// Collects glyph segments in a shared 32-vertex buffer that must be assigned before use;
		/// it flushes as Lines whenever 16 segments are full.
		/// </summary>
		private sealed class TextBatch
		{
			#region constructor

			public TextBatch()
			{
			}

			#endregion

			#region field

			public unsafe Vertex* buffer;

			public int count;

			/// <summary>
			/// Horizontal advance, in glyph units, of the character being emitted.
			/// </summary>
			public float xOffset;

			#endregion

			#region method

			internal unsafe void EmitGlyphSegment(in GlyphPoint from, in GlyphPoint to)
			{
				buffer[count].X = from.X + xOffset;
				buffer[count].Y = from.Y;
				buffer[count].Z = 0f;
				count++;
				buffer[count].X = to.X + xOffset;
				buffer[count].Y = to.Y;
				buffer[count].Z = 0f;
				count++;
				// Each call adds two vertices and count starts at 0, so count is always even and
				// reaches 32 exactly, never skipping past it. All 32 vertices (16 segments) are drawn.
				if (count == 32)
				{
					GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * count, new IntPtr(buffer));
					GL.DrawArrays(PrimitiveType.Lines, 0, 32);
					count = 0;
				}
			}

			#endregion
		}

		#endregion

		#region 描画

		/// <summary>
		/// 文字列を描画する。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">開始点x座標</param>
		/// <param name="y">開始点y座標</param>
		/// <param name="z">開始点z座標</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="angle">文字列を回転する角度</param>
		/// <param name="align">位置設定</param>
		public unsafe void Text(Color color, double x, double y, double z, string text, double height, Angle angle, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			TextBatch b = new TextBatch();

			// 文字列幅
			double width = 0;
			foreach (char c in text)
			{
				// Layout works in a 32-unit cell: half-width characters advance 16 and others 32,
				// and the same widths are used again when emitting glyphs.
				width += IsHalfWidth(c) ? 16 : 32;
			}

			// 基準位置
			double dx = 0;
			// Center is checked before Right, so if both flags are set Center wins; the same
			// applies to Middle before Bottom.
			if (align.HasFlag(TextAlign.Center))
			{
				dx = width / 2;
			}
			else if (align.HasFlag(TextAlign.Right))
			{
				dx = width;
			}
			double dy = 0;
			if (align.HasFlag(TextAlign.Middle))
			{
				dy = 16;
			}
			else if (align.HasFlag(TextAlign.Bottom))
			{
				dy = 32;
			}

			// マトリックス設定
			var m = new Matrix4();
			// The alignment shift is applied in glyph units before scaling, so a 32-unit cell
			// becomes exactly height in world units.
			m.SetTranslate(-dx, -dy, 0);
			m.SetRotation(angle);
			m.SetScale(height / 32);
			// Translation is taken relative to the camera centre, unlike the shapes, which use a
			// BatchConfig offset.
			m.SetTranslate(x - _camera.Center.X, y - _camera.Center.Y, z - _camera.Center.Z);
			_context.SetModelView(m);
			_context.SetColor(color);

			// 文字列を描画する
			Vertex* buf = stackalloc Vertex[32];
			b.buffer = buf;
			b.xOffset = 0;
			b.count = 0;
			foreach (char c in text)
			{
				// RenderGlyph calls EmitGlyphSegment once per stroke; the current xOffset places
				// the stroke within the string.
				GlyphFont.RenderGlyph(c, b.EmitGlyphSegment);
				b.xOffset += IsHalfWidth(c) ? 16 : 32;
			}
			// Flushes the leftover segments, which are fewer than 16; DrawArrays takes the vertex
			// count, two per segment.
			if (b.count > 0)
			{
				GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * b.count, new IntPtr(b.buffer));
				GL.DrawArrays(PrimitiveType.Lines, 0, b.count);
			}
		}

		/// <summary>
		/// 文字列を色を指定して描画する。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="x">開始点x座標</param>
		/// <param name="y">開始点y座標</param>
		/// <param name="z">開始点z座標</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, double x, double y, double z, string text, double height, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, x, y, z, text, height, AngleMath.Start, align);
		}

		/// <summary>
		/// 文字列を色を指定して描画する。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">開始点</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, in Point3 p, string text, double height, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, p.X, p.Y, p.Z, text, height, AngleMath.Start, align);
		}

		/// <summary>
		/// 文字列を色を指定して描画する。
		/// </summary>
		/// <param name="color">色</param>
		/// <param name="p">開始点</param>
		/// <param name="text">描く文字列</param>
		/// <param name="height">文字の高さ</param>
		/// <param name="angle">文字列を回転する角度</param>
		/// <param name="align">位置設定</param>
		public void Text(Color color, in Point3 p, string text, double height, Angle angle, TextAlign align = TextAlign.Left | TextAlign.Top)
		{
			Text(color, p.X, p.Y, p.Z, text, height, angle, align);
		}

		#endregion

		#endregion

		/// <summary>
		/// 指定した文字がシフトJISの半角文字か調べます。
		/// </summary>
		/// <param name="ch">文字コード</param>
		/// <returns>半角文字であればtrue、そうでなければfalse</returns>
		static bool IsHalfWidth(char ch)
		{
			// Characters below 129, the four values 0xF8F0 to 0xF8F3, and 65377 to 65439 count as
			// half-width; everything else counts as full-width.
			if (ch < 129)
				return true;
			if (ch >= 0xF8F0 && ch < 0xF8F4)
				return true;
			if (ch >= 65377 && ch < 65440)
				return true;
			return false;
		}

		#region Arrays

		/// <summary>
		/// 指定座標データを使用して点を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Points(Vertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Points, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して点を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Points(Vertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Points, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して点を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Points(ColorVertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Points, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して点を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Points(ColorVertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Points, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して線分を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Lines(Vertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Lines, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して線分を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Lines(Vertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Lines, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して線分を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Lines(ColorVertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Lines, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して線分を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void Lines(ColorVertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.Lines, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineStrip(Vertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineStrip, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineStrip(Vertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineStrip, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineStrip(ColorVertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineStrip, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineStrip(ColorVertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineStrip, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して閉じた折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineLoop(Vertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineLoop, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して閉じた折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点座標の配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineLoop(Vertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineLoop, data, 0, data.Length, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して閉じた折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="start">描く最初の頂点の配列インデックス</param>
		/// <param name="count">描く頂点数</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineLoop(ColorVertex[] data, int start, int count, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineLoop, data, start, count, in offset);
		}

		/// <summary>
		/// 指定座標データを使用して閉じた折れ線を描画します。
		/// </summary>
		/// <param name="data">頂点データの配列</param>
		/// <param name="offset">データに加算するオフセット値</param>
		public void LineLoop(ColorVertex[] data, in BatchConfig offset)
		{
			Arrays(PrimitiveType.LineLoop, data, 0, data.Length, in offset);
		}
		#endregion

		#endregion

		#region field

		readonly Camera _camera;
		readonly GLViewContext _context;

		#endregion
	}
}
