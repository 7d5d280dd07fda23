/// <summary>
/// The three step boxes of the threshold dialog (small, medium and large calibration step), which
/// its code reads and its designer half declares.
/// </summary>
internal partial class ThresholdDialog
{
    private DecimalEdit aae;
    private DecimalEdit aaf;
    private DecimalEdit aah;
}
