/*
 * I10A is 1 << 2 (4) and I25A is 3 << 1 (6), which adds bit 1.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum PAT815RpeCurrent
{
    I200mA = 0x00,
    I10A = 1 << 2,
    I25A = 3 << 1,
}
