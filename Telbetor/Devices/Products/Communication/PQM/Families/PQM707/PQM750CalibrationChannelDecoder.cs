/*
 * Calibration channel decoder that takes the PQM750 CalibrationChannelEnum and stores its value,
 * cast to byte, as the inherited Index.
 */
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707
{
    public class PQM750CalibrationChannelDecoder : CalibrationChannelDecoder
    {
        public PQM750CalibrationChannelDecoder(CalibrationChannelEnum calibrationChannelEnum)
        {
            Index = (byte)calibrationChannelEnum;
        }
    }
}
