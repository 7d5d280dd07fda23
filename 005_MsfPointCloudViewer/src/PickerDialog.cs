using System;
using System.Windows.Forms;

/// <summary>
/// Colour dialog of the view settings: starts at the current colour of the user's draw settings.
/// </summary>
internal class PickerDialog : ColorDialog
{
    protected override bool RunDialog(IntPtr hwndOwner)
    {
        Color = AppHub.Services.ViewSettings.CurrentColor;
        return base.RunDialog(hwndOwner);
    }
}
