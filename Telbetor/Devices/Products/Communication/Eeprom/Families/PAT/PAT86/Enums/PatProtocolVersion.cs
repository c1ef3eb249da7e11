/*
 * None is 0 and so the default; V1 to V3 equal 1 to 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum PatProtocolVersion
{
    None,
    V1,
    V2,
    V3,

}
