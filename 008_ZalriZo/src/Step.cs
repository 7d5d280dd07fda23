/// <summary>
/// The steps of the pick tools: nothing picked yet, the first pick made, points being added
/// (PointSelectTool), the second pick made (ModeToggleTool).
/// </summary>
internal enum Step
{
    Default,
    Start,
    Poly,
    End
}
