using System;
using System.Windows.Forms;

/// <summary>
/// Colour dialog of the view settings: starts at the current colour, and on OK stores the chosen
/// colour in the user's draw settings and raises Applied.
/// </summary>
internal class PickerDialog : ColorDialog
{
    internal event EventHandler Applied;

    protected override bool RunDialog(IntPtr hwndOwner)
    {
        Color = AppHub.Services.ViewSettings.CurrentColor;
        if (!base.RunDialog(hwndOwner))
            return false;
        AppHub.Services.ViewSettings.CurrentColor = Color;
        Applied?.Invoke(this, EventArgs.Empty);
        return true;
    }
}
