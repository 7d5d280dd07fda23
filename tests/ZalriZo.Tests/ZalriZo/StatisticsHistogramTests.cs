using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    /// <summary>
    /// The single-series threshold dialog of the statistics window. Pending: the dialog
    /// reads non-string values from its .resx (SingleHistogramForm.resx.pending), which the build
    /// takes only with GenerateResourceUsePreserializedResources and System.Resources.Extensions;
    /// then drop ".pending" here and there.
    /// </summary>
    public partial class StatisticsTests
    {
        [Fact]
        public void The_threshold_dialog_flags_only_the_points_between_its_handles()
        {
            SeriesTable table = Import();
            using (var form = new SingleHistogramForm(table, 0))
            {
                form.Show();
                // Heights 9.9, 10.1 and 10.3 in bins of 0.1 from 9.9 to 10.4; the handles at 0.4
                // and 1 take 10.1 to 10.4.
                Field<global::ZalriZo.Commands.HistogramBox>(form, "histogramBox1").HandleRatios = new MultiImageModel.BrightnessMprStretch(0.4, 1.0);
                Field<Button>(form, "okButton").PerformClick();
            }
            Assert.Equal(2, table.ComputeStatistics(0, out double mean, out _, out _, out _));
            Assert.Equal(0.2, mean, 9);
        }
    }
}
