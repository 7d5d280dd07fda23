/*
 * LinkedLabel copies its linked control's Enabled state and its Height plus HeightOffset until the
 * sync flags are turned off; NumericTextBox shows its Value rounded to DecimalPlaces.
 */
using System.Windows.Forms;
using Xunit;

namespace ZalriZo.Tests.TelneTo
{
    public class ThemedControlsTests
    {
        [Fact]
        public void LinkedLabel_FollowsEnabledAndHeightOfItsControl()
        {
            using (var box = new TextBox { Multiline = true, Height = 30 })
            using (var label = new LinkedLabel { HeightOffset = -1 })
            {
                label.LinkedControl = box;
                Assert.Equal(30, label.Height);
                box.Enabled = false;
                box.Height = 50;
                // The height is 50 + (-1) = 49.
                Assert.Equal((false, 49), (label.Enabled, label.Height));

                label.SyncEnabled = label.SyncHeight = false;
                box.Enabled = true;
                box.Height = 60;
                // With both syncs off, the label keeps its last values.
                Assert.Equal((false, 49), (label.Enabled, label.Height));
            }
        }

        [Fact]
        public void NumericTextBox_ShowsValueWithDecimalPlaces()
        {
            using (var box = new NumericTextBox { Value = 1.23456 })
            {
                // 1.23456 is shown as 1.235, three decimal places.
                Assert.Equal("1.235", box.FormattedText.Replace(',', '.'));
                box.DecimalPlaces = 1;
                // Changing DecimalPlaces reformats the text at once.
                Assert.Equal("1.2", box.Text.Replace(',', '.'));
            }
        }
    }
}
