/*
 * Gives RcdCurrentRange a type converter that offers every enum member as a closed list of
 * standard values. It converts a member to its current as a Double, or to text formatted in
 * amperes by first taking the Double route. Conversion from other types is left unchanged to the
 * base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502
{
    public class RcdCurrentRangeConverter: TypeConverter
    {
        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// True means only the standard values may be chosen, not free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(double))
            {
                return true;
            }
            else if (destinationType == typeof(String))
            {
                return true;
            }
            return  base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(double))
            {
                // Member names map to amperes, so Current003A gives 0.03 and Current05A gives 0.5.
                switch ((RcdCurrentRange)value)
                {
                    case RcdCurrentRange.Current001A: return 0.01;
                    case RcdCurrentRange.Current003A: return 0.03;
                    case RcdCurrentRange.Current01A: return 0.1;
                    case RcdCurrentRange.Current03A: return 0.3;
                    case RcdCurrentRange.Current05A: return 0.5;
                    // Any value outside the five listed members throws, with the value in the
                    // message.
                    default: throw new ArgumentOutOfRangeException("value "+ value.ToString());
                }
            }
            else if (destinationType == typeof(String))
            {
                // Recurses through the public ConvertTo overload with Double as the target, then
                // formats that number with the ampere unit, so Current01A is formatted from 0.1.
                return UnitsConverter.CreateCompleteValueFormat((double)ConvertTo(value, typeof(double)), false, Units.Ampere);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Enum.GetValues lists all members sorted by their underlying values.
            return new StandardValuesCollection(((RcdCurrentRange[])System.Enum.GetValues(typeof(RcdCurrentRange))));
        }
    }
}
