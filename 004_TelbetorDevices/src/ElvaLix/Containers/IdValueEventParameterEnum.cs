namespace Telbetor.Devices.ElvaLix.Containers
{
    /// <summary>
    /// Parameters attached to commands, numbered implicitly from 0 in declaration order. The order
    /// fixes the values, so new members belong at the end.
    /// </summary>
    public enum IdValueEventParameterEnum
    {
        FLOAT_U_GENERATOR_START,
        FLOAT_U_GENERATOR_DELTA,
        FLOAT_U_GENERATOR_STOP,
        FLOAT_AUTOZERO_RX,
        FLOAT_AUTOZERO_RCONT_MINUS,
        FLOAT_AUTOZERO_RCONT_PLUS,
        FLOAT_LED_MEASURE_RED_TIME_OFF,
        FLOAT_LED_MEASURE_RED_TIME_ON,
        FLOAT_LED_MEASURE_GREEN_TIME_OFF,
        FLOAT_LED_MEASURE_GREEN_TIME_ON,
        FLOAT_LED_MEASURE_BLUE_TIME_OFF,
        FLOAT_LED_MEASURE_BLUE_TIME_ON,
        FLOAT_LED_MEASURE_RED_NUMBER_OF_REPETITIONS,
        FLOAT_LED_MEASURE_GREEN_NUMBER_OF_REPETITIONS,
        FLOAT_LED_MEASURE_BLUE_NUMBER_OF_REPETITIONS,
        FLOAT_DAC,
        FLOAT_COMPARATOR_THRESHOLD,
        FLOAT_PWM,
        FLOAT_I_GENERATOR_START,
        FLOAT_I_GENERATOR_STOP,
        UINT16_POINTS_NO,
        UINT16_MS_TIME_MEASUREMENT_DURATION,
        FLOAT_AUTOZERO_I_CLAMP,
        FLOAT_I_CLAMP_RANGE,
        TEXT_TRANSMITTER_ID,
        TEXT_RECIEVER_ID,
        /// <summary>
        /// EMPTY still takes ordinal 26, which keeps every following parameter at its current
        /// number.
        /// </summary>
        EMPTY,
        /// <summary>
        /// ADRESS and RECIEVER are spelled as declared. Renaming them breaks every reference by
        /// name.
        /// </summary>
        UINT16_FAST_LOG_TIME_SAMPLE_ADRESS,
        TEXT_DATE_TIME,
        FLOAT_MEASURE_TIME_MIN,
        FLOAT_MEASURE_TIME_MAX,
        FLOAT_DIFF_SAMPLE_TO_SAMPLE_RATIO,
        FLOAT_U_MINUS_AVG,
        FLOAT_U_MINUS_RMS,
        FLOAT_U_PLUS_AVG,
        FLOAT_U_PLUS_RMS,
        FLOAT_PV_MODULE_MIN_RISO,
        FLOAT_PV_MODULE_SERIES_COUNT,
        FLOAT_MAIN_VALUE,
        FLOAT_I_LIMIT,
        FLOAT_TIME_DWELL,
        FLOAT_TIME_FALL,
        FLOAT_TIME_RISE,
        TEXT_DATE_TIME_START,
        TEXT_DATE_TIME_END
    }
}
