/*
 * Converts between numbers, unit names and SI prefixes for display and input. Unit and prefix
 * texts come from the Units and Resources tables and map to UnitsEnum and UnitPrefixEnum by exact
 * string comparison, so unmatched text falls back to Dimensionless, none or an empty string. The
 * CreateCompleteValueFormat overloads scale a value by a power of ten, round it and append prefix
 * and unit text. The parse methods work the other way: they turn a number with a trailing prefix
 * letter or percent sign into a double, or return NaN when the text fits neither form.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Telbetor.Enums;
using Telbetor.Properties;

// ReSharper disable CompareOfFloatsByEqualityOperator

namespace Telbetor.Utilities;

public static class UnitsConverter
{
    public static string ConvertResistanceToString(double resistance)
    {
        // Thresholds are checked from the largest down, and the first one reached picks the
        // prefix. For example, 4700 gives 4.7 with "k", while values below 1000, including
        // negatives, stay unscaled. G10 keeps up to ten significant digits and uses an
        // invariant-culture point.
        if (resistance >= 1e12)
        {
            return (resistance / 1e12).ToString("G10", CultureInfo.InvariantCulture) + " [T" + Units.Ohm + "]";
        }

        if (resistance >= 1e9)
        {
            return (resistance / 1e9).ToString("G10", CultureInfo.InvariantCulture) + " [G" + Units.Ohm + "]";
        }

        if (resistance >= 1e6)
        {
            return (resistance / 1e6).ToString("G10", CultureInfo.InvariantCulture) + " [M" + Units.Ohm + "]";
        }

        if (resistance >= 1000)
        {
            return (resistance / 1000).ToString("G10", CultureInfo.InvariantCulture) + " [k" + Units.Ohm + "]";
        }

        return resistance.ToString("G10", CultureInfo.InvariantCulture) + " [" + Units.Ohm + "]";
    }

    /// <summary>
    /// Compares the input exactly and case-sensitively against each Units string in turn. The first
    /// match wins, and any other text yields Dimensionless.
    /// </summary>
    public static UnitsEnum ConvertStringToUnit(in string @in)
    {
        if (@in == Units.Ampere)
        {
            return UnitsEnum.Ampere;
        }

        if (@in == Units.Bit)
        {
            return UnitsEnum.Bit;
        }

        if (@in == Units.Celsius)
        {
            return UnitsEnum.Celsius;
        }

        if (@in == Units.Fahrenheit)
        {
            return UnitsEnum.Fahrenheit;
        }

        if (@in == Units.Coulomb)
        {
            return UnitsEnum.Coulomb;
        }

        if (@in == Units.dB)
        {
            return UnitsEnum.dB;
        }

        if (@in == Units.Degree)
        {
            return UnitsEnum.Degree;
        }

        if (@in == Units.Dimensionless)
        {
            return UnitsEnum.Dimensionless;
        }

        if (@in == Units.Farad)
        {
            return UnitsEnum.Farad;
        }

        if (@in == Units.Feet)
        {
            return UnitsEnum.Feet;
        }

        if (@in == Units.Hz)
        {
            return UnitsEnum.Hz;
        }

        if (@in == Units.Lux)
        {
            return UnitsEnum.Lux;
        }

        if (@in == Units.Metre)
        {
            return UnitsEnum.Metre;
        }

        if (@in == Units.Ohm)
        {
            return UnitsEnum.Ohm;
        }

        if (@in == Units.Ohm_ft)
        {
            return UnitsEnum.Ohm_ft;
        }

        if (@in == Units.Ohm_m)
        {
            return UnitsEnum.Ohm_m;
        }

        if (@in == Units.Percent)
        {
            return UnitsEnum.Percent;
        }

        if (@in == Units.Second)
        {
            return UnitsEnum.Second;
        }

        if (@in == Units.VA)
        {
            return UnitsEnum.VA;
        }

        if (@in == Units.var)
        {
            return UnitsEnum.Var;
        }

        if (@in == Units.Volt)
        {
            return UnitsEnum.Volt;
        }

        if (@in == Units.Watt)
        {
            return UnitsEnum.Watt;
        }

        if (@in == Units.VoltPerSecond)
        {
            return UnitsEnum.VoltPerSecond;
        }

        if (@in == Units.VoltAc)
        {
            return UnitsEnum.VoltAc;
        }

        if (@in == Units.VoltDc)
        {
            return UnitsEnum.VoltDc;
        }

        if (@in == Units.WattPerMetreSquare)
        {
            return UnitsEnum.WattPerMetreSquare;
        }

        if (@in == Units.Henry)
        {
            return UnitsEnum.Henry;
        }

        if (@in == Units.Ah)
        {
            return UnitsEnum.Ah;
        }

        return UnitsEnum.Dimensionless;
    }

    /// <summary>
    /// Inverse of ConvertStringToUnit; an enum value without a case returns an empty string.
    /// </summary>
    public static string ConvertUnitToString(UnitsEnum unit)
    {
        switch (unit)
        {
            case UnitsEnum.Ampere:
                return Units.Ampere;
            case UnitsEnum.Bit:
                return Units.Bit;
            case UnitsEnum.Celsius:
                return Units.Celsius;
            case UnitsEnum.Fahrenheit:
                return Units.Fahrenheit;
            case UnitsEnum.Coulomb:
                return Units.Coulomb;
            case UnitsEnum.dB:
                return Units.dB;
            case UnitsEnum.Degree:
                return Units.Degree;
            case UnitsEnum.Dimensionless:
                return Units.Dimensionless;
            case UnitsEnum.Farad:
                return Units.Farad;
            case UnitsEnum.Feet:
                return Units.Feet;
            case UnitsEnum.Hz:
                return Units.Hz;
            case UnitsEnum.Lux:
                return Units.Lux;
            case UnitsEnum.Metre:
                return Units.Metre;
            case UnitsEnum.Ohm:
                return Units.Ohm;
            case UnitsEnum.Ohm_ft:
                return Units.Ohm_ft;
            case UnitsEnum.Ohm_m:
                return Units.Ohm_m;
            case UnitsEnum.Percent:
                return Units.Percent;
            case UnitsEnum.Second:
                return Units.Second;
            case UnitsEnum.VA:
                return Units.VA;
            case UnitsEnum.Var:
                return Units.var;
            case UnitsEnum.Volt:
                return Units.Volt;
            case UnitsEnum.Watt:
                return Units.Watt;
            case UnitsEnum.VoltPerSecond:
                return Units.VoltPerSecond;
            case UnitsEnum.VoltAc:
                return Units.VoltAc;
            case UnitsEnum.VoltDc:
                return Units.VoltDc;
            case UnitsEnum.WattPerMetreSquare:
                return Units.WattPerMetreSquare;
            case UnitsEnum.Henry:
                return Units.Henry;
            case UnitsEnum.Ah:
                return Units.Ah;
        }

        return string.Empty;
    }

    public static string CreateCompleteValueFormat(double parameterValue, double exponent, double resolution, bool forceRoundingUp, string unit)
    {
        // The exponent is truncated to int to pick the prefix, while the value and resolution are
        // scaled by 10^-exponent. Example: value 0.0123, exponent -3 and resolution 0.0001 give
        // convert 1000 and a scaled resolution of 0.1, which means one decimal. The text is 12.3,
        // then the milli prefix string and the unit, with no space between number and prefix.
        UnitPrefixEnum prefix = ConvertExponentToSiPrefix((int)exponent);
        double convert = 1 / Math.Pow(10, exponent);

        int decimalCount = GetDecimalCount(resolution * convert);
        string unitPrefixString;
        parameterValue *= convert;
        // The value becomes a decimal before rounding, so midpoints round away from zero on that
        // decimal (12.25 to one place gives 12.3). The cast throws OverflowException for NaN,
        // infinity or values outside the decimal range.
        decimal roundedValue = (decimal)parameterValue;
        roundedValue = Math.Round(roundedValue, decimalCount, MidpointRounding.AwayFromZero);
        // The F format uses the current culture's decimal separator.
        string theString = roundedValue.ToString("F" + decimalCount);
        unitPrefixString = ConvertUnitPrefixToString(prefix) + unit;
        return theString + unitPrefixString;
    }

    public static string CreateCompleteValueFormat(double parameterValue, int roundingSignificantDigits, string outputFormat, bool forceRoundingUp, string unit)
    {
        int exponent = 0;
        if (parameterValue != 0)
        {
            // Picks the engineering group as floor(log10|v| / 3). For 0.0047, log10 is about
            // -2.33, divided by 3 about -0.78, floored to -1, so the value is multiplied by 1000
            // to give 4.7 with the milli prefix. Zero skips the logarithm and keeps group 0.
            exponent = (int)Math.Floor(Math.Log10(Math.Abs(parameterValue)) / 3);
        }

        var convert = Math.Pow(1000, -exponent);

        UnitPrefixEnum prefix = ConvertExponentToSiPrefix(3 * exponent);

        parameterValue *= convert;
        // roundingSignificantDigits is used as a count of decimal places on the scaled value.
        parameterValue = Math.Round(parameterValue, roundingSignificantDigits, MidpointRounding.AwayFromZero);
        // outputFormat is a numeric format applied in the current culture, and an empty string
        // acts as the general format. Here a space separates the number from prefix and unit.
        string ret = parameterValue.ToString(outputFormat);
        string unitPrefixString = " " + ConvertUnitPrefixToString(prefix) + unit;

        return ret + unitPrefixString;
    }

    public static string CreateCompleteValueFormat(double parameterValue, int significantDigits, bool forceRoundingUp, string unit)
    {
        // The same count sets both the rounding and the F format width, so the text shows exactly
        // that many decimals.
        return CreateCompleteValueFormat(parameterValue, significantDigits, "F" + significantDigits, forceRoundingUp, unit);
    }

    public static string CreateCompleteValueFormat(double parameterValue, bool forceRoundingUp, string unit)
    {
        // Rounds to ten decimals and formats with the general format.
        return CreateCompleteValueFormat(parameterValue, 10, string.Empty, forceRoundingUp, unit);
    }

    /// <summary>
    /// konwertuje string z prefiksem SI na wartość double
    /// </summary>
    /// <param name="value">string do konwersji na double</param>
    public static double ConvertSiPrefixNumericValue(string value)
    {
        // Stays NaN when the text fits neither the current-culture number format nor the prefix
        // pattern.
        double ret = double.NaN;
        // rozdzielenie pomiędzy liczby i znak prefiksu
        if (double.TryParse(value, out var number)) // konwersja "2,3E-2" na double
        {
            return number;
        }

        // The pattern is anchored only at the end: a number with a comma or point, then an
        // optional single prefix letter as the last character. Text the current-culture parse
        // already accepted never gets here, so its separators follow that culture.
        var regexprefix = new Regex(@"[+\-]?(?:0|[1-9]\d*)(?:[\,\.]\d*)?(?:[pnuμmcdhkMGT])?$");
        if (regexprefix.Match(value).Success)
        {
            // The unanchored regex takes the first number in the text, and everything after it is
            // treated as the prefix.
            var regex = new Regex(@"[+\-]?(?:0|[1-9]\d*)(?:[\,\.]\d*)?");
            var match = regex.Match(value);
            if (!match.Success)
            {
                return double.NaN;
            }

            // The comma becomes a point and the text is parsed invariantly, so either separator is
            // accepted here.
            if (!double.TryParse(match.Value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out var convertedValue))
            {
                return double.NaN;
            }

            // The suffix scales the number only when it equals one of the Resources prefix
            // strings; any other suffix, including an empty one, gives exponent 0. For example,
            // "4,7" followed by the kilo string gives 4.7 × 10^3 = 4700.
            double power = ConvertUnitPrefixToExponent(value.Substring(match.Index + match.Length));

            ret = convertedValue * Math.Pow(10, power);
        }

        return ret;
    }

    /// <summary>
    /// konwertuje string z formatem procentowym na wartość double
    /// </summary>
    /// <param name="value">string do konwersji na double</param>
    public static double ConvertPercentToNumericValue(string value)
    {
        // Same flow as ConvertSiPrefixNumericValue, but with a trailing percent sign: "12,5%"
        // gives 12.5 / 100 = 0.125. A plain number accepted by the current culture comes back
        // undivided.
        double ret = double.NaN;

        // rozdzielenie pomiędzy liczby i znak prefiksu
        if (double.TryParse(value, out var number)) // konwersja "2,3E-2" na double
        {
            return number;
        }

        var regexprefix = new Regex(@"[+\-]?(?:0|[1-9]\d*)(?:[\,\.]\d*)?%$");
        if (regexprefix.Match(value).Success)
        {
            var regex = new Regex(@"[+\-]?(?:0|[1-9]\d*)(?:[\,\.]\d*)?");
            var match = regex.Match(value);
            if (!match.Success)
            {
                return double.NaN;
            }

            if (!double.TryParse(match.Value.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out var convertedValue))
            {
                return double.NaN;
            }

            ret = convertedValue / 100;
        }


        return ret;
    }

    /// <summary>
    /// konwertuje wykładnik potęgi 10 na prefiks SI
    /// </summary>
    /// <param name="exponent">wykładnik</param>
    public static UnitPrefixEnum ConvertExponentToSiPrefix(int exponent)
    {
        // Only multiples of three from -12 to 12 have a prefix; every other exponent gives none.
        switch (exponent)
        {
            case -12:
                return UnitPrefixEnum.pico;
            case -9:
                return UnitPrefixEnum.nano;
            case -6:
                return UnitPrefixEnum.micro;
            case -3:
                return UnitPrefixEnum.mili;
            case 0:
                return UnitPrefixEnum.none;
            case 3:
                return UnitPrefixEnum.kilo;
            case 6:
                return UnitPrefixEnum.mega;
            case 9:
                return UnitPrefixEnum.giga;
            case 12:
                return UnitPrefixEnum.tera;
            default:
                return UnitPrefixEnum.none;
        }
    }

    /// <summary>
    /// konwertuje string z prefiksem SI na wykładnik potęgi 10
    /// </summary>
    /// <param name="in">prefiks</param>
    public static int ConvertUnitPrefixToExponent(string @in)
    {
        // An empty prefix and any unrecognised text both give 0, so the result can't tell them
        // apart.
        if (@in == Resources.U_Kilo)
        {
            return 3;
        }

        if (@in == Resources.U_Mega)
        {
            return 6;
        }

        if (@in == Resources.U_Giga)
        {
            return 9;
        }

        if (@in == Resources.U_Tera)
        {
            return 12;
        }

        if (@in == string.Empty)
        {
            return 0;
        }

        if (@in == Resources.U_Mili)
        {
            return -3;
        }

        if (@in == Resources.U_Micro)
        {
            return -6;
        }

        if (@in == Resources.U_Nano)
        {
            return -9;
        }

        if (@in == Resources.U_Pico)
        {
            return -12;
        }

        return 0;
    }

    /// <summary>
    /// konwertuje string z prefiksem SI na enum UnitPrefixEnum
    /// </summary>
    /// <param name="in">prefiks</param>
    public static UnitPrefixEnum ConvertStringToPrefix(in string @in)
    {
        // There is no empty-string case here, so empty and unknown text both fall through to none.
        if (@in == Resources.U_Pico)
        {
            return UnitPrefixEnum.pico;
        }

        if (@in == Resources.U_Nano)
        {
            return UnitPrefixEnum.nano;
        }

        if (@in == Resources.U_Micro)
        {
            return UnitPrefixEnum.micro;
        }

        if (@in == Resources.U_Mili)
        {
            return UnitPrefixEnum.mili;
        }

        if (@in == Resources.U_Kilo)
        {
            return UnitPrefixEnum.kilo;
        }

        if (@in == Resources.U_Mega)
        {
            return UnitPrefixEnum.mega;
        }

        if (@in == Resources.U_Giga)
        {
            return UnitPrefixEnum.giga;
        }

        if (@in == Resources.U_Tera)
        {
            return UnitPrefixEnum.tera;
        }

        return UnitPrefixEnum.none;
    }

    /// <summary>
    /// konwertuje enum UnitPrefixEnum na string z prefiksem SI
    /// </summary>
    /// <param name="unitPrefixEnum">Prefiks</param>
    public static string ConvertUnitPrefixToString(UnitPrefixEnum unitPrefixEnum)
    {
        // none and any undefined enum value both give an empty string, so the output carries no
        // prefix text.
        switch (unitPrefixEnum)
        {
            case UnitPrefixEnum.kilo:
                return Resources.U_Kilo;
            case UnitPrefixEnum.mega:
                return Resources.U_Mega;
            case UnitPrefixEnum.giga:
                return Resources.U_Giga;
            case UnitPrefixEnum.tera:
                return Resources.U_Tera;
            case UnitPrefixEnum.none:
                return string.Empty;
            case UnitPrefixEnum.mili:
                return Resources.U_Mili;
            case UnitPrefixEnum.micro:
                return Resources.U_Micro;
            case UnitPrefixEnum.nano:
                return Resources.U_Nano;
            case UnitPrefixEnum.pico:
                return Resources.U_Pico;
            default: return string.Empty;
        }
    }

    private static int GetDecimalCount(double number)
    {
        // Counts fractional digits as the current culture prints the number with up to 15
        // decimals. The point is changed to a comma so that either separator splits the text. For
        // example, 0.025 gives 3 and a whole number gives 0.
        var split = number.ToString("0.###############").TrimEnd('0').Replace('.', ',').Split(',');
        if (split.Length != 2)
        {
            return 0;
        }

        return split[1].Length;
    }
}
