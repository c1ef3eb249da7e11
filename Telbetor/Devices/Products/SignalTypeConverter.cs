/*
 * Converts SignalType values to and from the localized display strings in Properties.Resources,
 * and maps the four pulse and sine values onto RcdShape. Strings are matched by exact equality
 * against resources looked up with Resources.Culture, or the current UI culture when that is null,
 * so a string parses back only under the culture that produced it. GetStandardValues lists all
 * eight values and marks the list exclusive, letting a property editor offer them as a fixed
 * choice.
 */
using System.ComponentModel;
using System.Globalization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

namespace Telbetor.Devices.Products;

public class SignalTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }

        return base.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// Returning true tells editors that only the standard values are valid choices.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
    {
        return true;
    }

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }

        if (destinationType == typeof(RcdShape))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        // Only a non-null string takes this path; null and other types fall to base.ConvertFrom,
        // which by default throws NotSupportedException.
        if (value?.GetType() == typeof(string))
        {
            if (value is not string val)
            {
                throw new InvalidOperationException($"{nameof(value)} is not string");
            }

            // Cases are tried in order and compare with string.Equals, which is ordinal and
            // case-sensitive. For example, the exact M_DCPLUS text returns DCPlus, but the same
            // text with different case or extra spaces does not.
            switch (val)
            {
                case not null when val.Equals(Properties.Resources.M_DCMINUS):
                    return SignalType.DCMinus;
                case not null when val.Equals(Properties.Resources.M_DCPLUS):
                    return SignalType.DCPlus;
                case not null when val.Equals(Properties.Resources.M_PULSEDCMINUS):
                    return SignalType.PulseDCMinus;
                case not null when val.Equals(Properties.Resources.M_PULSEDCPLUS):
                    return SignalType.PulseDCPlus;
                case not null when val.Equals(Properties.Resources.M_PULSEMINUS):
                    return SignalType.PulseMinus;
                case not null when val.Equals(Properties.Resources.M_PULSEPLUS):
                    return SignalType.PulsePlus;
                case not null when val.Equals(Properties.Resources.M_SINMINUS):
                    return SignalType.SinusMinus;
                case not null when val.Equals(Properties.Resources.M_SINPLUS):
                    return SignalType.SinusPlus;
                // Any unmatched text, including an empty string, throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(@"value " + val);
            }
        }

        return base.ConvertFrom(context, culture, value);
    }

    #region TypeConverter Members

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value,
        Type? destinationType)
    {
        // value must hold a SignalType; null fails at the unboxing cast with
        // NullReferenceException.
        if (destinationType == typeof(string))
        {
            switch ((SignalType)value!)
            {
                case SignalType.DCPlus:
                    return Properties.Resources.M_DCPLUS;
                case SignalType.DCMinus:
                    return Properties.Resources.M_DCMINUS;
                case SignalType.PulseMinus:
                    return Properties.Resources.M_PULSEMINUS;
                case SignalType.PulseDCPlus:
                    return Properties.Resources.M_PULSEDCPLUS;
                case SignalType.PulseDCMinus:
                    return Properties.Resources.M_PULSEDCMINUS;
                case SignalType.PulsePlus:
                    return Properties.Resources.M_PULSEPLUS;
                case SignalType.SinusPlus:
                    return Properties.Resources.M_SINPLUS;
                case SignalType.SinusMinus:
                    return Properties.Resources.M_SINMINUS;
                default:
                    throw new ArgumentOutOfRangeException(@"value " + value);
            }
        }

        // Only PulsePlus, PulseMinus, SinusPlus and SinusMinus have an RcdShape; the four DC kinds
        // throw NotSupportedException.
        if (destinationType == typeof(RcdShape))
        {
            switch ((SignalType)value!)
            {
                case SignalType.PulsePlus:
                    return RcdShape.RcdHalfSinPositive;
                case SignalType.PulseMinus:
                    return RcdShape.RcdHalfSinNegative;
                case SignalType.SinusPlus:
                    return RcdShape.RcdSinPositive;
                case SignalType.SinusMinus:
                    return RcdShape.RcdSinNegative;
                default:
                    // The message uses the value's display text, obtained by calling this
                    // converter again with string as the target; for PulseDCPlus that is the
                    // M_PULSEDCPLUS text.
                    throw new NotSupportedException(@"value " + ConvertTo(value, typeof(string)));
            }
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
    {
        return true;
    }

    /// <summary>
    /// The eight values match the cases handled by ConvertFrom and the string branch of ConvertTo,
    /// so each listed value converts to text and back under one culture.
    /// </summary>
    public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context)
    {
        return new StandardValuesCollection(new[]
        {
            SignalType.DCMinus, SignalType.DCPlus, SignalType.PulseDCMinus, SignalType.PulseDCPlus,
            SignalType.PulseMinus, SignalType.PulsePlus, SignalType.SinusMinus, SignalType.SinusPlus
        });
    }

    #endregion
}
