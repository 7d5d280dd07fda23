/*
 * Wraps one OpenGL buffer object bound to a fixed target, and uses int.MinValue as the value for
 * "no buffer". Create allocates immutable storage through BufferStorage and leaves the target
 * unbound. It deletes any earlier buffer first. Set writes into whichever buffer is currently
 * bound to the target, so Bind must come before it.
 */
using System;
using OpenTK.Graphics.OpenGL4;

namespace MsfView.OpenGL
{
    public class GLBuffer : IDisposable
    {
        public int ID
        {
            get => m_id;
            private set => m_id = value;
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Storage from BufferStorage cannot be resized, so a new size needs a new buffer. The
        /// default DynamicStorageBit is the flag GL requires before BufferSubData may write into
        /// immutable storage.
        /// </summary>
        public void Create(int size, BufferStorageFlags bufferStorage = BufferStorageFlags.DynamicStorageBit)
        {
            if (ID != int.MinValue)
            {
                Delete();
            }
            ID = GL.GenBuffer();
            Bind();
            GL.BufferStorage(m_bufferTarget, size, IntPtr.Zero, bufferStorage);
            Unbind();
        }
        public void Create(nint data, int size, BufferStorageFlags bufferStorage = BufferStorageFlags.MapReadBit)
        {
            if (ID != int.MinValue)
            {
                Delete();
            }
            ID = GL.GenBuffer();
            Bind();
            GL.BufferStorage(m_bufferTarget, size, data, bufferStorage);
            Unbind();
        }

        public void Set(nint offset, int size, nint data)
        {
            GL.BufferSubData(m_bufferTarget, offset, size, data);
        }
        public void Bind()
        {
            GL.BindBuffer(m_bufferTarget, ID);
        }
        public void Unbind()
        {
            GL.BindBuffer(m_bufferTarget, 0);
        }
        public void Delete()
        {
            // The sentinel check makes repeated Delete or Dispose calls harmless, because the
            // handle is reset after the first delete.
            if (ID != int.MinValue)
            {
                GL.DeleteBuffer(ID);
                ID = int.MinValue;
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Delete();
            }
        }

        public GLBuffer(BufferTarget bufferTarget = BufferTarget.ArrayBuffer)
        {
            this.m_bufferTarget = bufferTarget;
            ID = int.MinValue;
        }

        readonly BufferTarget m_bufferTarget;
        int m_id;
    }
}
