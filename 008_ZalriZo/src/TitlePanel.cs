using System.Windows.Forms;

/// <summary>
/// The caption bar at the top of a docked panel; the caption is the bar's text.
/// </summary>
internal class TitlePanel : Label
{
    public TitlePanel()
    {
        Dock = DockStyle.Top;
        TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    }

    internal string Caption
    {
        get { return Text; }
        set { Text = value; }
    }
}
