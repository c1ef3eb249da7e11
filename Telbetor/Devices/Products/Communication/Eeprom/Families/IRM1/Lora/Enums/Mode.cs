/*
 * Modes stored as bytes 1 to 5. The value 0 has no member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;

public enum Mode : byte
{
    Normal = 1,
    Calibration = 2,
    Pairing = 3,
    Update = 4,
    FastLog = 5
}
