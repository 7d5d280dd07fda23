using System.Drawing;

/// <summary>
/// One stop of a colour ramp: a position from 0 to 1 and the colour there.
/// </summary>
internal sealed class ColorEntry
{
    private readonly double position;
    private readonly RampColor color;

    internal ColorEntry(double position, Color color)
    {
        this.position = position;
        this.color = new RampColor(color);
    }

    internal double Position
    {
        get { return position; }
    }

    internal RampColor Color
    {
        get { return color; }
    }

    /// <summary>
    /// The legend's name for Color.
    /// </summary>
    internal RampColor Value
    {
        get { return color; }
    }
}

/// <summary>
/// An opaque ramp colour kept as its red, green and blue values.
/// </summary>
internal readonly struct RampColor
{
    private readonly byte red;
    private readonly byte green;
    private readonly byte blue;

    internal RampColor(Color color)
    {
        red = color.R;
        green = color.G;
        blue = color.B;
    }

    internal int RedValue
    {
        get { return red; }
    }

    internal int GreenValue
    {
        get { return green; }
    }

    internal int BlueValue
    {
        get { return blue; }
    }

    internal Color ToColor()
    {
        return System.Drawing.Color.FromArgb(red, green, blue);
    }
}
