/*
 * Codes 1 to 3; 0, the default value, has no name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum PAT815RisoVoltage
{
    U100V = 1,
    U250V = 2,
    U500V = 3,
}
