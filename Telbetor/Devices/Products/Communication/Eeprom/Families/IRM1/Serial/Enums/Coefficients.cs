/*
 * For a Channel value c, the A coefficient sits at offset 8(c−1) and B follows 4 later; for
 * example, CURR_0 (4) has A at 24. The battery pair ends at 44, before the compensation values at
 * 0x4A and 0x4C.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;

public enum Coefficients
{
    A_IRR_0 = 0 * 4,
    B_IRR_0 = A_IRR_0 + 4,
    A_VOLT_0 = B_IRR_0 + 4,
    B_VOLT_0 = A_VOLT_0 + 4,
    A_VOLT_1 = B_VOLT_0 + 4,
    B_VOLT_1 = A_VOLT_1 + 4,
    A_CURR_0 = B_VOLT_1 + 4,
    B_CURR_0 = A_CURR_0 + 4,
    A_CURR_1 = B_CURR_0 + 4,
    B_CURR_1 = A_CURR_1 + 4,
    A_BAT = B_CURR_1 + 4,
    B_BAT = A_BAT + 4,
    TemperCompensation = 0x4A,
    ClockCompensation = 0x4c
}
