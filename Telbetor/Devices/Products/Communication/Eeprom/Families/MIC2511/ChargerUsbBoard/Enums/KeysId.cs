/*
 * Key identifiers for this board; POWER, at 0, is the only entry.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum KeysId
{
    POWER = 0
}
