/// <summary>
/// Plain integer width and height pair that is zero when default-constructed.
/// </summary>
internal struct Extent
{
    public int Width;
    public int Height;
}
