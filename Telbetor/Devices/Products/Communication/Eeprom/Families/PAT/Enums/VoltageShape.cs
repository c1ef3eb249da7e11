/*
 * Values are Dc 0, Ac 1 and Square 2, so the default is Dc.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum VoltageShape : int
    {
        Dc,
        Ac,
        Square,
    }
}
