/// <summary>
/// An item drawn by a layer pass.
/// </summary>
public class RenderItem
{
}

public partial class RenderItemList
{
    /// <summary>
    /// A pass starts with no items.
    /// </summary>
    public RenderItemList(ICamera view)
    {
        _Items = new RenderItem[0];
        _Count = 0;
    }
}
