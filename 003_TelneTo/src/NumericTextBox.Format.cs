using System.Globalization;

/// <summary>
/// Text shown by <see cref="NumericTextBox"/>.
/// </summary>
public partial class NumericTextBox
{
    /// <summary>
    /// Shows Value with DecimalPlaces decimals.
    /// </summary>
    private void UpdateText()
    {
        this.Text = _value.ToString("F" + _decimals, CultureInfo.CurrentCulture);
    }
}
