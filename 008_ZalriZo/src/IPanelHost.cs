/// <summary>
/// A docked panel of the main window, with the caption bar at its top.
/// </summary>
internal interface IPanelHost
{
    TitlePanel PanelTitle { get; }
}
