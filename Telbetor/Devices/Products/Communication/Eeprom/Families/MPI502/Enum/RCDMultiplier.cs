/*
 * RCD multiplier choices with implicit values 0 to 3; TypeDescriptor-based conversion of this type
 * goes through RCDMultiplierConverter.
 */
using System;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    [TypeConverter(typeof(RCDMultiplierConverter))]
    public enum RCDMultiplier
    {
        Multiplier05,
        Multiplier1,
        Multiplier2,
        Multiplier5,
    }
}
