using System;
using System.Collections.Generic;
using System.Drawing;
using Msf.Geometry;
using MsfView;
using OpenTK.Graphics.OpenGL4;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// The points shown in the main view: their positions, colours and the vertex data drawn in
    /// the eye-dome layer.
    /// </summary>
    internal sealed class PointRenderer : IDisposable
    {
        private Point3[] m_points = new Point3[0];
        private Color[] m_colors = new Color[0];
        private ColorVertex[] m_vertices = new ColorVertex[0];
        private BatchConfig m_offset = BatchConfig.Zero;
        private Point3 m_min;
        private Point3 m_max;

        /// <summary>Positions of the points.</summary>
        internal IReadOnlyList<Point3> Points
        {
            get { return m_points; }
        }

        /// <summary>Colours of the points.</summary>
        internal IReadOnlyList<Color> Colors
        {
            get { return m_colors; }
        }

        /// <summary>Lowest corner of the points' bounding box.</summary>
        internal Point3 Min
        {
            get { return m_min; }
        }

        /// <summary>Highest corner of the points' bounding box.</summary>
        internal Point3 Max
        {
            get { return m_max; }
        }

        /// <summary>
        /// Replaces the points. The vertices are stored as floats relative to the whole-number
        /// corner below the bounding box, so large coordinates keep their precision.
        /// </summary>
        internal void SetPoints(Point3[] points, Color[] colors)
        {
            m_points = points;
            m_colors = colors;
            m_min = m_max = points.Length > 0 ? points[0] : new Point3(0, 0, 0);
            foreach (Point3 p in points)
            {
                m_min = new Point3(Math.Min(m_min.X, p.X), Math.Min(m_min.Y, p.Y), Math.Min(m_min.Z, p.Z));
                m_max = new Point3(Math.Max(m_max.X, p.X), Math.Max(m_max.Y, p.Y), Math.Max(m_max.Z, p.Z));
            }
            m_offset = new BatchConfig((int)Math.Floor(m_min.X), (int)Math.Floor(m_min.Y), (int)Math.Floor(m_min.Z));
            m_vertices = new ColorVertex[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                m_vertices[i] = new ColorVertex((float)(points[i].X - m_offset.X), (float)(points[i].Y - m_offset.Y),
                    (float)(points[i].Z - m_offset.Z), colors[i]);
            }
        }

        /// <summary>
        /// Draws the points, in batches that fit the view's shared vertex buffer.
        /// </summary>
        internal void Draw(GLViewRenderingEventArgs e, int pointSize)
        {
            GL.PointSize(Math.Max(1, pointSize));
            const int batch = 500000;
            for (int start = 0; start < m_vertices.Length; start += batch)
            {
                e.Drawer.Points(m_vertices, start, Math.Min(batch, m_vertices.Length - start), m_offset);
            }
            e.DrawFinished = true;
        }

        /// <summary>
        /// Index of the point drawn nearest to the pixel (x, y) within radius pixels, or -1.
        /// </summary>
        internal int FindNearest(Camera camera, int x, int y, int radius)
        {
            int found = -1;
            double best = (double)radius * radius;
            for (int i = 0; i < m_points.Length; i++)
            {
                System.Drawing.PointF s = ViewCanvas.ToScreen(camera, m_points[i]);
                double d = (s.X - x) * (s.X - x) + (s.Y - y) * (s.Y - y);
                if (d <= best)
                {
                    best = d;
                    found = i;
                }
            }
            return found;
        }

        public void Dispose()
        {
            m_points = new Point3[0];
            m_colors = new Color[0];
            m_vertices = new ColorVertex[0];
        }
    }
}
