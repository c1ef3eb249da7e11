/*
 * Looks up the range table and unit for a cross control board EVSE parameter. The parameter id
 * picks one of several one-entry tables; for Toff, the socket option picks the table. The chosen
 * table and the value are then passed to DeciPatRanges.GetDeciPatRanges. A NaN value, an unmapped
 * id, or a Toff value with an unmapped socket option gives a default-constructed DeciPatRanges
 * instead.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard
{
    /// <summary>
    /// Ranges for the decipatton parameters. This class defines the ranges and units for cross control board EVSE parameters.
    /// </summary>
    public static class EvseRanges
    {
        /// <summary>
        /// Each table holds one entry: lower bound, upper bound, a numeric argument, a prefix and a
        /// unit. Both CP1 ids share this one.
        /// </summary>
        private static readonly DeciPatRanges[] cpRanges =
        [
             new DeciPatRanges(-19.99, 19.99, -2, DeciPatPrefix.none, DeciPatUnit.Volt),
        ];
        private static readonly DeciPatRanges[] dutyRanges =
        [
             new DeciPatRanges(3,97, -1, DeciPatPrefix.none, DeciPatUnit.Percent),
        ];
        private static readonly DeciPatRanges[] freqRanges =
        [
             new DeciPatRanges(800, 1200, 0, DeciPatPrefix.none, DeciPatUnit.Hz),
        ];
        private static readonly DeciPatRanges[] iEvseRanges =
        [
             new DeciPatRanges(0, 80, 0, DeciPatPrefix.none, DeciPatUnit.Ampere),
        ];
        /// <summary>
        /// Toff under the open-PE and CP-time socket options uses a 0 to 1 bound with a milli
        /// prefix on seconds.
        /// </summary>
        private static readonly DeciPatRanges[] toffOpenPERanges =
        [
             new DeciPatRanges(0, 1, 0, DeciPatPrefix.mili, DeciPatUnit.Second),
        ];
        /// <summary>
        /// Toff under the short socket options uses a 0 to 3.1 bound, which matches tonRanges.
        /// </summary>
        private static readonly DeciPatRanges[] toffShortRanges =
        [
             new DeciPatRanges(0, 3.1, 0, DeciPatPrefix.mili, DeciPatUnit.Second),
        ];
        private static readonly DeciPatRanges[] tonRanges =
        [
             new DeciPatRanges(0, 3.1, 0, DeciPatPrefix.mili, DeciPatUnit.Second),
        ];

        /// <summary>
        /// Get cross control board EVSE parameters range and unit.
        /// </summary>
        /// <param name="idValue">Id if the value of parameters.</param>
        /// <param name="value">Current parameter value.</param>
        /// <param name="socketOptions">Socket options.</param>
        public static DeciPatRanges Evse100Ranges(IdValueEnum idValue, float value, SocketOptions socketOptions)
        {
            // NaN is checked before the id switch, so NaN gives the default range for every id,
            // including ids that have a table.
            if (float.IsNaN(value))
            {
                return new DeciPatRanges();
            }

            DeciPatRanges[] ranges;
            switch (idValue)
            {
                case IdValueEnum.CP1_HI:
                case IdValueEnum.CP1_MAX_MIN:
                    ranges = cpRanges;
                    break;
                case IdValueEnum.CP1_PWMDUTY:
                    ranges = dutyRanges;
                    break;
                case IdValueEnum.CP1_PWMFREQ:
                    ranges = freqRanges;
                    break;
                case IdValueEnum.I_EVSE:
                    ranges = iEvseRanges;
                    break;
                case IdValueEnum.Toff:
                    // Only Toff depends on socketOptions: six options select toffOpenPERanges and
                    // four select toffShortRanges.
                    switch (socketOptions)
                    {
                        case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_OPEN_PE:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_OPEN_PE:
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                            ranges = toffOpenPERanges;
                            break;
                        case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_DIODE:
                        case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_TO_PE:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_DIODE:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_TO_PE:
                            ranges = toffShortRanges;
                            break;
                        default:
                            // This return leaves the whole method, not only the inner switch, so
                            // other socket options never reach GetDeciPatRanges.
                            return new DeciPatRanges();
                    }
                    break;
                case IdValueEnum.Ton:
                    ranges = tonRanges;
                    break;
                default:
                    {
                        return new DeciPatRanges();
                    }
            }

            // For example, CP1_PWMFREQ with value 1000 selects freqRanges, and the call becomes
            // GetDeciPatRanges(freqRanges, 1000) whatever the socket option.
            return DeciPatRanges.GetDeciPatRanges(ranges, value);
        }
    }
}
