/*
 * Calibration channel decoder whose constructor stores the given CalibrationChannelEnum value,
 * cast to byte, as the inherited Index.
 */
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707
{
    public class PQM707CalibrationChannelDecoder : CalibrationChannelDecoder
    {
        public PQM707CalibrationChannelDecoder(CalibrationChannelEnum calibrationChannelEnum)
        {
            Index = (byte)calibrationChannelEnum;
        }
    }
}
