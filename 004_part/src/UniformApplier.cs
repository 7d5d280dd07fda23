/*
 * Copies a DrawState into shader uniforms at fixed explicit locations. Paint, Fill and Label go to
 * locations 40, 41 and 42 as integer codes. Colors go through GLContext.SetColor at location 30
 * and from 164 upward. GL.Uniform1 writes to the currently bound program, so the shader using
 * these locations must be bound first.
 */
using System.ComponentModel;
using System.Drawing;
using MsfView;
using MsfView.OpenGL;
using OpenTK.Graphics.OpenGL4;

internal static partial class UniformApplier
{
    private const int PaintFirst = 0;

    private const int PaintSecond = 1;

    private const int PaintThird = 2;

    private const int FillFirst = 0;

    private const int FillSecond = 1;

    private const int FillThird = 2;

    private const int FillFourth = 3;

    private const int LabelFirst = 0;

    private const int LabelSecond = 1;

    private const int LabelThird = 2;

    /// <summary>
    /// These locations must match the explicit uniform locations declared in the shader.
    /// </summary>
    private const int ColorLocation = 30;

    private const int PaintModeLocation = 40;

    private const int FillModeLocation = 41;

    private const int LabelModeLocation = 42;

    private const int AuxLocation = 46;

    private const int FirstTableLocation = 100;

    private const int SecondTableLocation = 132;

    private const int PaletteLocation = 164;

    internal static void ApplyUniforms(GLViewRenderingEventArgs e, DrawState state, PointField field)
    {
        switch (state.Paint)
        {
            case CullMode.a:
                GL.Uniform1(PaintModeLocation, 0);
                break;
            case CullMode.b:
                GL.Uniform1(PaintModeLocation, 1);
                break;
            case CullMode.c:
                GL.Uniform1(PaintModeLocation, 2);
                break;
            default:
                // An unlisted Paint value throws before any uniform has been written.
                throw new InvalidEnumArgumentException(StringTable.a(32855));
        }

        switch (state.Fill)
        {
            case DrawMode.a:
                GL.Uniform1(FillModeLocation, 0);
                break;
            case DrawMode.b:
                GL.Uniform1(FillModeLocation, 1);
                e.GLContext.SetColor(ColorLocation, state.Outline);
                break;
            case DrawMode.c:
                GL.Uniform1(FillModeLocation, 2);
                b(state, state.y);
                break;
            case DrawMode.d:
                GL.Uniform1(FillModeLocation, 3);
                b(state, state.y);
                break;
            default:
                // An unlisted Fill value throws after the paint mode uniform has already been
                // written.
                throw new InvalidEnumArgumentException(StringTable.a(32811));
            // Without a field this falls back to fill mode 1 with gray, like DrawMode.b but
            // ignoring Outline. With a field it behaves like DrawMode.c.
            case DrawMode.e:
                if (field == null)
                {
                    GL.Uniform1(FillModeLocation, 1);
                    e.GLContext.SetColor(ColorLocation, Color.Gray);
                }
                else
                {
                    GL.Uniform1(FillModeLocation, 2);
                    b(state, state.y);
                }

                break;
        }

        // Label uniforms are left untouched when Paint is CullMode.b.
        if (state.Paint != CullMode.b)
        {
            switch (state.Label)
            {
                case LabelStyle.a:
                    GL.Uniform1(LabelModeLocation, 0);
                    e.GLContext.SetColor(PaletteLocation, state.GetColor(0));
                    break;
                case LabelStyle.b:
                    {
                        GL.Uniform1(LabelModeLocation, 1);
                        // Entries 1 to 14 go to locations 165 to 178; for example, num 14 gives
                        // 164 + 14 = 178. Location 164 is written only in LabelStyle.a.
                        for (int num = 1; num < 15; num++)
                        {
                            e.GLContext.SetColor(PaletteLocation + num, state.GetColor(num));
                        }

                        break;
                    }
                case LabelStyle.c:
                    GL.Uniform1(LabelModeLocation, 2);
                    break;
                default:
                    throw new InvalidEnumArgumentException(StringTable.a(32828));
            }
        }
    }
}
