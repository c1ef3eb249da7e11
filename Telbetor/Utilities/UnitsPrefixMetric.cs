/*
 * Chooses an SI prefix and multiplier for a value, either from its magnitude or from a given
 * UnitPrefixEnum. It formats the value divided by that multiplier, then a space, the prefix text
 * and an optional unit. Every constructor chains down to the parameterless one, which sets the
 * default format used by TextValue.
 */
using Telbetor.Enums;
using Telbetor.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telbetor.Utilities;

public class UnitsPrefixMetric
{
    private const double PrefixStep = 1000d;

    #region default constructor

    public UnitsPrefixMetric(double value)
        : this()
    {
        Value = value;
        // Zero, NaN and magnitudes strictly between 0.2 and 1000 keep no prefix. Other values,
        // including 0.2 and anything smaller, choose a prefix from the list below.
        if (value == 0d || (Math.Abs(value) > 0.2 && Math.Abs(value) < PrefixStep) || double.IsNaN(value))
        {
            Multiplier = 1;
            Prefix = string.Empty;
        }
        else
        {
            var preifx = new List<string>();
            var multiplier = new List<double>();

            preifx.Add(Resources.U_Pico);
            multiplier.Add(1e-12d);
            preifx.Add(Resources.U_Nano);
            multiplier.Add(1e-9d);
            preifx.Add(Resources.U_Micro);
            multiplier.Add(1e-6d);
            preifx.Add(Resources.U_Mili);
            multiplier.Add(1e-3d);
            preifx.Add(string.Empty);
            multiplier.Add(1d);
            preifx.Add(Resources.U_Kilo);
            multiplier.Add(1e3);
            preifx.Add(Resources.U_Mega);
            multiplier.Add(1e6);
            preifx.Add(Resources.U_Giga);
            multiplier.Add(1e9);
            preifx.Add(Resources.U_Tera);
            multiplier.Add(1e12);

            // Drops prefixes from the smallest up while the scaled magnitude is still 1000 or
            // more, stopping at tera. 4700 ends at kilo (4.7), 0.15 at milli (150), and infinity
            // at tera.
            while (Math.Abs(value) / multiplier[0] >= PrefixStep && preifx.Count > 1)
            {
                preifx.RemoveAt(0);
                multiplier.RemoveAt(0);
            }
            Prefix = preifx[0];
            Multiplier = multiplier[0];
        }
    }

    #endregion
    #region constructors

    /// <summary>
    /// Chaining through NaN leaves Value as NaN and takes the no-prefix branch. The switch then
    /// overrides prefix and multiplier, and an undefined enum value throws.
    /// </summary>
    public UnitsPrefixMetric(UnitPrefixEnum unitsPrefix)
        : this(double.NaN)
    {
        switch (unitsPrefix)
        {
            case UnitPrefixEnum.pico:
                Multiplier = 1e-12d;
                Prefix = Resources.U_Pico;
                break;
            case UnitPrefixEnum.nano:
                Multiplier = 1e-9d;
                Prefix = Resources.U_Nano;
                break;
            case UnitPrefixEnum.micro:
                Multiplier = 1e-6d;
                Prefix = Resources.U_Micro;
                break;
            case UnitPrefixEnum.mili:
                Multiplier = 1e-3d;
                Prefix = Resources.U_Mili;
                break;
            case UnitPrefixEnum.none:
                Multiplier = 1d;
                Prefix = string.Empty;
                break;
            case UnitPrefixEnum.kilo:
                Multiplier = 1e3;
                Prefix = Resources.U_Kilo;
                break;
            case UnitPrefixEnum.mega:
                Multiplier = 1e6;
                Prefix = Resources.U_Mega;
                break;
            case UnitPrefixEnum.giga:
                Multiplier = 1e9;
                Prefix = Resources.U_Giga;
                break;
            case UnitPrefixEnum.tera:
                Multiplier = 1e12;
                Prefix = Resources.U_Tera;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    public UnitsPrefixMetric(UnitPrefixEnum unitsPrefix, double value) : this(unitsPrefix)
    {
        // Value is set after the forced prefix, so it doesn't get a prefix chosen from its own
        // magnitude.
        Value = value;

    }
    #endregion

    public UnitsPrefixMetric()
    {
        StringFormat = "{0:0.####}";
    }

    #region fields

    public string Prefix { get; private set; }

    public double Multiplier { get; private set; }

    public double Value { get; private set; }

    double ValuePrefixed => Value / Multiplier;

    #endregion

    #region methods

    public string TextValue()
    {
        // The space is added even when the prefix is empty, so a unit appended later stays
        // separated from the number.
        return string.Format(CultureInfo.CurrentCulture, StringFormat, ValuePrefixed) + " " + Prefix;
    }

    public string TextValue(string unit)
    {
        return TextValue() + unit;
    }

    public string TextValue(string unit, string stringFormat)
    {
        // Stores the composite format in the instance, so later calls to TextValue without a
        // format keep using it.
        StringFormat = stringFormat;

        return TextValue() + unit;
    }

    public string TextValue(IFormatProvider formatProvider, string unit, string stringFormat)
    {
        // Takes a numeric format string rather than a composite one, and leaves the stored format
        // unchanged.
        return ValuePrefixed.ToString(stringFormat, formatProvider) + " " + Prefix + unit;
    }

    public string TextValueWithResolution(double resolution)
    {
        // Four decimals is the default when resolution is NaN or 0. Otherwise the resolution is
        // expressed in the chosen prefix: resolution 10 with multiplier 1000 gives 0.01, so two
        // decimals and the format {0:0.00}.
        int decimalCount = 4;
        if (!double.IsNaN(resolution) && resolution != 0)
        {
            decimalCount = GetDecimalCount(resolution / Multiplier);
        }

        string format = "{0:0.";
        for (int i = 0; i < decimalCount; i++)
        {
            format += "0";
        }

        format += "}";
        return string.Format(format, ValuePrefixed) + " " + Prefix;
    }

    public string TextValueWithResolution(double resolution, string unit)
    {
        return TextValueWithResolution(resolution) + unit;
    }

    private int GetDecimalCount(double resolution)
    {
        // Counts the same way as the UnitsConverter helper: up to 15 decimals in the current
        // culture, split at either separator.
        var split = resolution.ToString("0.###############").TrimEnd('0').Replace('.', ',').Split(',');
        if (split.Length != 2)
        {
            return 0;
        }

        return split[1].Length;
    }

    private string StringFormat { get; set; }

    #endregion
}
