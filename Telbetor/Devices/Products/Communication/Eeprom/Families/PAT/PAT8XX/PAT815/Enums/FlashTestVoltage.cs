/*
 * Codes 1 to 5 raise the voltage in 500 V steps from 1000 V.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum FlashTestVoltage
{
    U1000V = 1,
    U1500V = 2,
    U2000V = 3,
    U2500V = 4,
    U3000V = 5,
}
