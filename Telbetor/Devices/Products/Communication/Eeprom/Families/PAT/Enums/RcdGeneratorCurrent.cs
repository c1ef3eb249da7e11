/*
 * Explicit values match the milliamp figures in the names. The default value 0 matches no member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    public enum RcdGeneratorCurrent
    {
        CurrentRcd10mA = 10,
        CurrentRcd30mA = 30,
        CurrentRcd50mA = 50,
        CurrentRcd150mA = 150,
    }
}
