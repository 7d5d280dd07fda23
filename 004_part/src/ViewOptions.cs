/*
 * Holds view settings with defaults of Scale 2, Tint gray, Level 2, Ratio 1 and both flags false.
 * Each property is a plain field wrapper with no validation and no change notification.
 */
using System.Drawing;

/// <summary>
/// Setters keep any value they are given, so range rules for Scale, Level and Ratio must be
/// enforced by callers.
/// </summary>
public class ViewOptions
{
    private float _Scale = 2f;

    private bool _Visible;

    private Color _Tint = Color.Gray;

    private bool _Enabled;

    private int _Level = 2;

    private double _Ratio = 1.0;

    public float Scale
    {
        get
        {
            return _Scale;
        }
        set
        {
            _Scale = value;
        }
    }

    public bool Visible
    {
        get
        {
            return _Visible;
        }
        set
        {
            _Visible = value;
        }
    }

    public Color Tint
    {
        get
        {
            return _Tint;
        }
        set
        {
            _Tint = value;
        }
    }

    public bool Enabled
    {
        get
        {
            return _Enabled;
        }
        set
        {
            _Enabled = value;
        }
    }

    public int Level
    {
        get
        {
            return _Level;
        }
        set
        {
            _Level = value;
        }
    }

    public double Ratio
    {
        get
        {
            return _Ratio;
        }
        set
        {
            _Ratio = value;
        }
    }
}
