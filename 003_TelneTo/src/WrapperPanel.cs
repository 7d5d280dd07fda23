using System.Windows.Forms;

/// <summary>
/// Inner panel an editor may put its controls in inside a row; the grid looks through it to the row.
/// </summary>
public class WrapperPanel : Panel
{
}
