/*
 * Shows one channel's histogram from a SeriesTable, lets the user pick a range and, on OK, flags
 * that channel's points in the range through FlagPointsInRange. The constructor reads the channel
 * value once and passes it on every rebuild. Thresholds are kept per channel in a static
 * dictionary until ResetRatios clears it.
 */
using System;
using System.Collections.Generic;
using __nc52c5cb159fd21bc7eede5ba = MultiImageModel.BrightnessMprStretch;

#pragma warning disable IDE1006 // 命名スタイル
sealed partial class SingleHistogramForm : global::System.Windows.Forms.Form
#pragma warning restore IDE1006 // 命名スタイル
{
    internal SingleHistogramForm(SeriesTable repository, int channelIndex)
    {
        seriesTable = repository;
        channel = channelIndex;

        // Read before InitializeComponent and reused unchanged by every later rebuild.
        channelValue = repository.GetValue(channelIndex);

        InitializeComponent();

        numericEdit1.Value = savedThresholds.TryGetValue(channelIndex, out var value) ? value : 0.1d;

        var range = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        // Unlike the dual form, this reads the mode flag from radioButton1.
        histogramBox1.fip(repository.dhl(channelIndex, (double)numericEdit1.Value, radioButton1.Checked), range, channelValue);
        histogramBox1.IsActive = true;
    }

    /// <summary>
    /// Clears the thresholds for every channel, so the next form opened for any channel starts at
    /// 0.1 again.
    /// </summary>
    internal static void ResetRatios()
    {
        savedThresholds.Clear();
    }

    void OnClearButtonClick(object? sender, global::System.EventArgs e)
    {
        var threshold = (double)numericEdit1.Value;
        var ratioRange = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        histogramBox1.fip(seriesTable.dhl(channel, threshold, radioButton1.Checked), ratioRange, channelValue);
        // Saved at once; Cancel does not undo it, since the cancel button only sets DialogResult.
        savedThresholds[channel] = threshold;
    }

    void OnModeCheckedChanged(object? sender, global::System.EventArgs e)
    {
        var threshold = (double)numericEdit1.Value;
        var ratioRange = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        histogramBox1.fip(seriesTable.dhl(channel, threshold, radioButton1.Checked), ratioRange, channelValue);
        savedThresholds[channel] = threshold;
    }

    void OnOkButtonClick(object? sender, global::System.EventArgs e)
    {
        // Saved so that reopening the form for this channel shows the threshold that was applied.
        savedThresholds[channel] = (double)numericEdit1.Value;
        seriesTable.FlagPointsInRange(channel, histogramBox1.ScaledRange);
    }

    readonly SeriesTable seriesTable;
    readonly int channel;
    readonly static Dictionary<int, double> savedThresholds = new();
    readonly double channelValue;
}
