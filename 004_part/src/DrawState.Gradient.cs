using System.Drawing;

public partial class DrawState
{
    /// <summary>
    /// Colours of the value scale, spread evenly from the lowest value (first) to the highest
    /// (last); at most 32.
    /// </summary>
    private Color[] _Gradient = [Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red];

    public Color[] y
    {
        get
        {
            return _Gradient;
        }
        set
        {
            _Gradient = value;
        }
    }
}
