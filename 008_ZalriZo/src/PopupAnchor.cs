/// <summary>
/// The corner of the view a legend or scale bar sits in; None hides it.
/// </summary>
internal enum PopupAnchor
{
    None,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
}
