using System;
using Msf.Geometry;
using MsfView.Drawer;

namespace MsfView
{
	public partial class GLViewRenderingEventArgs
	{
		/// <summary>
		/// Arguments of one layer pass: the camera, the context and the pass index.
		/// </summary>
		public GLViewRenderingEventArgs(Camera camera, GLViewContext glContext, int times)
		{
			this.camera = camera;
			this.glContext = glContext;
			this.times = times;
			drawer = new GLDrawer(camera, glContext);
		}

		/// <summary>
		/// The region the camera shows.
		/// </summary>
		public ViewFrustum ViewFrustum => new ViewFrustum(camera);
	}

	/// <summary>
	/// The box of world space a camera shows: clip space, -1..1 on each axis of the camera's
	/// projection.
	/// </summary>
	public sealed class ViewFrustum
	{
		readonly Camera camera;

		internal ViewFrustum(Camera camera)
		{
			this.camera = camera;
		}

		/// <summary>
		/// True when any part of the box lies inside the frustum: its corners are taken into clip
		/// space and the box is out only when every corner lies beyond the same clip plane.
		/// </summary>
		public bool f(in Box3 bounds)
		{
			var projection = camera.Projection;
			Point3 c = camera.Center;
			var outside = new int[6];
			for (int i = 0; i < 8; i++)
			{
				Point3 p = bounds.GetCorner(i);
				Point3 q = projection.TransformPoint(p.X - c.X, p.Y - c.Y, p.Z - c.Z);
				if (q.X < -1) outside[0]++;
				if (q.X > 1) outside[1]++;
				if (q.Y < -1) outside[2]++;
				if (q.Y > 1) outside[3]++;
				if (q.Z < -1) outside[4]++;
				if (q.Z > 1) outside[5]++;
			}
			return Array.IndexOf(outside, 8) < 0;
		}
	}
}
