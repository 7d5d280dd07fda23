/// <summary>
/// Values 1, 2 and 4 are distinct bits, with None as 0.
/// </summary>
internal enum LayoutMode : int
{
    None = 0,
    Read = 1,
    Write = 2,
    Execute = 4,
}
