/*
 * A mutable bag of drawing settings for one view. UniformApplier reads Paint, Fill, Label, Outline
 * and the palette from it when it sets shader uniforms. ManagedSizeHolder.Refresh reads Fill and
 * Caption to decide whether its cached GPU buffers must be dropped. Every setter stores its value
 * as given, with no range checks and no change notification.
 */
using System.Drawing;

public partial class DrawState
{
    /// <summary>
    /// Fifteen palette entries, indices 0 to 14; UniformApplier reads index 0 for one label mode
    /// and indices 1 to 14 for another.
    /// </summary>
    private readonly Color[] _Colors = [Color.FromArgb(121, 85, 72), Color.FromArgb(244, 67, 54), Color.FromArgb(233, 30, 99), Color.FromArgb(156, 39, 176), Color.FromArgb(103, 58, 183), Color.FromArgb(33, 150, 243), Color.FromArgb(0, 188, 212), Color.FromArgb(0, 150, 136), Color.FromArgb(76, 175, 80), Color.FromArgb(255, 235, 59), Color.FromArgb(255, 193, 7), Color.FromArgb(255, 152, 0), Color.FromArgb(255, 87, 34), Color.FromArgb(158, 158, 158), Color.FromArgb(60, 60, 60)];

    private int _Index = 0;

    private int _Count = 500000;

    private float _Threshold = 1f;

    private bool _Highlighted;

    private float _Opacity = 1f;

    private CullMode _Paint = CullMode.a;

    private DrawMode _Fill = DrawMode.a;

    private LabelStyle _Label = LabelStyle.a;

    private Color _Outline = Color.White;

    private string _Caption = string.Empty;

    public int Index
    {
        get
        {
            return _Index;
        }
        set
        {
            _Index = value;
        }
    }

    public int Count
    {
        get
        {
            return _Count;
        }
        set
        {
            _Count = value;
        }
    }

    public float Threshold
    {
        get
        {
            return _Threshold;
        }
        set
        {
            _Threshold = value;
        }
    }

    public bool Highlighted
    {
        get
        {
            return _Highlighted;
        }
        set
        {
            _Highlighted = value;
        }
    }

    public float Opacity
    {
        get
        {
            return _Opacity;
        }
        set
        {
            _Opacity = value;
        }
    }

    /// <summary>
    /// When this is CullMode.b, UniformApplier writes none of the label uniforms, so the shader
    /// keeps whatever label values were set before.
    /// </summary>
    public CullMode Paint
    {
        get
        {
            return _Paint;
        }
        set
        {
            _Paint = value;
        }
    }

    /// <summary>
    /// Chooses the shader fill mode, and for DrawMode.c, d and e it also chooses which key
    /// ManagedSizeHolder.Refresh compares to decide whether its buffers still fit.
    /// </summary>
    public DrawMode Fill
    {
        get
        {
            return _Fill;
        }
        set
        {
            _Fill = value;
        }
    }

    public LabelStyle Label
    {
        get
        {
            return _Label;
        }
        set
        {
            _Label = value;
        }
    }

    public Color Outline
    {
        get
        {
            return _Outline;
        }
        set
        {
            _Outline = value;
        }
    }

    /// <summary>
    /// Under DrawMode.e a new Caption makes ManagedSizeHolder.Refresh drop its buffers on the next
    /// call.
    /// </summary>
    public string Caption
    {
        get
        {
            return _Caption;
        }
        set
        {
            _Caption = value;
        }
    }

    /// <summary>
    /// The index must be 0 to 14; any other value throws IndexOutOfRangeException from the array
    /// access.
    /// </summary>
    public Color GetColor(int index)
    {
        return _Colors[index];
    }

    /// <summary>
    /// Overwrites a palette slot in place; the new color reaches the shader on the next
    /// ApplyUniforms call, since that call reads the palette each time.
    /// </summary>
    public void SetColor(int index, Color color)
    {
        _Colors[index] = color;
    }
}
