/*
 * Lets editors and bindings show RCDMultiplier values as localized labels or turn them into
 * numeric factors. Conversion from other types is left to the base TypeConverter, so no text is
 * parsed back into a multiplier. The standard-value overrides give editors a fixed, exclusive list
 * of the four multipliers, and each one must also have a case in both ConvertTo switches.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Properties;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502
{
    /// <summary>
    /// Converts an RCD multiplier to its localized label or to its factor: 0.5, 1, 2 or 5.
    /// </summary>
    public class RCDMultiplierConverter : TypeConverter
    {
        /// <summary>
        /// Defers to the base converter, which accepts no strings, so a multiplier can only be
        /// chosen from the standard list and never typed in.
        /// </summary>
        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Returning true makes the list exclusive, so an editor offers only the four values and no
        /// free-text entry.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Both String and double are reported as targets, so callers can ask for either a label or
        /// a factor.
        /// </summary>
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType ==typeof (String))
            {
                return true;
            }
            else if (destinationType == typeof(double))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType ==typeof (String))
            {
                RCDMultiplier multiplier = (RCDMultiplier)value;
                switch (multiplier)
                {
                    case RCDMultiplier.Multiplier05: return Resources.M_Multiplier05x;
                    case RCDMultiplier.Multiplier1: return Resources.M_Multiplier1x;
                    case RCDMultiplier.Multiplier2: return Resources.M_Multiplier2x;
                    case RCDMultiplier.Multiplier5: return Resources.M_Multiplier5x;
                    // An unknown value throws ArgumentOutOfRange for the label but NotSupported
                    // for the factor, so callers that catch one will not catch the other.
                    default: throw new ArgumentOutOfRangeException("value "+ value.ToString());
                }
            }
            else if (destinationType ==typeof (double))
            {
                // The factor comes back as a boxed double, so callers must unbox it with a
                // (double) cast; a (float) cast throws.
                switch ((RCDMultiplier)value)
                {
                    case RCDMultiplier.Multiplier05: return 0.5;
                    case RCDMultiplier.Multiplier1: return 1.0;
                    case RCDMultiplier.Multiplier2: return 2.0;
                    case RCDMultiplier.Multiplier5: return 5.0;
                    default: throw new NotSupportedException("value "+ value.ToString());
                }
            }
            // Any other destination type falls through to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returning true tells editors that GetStandardValues supplies a list, such as a
        /// drop-down.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is fixed, so a new multiplier must be added here as well as in both
            // switches.
            return new StandardValuesCollection(new RCDMultiplier[] { RCDMultiplier.Multiplier05, RCDMultiplier.Multiplier1, RCDMultiplier.Multiplier2, RCDMultiplier.Multiplier5 });
        }
    }
}
