/// <summary>
/// The number box of the panels and dialogs: TelneTo's MDoubleEdit, with its number also under
/// the name Value.
/// </summary>
internal class DecimalEdit : TelneTo.UI.MDoubleEdit
{
    public new double Value
    {
        get { return DoubleValue; }
        set { DoubleValue = value; }
    }
}
