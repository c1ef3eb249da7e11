/*
 * Translates between DeciPatUnit values and the unit strings held in Units. Decoding an enum is an
 * exact lookup, but decoding a string is a substring search, so the two directions are not strict
 * inverses for text that carries anything beyond a single constant.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class DeciUnitDecoder
    {
        /// <summary>
        /// Any unit without a case, None included, gives an empty string.
        /// </summary>
        public static string Decode(DeciPatUnit deciPatUnit)
        {
            switch (deciPatUnit)
            {
                case DeciPatUnit.Volt:
                    return Units.Volt;
                case DeciPatUnit.Ampere:
                    return Units.Ampere;
                case DeciPatUnit.Ohm:
                    return Units.Ohm;
                case DeciPatUnit.Hz:
                    return Units.Hz;
                case DeciPatUnit.Watt:
                    return Units.Watt;
                case DeciPatUnit.VA:
                    return Units.VA;
                case DeciPatUnit.var:
                    return Units.var;
                case DeciPatUnit.Percent:
                    return Units.Percent;
                case DeciPatUnit.Second:
                    return Units.Second;
                case DeciPatUnit.Meter:
                    return Units.Metre;
                case DeciPatUnit.Henry:
                    return Units.Henry;
                case DeciPatUnit.VoltAc:
                    return Units.VoltAc;
                case DeciPatUnit.VoltDc:
                    return Units.VoltDc;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first constant found anywhere in the input wins,
        /// so reordering them changes the result for text that contains more than one constant. A
        /// null input throws NullReferenceException from Contains, and text that matches none of
        /// the constants gives None.
        /// </summary>
        public static DeciPatUnit Decode(string unit)
        {
            if (unit.Contains(Units.var))
                return DeciPatUnit.var;
            if (unit.Contains(Units.VA))
                return DeciPatUnit.VA;
            if (unit.Contains(Units.Volt))
                return DeciPatUnit.Volt;
            if (unit.Contains(Units.Ampere))
                return DeciPatUnit.Ampere;
            if (unit.Contains(Units.Ohm))
                return DeciPatUnit.Ohm;
            if (unit.Contains(Units.Hz))
                return DeciPatUnit.Hz;
            if (unit.Contains(Units.Watt))
                return DeciPatUnit.Watt;
            if (unit.Contains(Units.Percent))
                return DeciPatUnit.Percent;
            if (unit.Contains(Units.Second))
                return DeciPatUnit.Second;
            if (unit.Contains(Units.Metre))
                return DeciPatUnit.Meter;
            if (unit.Contains(Units.Henry))
                return DeciPatUnit.Henry;
            if (unit.Contains(Units.VoltAc))
                return DeciPatUnit.VoltAc;
            return unit.Contains(Units.VoltDc) ? DeciPatUnit.VoltDc : DeciPatUnit.None;
        }
    }
}
