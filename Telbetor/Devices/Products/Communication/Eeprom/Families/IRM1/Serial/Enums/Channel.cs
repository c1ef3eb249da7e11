/*
 * Numbered from 1, so BATT is 6 and 0 has no member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;

public enum Channel
{
    IRRADIANCE = 1,
    VOLT_0,
    VOLT_1,
    CURR_0,
    CURR_1,
    BATT
}
