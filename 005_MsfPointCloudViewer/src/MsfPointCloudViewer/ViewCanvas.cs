using System;
using System.Drawing;
using Msf.Geometry;
using MsfView;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// Top-down view of the points in the main view: keeps the camera fitted to the points.
    /// </summary>
    internal sealed class ViewCanvas
    {
        private readonly Camera m_camera;
        private readonly PointRenderer m_renderer;

        internal ViewCanvas(Camera camera, PointRenderer renderer)
        {
            m_camera = camera;
            m_renderer = renderer;
        }

        /// <summary>
        /// Centres the camera on the points and scales them to fill 90% of the view.
        /// </summary>
        internal void Resize()
        {
            Point3 min = m_renderer.Min, max = m_renderer.Max;
            m_camera.Center = new Point3((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
            double sizeX = Math.Max(max.X - min.X, 1e-3), sizeY = Math.Max(max.Y - min.Y, 1e-3);
            if (m_camera.View.Width > 0 && m_camera.View.Height > 0)
            {
                m_camera.Scale = 0.9 * Math.Min(m_camera.View.Width / sizeX, m_camera.View.Height / sizeY);
            }
        }

        /// <summary>
        /// Pixel position of a world point; y grows downwards on the screen.
        /// </summary>
        internal static PointF ToScreen(Camera camera, Point3 p)
        {
            return new PointF((float)(camera.View.Width / 2.0 + (p.X - camera.Center.X) * camera.Scale),
                (float)(camera.View.Height / 2.0 - (p.Y - camera.Center.Y) * camera.Scale));
        }

        /// <summary>
        /// World x and y of a pixel position.
        /// </summary>
        internal static Point3 ToWorld(Camera camera, double x, double y)
        {
            return new Point3(camera.Center.X + (x - camera.View.Width / 2.0) / camera.Scale,
                camera.Center.Y - (y - camera.View.Height / 2.0) / camera.Scale, camera.Center.Z);
        }
    }
}
