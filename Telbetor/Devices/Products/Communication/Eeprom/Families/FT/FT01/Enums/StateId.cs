/*
 * Numbered implicitly from 0, so inserting a member shifts every later value. The 18 entries
 * through STATE_IS_SUPPLY take 0 to 17, and the nine that follow take 18 to 26.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

public enum StateId
{
    STATE_IS_SAFE_STOP,
    STATE_IS_PROBE_NOT_PRESSED,
    STATE_IS_OVT,
    STATE_IS_OVC,
    STATE_IS_POL_POS,
    STATE_IS_POL_NEG,
    STATE_LATCH_RESET,
    STATE_OFF,
    STATE_VOLT_MUX_A,
    STATE_VOLT_MUX_B,
    STATE_AUX_MUX_A,
    STATE_AUX_MUX_B,
    STATE_LED_R,
    STATE_LED_G,
    STATE_LED_B,
    STATE_IS_ENABLED,
    STATE_IS_PROBE_CONNECTED,
    STATE_IS_SUPPLY,

    /// <summary>
    /// Read-only states of the board's state register, in the bit order of StatusRegisterStates.
    /// </summary>
    ME_BOARD_UI_12V,
    ME_BOARD_UI_SL,
    ME_BOARD_RLY_STATES,
    ME_BOARD_OTHER_HARDWARE,
    ME_BOARD_OPTOS_STATES,
    ME_BOARD_MULTI_CHANNEL_GEN,
    BATT_OFF,
    BATT_CHARGING_ERRORS,
    BATT_CALIBRATION
}
