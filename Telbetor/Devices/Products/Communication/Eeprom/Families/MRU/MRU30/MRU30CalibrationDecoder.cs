/*
 * Decoders that turn an MRU-30 range or relay enum, or a raw byte, into the Index the MRU
 * controller sends as the range or relay number. The enum versions store the value cast to byte.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30
{
    public class MRU30CalibrationRangeDecoder : CalibrationRangeDecoder
    {
        public MRU30CalibrationRangeDecoder(RangeEnum calibrationRangeDecoder)
        {
            Index = (byte)calibrationRangeDecoder;
        }
    }

    public class MRU30CalibrationRelayDecoder : CalibrationRelayDecoder
    {
        public MRU30CalibrationRelayDecoder(RelayIdEnum calibrationRelayDecoder)
        {
            Index = (byte)calibrationRelayDecoder;
        }
    }

    public class UniversalCalibrationRangeDecoder : CalibrationRangeDecoder
    {
        /// <summary>
        /// Stores the given byte as it is, with no range check, so any value from 0 to 255 is
        /// accepted.
        /// </summary>
        public UniversalCalibrationRangeDecoder(byte range)
        {
            Index = range;
        }
    }

    public class UniversalCalibrationRelayDecoder : CalibrationRelayDecoder
    {
        public UniversalCalibrationRelayDecoder(byte relay)
        {
            Index = relay;
        }
    }
}
