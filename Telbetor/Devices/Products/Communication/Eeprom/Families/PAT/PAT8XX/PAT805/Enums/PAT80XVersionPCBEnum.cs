/*
 * Byte values 2 to 4 match the HW number in each name; NotImplemented is 255.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums;

public enum PAT80XVersionPCBEnum : byte
{    
    PAT80X_HW2 = 2,
    PAT80X_HW3 = 3,
    PAT80X_HW4 = 4,
    NotImplemented = 255   
}
