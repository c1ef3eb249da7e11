namespace Telbetor.Devices.ElvaLix.Containers;

/// <summary>
/// Command list keyed by ordinal, with no explicit base value. Each member is one more than the
/// previous, except where a value is assigned.
/// </summary>
public enum IdValueEventEnum
{
    START, // 0
    STOP,
    ADJ_MODE,
    USER_MODE,
    RESET_ERRORS,
    SAVE_DEFAULT_COEFF,
    RESET_KEY,
    SET_AUTOZERO,
    RESET_AUTOZERO,
    POWER_OFF,
    AUTOISO_ISO_POSITIVE_SET_RELAYS,
    AUTOISO_ISO_NEGATIVE_SET_RELAYS,
    /// <summary>
    /// The explicit 13 skips 12, so every later member is one higher than its position in the list.
    /// For example, SET_LED_MEASURE is 14. Inserting or removing a member shifts all later values.
    /// </summary>
    FINAL = 13,
    SET_LED_MEASURE,
    INIT,
    BUZZER_ON,
    BUZZER_OFF,
    SET_LED_PC_CONNECTION,
    ADJ_GENERATOR_ON,
    ADJ_GENERATOR_OFF,
    ADJ_RELAY_ON,
    ADJ_RELAY_OFF,
    ADJ_RELAY_CHECK,
    ADJ_RESET_ALL,
    ADJ_SET_DAC,
    ADJ_MEAS_SCALE,
    ADJ_MEAS_NO_SCALE,
    ADJ_IO_ON,
    ADJ_IO_OFF,
    ADJ_IO_CHECK,
    CROSS_SET_RELAYS,
    EVSE_SET_CP,
    EVSE_SET_PP,
    EVSE_COLLECT_CP_CHART_DATA,
    SET_COMPARATOR_THRESHOLD,
    ADJ_SET_PWM,
    ADJ_SET_TRIGGER_SETUP,
    SET_AUTOZERO_I_CLAMP,
    RESET_AUTOZERO_I_CLAMP,
    SET_LED_U_PRESENCE_MAINS,
    SET_LED_U_PRESENCE_EVSE_IN,
    SET_LED_U_PRESENCE_EVSE_OUT,
    GET_ID,
    GET_AVAILABLE_DEVICES,
    SET_LED_FUSE_FAULT,
    PAIR_DEVICE,
    UNPAIR_DEVICE,
    CONNECT_DEVICE,
    DISCONNECT_DEVICE,
    GET_FAST_LOG_SAMPLE,
    SET_DATE,
    RESET_FLAGS1,
    /// <summary>
    /// Here GET_SAMPLES_RANGE comes before SET_FAN, so its ordinal is lower than SET_FAN's.
    /// </summary>
    GET_SAMPLES_RANGE,
    SET_FAN,
    ADJ_FACTORY_TEST,
    FINISH_PREMEASURE,
    RESET_HAZARD,
    ADJ_MEAS_CURRENT_PHASE,
    SUSPEND,
    WAKE_UP
}
