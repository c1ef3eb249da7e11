/*
 * Reverse is 4 (1 << 2), a single bit; normal is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum ItDirection
{
    NormalDirection = 0,
    ReverseDirection = 1 << 2,
}
