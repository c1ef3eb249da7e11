/*
 * Converts between relay numbers, RelayId values and software-register flags for the flash test
 * board.
 */
using Telbetor.Devices.Communication.LibFunc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public static class FT01FlashTestBoardRelayController
    {
        /// <summary>
        /// A plain cast with no range check, so a number that matches no member gives an unnamed
        /// RelayId value.
        /// </summary>
        public static RelayId RelayNumberToRelayId(byte relayNumber)
        {
            return (RelayId)relayNumber;
        }

        public static byte RelayIdToRelayNumber(RelayId relay)
        {
           return (byte)relay;
        }

        /// <summary>
        /// Flags are tested in a fixed priority order and the first one that is set wins. A mask
        /// with none of these flags also returns RELAY_OUTPUT, so the result is the same as when
        /// the output flag is set.
        /// </summary>
        public static RelayId ObtainRelayIdByRelayBitmask(uint softwareRegisterBitMask)
        {
            var flags = new FT01FlashTestBoardSoftwareRegisterFlags(softwareRegisterBitMask);

            if (flags.RelayOutput)
                return RelayId.RELAY_OUTPUT;

            else if (flags.RelayMeasUInductor)
                return RelayId.RELAY_MEAS_U_INDUCTOR;

            else if (flags.RelayMeasUCopper)
                return RelayId.RELAY_MEAS_U_COPPER;

            else if (flags.RelayMeasI)
                return RelayId.RELAY_MEAS_I;

            else if (flags.RelayInterface)
                return RelayId.RELAY_INTERFACE;

            else if (flags.RelayAdaptationCc)
                return RelayId.RELAY_ADAPTATION_CC;

            else if (flags.RelayAdaptationW)
                return RelayId.RELAY_ADAPTATION_W;

            else if (flags.RelayCcs)
                return RelayId.RELAY_CCS;

            else return RelayId.RELAY_OUTPUT;
        }
    }

}
