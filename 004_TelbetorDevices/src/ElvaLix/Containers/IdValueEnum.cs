namespace Telbetor.Devices.ElvaLix.Containers
{
    /// <summary>
    /// Each identifier is a 16-bit code whose top hex digit selects the value's group and wire
    /// type, and whose low three hex digits number the entry within that group. For example, 0x4008
    /// is group 4 (uint8), entry 8. The groups are 0 float, 1 int16, 2 uint16, 3 int8, 4 uint8, 5
    /// error, 6 uint32, 7 event, 8 measure type, 9 int32, a text and b warning. A new member must
    /// take a free code inside its own group, or it will be decoded with the wrong type.
    /// </summary>
    public enum IdValueEnum : int
    {
        /// <summary>
        /// Float group (0x0xxx). Entries are numbered consecutively from 0x0000 with no gaps, so
        /// the next free code is 0x0067.
        /// </summary>
        ID_VALUE_FLOAT_U_AVG_ADC                             = 0x0000,
        ID_VALUE_FLOAT_U_RMS_ADC                             = 0x0001,
        ID_VALUE_FLOAT_U_AVG                                 = 0x0002,
        ID_VALUE_FLOAT_U_RMS                                 = 0x0003,
        ID_VALUE_FLOAT_U_AVG_ADC_PREV                        = 0x0004,
        ID_VALUE_FLOAT_U_RMS_ADC_PREV                        = 0x0005,        
        ID_VALUE_FLOAT_I_AVG_ADC                             = 0x0006,
        ID_VALUE_FLOAT_I_RMS_ADC                             = 0x0007,
        ID_VALUE_FLOAT_I_AVG                                 = 0x0008,
        ID_VALUE_FLOAT_I_RMS                                 = 0x0009,
        ID_VALUE_FLOAT_I_AVG_ADC_PREV                        = 0x000A,
        ID_VALUE_FLOAT_I_RMS_ADC_PREV                        = 0x000B,
        ID_VALUE_FLOAT_U_GENERATOR_START                     = 0x000C,
        ID_VALUE_FLOAT_U_GENERATOR_DELTA                     = 0x000D,
        ID_VALUE_FLOAT_U_GENERATOR_STOP                      = 0x000E,
        ID_VALUE_FLOAT_U_BAT_BATTMON                         = 0x000F,
        /// <summary>
        /// Two battery voltages and two battery temperatures have separate codes. A reading is only
        /// matched to its source by this code.
        /// </summary>
        ID_VALUE_FLOAT_U_BAT_UBAT                            = 0x0010,
        ID_VALUE_FLOAT_T_BAT_BATTMON                         = 0x0011,
        ID_VALUE_FLOAT_T_BAT_EXT_NTC                         = 0x0012,
        ID_VALUE_FLOAT_I_UN_FLT_AVG_ADC                      = 0x0013,
        ID_VALUE_FLOAT_I_UN_FLT_RMS_ADC                      = 0x0014,
        ID_VALUE_FLOAT_I_UN_FLT_AVG                          = 0x0015,
        ID_VALUE_FLOAT_I_UN_FLT_RMS                          = 0x0016,
        ID_VALUE_FLOAT_I_UN_FLT_AVG_ADC_PREV                 = 0x0017,
        ID_VALUE_FLOAT_I_UN_FLT_RMS_ADC_PREV                 = 0x0018,
        ID_VALUE_FLOAT_R_RMS                                 = 0x0019,
        ID_VALUE_FLOAT_AUTOZERO_RX                           = 0x001A,
        ID_VALUE_FLOAT_AUTOZERO_RCONT_MINUS                  = 0x001B,
        ID_VALUE_FLOAT_AUTOZERO_RCONT_PLUS                   = 0x001C,
        ID_VALUE_FLOAT_T_EXTERNAL_PROBE                      = 0x001D,
        ID_VALUE_FLOAT_I_BAT_CHARGING                        = 0x001E,
        ID_VALUE_FLOAT_FILTER_A0                             = 0x001F,
        ID_VALUE_FLOAT_CAPACITANCE                           = 0x0020,
        ID_VALUE_FLOAT_LED_MEASURE_RED_TIME_OFF              = 0x0021,
        ID_VALUE_FLOAT_LED_MEASURE_RED_TIME_ON               = 0x0022,
        ID_VALUE_FLOAT_LED_MEASURE_GREEN_TIME_OFF            = 0x0023,
        ID_VALUE_FLOAT_LED_MEASURE_GREEN_TIME_ON             = 0x0024,
        ID_VALUE_FLOAT_LED_MEASURE_BLUE_TIME_OFF             = 0x0025,
        ID_VALUE_FLOAT_LED_MEASURE_BLUE_TIME_ON              = 0x0026,
        /// <summary>
        /// These repetition counts sit in the float group despite being counts, so they travel as
        /// floats on the wire.
        /// </summary>
        ID_VALUE_FLOAT_LED_MEASURE_RED_NUMBER_OF_REPETITIONS = 0x0027,
        ID_VALUE_FLOAT_LED_MEASURE_GREEN_NUMBER_OF_REPETITIONS=0x0028,
        ID_VALUE_FLOAT_LED_MEASURE_BLUE_NUMBER_OF_REPETITIONS= 0x0029,
        ID_VALUE_FLOAT_U_BREAKDOWN                           = 0x002A,
        ID_VALUE_FLOAT_U_MAX_ABS                             = 0x002B,
        ID_VALUE_FLOAT_I_MAX_ABS                             = 0x002C,
        ID_VALUE_FLOAT_U_DISCH_START                         = 0x002D,
        ID_VALUE_FLOAT_U_DISCH_STOP                          = 0x002E,
        ID_VALUE_FLOAT_DAC                                   = 0x002F,
        ID_VALUE_FLOAT_COMPARATOR_THRESHOLD                  = 0x0030,
        ID_VALUE_FLOAT_PWM                                   = 0x0031,
        ID_VALUE_FLOAT_CP_FREQUENCY                          = 0x0032,
        ID_VALUE_FLOAT_CP_DUTY                               = 0x0033,
        ID_VALUE_FLOAT_CP_U_PLUS                             = 0x0034,
        ID_VALUE_FLOAT_CP_U_MINUS                            = 0x0035,
        ID_VALUE_FLOAT_PP_U                                  = 0x0036,
        ID_VALUE_FLOAT_I_GENERATOR_START                     = 0x0037,
        ID_VALUE_FLOAT_I_GENERATOR_STOP                      = 0x0038,
        ID_VALUE_FLOAT_I_EVSE                                = 0x0039,
        ID_VALUE_FLOAT_TIME_VOLTAGE_CUTOFF                   = 0x003A,
        ID_VALUE_FLOAT_AUTOZERO_I_CLAMP                      = 0x003B,
        ID_VALUE_FLOAT_I_CLAMP_RANGE                         = 0x003C,
        ID_VALUE_FLOAT_IRRADIATION                           = 0x003D,
        ID_VALUE_FLOAT_TEMPERATURE_A                         = 0x003E,
        ID_VALUE_FLOAT_TEMPERATURE_PV                        = 0x003F,
        ID_VALUE_FLOAT_AZIMUTH                               = 0x0040,
        ID_VALUE_FLOAT_TILT                                  = 0x0041,
        ID_VALUE_FLOAT_FREQUENCY                             = 0x0042,
        ID_VALUE_FLOAT_T_INSIDE_DEVICE                       = 0x0043,
        ID_VALUE_FLOAT_RSSI                                  = 0x0044,
        ID_VALUE_FLOAT_SNR                                   = 0x0045,
        ID_VALUE_FLOAT_TIME_VOLTAGE_TURN_ON                  = 0x0046,
        ID_VALUE_FLOAT_MEASURE_TIME_MIN                      = 0x0047,
        ID_VALUE_FLOAT_MEASURE_TIME_MAX                      = 0x0048,
        ID_VALUE_FLOAT_R_MINUS                               = 0x0049,
        ID_VALUE_FLOAT_R_PLUS                                = 0x004A,
        ID_VALUE_FLOAT_DIFF_SAMPLE_TO_SAMPLE_RATIO           = 0x004B,
        ID_VALUE_FLOAT_T_MCU                                 = 0x004C,
        ID_VALUE_FLOAT_U_MINUS_AVG                           = 0x004D,
        ID_VALUE_FLOAT_U_MINUS_RMS                           = 0x004E,
        ID_VALUE_FLOAT_U_PLUS_AVG                            = 0x004F,
        ID_VALUE_FLOAT_U_PLUS_RMS                            = 0x0050,
        ID_VALUE_FLOAT_PV_MODULE_MIN_RISO                    = 0x0051,
        /// <summary>
        /// This series count is also a float-group entry and is carried as a float.
        /// </summary>
        ID_VALUE_FLOAT_PV_MODULE_SERIES_COUNT                = 0x0052,
        ID_VALUE_FLOAT_U_AUX_AVG                             = 0x0053,
        ID_VALUE_FLOAT_U_AUX_RMS                             = 0x0054,
        ID_VALUE_FLOAT_I_AUX_AVG                             = 0x0055,
        ID_VALUE_FLOAT_I_AUX_RMS                             = 0x0056,
        ID_VALUE_FLOAT_MAIN_VALUE                            = 0x0057,
        ID_VALUE_FLOAT_I_LIMIT                               = 0x0058,
        ID_VALUE_FLOAT_TIME_DWELL                            = 0x0059,
        ID_VALUE_FLOAT_TIME_FALL                             = 0x005A,
        ID_VALUE_FLOAT_TIME_RISE                             = 0x005B,
        ID_VALUE_FLOAT_I_RISE                                = 0x005C,
        ID_VALUE_FLOAT_I_DWELL                               = 0x005D,
        ID_VALUE_FLOAT_I_FALL                                = 0x005E,
        ID_VALUE_FLOAT_TIME_MEASURE                          = 0x005F,
        ID_VALUE_FLOAT_I_BREAKDOWN                           = 0x0060,
        ID_VALUE_FLOAT_T_VALUE_1                             = 0x0061,
        ID_VALUE_FLOAT_T_VALUE_2                             = 0x0062,
        ID_VALUE_FLOAT_I_LEAK                                = 0x0063,
        ID_VALUE_FLOAT_I_LEAK_RESISTIVE_COMPONENT            = 0x0064,
        ID_VALUE_FLOAT_I_LEAK_CAPACITIVE_COMPONENT           = 0x0065,
        ID_VALUE_FLOAT_CURRENT_PHASE = 0x0066,

        // int16
        ID_VALUE_INT16_U_SAMPLE_ABS_MAX                      = 0x1000,
        ID_VALUE_INT16_U_ADC_MIN                             = 0x1001,
        ID_VALUE_INT16_U_ADC_MAX                             = 0x1002,
        ID_VALUE_INT16_U_OFFSET                              = 0x1003,
        ID_VALUE_INT16_I_SAMPLE_ABS_MAX                      = 0x1004,
        ID_VALUE_INT16_I_ADC_MIN                             = 0x1005,
        ID_VALUE_INT16_I_ADC_MAX                             = 0x1006,
        ID_VALUE_INT16_I_OFFSET                              = 0x1007,
        ID_VALUE_INT16_I_UN_FLT_SAMPLE_ABS_MAX               = 0x1008,
        ID_VALUE_INT16_I_UN_FLT_ADC_MIN                      = 0x1009,
        ID_VALUE_INT16_I_UN_FLT_ADC_MAX                      = 0x100A,
        ID_VALUE_INT16_I_UN_FLT_OFFSET                       = 0x100B,

        // uint16
        ID_VALUE_UINT16_SUBSTATE                             = 0x2000,
        /// <summary>
        /// Uint16 group (0x2xxx). Array length and column count also exist in the uint8 and uint32
        /// groups, so the group must match the width the value actually uses.
        /// </summary>
        ID_VALUE_UINT16_AUTOISO_RELAYS_STATUS                = 0x2001,
        ID_VALUE_UINT16_POINTS_NO                            = 0x2002,
        ID_VALUE_UINT16_MS_TIME_MEASUREMENT_DURATION         = 0x2003,
        ID_VALUE_UINT16_ARRAY_LENGTH                         = 0x2004,
        ID_VALUE_UINT16_ARRAY_BUFFER_SIZE                    = 0x2005,
        ID_VALUE_UINT16_FAST_LOG_SAMPLES_COUNT               = 0x2006,
        ID_VALUE_UINT16_FAST_LOG_FIRST_SAMPLE_ADDRESS        = 0x2007,
        ID_VALUE_UINT16_FAST_LOG_SAMPLE_ADDRESS              = 0x2008,
        /// <summary>
        /// Column count follows the buffer and fast-log entries here, unlike in the uint8 and
        /// uint32 groups, where it sits directly beside array length.
        /// </summary>
        ID_VALUE_UINT16_ARRAY_COLUMN_COUNT                   = 0x2009,

        // int8
        ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE             = 0x3000,
        /// <summary>
        /// Int8 group (0x3xxx), signed 8-bit values from 0x3000 to 0x3004.
        /// </summary>
        ID_VALUE_INT8_T_VALUE1                               = 0x3001,
        ID_VALUE_INT8_T_VALUE2                               = 0x3002,
        ID_VALUE_INT8_T_VALUE3                               = 0x3003,
        ID_VALUE_INT8_T_VALUE4                               = 0x3004,

        // uint8
        ID_VALUE_UINT8_U_RANGE                               = 0x4000,
        ID_VALUE_UINT8_U_RANGE_PREV                          = 0x4001,
        ID_VALUE_UINT8_U_RANGE_MIN                           = 0x4002,
        ID_VALUE_UINT8_U_RANGE_MAX                           = 0x4003,
        ID_VALUE_UINT8_I_RANGE                               = 0x4004,
        ID_VALUE_UINT8_I_RANGE_PREV                          = 0x4005,
        ID_VALUE_UINT8_I_RANGE_MIN                           = 0x4006,
        ID_VALUE_UINT8_I_RANGE_MAX                           = 0x4007,
        ID_VALUE_UINT8_STATE                                 = 0x4008,
        ID_VALUE_UINT8_CHARGING_STATUS                       = 0x4009,
        /// <summary>
        /// From here the hex digits are lower-case. Only the numeric value matters, so 0x400a and
        /// 0x400A are the same code.
        /// </summary>
        ID_VALUE_UINT8_USB_PD_PDO_LEVEL                      = 0x400a,
        ID_VALUE_UINT8_USB_PD_PDO_VOLTAGE                    = 0x400b,
        ID_VALUE_UINT8_I_UN_FLT_RANGE                        = 0x400c,
        ID_VALUE_UINT8_I_UN_FLT_RANGE_PREV                   = 0x400d,
        ID_VALUE_UINT8_I_UN_FLT_RANGE_MIN                    = 0x400e,
        ID_VALUE_UINT8_I_UN_FLT_RANGE_MAX                    = 0x400f,
        ID_VALUE_UINT8_STATE_KEY_STOP                        = 0x4010,
        ID_VALUE_UINT8_STATE_KEY_POWER                       = 0x4011,
        ID_VALUE_UINT8_STATE_AUTOZERO_ON                     = 0x4012,
        ID_VALUE_UINT8_TEMPERATURE_SENSORS_NUMBER            = 0x4013,
        ID_VALUE_UINT8_AUTOISO_DEVICES_CONNECTED             = 0x4014,
        ID_VALUE_UINT8_CONTAINER_CONSISTENT                  = 0x4015,
        ID_VALUE_UINT8_TEMPORARY_INDEX                       = 0x4016,
        ID_VALUE_UINT8_TEMPORARY_STATE                       = 0x4017,
        ID_VALUE_UINT8_CROSS_RELAYS_STATUS                   = 0x4018,
        ID_VALUE_UINT8_EVSE_CP_SIMULATOR                     = 0x4019,
        ID_VALUE_UINT8_EVSE_PP_SIMULATOR                     = 0x401A,
        ID_VALUE_UINT8_MEMORY_READ_RESULT                    = 0x401B,
        ID_VALUE_UINT8_EVSE_CP_STATE                         = 0x401C,
        ID_VALUE_UINT8_MEAS_STATE                            = 0x401D,
        ID_VALUE_UINT8_ARRAY_ID_VAR                          = 0x401E,
        ID_VALUE_UINT8_ARRAY_COLUMN_COUNT                    = 0x401F,
        ID_VALUE_UINT8_ARRAY_LENGTH                          = 0x4020,
        /// <summary>
        /// This placeholder still occupies 0x4021. Reusing the code would change what existing
        /// messages with that code mean.
        /// </summary>
        ID_VALUE_UINT8_EMPTY_3                               = 0x4021,
        ID_VALUE_UINT8_EVSE_CP_STATE_DEFAULT                 = 0x4022,
        ID_VALUE_UINT8_NUMBER_OF_FAULT_MODULE                = 0x4023,
        ID_VALUE_UINT8_MEAS_WITH_ADDITIONAL_ERROR            = 0x4024,
        ID_VALUE_UINT8_FLAGS1                                = 0x4025,
        ID_VALUE_UINT8_KNOB_POSITION                         = 0x4026,
        ID_VALUE_UINT8_DECIMAL_POINT_POSITION                = 0x4027,
        ID_VALUE_UINT8_DISPLAY_SYMBOL                        = 0x4028,
        ID_VALUE_UINT8_SUPPLY_STATUS                         = 0x4029,
        ID_VALUE_UINT8_ADAPTER_PISTOL_PROBE_FLAGS            = 0x402A,


        // error
        ID_VALUE_ERROR_DEFAULT_COEFF                         = 0x5000,
        /// <summary>
        /// Error group (0x5xxx). Each code names one error condition rather than a value type.
        /// </summary>
        ID_VALUE_ERROR_CALIBRATION                           = 0x5001,
        ID_VALUE_ERROR_SPI                                   = 0x5002,
        ID_VALUE_ERROR_I2C                                   = 0x5003,
        ID_VALUE_ERROR_CHARGING                              = 0x5004,
        ID_VALUE_ERROR_MEMORY                                = 0x5005,
        ID_VALUE_ERROR_CRC                                   = 0x5006,
        ID_VALUE_ERROR_UART                                  = 0x5007,
        ID_VALUE_ERROR_INIT_TEST                             = 0x5008,
        ID_VALUE_ERROR_VOLT_LN_TOO_HIGH                      = 0x5009,
        ID_VALUE_ERROR_VOLT_NPE_TOO_HIGH                     = 0x500A,
        ID_VALUE_ERROR_VOLT_BAD_FREQ                         = 0x500B,
        ID_VALUE_ERROR_VOLT_SUPPLY                           = 0x500C,
        ID_VALUE_ERROR_VOLT_LN_INV                           = 0x500D,
        ID_VALUE_ERROR_RELAY                                 = 0x500E,
        ID_VALUE_ERROR_SAFETY_LOCK                           = 0x500F,
        /// <summary>
        /// These nine codes follow the group order of the top hex digit, 0 through 8. For example,
        /// 0x5010 + 2 = 0x5012 is the uint16 entry. This pattern stops at 0x5018: 0x5019 is
        /// ADJ_MODE, and the int32, text and warning entries come later at 0x501c to 0x501e.
        /// </summary>
        ID_VALUE_ERROR_ID_VAR_FLOAT                          = 0x5010,
        ID_VALUE_ERROR_ID_VAR_INT16                          = 0x5011,
        ID_VALUE_ERROR_ID_VAR_UINT16                         = 0x5012,
        ID_VALUE_ERROR_ID_VAR_INT8                           = 0x5013,
        ID_VALUE_ERROR_ID_VAR_UINT8                          = 0x5014,
        ID_VALUE_ERROR_ID_VAR_ERROR                          = 0x5015,
        ID_VALUE_ERROR_ID_VAR_UINT32                         = 0x5016,
        ID_VALUE_ERROR_ID_VAR_EVENT                          = 0x5017,
        ID_VALUE_ERROR_ID_VAR_MEASURE                        = 0x5018,
        ID_VALUE_ERROR_ADJ_MODE                              = 0x5019,
        ID_VALUE_ERROR_INTEGRATOR_CONTROL                    = 0x501a,
        ID_VALUE_ERROR_INCORRECT_POWER_SUPPLY                = 0x501b,
        /// <summary>
        /// These three fill in the variable-type errors for groups 9, a and b, which did not fit in
        /// the run above.
        /// </summary>
        ID_VALUE_ERROR_ID_VAR_INT32                          = 0x501c,
        ID_VALUE_ERROR_ID_VAR_TEXT                           = 0x501d,
        ID_VALUE_ERROR_ID_VAR_WARNING                        = 0x501e,
        ID_VALUE_ERROR_INCORRECT_EVENT_MEASURE_TO_PRE        = 0x501f,
        ID_VALUE_ERROR_HW_TEMPERATURE_READ                   = 0x5020,
        ID_VALUE_ERROR_CURRENT_GENERATOR                     = 0x5021,

        // uint32
        ID_VALUE_UINT32_PROGRAM_ERROR                        = 0x6000,
        /// <summary>
        /// Uint32 group (0x6xxx). The MS_ names carry millisecond counts in 32 bits.
        /// </summary>
        ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING             = 0x6001,
        ID_VALUE_UINT32_U_PRESENCE_FLAGS                     = 0x6002,
        ID_VALUE_UINT32_MS_MEASURE_TIME                      = 0x6003,
        ID_VALUE_UINT32_ARRAY_COLUMN_COUNT                   = 0x6004,
        ID_VALUE_UINT32_ARRAY_LENGTH                         = 0x6005,

        // events
        ID_VALUE_EVENT_START                                 = 0x7000,
        /// <summary>
        /// Event group (0x7xxx). These are commands sent to the instrument. IdValueEventEnum lists
        /// the same commands as plain ordinals, so a change here has to be mirrored there.
        /// </summary>
        ID_VALUE_EVENT_STOP                                  = 0x7001,
        ID_VALUE_EVENT_ADJ_MODE                              = 0x7002,
        ID_VALUE_EVENT_USER_MODE                             = 0x7003,
        ID_VALUE_EVENT_RESET_ERRORS                          = 0x7004,
        ID_VALUE_EVENT_SAVE_DEFAULT_COEFF                    = 0x7005,
        ID_VALUE_EVENT_RESET_KEY                             = 0x7006,
        ID_VALUE_EVENT_SET_AUTOZERO                          = 0x7007,
        ID_VALUE_EVENT_RESET_AUTOZERO                        = 0x7008,
        ID_VALUE_EVENT_POWER_OFF                             = 0x7009,
        ID_VALUE_EVENT_AUTOISO_ISO_POSITIVE_SET_RELAYS       = 0x700a,
        ID_VALUE_EVENT_AUTOISO_ISO_NEGATIVE_SET_RELAYS       = 0x700b,
        /// <summary>
        /// Here FINAL is 0x700c, right after 0x700b with no gap.
        /// </summary>
        ID_VALUE_EVENT_FINAL                                 = 0x700c,
        ID_VALUE_EVENT_SET_LED_MEASURE                       = 0x700d,
        ID_VALUE_EVENT_INIT                                  = 0x700e,
        ID_VALUE_EVENT_BUZZER_ON                             = 0x700f,
        ID_VALUE_EVENT_BUZZER_OFF                            = 0x7010,
        ID_VALUE_EVENT_SET_LED_PC_CONNECTION                 = 0x7011,
        ID_VALUE_EVENT_ADJ_GENERATOR_ON                      = 0x7012,
        ID_VALUE_EVENT_ADJ_GENERATOR_OFF                     = 0x7013,
        ID_VALUE_EVENT_ADJ_RELAY_ON                          = 0x7014,
        ID_VALUE_EVENT_ADJ_RELAY_OFF                         = 0x7015,
        ID_VALUE_EVENT_ADJ_RELAY_CHECK                       = 0x7016,
        ID_VALUE_EVENT_ADJ_RESET_ALL                         = 0x7017,
        ID_VALUE_EVENT_ADJ_SET_DAC                           = 0x7018,
        ID_VALUE_EVENT_ADJ_MEAS_SCALE                        = 0x7019,
        ID_VALUE_EVENT_ADJ_MEAS_NO_SCALE                     = 0x701a,
        ID_VALUE_EVENT_ADJ_IO_ON                             = 0x701b,
        ID_VALUE_EVENT_ADJ_IO_OFF                            = 0x701c,
        ID_VALUE_EVENT_ADJ_IO_CHECK                          = 0x701d,
        ID_VALUE_EVENT_CROSS_SET_RELAYS                      = 0x701e,
        ID_VALUE_EVENT_EVSE_SET_CP                           = 0x701f,
        ID_VALUE_EVENT_EVSE_SET_PP                           = 0x7020,
        ID_VALUE_EVENT_EVSE_COLLECT_CP_CHART_DATA            = 0x7021,
        ID_VALUE_EVENT_SET_COMPARATOR_THRESHOLD              = 0x7022,
        ID_VALUE_EVENT_ADJ_SET_PWM                           = 0x7023,
        ID_VALUE_EVENT_ADJ_SET_TRIGGER_SETUP                 = 0x7024,
        ID_VALUE_EVENT_SET_AUTOZERO_I_CLAMP                  = 0x7025,
        ID_VALUE_EVENT_RESET_AUTOZERO_I_CLAMP                = 0x7026,
        ID_VALUE_EVENT_SET_LED_U_PRESENCE_MAINS              = 0x7027,
        ID_VALUE_EVENT_SET_LED_U_PRESENCE_EVSE_IN            = 0x7028,
        ID_VALUE_EVENT_SET_LED_U_PRESENCE_EVSE_OUT           = 0x7029,
        ID_VALUE_EVENT_GET_DEVICE_ID                         = 0x702a,
        ID_VALUE_EVENT_GET_AVAILABLE_DEVICES                 = 0x702b,
        ID_VALUE_EVENT_SET_LED_FUSE_FAULT                    = 0x702c,
        ID_VALUE_EVENT_PAIR_DEVICE                           = 0x702d,
        ID_VALUE_EVENT_UNPAIR_DEVICE                         = 0x702e,
        ID_VALUE_EVENT_CONNECT_DEVICE                        = 0x702f,
        ID_VALUE_EVENT_DISCONNECT_DEVICE                     = 0x7030,
        ID_VALUE_EVENT_GET_FAST_LOG_SAMPLE                   = 0x7031,
        ID_VALUE_EVENT_SET_DATE                              = 0x7032,
        ID_VALUE_EVENT_RESET_FLAGS1                          = 0x7033,
        /// <summary>
        /// SET_FAN is 0x7034 and GET_SAMPLES_RANGE is 0x7035 here. IdValueEventEnum declares these
        /// two in the opposite order.
        /// </summary>
        ID_VALUE_EVENT_SET_FAN                               = 0x7034,
        ID_VALUE_EVENT_GET_SAMPLES_RANGE                     = 0x7035,
        ID_VALUE_EVENT_ADJ_FACTORY_TEST                      = 0x7036,
        ID_VALUE_EVENT_FINISH_PREMEASURE                     = 0x7037,
        ID_VALUE_EVENT_RESET_HAZARD                          = 0x7038,
        ID_VALUE_EVENT_ADJ_MEAS_CURRENT_PHASE                = 0x7039,
        ID_VALUE_EVENT_SUSPEND                               = 0x703a,
        ID_VALUE_EVENT_WAKE_UP                               = 0x703b,

        // measures
        ID_VALUE_MEASURE_TYPE_RISO                           = 0x8000,
        /// <summary>
        /// Measure-type group (0x8xxx). The PRE_ entries name preliminary steps run before the
        /// measurement they prefix.
        /// </summary>
        ID_VALUE_MEASURE_TYPE_EPA                            = 0x8001,
        ID_VALUE_MEASURE_TYPE_RAMPTEST                       = 0x8002,
        ID_VALUE_MEASURE_TYPE_PREMEASURE                     = 0x8003,
        ID_VALUE_MEASURE_TYPE_RX                             = 0x8004,
        ID_VALUE_MEASURE_TYPE_PRE_RCONT                      = 0x8005,
        ID_VALUE_MEASURE_TYPE_RCONT_MINUS                    = 0x8006,
        ID_VALUE_MEASURE_TYPE_RCONT_PLUS                     = 0x8007,
        ID_VALUE_MEASURE_TYPE_PRE_AUTOZERO                   = 0x8008,
        ID_VALUE_MEASURE_TYPE_AUTOZERO_RX                    = 0x8009,
        ID_VALUE_MEASURE_TYPE_AUTOZERO_RCONT_MINUS           = 0x800A,
        ID_VALUE_MEASURE_TYPE_AUTOZERO_RCONT_PLUS            = 0x800B,
        ID_VALUE_MEASURE_TYPE_PRE_IU_CURVE                   = 0x800C,
        ID_VALUE_MEASURE_TYPE_IU_CURVE                       = 0x800D,
        ID_VALUE_MEASURE_TYPE_ISC                            = 0x800E,
        ID_VALUE_MEASURE_TYPE_RISO_PV_MINUS                  = 0x800F,
        ID_VALUE_MEASURE_TYPE_RISO_PV_PLUS                   = 0x8010,
        ID_VALUE_MEASURE_TYPE_I_CLAMP                        = 0x8011,
        ID_VALUE_MEASURE_TYPE_I_CLAMP_AUTOZERO               = 0x8012,
        ID_VALUE_MEASURE_TYPE_POWER_REAL                     = 0x8013,
        ID_VALUE_MEASURE_TYPE_PRE_DIODE_TEST                 = 0x8014,
        ID_VALUE_MEASURE_TYPE_DIODE_TEST_FORWARD_PLUS        = 0x8015,
        ID_VALUE_MEASURE_TYPE_DIODE_TEST_FORWARD_MINUS       = 0x8016, 
        ID_VALUE_MEASURE_TYPE_SPD                            = 0x8017,
        ID_VALUE_MEASURE_TYPE_PRE_IRRADIANCE                 = 0x8018,
        ID_VALUE_MEASURE_TYPE_FAST_LOG                       = 0x8019,
        ID_VALUE_MEASURE_TYPE_DIODE_TEST_REVERSE_PLUS        = 0x801a,
        ID_VALUE_MEASURE_TYPE_DIODE_TEST_REVERSE_MINUS       = 0x801b,
        ID_VALUE_MEASURE_TYPE_RISO_PV_COMP                   = 0x801c,
        ID_VALUE_MEASURE_TYPE_PRE_RISO_PV                    = 0x801d,
        ID_VALUE_MEASURE_TYPE_RISO_PV_COMP_GFI               = 0x801e,
        ID_VALUE_MEASURE_TYPE_PRE_FLASHTEST                  = 0x801f,
        ID_VALUE_MEASURE_TYPE_FLASHTEST_FAST                 = 0x8020,
        ID_VALUE_MEASURE_TYPE_FLASHTEST_RAMP                 = 0x8021,
        ID_VALUE_MEASURE_TYPE_EMC_PV                         = 0x8022,
        ID_VALUE_MEASURE_TYPE_EMC_ISC                        = 0x8023,

        // int32
        ID_VALUE_INT32_U_SAMPLE_ABS_MAX                      = 0x9000,
        ID_VALUE_INT32_U_ADC_MIN                             = 0x9001,
        ID_VALUE_INT32_U_ADC_MAX                             = 0x9002,
        ID_VALUE_INT32_U_OFFSET                              = 0x9003,
        ID_VALUE_INT32_I_SAMPLE_ABS_MAX                      = 0x9004,
        ID_VALUE_INT32_I_ADC_MIN                             = 0x9005,
        ID_VALUE_INT32_I_ADC_MAX                             = 0x9006,
        ID_VALUE_INT32_I_OFFSET                              = 0x9007,

        // text
        ID_VALUE_TEXT_DEVICE_NAME                            = 0xa000,
        /// <summary>
        /// Text group (0xaxxx), carrying string payloads. RECIEVER keeps its spelling; the
        /// parameter enum uses the same spelling.
        /// </summary>
        ID_VALUE_TEXT_SERIAL_NUMBER                          = 0xa001,
        ID_VALUE_TEXT_FIRMWARE_VERSION                       = 0xa002,
        ID_VALUE_TEXT_AVAILABLE_DEVICES                      = 0xa003,
        ID_VALUE_TEXT_DATE_TIME                              = 0xa004,
        ID_VALUE_TEXT_TRANSMITTER_ID                         = 0xa005,
        ID_VALUE_TEXT_RECIEVER_ID                            = 0xa006,
        ID_VALUE_TEXT_PAIRED_DEVICES                         = 0xa007,
        ID_VALUE_TEXT_DATE_TIME_START                        = 0xa008,
        ID_VALUE_TEXT_DATE_TIME_END                          = 0xa009,

        // warnings
        ID_VALUE_WARNING_RESERVED                            = 0xb000,
        /// <summary>
        /// Warning group (0xbxxx). Entry 0xb000 is held as reserved, so real warnings start at
        /// 0xb001.
        /// </summary>
        ID_VALUE_WARNING_TEMPERATURE_HIGH                    = 0xb001,
        ID_VALUE_WARNING_EMERGENCY_DISCONNECT                = 0xb002,
        ID_VALUE_WARNING_HW_OVER_CURRENT                     = 0xb003,
        ID_VALUE_WARNING_SHORT_CIRCUIT                       = 0xb004,
    }
}
