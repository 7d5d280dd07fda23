using System;
using OpenTK.Graphics.OpenGL4;

namespace MsfView.Drawer
{
	public partial class GLDrawer
	{
		/// <summary>
		/// Draws count vertices of data from start as primitives of the given mode, placed at
		/// offset, in the current colour.
		/// </summary>
		public unsafe void Arrays(PrimitiveType mode, Vertex[] data, int start, int count, in BatchConfig offset)
		{
			_context.SetOffset(_camera, offset);
			fixed (Vertex* p = &data[start])
			{
				GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, Vertex.Size * count, new IntPtr(p));
			}
			GL.DrawArrays(mode, 0, count);
		}

		/// <summary>
		/// Draws count coloured vertices of data from start as primitives of the given mode, placed
		/// at offset; the single-colour shader and the xyz layout are restored afterwards.
		/// </summary>
		public unsafe void Arrays(PrimitiveType mode, ColorVertex[] data, int start, int count, in BatchConfig offset)
		{
			_context.SetShader(GLViewPresetShader.Basic);
			_context.SetDrawFormat(GLViewPresetFormat.XyzRgba);
			// Uniforms belong to each program, so the camera is set again on this one.
			_context.SetCamera(_camera);
			_context.SetOffset(_camera, offset);
			fixed (ColorVertex* p = &data[start])
			{
				GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, ColorVertex.Size * count, new IntPtr(p));
			}
			GL.DrawArrays(mode, 0, count);
			_context.SetShader(GLViewPresetShader.SingleColor);
			_context.SetDrawFormat(GLViewPresetFormat.Xyz);
		}
	}
}
