/// <summary>
/// The other half of WindowLauncher: the check-point statistics window it shows while it runs.
/// </summary>
partial class WindowLauncher
{
    private MainForm2 form;
}
