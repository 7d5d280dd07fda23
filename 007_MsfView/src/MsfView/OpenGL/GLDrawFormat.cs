/*
 * Base wrapper for an OpenGL vertex array object. Subclasses use the protected constructor and
 * setters to create the array and fill in ID and Size, while this class binds the array and
 * deletes it. An ID of int.MinValue means nothing is held, so Delete and Dispose skip the GL call
 * after the first deletion.
 */
using OpenTK.Graphics.OpenGL4;
using System;

namespace MsfView.OpenGL
{
    public class GLDrawFormat : IDisposable
    {
        private int m_id;
        private int m_size;

        public int ID
        {
            get => m_id;
            protected set => m_id = value;
        }
        public int Size
        {
            get => m_size;
            protected set => m_size = value;
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        public void Delete()
        {
            if (ID != int.MinValue)
            {
                GL.DeleteVertexArray(ID);
                ID = int.MinValue;
            }
        }
        public void Bind()
        {
            GL.BindVertexArray(ID);
        }
        public static void Unbind()
        {
            GL.BindVertexArray(0);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Delete();
            }
        }

        protected GLDrawFormat()
        {
            ID = int.MinValue;
        }
    }
}
