/*
 * Bit positions, not masks, 0 to 2, for ACC_PWR, ACC_EN_1 and ACC_EN_2.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum AccPwrBitsNb
{
    ACC_PWR = 0,
    ACC_EN_1 = 1,
    ACC_EN_2 = 2
}
