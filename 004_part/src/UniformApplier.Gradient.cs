using System.Drawing;
using OpenTK.Graphics.OpenGL4;

internal static partial class UniformApplier
{
    /// <summary>
    /// Sends the value scale: stop positions evenly over 0..1 to the first table, their colours to
    /// the second, and the stop count to the aux location.
    /// </summary>
    private static void b(DrawState state, Color[] gradient)
    {
        int count = System.Math.Min(gradient.Length, 32);
        GL.Uniform1(AuxLocation, count);
        for (int i = 0; i < count; i++)
        {
            GL.Uniform1(FirstTableLocation + i, count > 1 ? i / (float) (count - 1) : 0f);
            GL.Uniform4(SecondTableLocation + i, gradient[i].R / 255f, gradient[i].G / 255f, gradient[i].B / 255f, state.Opacity);
        }
    }
}
