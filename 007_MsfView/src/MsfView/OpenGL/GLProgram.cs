using System;
using OpenTK.Graphics.OpenGL4;

/// <summary>
/// Compiling and linking the program's shaders.
/// </summary>
internal partial class GLProgram
{
    /// <summary>
    /// Compiles source as a shader of the given type and attaches it; a compile error throws with
    /// GL's log.
    /// </summary>
    public void AddShader(ShaderType type, string source)
    {
        int shader = GL.CreateShader(type);
        GL.ShaderSource(shader, source);
        GL.CompileShader(shader);
        GL.GetShader(shader, ShaderParameter.CompileStatus, out int status);
        if (status == 0)
        {
            string log = GL.GetShaderInfoLog(shader);
            GL.DeleteShader(shader);
            throw new InvalidOperationException(log);
        }
        GL.AttachShader(this.programId, shader);
        this.shaderIds.Add(shader);
    }

    /// <summary>
    /// Links the attached shaders, then detaches and deletes them; a link error throws with GL's
    /// log.
    /// </summary>
    public void Link()
    {
        GL.LinkProgram(this.programId);
        GL.GetProgram(this.programId, GetProgramParameterName.LinkStatus, out int status);
        foreach (int shader in this.shaderIds)
        {
            GL.DetachShader(this.programId, shader);
            GL.DeleteShader(shader);
        }
        this.shaderIds.Clear();
        if (status == 0)
        {
            throw new InvalidOperationException(GL.GetProgramInfoLog(this.programId));
        }
    }
}
