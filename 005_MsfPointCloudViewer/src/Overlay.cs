/// <summary>
/// Colour type of the point drawing: the normal colours, or colours stretched over a value range.
/// </summary>
internal enum Overlay
{
    Normal,
    Stretch,
}
