/*
 * Meter modes where 2 has no name and UpdateMode is 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum MeterModeEnum
{
    UserMode       = 0,
    CalibrationMode= 1,
    UpdateMode     = 3
}
