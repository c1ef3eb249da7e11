/*
 * Single-bit flags in the upper half of a 32-bit error word, so several can combine. Bits 16 to 23
 * carry named errors. Bits 24 to 31 run from UNKNOWN_ERROR_8 up to UNKNOWN_ERROR_1.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;

[Flags]
public enum ExtendedErrorCodes : uint
{
    SMART_BATTERY_PACK = 0x00010000,
    USB_C_PD = 0x00020000,
    BATT_CHARGER = 0x00040000,
    BATT_CHARGER_OUT_OF_TEMPERATURE = 0x00080000,
    BATT_CHARGER_POWER_SUPP_ERROR = 0x00100000,
    BATT_CHARGER_LOW_BATTERY = 0x00200000,
    BATT_CHARGER_TIME_EXCEEDED = 0x00400000,
    STACK_OVERFLOW = 0x00800000,
    UNKNOWN_ERROR_8 = 0x01000000,
    UNKNOWN_ERROR_7 = 0x02000000,
    UNKNOWN_ERROR_6 = 0x04000000,
    UNKNOWN_ERROR_5 = 0x08000000,
    UNKNOWN_ERROR_4 = 0x10000000,
    UNKNOWN_ERROR_3 = 0x20000000,
    UNKNOWN_ERROR_2 = 0x40000000,
    UNKNOWN_ERROR_1 = 0x80000000
}
