/*
 * Two flag bits: bit 0 means the battery data is OK, bit 1 means the battery is not connected.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryCommunicationErrorCodes:ushort
{
    SMART_BATT_DATA_OK                         = 0x0001,
    SMART_BATT_DATA_NOT_VALID_BATT_NOT_CONNECTED= 0x0002
}
