/*
 * Values are the positions 0 to 2, not the volts named.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum TimeDischUrLimits : int
    {
        Ac34V,
        Ac60V,
        Ac120V
    }
}
