/*
 * Describes a colour gradient as a colour space, a smooth flag and an array of colour stops. When
 * no stops are given, a built-in five-stop array is used. The copy constructor duplicates the stop
 * array, while the other constructor and SetStops keep the caller's array by reference.
 */
using System.Collections.Generic;

public class ColorGradient
{
    private ColorStop[] stops;

    private ColorSpace space;

    private bool smooth;

    public ColorGradient(ColorSpace space, bool smooth = true, ColorStop[] stops = null)
    {
        this.Space = space;
        this.Smooth = smooth;
        // A null stops argument selects the defaults. A non-null array is stored as is, so later
        // edits by the caller show through.
        this.stops = stops ?? ColorGradient.CreateDefaultStops();
    }

    public ColorGradient(ColorGradient other)
    {
        this.Space = other.Space;
        this.Smooth = other.Smooth;
        // A fresh array sized from Count means the copy and the original never share stop storage.
        this.stops = new ColorStop[other.Stops.Count];
        other.Stops.CopyTo(this.stops, 0);
    }

    public ColorSpace Space
    {
        get
        {
            return this.space;
        }
        set
        {
            this.space = value;
        }
    }

    public bool Smooth
    {
        get
        {
            return this.smooth;
        }
        set
        {
            this.smooth = value;
        }
    }

    public ICollection<ColorStop> Stops
    {
        get
        {
            // Exposes the internal array typed as ICollection; because arrays are fixed-size, Add
            // and Remove throw NotSupportedException.
            return this.stops;
        }
    }

    public void SetStops(ColorStop[] stops)
    {
        // Stores the reference without copying; a null argument makes Stops return null.
        this.stops = stops;
    }

    private static ColorStop[] CreateDefaultStops()
    {
        return new ColorStop[]
        {
            new ColorStop(0.0, 0, 0, 255),
            new ColorStop(0.25, 0, 255, 255),
            new ColorStop(0.5, 0, 255, 0),
            new ColorStop(0.75, 255, 255, 0),
            new ColorStop(1.0, 255, 0, 0)
        };
    }
}
