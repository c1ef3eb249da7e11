/*
 * Every code fits in four bits: NoError is 15, the largest, and 6 to 12 are unnamed.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum CriticalErrorMeasureEnum
{
    VoltageOnConnectors = 1,
    Fuse200mA = 2,
    Fuse16A = 3,
    TemperatureRpe10_25A = 4,
    WrongNetRpe10_25A = 5,

    CriticalError1 = 13,
    CriticalError2 = 14,
    NoError = 15,

}
