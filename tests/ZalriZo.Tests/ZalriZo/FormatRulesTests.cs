/*
 * Checks that the text and rounding helpers round half away from zero, keep fixed decimals and
 * write a dot whatever the thread's culture.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace ZalriZo.Tests.ZalriZo
{
    public class FormatRulesTests
    {
        [Theory]
        [InlineData(0.125, 2, "0.13")]
        [InlineData(-0.125, 2, "-0.13")]
        [InlineData(2.5, 0, "3")]
        [InlineData(1.0, 4, "1.0000")]
        [InlineData(1234.56789, 3, "1234.568")]
        public void Format_rounds_half_away_from_zero_with_fixed_decimals_in_any_culture(double value, int digits, string expected)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma decimal separator, so getting "0.13" and not "0,13" shows the
            // formatting ignores the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(expected, TextFormatter.ToFixedString(value, digits));
                Assert.Equal(expected, value.To(digits));
                Assert.Equal(double.Parse(expected, CultureInfo.InvariantCulture), TextFormatter.Round(value, digits));
            }
            finally
            {
                // Restored in finally, so a failed assert never leaves German culture on the
                // thread for later tests.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
