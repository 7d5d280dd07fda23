/*
 * Builds named shader programs from vertex and fragment sources and switches between them. Bind
 * skips glUseProgram when the requested program is already current, tracking this in a static
 * field shared by all instances. Use Unbind to clear that cached state rather than calling
 * GL.UseProgram(0) directly. Dispose disposes every program and empties the table.
 */
using OpenTK.Graphics.OpenGL4;
using System;
using System.Collections.Generic;

namespace MsfView.OpenGL
{
    public class GLShaders : IDisposable
    {
        readonly Dictionary<string, GLProgram> m_shaderTable = new Dictionary<string, GLProgram>();

        /// <summary>
        /// Returns the GL program handle; an unknown name throws KeyNotFoundException.
        /// </summary>
        public int this[string name] => m_shaderTable[name].ProgramId;

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        public int Bind(string name)
        {
            var program = m_shaderTable[name].ProgramId;
            // Example: calling Bind("a") twice issues one UseProgram call, and the second call
            // just returns the cached handle.
            if(program != m_currentProgram)
            {
                GL.UseProgram(program);
                m_currentProgram = program;
            }
            return program;
        }
        static int m_currentProgram = -1;
        public static void Unbind()
        {
            GL.UseProgram(0);
            m_currentProgram = -1;
        }

        public bool Contains(string name)
        {
            return m_shaderTable.ContainsKey(name);
        }
        public void Add(string name, string vertSource, string fragSource)
        {
            // A name already present keeps its first program; the new sources are ignored and not
            // compiled.
            if (!Contains(name))
            {
                var program = new GLProgram();
                program.AddShader(ShaderType.VertexShader, vertSource);
                program.AddShader(ShaderType.FragmentShader, fragSource);
                program.Link();
                m_shaderTable[name] = program;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_disposedValue)
            {
                return;
            }
            if (disposing)
            {
                foreach (var shader in m_shaderTable)
                {
                    shader.Value.Dispose();
                }
                m_shaderTable.Clear();
            }
            m_disposedValue = true;
        }

        bool m_disposedValue;
    }
}
