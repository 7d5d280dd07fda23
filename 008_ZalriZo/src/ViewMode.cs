/// <summary>
/// Consecutive values from 0 to 4; no flag combination.
/// </summary>
internal enum ViewMode : int
{
    Option0 = 0,
    Option1 = 1,
    Option2 = 2,
    Option3 = 3,
    Option4 = 4,
    /// <summary>The samples and the primary scan are loaded (EditMode.Partial and above).</summary>
    Data = Option2,
}
