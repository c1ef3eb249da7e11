/*
 * Codes 0 to 3; U_ISO_0V is 0 and so the default.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

public enum HVUISO
{
    U_ISO_0V = 0,
    U_ISO_100V = 1,
    U_ISO_250V = 2,
    U_ISO_500V = 3,
}
