using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class DeciPrefixDecoder
    {
        /// <summary>
        /// Returns the multiplier a prefix stands for, for example kilo gives 1000; unknown
        /// prefixes give NaN, so products with them also become NaN.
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
        /// Maps to the general prefix enum; unknown values fall back to None, so an unknown prefix
        /// behaves like a plain unit instead of failing.
        /// </summary>
        public static UnitPrefixEnum Normalize(DeciPatPrefix prefix)
        {
            switch (prefix)
            {
                case DeciPatPrefix.nano:
                    return UnitPrefixEnum.Nano;
                case DeciPatPrefix.micro:
                    return UnitPrefixEnum.Micro;
                case DeciPatPrefix.mili:
                    return UnitPrefixEnum.Mili;
                case DeciPatPrefix.none:
                    return UnitPrefixEnum.None;
                case DeciPatPrefix.kilo:
                    return UnitPrefixEnum.Kilo;
                case DeciPatPrefix.mega:
                    return UnitPrefixEnum.Mega;
                case DeciPatPrefix.giga:
                    return UnitPrefixEnum.Giga;
                case DeciPatPrefix.tera:
                    return UnitPrefixEnum.Tera;
                default:
                    return UnitPrefixEnum.None;
            }
        }

        /// <summary>
        /// The inverse of Normalize, again falling back to none for prefixes that have no DeciPat
        /// counterpart.
        /// </summary>
        public static DeciPatPrefix DeNormalize(UnitPrefixEnum prefix)
        {
            switch (prefix)
            {
                case UnitPrefixEnum.Nano:
                    return DeciPatPrefix.nano;
                case UnitPrefixEnum.Micro:
                    return DeciPatPrefix.micro;
                case UnitPrefixEnum.Mili:
                    return DeciPatPrefix.mili;
                case UnitPrefixEnum.None:
                    return DeciPatPrefix.none;
                case UnitPrefixEnum.Kilo:
                    return DeciPatPrefix.kilo;
                case UnitPrefixEnum.Mega:
                    return DeciPatPrefix.mega;
                case UnitPrefixEnum.Giga:
                    return DeciPatPrefix.giga;
                case UnitPrefixEnum.Tera:
                    return DeciPatPrefix.tera;
                default:
                    return DeciPatPrefix.none;
            }
        }
    }
}
