/*
 * Calibration channels 0 to 6, with no gaps. The XML text of each member is its own number as a
 * string, so XML stores "3" for FlexClamps rather than the name.
 */
using System;
using System.Xml.Serialization;
using Telbetor.ClassFile.Base.Util;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.Enums
{
    [Serializable]
    [EnablerPropValue]
    public enum CalibrationChannelEnum
    {
        [XmlEnum("0")]
        LowVoltage = 0x00,

        [XmlEnum("1")]
        HighVoltage = 0x01,

        [XmlEnum("2")]
        HardClamps = 0x02,

        [XmlEnum("3")]
        FlexClamps = 0x03,

        [XmlEnum("4")]
        OffsetVoltage = 0x04,

        [XmlEnum("5")]
        SwitchOffOffsetVoltage = 0x05,

        [XmlEnum("6")]
        OffsetClamps = 0x06
    }
}
