/*
 * Each value is the test voltage divided by ten; for example, RISO_2500V is 250.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

public enum RisoVoltage
{
    RISO_40V = 4,
    RISO_50V = 5,
    RISO_100V = 10,
    RISO_250V = 25,
    RISO_500V = 50,
    RISO_1000V = 100,
    RISO_2500V = 250
}
