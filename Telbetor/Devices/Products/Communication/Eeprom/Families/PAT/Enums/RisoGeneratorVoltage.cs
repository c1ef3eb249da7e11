/*
 * Each value is one tenth of the volts in its name, for example Riso250V is 25. None is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum RisoGeneratorVoltage : int
    {
        None = 0,
        Riso40V = 4,
        Riso50V = 5,
        Riso100V = 10,
        Riso250V = 25,
        Riso500V = 50,
        Riso1000V = 100
    }
}
