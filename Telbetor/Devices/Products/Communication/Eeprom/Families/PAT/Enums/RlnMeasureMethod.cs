/*
 * Values are Rln 0, IEC 1 and None 2, so the default is Rln.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum RlnMeasureMethod : int
    {
        Rln,
        IEC,
        None
    }
}
