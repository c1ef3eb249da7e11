/*
 * Four measurement ranges as byte values 0 to 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums;

public enum RangeEnum : byte
{
  RANGE_TEMP      = 0,
  RANGE_BATT      = 1,
  RANGE_U_AVG     = 2,
  RANGE_U_RMS     = 3,
}
