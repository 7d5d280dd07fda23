/*
 * Lets the user pick a value range on two linked histograms, for components 0 and 1 of one
 * GridData entry, and applies both ranges to that entry on OK. Each rebuild of both histograms
 * uses the threshold edit and the mode radio buttons. Moving the handles in either box copies its
 * handle ratios to the other, so both share one selection. The threshold last used for each index
 * is kept after the form closes, in a static dictionary.
 */
using System;
using System.Collections.Generic;
using __nc52c5cb159fd21bc7eede5ba = MultiImageModel.BrightnessMprStretch;

#pragma warning disable IDE1006 // 命名スタイル
sealed partial class DualHistogramForm : global::System.Windows.Forms.Form
#pragma warning restore IDE1006 // 命名スタイル
{
    internal DualHistogramForm(IList<GridData> es, int index, string label0, string label1)
    {
        current = es;
        selectedIndex = index;

        InitializeComponent();

        label2.Text = label0;
        label3.Text = label1;

        // Restores the threshold last used for this index, or 0.1 the first time; the designer
        // limits the edit to 0.01–99.99.
        numericEdit1.Value = savedThresholds.TryGetValue(index, out var value) ? value : 0.1d;

        var range = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        var threshold = (double)numericEdit1.Value;
        // Passes true because radioButton1 starts checked, which is what the mode handlers would
        // read.
        histogramBox1.fip(es[index].dgd(0, threshold, true), range, double.MinValue);
        histogramBox2.fip(es[index].dgd(1, threshold, true), range, double.MinValue);
    }

    void OnSecondRangeChanged(object? sender, global::System.EventArgs e)
    {
        histogramBox1.HandleRatios = histogramBox2.HandleRatios;
    }

    void OnFirstRangeChanged(object? sender, global::System.EventArgs e)
    {
        histogramBox2.HandleRatios = histogramBox1.HandleRatios;
    }

    void OnClearButtonClick(object? sender, global::System.EventArgs e)
    {
        var threshold = (double)numericEdit1.Value;
        var ratioRange = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        // A rebuild resets both selections to the full 0..1 ratio range, and the threshold is
        // saved even if the dialog is later cancelled.
        bool isExCallback = radioButton1.Checked;
        histogramBox1.fip(current[selectedIndex].dgd(0, threshold, isExCallback), ratioRange, double.MinValue);
        histogramBox2.fip(current[selectedIndex].dgd(1, threshold, isExCallback), ratioRange, double.MinValue);
        savedThresholds[selectedIndex] = threshold;
    }

    void OnModeCheckedChanged(object? sender, EventArgs e)
    {
        var threshold = (double)numericEdit1.Value;
        var ratioRange = new __nc52c5cb159fd21bc7eede5ba(0, 1);
        // CheckedChanged fires for radioButton1 both when it is checked and when it is unchecked,
        // so switching to either radio button rebuilds.
        bool isExCallback = radioButton1.Checked;
        histogramBox1.fip(current[selectedIndex].dgd(0, threshold, isExCallback), ratioRange, double.MinValue);
        histogramBox2.fip(current[selectedIndex].dgd(1, threshold, isExCallback), ratioRange, double.MinValue);
        savedThresholds[selectedIndex] = threshold;
    }

    void OnOkButtonClick(object? sender, global::System.EventArgs e)
    {
        savedThresholds[selectedIndex] = (double)numericEdit1.Value;
        // Each component is selected using the range of its own histogram box.
        current[selectedIndex].SelectByRange(0, histogramBox1.ScaledRange);
        current[selectedIndex].SelectByRange(1, histogramBox2.ScaledRange);
    }

    readonly IList<GridData> current;
    readonly int selectedIndex;
    /// <summary>
    /// Static, so every instance shares it and it lasts until the process ends; keyed by entry
    /// index.
    /// </summary>
    readonly static Dictionary<int, double> savedThresholds = new();
}
