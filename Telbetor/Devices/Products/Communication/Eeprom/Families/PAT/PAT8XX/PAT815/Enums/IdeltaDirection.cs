/*
 * ReverseDirection is 1 << 2, which is 4, a single bit.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum IdeltaDirection
{
    NormalDirection = 0,
    ReverseDirection = 1 << 2,
}
