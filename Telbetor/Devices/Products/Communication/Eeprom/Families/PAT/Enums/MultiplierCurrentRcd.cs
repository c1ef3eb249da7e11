/*
 * Values 0 to 3 are positions, not the multiplier factors.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum MultiplierCurrentRcd : int
    {
        Multiplier0_5x,
        Multiplier1x,
        Multiplier2x,
        Multiplier5x
    }
}
