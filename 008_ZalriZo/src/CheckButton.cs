/// <summary>
/// The check box of the dialogs (export filters, import origin, settings drag option).
/// </summary>
internal class CheckButton : System.Windows.Forms.CheckBox
{
}
