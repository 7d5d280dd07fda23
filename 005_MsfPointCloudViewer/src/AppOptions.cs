using System.Windows.Forms;

/// <summary>
/// Owner window of the viewer's dialogs (AppHub.Options).
/// </summary>
internal class AppOptions : Form
{
}
