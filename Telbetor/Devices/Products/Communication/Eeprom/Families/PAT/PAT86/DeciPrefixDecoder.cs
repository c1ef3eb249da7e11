/*
 * Converts the device's DeciPatPrefix values into numeric scale factors and maps them to and from
 * the shared UnitPrefixEnum. Decode returns the power of ten for a prefix. Normalize and
 * DeNormalize map the eight listed prefixes one to one, so those values round-trip unchanged,
 * while any other input falls back to none.
 */
using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class DeciPrefixDecoder
    {
        /// <summary>
        /// Example: mili gives 10^-3, so a reading of 250 with that prefix scales to 0.25 when
        /// multiplied by the result. An unlisted prefix returns NaN, which carries through later
        /// arithmetic instead of quietly scaling by one.
        /// </summary>
        public static double Decode(DeciPatPrefix prefix)
        {
            switch (prefix)
            {
                case DeciPatPrefix.nano:
                    return Math.Pow(10, -9);
                case DeciPatPrefix.micro:
                    return Math.Pow(10, -6);
                case DeciPatPrefix.mili:
                    return Math.Pow(10, -3);
                case DeciPatPrefix.none:
                    return 1;
                case DeciPatPrefix.kilo:
                    return Math.Pow(10, 3);
                case DeciPatPrefix.mega:
                    return Math.Pow(10, 6);
                case DeciPatPrefix.giga:
                    return Math.Pow(10, 9);
                case DeciPatPrefix.tera:
                    return Math.Pow(10, 12);
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// An unlisted value becomes none, so the result reads as unscaled instead of raising an
        /// error.
        /// </summary>
        public static UnitPrefixEnum Normalize(DeciPatPrefix prefix)
        {
            switch (prefix)
            {
                case DeciPatPrefix.nano:
                    return UnitPrefixEnum.nano;
                case DeciPatPrefix.micro:
                    return UnitPrefixEnum.micro;
                case DeciPatPrefix.mili:
                    return UnitPrefixEnum.mili;
                case DeciPatPrefix.none:
                    return UnitPrefixEnum.none;
                case DeciPatPrefix.kilo:
                    return UnitPrefixEnum.kilo;
                case DeciPatPrefix.mega:
                    return UnitPrefixEnum.mega;
                case DeciPatPrefix.giga:
                    return UnitPrefixEnum.giga;
                case DeciPatPrefix.tera:
                    return UnitPrefixEnum.tera;
                default:
                    return UnitPrefixEnum.none;
            }
        }

        /// <summary>
        /// Together with Normalize, this makes DeNormalize(Normalize(p)) equal p for each of the
        /// eight listed prefixes, while any unknown input becomes none.
        /// </summary>
        public static DeciPatPrefix DeNormalize(UnitPrefixEnum prefix)
        {
            switch (prefix)
            {
                case UnitPrefixEnum.nano:
                    return DeciPatPrefix.nano;
                case UnitPrefixEnum.micro:
                    return DeciPatPrefix.micro;
                case UnitPrefixEnum.mili:
                    return DeciPatPrefix.mili;
                case UnitPrefixEnum.none:
                    return DeciPatPrefix.none;
                case UnitPrefixEnum.kilo:
                    return DeciPatPrefix.kilo;
                case UnitPrefixEnum.mega:
                    return DeciPatPrefix.mega;
                case UnitPrefixEnum.giga:
                    return DeciPatPrefix.giga;
                case UnitPrefixEnum.tera:
                    return DeciPatPrefix.tera;
                default:
                    return DeciPatPrefix.none;
            }
        }
    }
}
