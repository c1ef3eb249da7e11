/*
 * Masks for bits 0, 1, 7, 8, 9, 13, 14 and 15 of a battery mode word; other bits have no entry.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryModeFlags : int
{
    INTERNAL_CHARGE_CONTROLLER = 0x0001,
    PRIMARY_BATT_SUPPORT       = 0x0002,
    CONDITION_FLAG             = 0x0080,
    INTERNAL_CHARGE_CONTROLLER_ENABLED = 0x0100,
    PRIMARY_BATTERY            = 0x0200,
    BROADCAST_ALARM_MODE       = 0x2000,
    BROADCAST_CHARGER_MODE     = 0x4000,
    CAPACITY_MODE              = 0x8000
}
