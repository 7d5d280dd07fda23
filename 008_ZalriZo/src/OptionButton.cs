/// <summary>
/// The radio button of the dialogs (export naming and folder layout, import source).
/// </summary>
internal class OptionButton : System.Windows.Forms.RadioButton
{
}
