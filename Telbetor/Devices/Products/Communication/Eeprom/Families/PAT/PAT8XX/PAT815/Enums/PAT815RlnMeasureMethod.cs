/*
 * Codes 1 and 2; 0, the default value, has no name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum PAT815RlnMeasureMethod
{
    Rln = 1,
    IEC = 2,
}
