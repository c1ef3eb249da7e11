/*
 * Values are the positions 0 to 3, not the currents named. None is 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum RpeCurrent : int
    {
        I200mA,
        I10A,
        I25A,
        None
    }
}
