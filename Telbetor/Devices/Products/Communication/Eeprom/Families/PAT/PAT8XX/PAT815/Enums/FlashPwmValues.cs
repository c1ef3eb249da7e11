/*
 * Each value equals the percentage in its name: 5, 15 and 25.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum FlashPwmValues
{
    value5precent = 5,
    value15precent = 15,
    value25precent = 25
}
