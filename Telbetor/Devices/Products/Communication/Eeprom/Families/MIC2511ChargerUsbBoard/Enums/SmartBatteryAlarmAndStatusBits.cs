/*
 * Single-bit masks over a 16-bit battery status word, meant for testing with AND. Bits 13, 10 and
 * 3 to 0 have no entry.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryAlarmAndStatusBits : ushort
{
    OVER_CHARGED       = 0x8000, 
    TERMINATE_CHARGE   = 0x4000, 
    OVER_TEMP          = 0x1000, 
    TERMINATE_DISCHARGE= 0x0800,
    REMAINING_CAPACITY = 0x0200,
    REMAINING_TIME     = 0x0100,
    INITIALIZED        = 0x0080,
    DISCHARGING        = 0x0040,
    FULLY_CHARGED      = 0x0020,
    FULLY_DISCHARGED   = 0x0010
}
