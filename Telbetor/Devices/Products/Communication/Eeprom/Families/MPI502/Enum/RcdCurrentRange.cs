/*
 * RCD current ranges with implicit values 0 to 4; TypeDescriptor-based conversion goes through
 * RcdCurrentRangeConverter.
 */
using System;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    [TypeConverter(typeof(RcdCurrentRangeConverter))]
    public enum RcdCurrentRange
    {
        Current001A,
        Current003A,
        Current01A,
        Current03A,
        Current05A,
    }
}
