/*
 * Supplies the lookup that EventContainer uses to turn each caller-chosen event parameter into the
 * 16-bit id written on the wire. EventContainer reads this dictionary once per parameter and adds
 * the resulting id, with its value, to ContainerResults. When GetFrame is read, CreatFrameContens
 * writes each id and then encodes its value by the type that GetType derives from that id. A value
 * that does not convert to that type fails at encoding time, not when the container is built. The
 * table is fixed at type initialization and is only read afterwards, so an edit here changes which
 * id and value type every later frame uses for that parameter.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
    /// <summary>
    /// Maps event parameters to wire ids for EventContainer. The encoded type comes from each wire
    /// id's top 4 bits, not from the FLOAT, UINT16 or TEXT prefix of the name. A member missing
    /// here throws KeyNotFoundException when it is passed as a parameter. Names can differ:
    /// UINT16_FAST_LOG_TIME_SAMPLE_ADRESS maps to ID_VALUE_UINT16_FAST_LOG_SAMPLE_ADDRESS.
    /// </summary>
    public static class IdValueEventParameterDecoder
    {
        /// <summary>
        /// The collection initializer calls Add for each entry, so a key listed twice throws when
        /// the class is first used, and every later access then fails with
        /// TypeInitializationException. Values are not checked the same way. If two parameters
        /// mapped to one wire id and both were passed to a single EventContainer, the second
        /// ContainerResults.Add would meet an existing key. A parameter whose wire id equals the
        /// event id or the measure type id would collide in the same way. To add a parameter, map
        /// it to the IdValueEnum member whose top 4 bits select the intended type, and make sure
        /// ElvaLixContainerTools has a read and write branch for that type.
        /// </summary>
        public static readonly Dictionary<IdValueEventParameterEnum, IdValueEnum> KeyValuePairs = new()
        {
            { IdValueEventParameterEnum.FLOAT_U_GENERATOR_START, IdValueEnum.ID_VALUE_FLOAT_U_GENERATOR_START },
            { IdValueEventParameterEnum.FLOAT_U_GENERATOR_DELTA, IdValueEnum.ID_VALUE_FLOAT_U_GENERATOR_DELTA },
            { IdValueEventParameterEnum.FLOAT_U_GENERATOR_STOP, IdValueEnum.ID_VALUE_FLOAT_U_GENERATOR_STOP },
            { IdValueEventParameterEnum.FLOAT_AUTOZERO_RX, IdValueEnum.ID_VALUE_FLOAT_AUTOZERO_RX },
            { IdValueEventParameterEnum.FLOAT_AUTOZERO_RCONT_MINUS, IdValueEnum.ID_VALUE_FLOAT_AUTOZERO_RCONT_MINUS },
            { IdValueEventParameterEnum.FLOAT_AUTOZERO_RCONT_PLUS, IdValueEnum.ID_VALUE_FLOAT_AUTOZERO_RCONT_PLUS },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_RED_TIME_OFF, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_RED_TIME_OFF },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_RED_TIME_ON, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_RED_TIME_ON },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_GREEN_TIME_OFF, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_GREEN_TIME_OFF },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_GREEN_TIME_ON, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_GREEN_TIME_ON },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_BLUE_TIME_OFF, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_BLUE_TIME_OFF },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_BLUE_TIME_ON, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_BLUE_TIME_ON },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_RED_NUMBER_OF_REPETITIONS, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_RED_NUMBER_OF_REPETITIONS },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_GREEN_NUMBER_OF_REPETITIONS, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_GREEN_NUMBER_OF_REPETITIONS },
            { IdValueEventParameterEnum.FLOAT_LED_MEASURE_BLUE_NUMBER_OF_REPETITIONS, IdValueEnum.ID_VALUE_FLOAT_LED_MEASURE_BLUE_NUMBER_OF_REPETITIONS },
            { IdValueEventParameterEnum.FLOAT_DAC, IdValueEnum.ID_VALUE_FLOAT_DAC },
            { IdValueEventParameterEnum.FLOAT_COMPARATOR_THRESHOLD, IdValueEnum.ID_VALUE_FLOAT_COMPARATOR_THRESHOLD },
            { IdValueEventParameterEnum.FLOAT_PWM, IdValueEnum.ID_VALUE_FLOAT_PWM },
            { IdValueEventParameterEnum.FLOAT_I_GENERATOR_START, IdValueEnum.ID_VALUE_FLOAT_I_GENERATOR_START },
            { IdValueEventParameterEnum.FLOAT_I_GENERATOR_STOP, IdValueEnum.ID_VALUE_FLOAT_I_GENERATOR_STOP },
            { IdValueEventParameterEnum.UINT16_POINTS_NO, IdValueEnum.ID_VALUE_UINT16_POINTS_NO },
            { IdValueEventParameterEnum.UINT16_MS_TIME_MEASUREMENT_DURATION, IdValueEnum.ID_VALUE_UINT16_MS_TIME_MEASUREMENT_DURATION },
            { IdValueEventParameterEnum.FLOAT_AUTOZERO_I_CLAMP, IdValueEnum.ID_VALUE_FLOAT_AUTOZERO_I_CLAMP },
            { IdValueEventParameterEnum.FLOAT_I_CLAMP_RANGE, IdValueEnum.ID_VALUE_FLOAT_I_CLAMP_RANGE },
            { IdValueEventParameterEnum.TEXT_TRANSMITTER_ID, IdValueEnum.ID_VALUE_TEXT_TRANSMITTER_ID },
            { IdValueEventParameterEnum.TEXT_RECIEVER_ID, IdValueEnum.ID_VALUE_TEXT_RECIEVER_ID },
            { IdValueEventParameterEnum.UINT16_FAST_LOG_TIME_SAMPLE_ADRESS, IdValueEnum.ID_VALUE_UINT16_FAST_LOG_SAMPLE_ADDRESS },
            { IdValueEventParameterEnum.TEXT_DATE_TIME, IdValueEnum.ID_VALUE_TEXT_DATE_TIME },
            { IdValueEventParameterEnum.FLOAT_MEASURE_TIME_MIN, IdValueEnum.ID_VALUE_FLOAT_MEASURE_TIME_MIN },
            { IdValueEventParameterEnum.FLOAT_MEASURE_TIME_MAX, IdValueEnum.ID_VALUE_FLOAT_MEASURE_TIME_MAX },
            { IdValueEventParameterEnum.FLOAT_DIFF_SAMPLE_TO_SAMPLE_RATIO, IdValueEnum.ID_VALUE_FLOAT_DIFF_SAMPLE_TO_SAMPLE_RATIO },
            { IdValueEventParameterEnum.FLOAT_U_MINUS_AVG, IdValueEnum.ID_VALUE_FLOAT_U_MINUS_AVG },
            { IdValueEventParameterEnum.FLOAT_U_MINUS_RMS, IdValueEnum.ID_VALUE_FLOAT_U_MINUS_RMS },
            { IdValueEventParameterEnum.FLOAT_U_PLUS_AVG, IdValueEnum.ID_VALUE_FLOAT_U_PLUS_AVG },
            { IdValueEventParameterEnum.FLOAT_U_PLUS_RMS, IdValueEnum.ID_VALUE_FLOAT_U_PLUS_RMS },
            { IdValueEventParameterEnum.FLOAT_PV_MODULE_MIN_RISO, IdValueEnum.ID_VALUE_FLOAT_PV_MODULE_MIN_RISO },
            { IdValueEventParameterEnum.FLOAT_PV_MODULE_SERIES_COUNT, IdValueEnum.ID_VALUE_FLOAT_PV_MODULE_SERIES_COUNT },
            { IdValueEventParameterEnum.FLOAT_I_LIMIT, IdValueEnum.ID_VALUE_FLOAT_I_LIMIT },
            { IdValueEventParameterEnum.FLOAT_TIME_DWELL, IdValueEnum.ID_VALUE_FLOAT_TIME_DWELL },
            { IdValueEventParameterEnum.FLOAT_TIME_FALL, IdValueEnum.ID_VALUE_FLOAT_TIME_FALL },
            { IdValueEventParameterEnum.FLOAT_TIME_RISE, IdValueEnum.ID_VALUE_FLOAT_TIME_RISE },
            { IdValueEventParameterEnum.TEXT_DATE_TIME_START, IdValueEnum.ID_VALUE_TEXT_DATE_TIME_START },
            { IdValueEventParameterEnum.TEXT_DATE_TIME_END, IdValueEnum.ID_VALUE_TEXT_DATE_TIME_END },
            { IdValueEventParameterEnum.FLOAT_U_RANGE, IdValueEnum.ID_VALUE_FLOAT_U_RANGE },
        };
    }
}
