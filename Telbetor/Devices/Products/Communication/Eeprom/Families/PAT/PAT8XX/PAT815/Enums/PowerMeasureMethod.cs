/*
 * NoClamps is 0, the default; Clamps is 1.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums
{
    public enum PowerMeasureMethod
    {
        NoClamps = 0,
        Clamps = 1,
    }
}
