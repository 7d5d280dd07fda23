/*
 * Pairs a gradient stop's position with an opaque colour built from three components.
 */
using System.Drawing;

public readonly partial struct ColorStop
{
    private readonly Color color;

    public ColorStop(double position, int red, int green, int blue)
    {
        this.position = position;
        // Components outside 0 to 255 throw ArgumentException.
        this.color = Color.FromArgb(red, green, blue);
    }

    public Color Color
    {
        get
        {
            return this.color;
        }
    }
}
