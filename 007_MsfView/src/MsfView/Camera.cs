using System;
using Msf.Geometry;

namespace MsfView
{
	/// <summary>
	/// A 4x4 matrix of doubles in row-vector order (points multiply from the left, translation in
	/// row 3), the element order GLViewContext.SetMatrix hands to GL. Each Set call composes its
	/// transform after the ones already set.
	/// </summary>
	public sealed class Matrix4
	{
		readonly double[,] m = new double[4, 4];

		public Matrix4()
		{
			for (int i = 0; i < 4; i++) m[i, i] = 1;
		}

		public double this[int row, int column]
		{
			get => m[row, column];
			set => m[row, column] = value;
		}

		public void SetScale(double s) => SetScale(s, s, s);

		public void SetScale(double sx, double sy, double sz)
		{
			var t = new Matrix4();
			t[0, 0] = sx;
			t[1, 1] = sy;
			t[2, 2] = sz;
			Append(t);
		}

		public void SetRotation(Direction2D angle) => SetRotation(angle, 0, 0, 1);

		/// <summary>Turns counterclockwise by angle about the axis (x, y, z).</summary>
		public void SetRotation(Direction2D angle, double x, double y, double z)
		{
			double len = Math.Sqrt(x * x + y * y + z * z);
			x /= len; y /= len; z /= len;
			double c = angle.Cos, s = angle.Sin, k = 1 - c;
			var t = new Matrix4();
			t[0, 0] = c + x * x * k; t[0, 1] = x * y * k + z * s; t[0, 2] = x * z * k - y * s;
			t[1, 0] = y * x * k - z * s; t[1, 1] = c + y * y * k; t[1, 2] = y * z * k + x * s;
			t[2, 0] = z * x * k + y * s; t[2, 1] = z * y * k - x * s; t[2, 2] = c + z * z * k;
			Append(t);
		}

		public void SetTranslate(double x, double y, double z)
		{
			var t = new Matrix4();
			t[3, 0] = x;
			t[3, 1] = y;
			t[3, 2] = z;
			Append(t);
		}

		public Point3 TransformPoint(double x, double y, double z)
		{
			double w = x * m[0, 3] + y * m[1, 3] + z * m[2, 3] + m[3, 3];
			return new Point3(
				(x * m[0, 0] + y * m[1, 0] + z * m[2, 0] + m[3, 0]) / w,
				(x * m[0, 1] + y * m[1, 1] + z * m[2, 1] + m[3, 1]) / w,
				(x * m[0, 2] + y * m[1, 2] + z * m[2, 2] + m[3, 2]) / w);
		}

		/// <summary>The inverse by Gauss-Jordan elimination; null when singular.</summary>
		internal Matrix4 Inverted()
		{
			var a = (double[,])m.Clone();
			var r = new Matrix4();
			for (int c = 0; c < 4; c++)
			{
				int p = c;
				for (int i = c + 1; i < 4; i++)
					if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
				if (a[p, c] == 0) return null;
				for (int j = 0; j < 4; j++)
				{
					(a[c, j], a[p, j]) = (a[p, j], a[c, j]);
					(r.m[c, j], r.m[p, j]) = (r.m[p, j], r.m[c, j]);
				}
				double d = a[c, c];
				for (int j = 0; j < 4; j++) { a[c, j] /= d; r.m[c, j] /= d; }
				for (int i = 0; i < 4; i++)
				{
					if (i == c) continue;
					double f = a[i, c];
					for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r.m[i, j] -= f * r.m[c, j]; }
				}
			}
			return r;
		}

		void Append(Matrix4 t)
		{
			var r = new double[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i, j] += m[i, k] * t.m[k, j];
			Array.Copy(r, m, 16);
		}
	}

	/// <summary>
	/// A top-down orthographic view of the x-y plane: Center is shown in the middle of View, and
	/// Scale is the number of pixels per world unit. Projection works on positions relative to
	/// Center (GLViewContext.SetOffset subtracts it).
	/// </summary>
	public class Camera
	{
		public Camera(ISizeProvider view)
		{
			View = view;
		}

		public ISizeProvider View { get; set; }

		public Point3 Center { get; set; }

		public double Scale { get; set; } = 1.0;

		public Matrix4 Projection
		{
			get
			{
				var p = new Matrix4();
				// Depth spans ±1e6 world units around the centre.
				p.SetScale(2.0 * Scale / View.Width, 2.0 * Scale / View.Height, -1e-6);
				return p;
			}
		}
	}

	/// <summary>Screen-to-world helpers for a camera.</summary>
	internal static class ViewportHelper
	{
		/// <summary>
		/// The world point on the plane z = 0 under pixel (x, y) (origin top left). A view ray closer
		/// than eps to parallel with the plane gives the point at the near plane.
		/// </summary>
		public static Point3 ToSurface(Camera camera, double x, double y, double eps)
		{
			var inv = camera.Projection.Inverted();
			double nx = 2.0 * x / camera.View.Width - 1.0;
			double ny = 1.0 - 2.0 * y / camera.View.Height;
			Point3 a = inv.TransformPoint(nx, ny, -1);
			Point3 b = inv.TransformPoint(nx, ny, 1);
			double dz = b.Z - a.Z;
			double t = Math.Abs(dz) < eps ? 0 : -(a.Z + camera.Center.Z) / dz;
			return new Point3(
				camera.Center.X + a.X + (b.X - a.X) * t,
				camera.Center.Y + a.Y + (b.Y - a.Y) * t,
				camera.Center.Z + a.Z + dz * t);
		}

		public static Point3 ToSurfacePoint(Camera camera, double x, double y, double eps) => ToSurface(camera, x, y, eps);
	}

	internal static class GridBounds
	{
		/// <summary>
		/// Picks a grid step of 1, 2 or 5 times a power of ten whose cells are at least
		/// widthPixelMin pixels wide, and the visible world range (Start = minimum corner, End =
		/// maximum corner). size.Y is the step times yScale. False when the view is empty.
		/// </summary>
		public static bool GetGridScale(Camera camera, int widthPixelMin, double yScale, out Point size, out Segment rect)
		{
			size = default;
			rect = default;
			if (camera.View.Width <= 0 || camera.View.Height <= 0 || widthPixelMin <= 0)
				return false;
			var range = Rectangle.Zero;
			bool first = true;
			foreach (var (x, y) in new[] { (0.0, 0.0), (camera.View.Width, 0.0), (0.0, camera.View.Height), (camera.View.Width, camera.View.Height) })
			{
				Point3 p = ViewportHelper.ToSurface(camera, x, y, 1e-10);
				if (first) range = new Rectangle(p.X, p.Y, p.X, p.Y);
				else range.IncludeVector(in p);
				first = false;
			}
			double min = range.Width * widthPixelMin / camera.View.Width;
			if (!(min > 0) || double.IsInfinity(min))
				return false;
			double step = Math.Pow(10, Math.Floor(Math.Log10(min)));
			if (step < min) step *= 2;
			if (step < min) step *= 2.5;
			if (step < min) step *= 2;
			size = new Point(step, step * yScale);
			rect = new Segment(range.Min, range.Max);
			return true;
		}
	}
}
