using System;
using System.Drawing;
using Msf.Geometry;
using MsfView;
using MsfView.ViewLayer;
using OpenTK.Graphics.OpenGL4;

namespace MsfPointCloudViewer
{
    /// <summary>
    /// GL view of a cross section: the points of the section drawn with their distance along the
    /// section line across and their height up.
    /// </summary>
    internal class CrossSectionView : GLView
    {
        private readonly GLViewLayerFrame m_layer;
        private ColorVertex[] m_vertices = new ColorVertex[0];
        private BatchConfig m_offset = BatchConfig.Zero;

        internal CrossSectionView()
        {
            m_layer = new GLViewLayerFrame(new Camera(this));
            m_layer.Rendering += Layer_Rendering;
            AddLayer(m_layer);
        }

        /// <summary>Number of points in the section.</summary>
        internal int VertexCount
        {
            get { return m_vertices.Length; }
        }

        /// <summary>
        /// Shows the section points, given as (distance along the line, height), and fits them
        /// into the view.
        /// </summary>
        internal void SetVertexArray(Point3[] sectionPoints, Color[] colors)
        {
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            foreach (Point3 p in sectionPoints)
            {
                minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
                minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
            }
            m_vertices = new ColorVertex[sectionPoints.Length];
            if (sectionPoints.Length > 0)
            {
                m_offset = new BatchConfig((int)Math.Floor(minX), (int)Math.Floor(minY), 0);
                for (int i = 0; i < sectionPoints.Length; i++)
                {
                    m_vertices[i] = new ColorVertex((float)(sectionPoints[i].X - m_offset.X), (float)(sectionPoints[i].Y - m_offset.Y), 0f, colors[i]);
                }
                Camera camera = m_layer.Camera;
                camera.Center = new Point3((minX + maxX) / 2, (minY + maxY) / 2, 0);
                if (Width > 0 && Height > 0)
                {
                    camera.Scale = 0.9 * Math.Min(Width / Math.Max(maxX - minX, 1e-3), Height / Math.Max(maxY - minY, 1e-3));
                }
            }
            Draw();
        }

        /// <summary>Removes the section points.</summary>
        internal void ClearVertexArray()
        {
            m_vertices = new ColorVertex[0];
        }

        private void Layer_Rendering(object sender, GLViewRenderingEventArgs e)
        {
            GL.ClearColor(BackColor);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            if (m_vertices.Length > 0)
            {
                GL.PointSize(2f);
                e.Drawer.Points(m_vertices, m_offset);
            }
            e.DrawFinished = true;
        }
    }
}
