/// <summary>
/// Occurrence sent through AppHub.Raise to the windows and the settings session.
/// </summary>
internal enum CloseAction
{
    Execute,
    Capture,
    FrameImport,
    Buttom2,
    Height,
    Width,
    Save,
    Open,
    FileChanged,
    ColorsLoaded,
}
