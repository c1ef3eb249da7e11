/*
 * Turns the adapter byte in an FT01 flash test board's measurements into a map from adapter to key
 * state. GetAdapters reads the board's measurements and, when that byte is non-zero, records a
 * pistol probe with the state DecodeFlags derives from the same byte.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.FT.FT01;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus
{
    public class FT01Adapters
    {
        private readonly FT01FlashTestBoard _ft;
        public FT01Adapters(FT01FlashTestBoard ft)
        {
            _ft = ft;
        }

        public static AdapterStates DecodeFlags(byte smsFlags)
        {
            var adapterState = AdapterStates.KEY_NO_ADAPTER;
            // Bits are tested in priority 4, 2, 8, 1, and the first set bit wins. For example, 6
            // gives KEY_STOP and 9 gives KEY_ENTER, while 0 or 16 gives KEY_NO_ADAPTER.
            if ((smsFlags & 4) > 0)
                adapterState = AdapterStates.KEY_STOP;

            else if ((smsFlags & 2) > 0)
                adapterState = AdapterStates.KEY_START;
            else if ((smsFlags & 8) > 0)
                adapterState = AdapterStates.KEY_ENTER;
            else if ((smsFlags & 1) > 0)
                adapterState = AdapterStates.KEY_NO;
            return adapterState;
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            var measurements = _ft.GetMeasurments();
            var adapters = new Dictionary<AdapterCode, AdapterStates>();
            // A missing or zero adapter byte returns an empty dictionary rather than a
            // KEY_NO_ADAPTER entry.
            if (measurements.ContainerResults.Contains(IdValueEnum.AdapterCode) && (byte)measurements.ContainerResults[IdValueEnum.AdapterCode] > 0)
            {
                AdapterCode adapterCode = AdapterCode.PISTOL_PROBE;
                var adapterState = DecodeFlags((byte)measurements.ContainerResults[IdValueEnum.AdapterCode]);
                adapters.Add(adapterCode, adapterState);
            }
            return adapters;
        }
    }
}
