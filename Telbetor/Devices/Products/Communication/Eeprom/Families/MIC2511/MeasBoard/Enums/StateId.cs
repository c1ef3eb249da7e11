/*
 * Consecutive indexes 0 to 21 for state signals. They cover range selects, noise and fault
 * indicators, enables, LEDs, the buzzer and calibration.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

public enum StateId
{
    VOLT_RNG_A = 0,
    VOLT_RNG_B = 1,
    CURR_RNG_A = 2,
    CURR_RNG_B = 3,
    CURR_RNG_C = 4,
    CURR_RNG_D = 5,
    NOISE = 6,
    FAULT = 7,
    RISO_CONV_FAST = 8,
    RISO_DOUBLE_CURR = 9,
    RX_LED_EN = 10,
    HV_ENABLE = 11,
    RLV_ENABLE = 12,
    RLV_CURR_SEL = 13,
    BUZZ_EN = 14,
    STOP_SW = 15,
    FILTER_ON = 16,
    LED_R = 17,
    LED_G = 18,
    CAL = 19,
    LED_B = 20,
    BUZZER_SOUND = 21
}
