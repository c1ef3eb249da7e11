/*
 * Wraps MRU-10 range and relay enum values as calibration decoders. Each constructor stores the
 * enum cast to byte in Index, which the MRU controller sends as the range or relay number.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10
{
    public class MRU10CalibrationRangeDecoder : CalibrationRangeDecoder
    {
        public MRU10CalibrationRangeDecoder(RangeEnum calibrationRangeDecoder)
        {
            Index = (byte)calibrationRangeDecoder;
        }
    }

    public class MRU10CalibrationRelayDecoder : CalibrationRelayDecoder
    {
        public MRU10CalibrationRelayDecoder(RelayIdEnum calibrationRelayDecoder)
        {
            Index = (byte)calibrationRelayDecoder;
        }
    }
}
