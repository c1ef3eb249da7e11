/*
 * Values are Yes 0, No 1 and None 2, so the default is Yes.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum UseClamps : int
    {
        Yes,
        No,
        None,
    }
}
