/*
 * Describes an interleaved vertex layout as an OpenGL vertex array object, and wraps a shader
 * program handle. The format constructor adds attributes in a fixed order: position, then color,
 * normal and texture coordinate when requested. Each one takes the next free attribute index and
 * starts where the previous one ended, so the running Size becomes the stride of binding 0.
 * GLProgram creates its program when constructed and deletes it on the first Dispose call.
 */
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL4;

namespace MsfView.OpenGL
{
    public class GLBasicDrawFormat : GLDrawFormat
    {
        public GLBasicDrawFormat(int bufferID, bool color, bool normal, bool texture)
        {
            this.ID = GL.GenVertexArray();
            GL.BindVertexArray(this.ID);

            GL.VertexArrayAttribBinding(this.ID, 0, 0);
            GL.EnableVertexArrayAttrib(this.ID, 0);
            // Position is three floats at offset 0 on attribute 0 and is always present.
            GL.VertexArrayAttribFormat(this.ID, 0, 3, VertexAttribType.Float, false, 0);
            this.Size += 12;

            if (color)
            {
                GL.VertexArrayAttribBinding(this.ID, 1, 0);
                GL.EnableVertexArrayAttrib(this.ID, 1);
                // Four unsigned bytes per color, normalized into the 0 to 1 range.
                GL.VertexArrayAttribFormat(this.ID, 1, 4, VertexAttribType.UnsignedByte, true, this.Size);
                this.Size += 4;
            }

            if (normal)
            {
                // The normal uses index 2 when color took index 1, otherwise index 1.
                int n = color ? 2 : 1;
                GL.VertexArrayAttribBinding(this.ID, n, 0);
                GL.EnableVertexArrayAttrib(this.ID, n);
                GL.VertexArrayAttribFormat(this.ID, n, 3, VertexAttribType.Float, true, this.Size);
                this.Size += 12;
            }

            if (texture)
            {
                // Texture coordinates come after whichever attributes are enabled. For example,
                // color without normal gives index 2, and Size grows by 12, 4 and 8 bytes, which
                // is 24.
                int t = normal && color ? 3 : (normal || color ? 2 : 1);
                GL.VertexArrayAttribBinding(this.ID, t, 0);
                GL.EnableVertexArrayAttrib(this.ID, t);
                GL.VertexArrayAttribFormat(this.ID, t, 2, VertexAttribType.Float, false, this.Size);
                this.Size += 8;
            }

            GL.BindVertexArray(0);
            // Each vertex advances by the accumulated Size, so the buffer must hold the attributes
            // interleaved in this same order.
            GL.VertexArrayVertexBuffer(this.ID, 0, bufferID, IntPtr.Zero, this.Size);
        }
    }
}

internal partial class GLProgram : IDisposable
{
    private bool disposed;
    private readonly int programId;
    private readonly List<int> shaderIds = new List<int>();

    internal GLProgram()
    {
        this.programId = GL.CreateProgram();
    }

    internal int ProgramId
    {
        get
        {
            return this.programId;
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public override string ToString()
    {
        return string.Format("Shader Program {0}", this.ProgramId);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Later calls do nothing, so the program is deleted at most once.
        if (this.disposed) return;
        if (disposing)
        {
            GL.DeleteProgram(this.ProgramId);
        }

        this.disposed = true;
    }
}
