/// <summary>
/// Bits combine: All is Left|Top|Right (7), while Center and above use separate bits.
/// </summary>
[System.Flags]
internal enum RenderFlags : int
{
    All = 7,
    None = 0,
    Left = 1,
    Top = 2,
    LeftTop = 3,
    Right = 4,
    LeftRight = 5,
    TopRight = 6,
    Center = 16,
    Bottom = 32,
    Middle = 64,
    Fill = 128,
}
