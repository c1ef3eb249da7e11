/*
 * Calibration channel codes. Each value from 0x00 to 0x03 has several names, so converting a value
 * back to text yields only one of those names.
 */
using System.Xml.Serialization;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums
{
    public enum CalibrationChannelEnum
    {
        OffsetVoltageUxN = 0x00,
        OffsetVoltageUxPe = 0x01,

        CorrectionCMRR = 0x00,

        VoltageUxN = 0x00,
        VoltageUxPe = 0x01,

        OffsetFlexClamps = 0x03,
        OffsetHardClamps = 0x02,
        FlexClamps = 0x03,
        HardClamps = 0x02
    }
}
