namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

/// <summary>
/// Version PCB for PAT8XX
/// </summary>
public enum PAT8XXVersionPCBEnum : byte
{
    /// <summary>
    /// Each value is the byte of a letter character.
    /// </summary>
    PAT8XX_1318 = (byte)'e',
    PAT8XX_1510 = (byte)'f',
    NotImplemented = 255
}
