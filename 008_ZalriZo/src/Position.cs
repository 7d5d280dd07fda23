/// <summary>
/// Integer X and Y coordinate pair that defaults to the origin.
/// </summary>
internal struct Position
{
    public int X;
    public int Y;
}
