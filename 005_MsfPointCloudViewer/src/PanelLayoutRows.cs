using System.Windows.Forms;

/// <summary>
/// Finds the row of a property in the view settings panel's layout.
/// </summary>
internal static class PanelLayoutRows
{
    internal static PanelLayoutRow FindRow(this PropertyGrid layout, string name)
    {
        return new PanelLayoutRow(layout.FindControlsByName(name) ?? new Control[0]);
    }
}

/// <summary>
/// Controls of one row: Checked ticks its check box, or enables its other controls.
/// </summary>
internal sealed class PanelLayoutRow
{
    private readonly Control[] m_controls;

    internal PanelLayoutRow(Control[] controls)
    {
        m_controls = controls;
    }

    internal bool Checked
    {
        set
        {
            foreach (Control control in m_controls)
            {
                if (control is CheckBox box)
                    box.Checked = value;
                else
                    control.Enabled = value;
            }
        }
    }
}
