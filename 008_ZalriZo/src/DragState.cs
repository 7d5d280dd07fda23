/// <summary>
/// The steps of SubviewDragTool: no line, the line's end following the mouse, the line placed.
/// </summary>
internal enum DragState
{
    None,
    Dragging,
    Placed
}
