/// <summary>
/// A position picked for the two-section comparison, by its two coordinates in the order the
/// pick tool gives them (Start first, End second); the comparison window lists and exports it
/// as such.
/// </summary>
internal readonly struct SampleLine
{
    internal SampleLine(double start, double end)
    {
        Start = start;
        End = end;
    }

    internal double Start { get; }

    internal double End { get; }
}
