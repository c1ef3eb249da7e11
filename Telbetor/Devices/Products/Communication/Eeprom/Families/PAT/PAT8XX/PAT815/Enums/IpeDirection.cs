/*
 * ReverseDirection sets only bit 2 (value 4); NormalDirection is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum IpeDirection
{
    NormalDirection = 0,
    ReverseDirection = 1 << 2,
}
