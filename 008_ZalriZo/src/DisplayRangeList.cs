/// <summary>
/// Which time segments' points are drawn.
/// </summary>
internal enum DisplayRangeList
{
    All,
    Full,
    Enabled,
    Selected,
}
