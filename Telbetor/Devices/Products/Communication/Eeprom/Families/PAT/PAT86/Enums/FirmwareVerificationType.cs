/*
 * Implicit values 0 to 2; No is 0 and so the default.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum FirmwareVerificationType
{
    No,
    FilePathName,
    FileContain,
}
