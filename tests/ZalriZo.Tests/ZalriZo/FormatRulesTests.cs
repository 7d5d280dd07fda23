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
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(expected, TextFormatter.ToFixedString(value, digits));
                Assert.Equal(expected, value.To(digits));
                Assert.Equal(double.Parse(expected, CultureInfo.InvariantCulture), TextFormatter.Round(value, digits));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Theory]
        [InlineData(-5, 1, 10, 1)]
        [InlineData(15, 1, 10, 10)]
        [InlineData(7, 1, 10, 7)]
        public void Clamp_and_Clip_keep_values_inside_the_bounds(int value, int min, int max, int expected)
        {
            Assert.Equal(expected, value.Clip(min, max));
            Assert.Equal(expected, ((double)value).Clamp(min, max));
            Assert.Equal(expected, ((float)value).Clamp(min, max));
        }

        [Fact]
        public void NearlyEqual_tolerates_rounding_noise_only()
        {
            Assert.True(TextFormatter.NearlyEqual(0.1 + 0.2, 0.3));
            Assert.False(TextFormatter.NearlyEqual(0.3, 0.3001));
        }
    }
}
