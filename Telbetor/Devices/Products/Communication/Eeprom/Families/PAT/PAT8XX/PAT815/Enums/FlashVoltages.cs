/*
 * The values are the volts themselves; calibrationCurrentOut takes 65535, the largest ushort
 * value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum FlashVoltages
{
    voltage1kV = 1000,
    voltage1_5kV = 1500,
    voltage3kV = 3000,
    calibrationCurrentOut = 65535
}
