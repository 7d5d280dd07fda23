using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Colour picker used by ColorButton: the system colour dialog, with the colour edited through an.
/// </summary>
internal class ColorPickerDialog : ColorDialog
{
	internal Color an
	{
		get => Color;
		set => Color = value;
	}
}
