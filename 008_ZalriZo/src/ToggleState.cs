/// <summary>
/// The steps of StateToggleTool: nothing picked, the first pick made, both picks made.
/// </summary>
internal enum ToggleState
{
    None,
    First,
    Second
}
