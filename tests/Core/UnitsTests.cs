/*
 * Checks how values are written with SI prefixes and unit symbols, and how prefixed or percent
 * text is read back into numbers. The constructor sets the invariant culture, so every expected
 * string uses '.' as the decimal point.
 */
using System.Globalization;
using Telbetor.Utilities;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class UnitsTests
    {
        public UnitsTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void ValuesAreWrittenWithSiPrefixesAndUnits()
        {
            // This overload writes "4.70k" with no space and with the trailing zero, while the
            // overloads below put a space before the prefix.
            Assert.Equal("4.70k" + Units.Ohm, UnitsConverter.CreateCompleteValueFormat(4700, 3, 10, false, Units.Ohm));
            Assert.Equal("4.7 m" + Units.Ampere, UnitsConverter.CreateCompleteValueFormat(0.0047, false, Units.Ampere));
            // 1234500 with 3 becomes 1.235 M, so here 3 counts decimals after the prefix is
            // applied.
            Assert.Equal("1.235 M" + Units.Hz, UnitsConverter.CreateCompleteValueFormat(1234500, 3, false, Units.Hz));
            Assert.Equal("4.7 [M" + Units.Ohm + "]", UnitsConverter.ConvertResistanceToString(4.7e6));
            Assert.Equal("5 k" + Units.Volt, new UnitsPrefixMetric(UnitPrefixEnum.kilo, 4700).TextValue(Units.Volt, "{0:0}"));
            Assert.Equal(UnitsEnum.Ohm_m, UnitsConverter.ConvertStringToUnit(UnitsConverter.ConvertUnitToString(UnitsEnum.Ohm_m)));
        }

        [Theory]
        [InlineData(4700, "4.7 k")]
        [InlineData(0.0047, "4.7 m")]
        [InlineData(0.15, "150 m")]
        [InlineData(0.5, "0.5 ")]
        [InlineData(-2.2e-6, "-2.2 μ")]
        [InlineData(3e15, "3000 T")]
        public void TheDisplayPrefixKeepsTheValueBelowAThousand(double value, string text)
        {
            // Cases: 0.15 moves to milli as 150 m, while 0.5 keeps no prefix but still has the
            // trailing space. 3e15 has no prefix above tera, so it shows as 3000 T.
            Assert.Equal(text, new UnitsPrefixMetric(value).TextValue());
        }

        [Theory]
        [InlineData("4.7k", 4700)]
        [InlineData("4,7k", 4700)]
        [InlineData("-3m", -0.003)]
        [InlineData("2.2μ", 2.2e-6)]
        [InlineData("1.5M", 1.5e6)]
        [InlineData("1e3", 1000)]
        [InlineData("abc", double.NaN)]
        [InlineData("10kV", double.NaN)]
        public void TextWithAnSiPrefixIsReadBack(string text, double value)
        {
            // A comma is read like a point, and exponent notation is accepted; text after a
            // prefix, as in 10kV, or text that is not a number gives NaN.
            Assert.Equal(value, UnitsConverter.ConvertSiPrefixNumericValue(text), 12);
        }

        [Fact]
        public void PercentTextIsReadAsAFraction()
        {
            Assert.Equal(0.125, UnitsConverter.ConvertPercentToNumericValue("12.5%"), 12);
            // Text without a percent sign gives NaN.
            Assert.Equal(double.NaN, UnitsConverter.ConvertPercentToNumericValue("12.5 V"));
        }
    }
}
