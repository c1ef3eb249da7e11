/*
 * Maps each IdValueEventEnum member to the IdValueEnum id that EventContainer writes into a frame.
 * Each key's name with the ID_VALUE_EVENT_ prefix gives its value, except GET_ID, whose value is
 * ID_VALUE_EVENT_GET_DEVICE_ID. EventContainer reads the table with the Dictionary indexer, so
 * building a container for an event with no entry here throws KeyNotFoundException; a new event
 * therefore needs both its enum members and a line here. The value's top four bits, read through
 * ElvaLixContainerTools.GetIdVar, decide how the event's payload is encoded, so the IdValueEnum
 * chosen also fixes the payload type.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public static class IdValueEventDecoder
    {
        /// <summary>
        /// The table is built once when the class is first used. A repeated key in the initializer
        /// would make Dictionary.Add throw and the type would fail to initialize. No two keys here
        /// share a value.
        /// </summary>
        public static readonly Dictionary<IdValueEventEnum, IdValueEnum> KeyValuePairs = new()
        {
            { IdValueEventEnum.START, IdValueEnum.ID_VALUE_EVENT_START },
            { IdValueEventEnum.STOP, IdValueEnum.ID_VALUE_EVENT_STOP },
            { IdValueEventEnum.ADJ_MODE, IdValueEnum.ID_VALUE_EVENT_ADJ_MODE },
            { IdValueEventEnum.USER_MODE, IdValueEnum.ID_VALUE_EVENT_USER_MODE },
            { IdValueEventEnum.RESET_ERRORS, IdValueEnum.ID_VALUE_EVENT_RESET_ERRORS },
            { IdValueEventEnum.SAVE_DEFAULT_COEFF, IdValueEnum.ID_VALUE_EVENT_SAVE_DEFAULT_COEFF },
            { IdValueEventEnum.RESET_KEY, IdValueEnum.ID_VALUE_EVENT_RESET_KEY },
            { IdValueEventEnum.SET_AUTOZERO, IdValueEnum.ID_VALUE_EVENT_SET_AUTOZERO },
            { IdValueEventEnum.RESET_AUTOZERO, IdValueEnum.ID_VALUE_EVENT_RESET_AUTOZERO },
            { IdValueEventEnum.POWER_OFF, IdValueEnum.ID_VALUE_EVENT_POWER_OFF },
            { IdValueEventEnum.AUTOISO_ISO_POSITIVE_SET_RELAYS, IdValueEnum.ID_VALUE_EVENT_AUTOISO_ISO_POSITIVE_SET_RELAYS },
            { IdValueEventEnum.AUTOISO_ISO_NEGATIVE_SET_RELAYS, IdValueEnum.ID_VALUE_EVENT_AUTOISO_ISO_NEGATIVE_SET_RELAYS },
            { IdValueEventEnum.FINAL, IdValueEnum.ID_VALUE_EVENT_FINAL },
            { IdValueEventEnum.SET_LED_MEASURE, IdValueEnum.ID_VALUE_EVENT_SET_LED_MEASURE },
            { IdValueEventEnum.INIT, IdValueEnum.ID_VALUE_EVENT_INIT },
            { IdValueEventEnum.BUZZER_ON, IdValueEnum.ID_VALUE_EVENT_BUZZER_ON },
            { IdValueEventEnum.BUZZER_OFF, IdValueEnum.ID_VALUE_EVENT_BUZZER_OFF },
            { IdValueEventEnum.SET_LED_PC_CONNECTION, IdValueEnum.ID_VALUE_EVENT_SET_LED_PC_CONNECTION },
            { IdValueEventEnum.ADJ_GENERATOR_ON, IdValueEnum.ID_VALUE_EVENT_ADJ_GENERATOR_ON },
            { IdValueEventEnum.ADJ_GENERATOR_OFF, IdValueEnum.ID_VALUE_EVENT_ADJ_GENERATOR_OFF },
            { IdValueEventEnum.ADJ_RELAY_ON, IdValueEnum.ID_VALUE_EVENT_ADJ_RELAY_ON },
            { IdValueEventEnum.ADJ_RELAY_OFF, IdValueEnum.ID_VALUE_EVENT_ADJ_RELAY_OFF },
            { IdValueEventEnum.ADJ_RELAY_CHECK, IdValueEnum.ID_VALUE_EVENT_ADJ_RELAY_CHECK },
            { IdValueEventEnum.ADJ_RESET_ALL, IdValueEnum.ID_VALUE_EVENT_ADJ_RESET_ALL },
            { IdValueEventEnum.ADJ_SET_DAC, IdValueEnum.ID_VALUE_EVENT_ADJ_SET_DAC },
            { IdValueEventEnum.ADJ_MEAS_SCALE, IdValueEnum.ID_VALUE_EVENT_ADJ_MEAS_SCALE },
            { IdValueEventEnum.ADJ_MEAS_NO_SCALE, IdValueEnum.ID_VALUE_EVENT_ADJ_MEAS_NO_SCALE },
            { IdValueEventEnum.ADJ_IO_ON, IdValueEnum.ID_VALUE_EVENT_ADJ_IO_ON },
            { IdValueEventEnum.ADJ_IO_OFF, IdValueEnum.ID_VALUE_EVENT_ADJ_IO_OFF },
            { IdValueEventEnum.ADJ_IO_CHECK, IdValueEnum.ID_VALUE_EVENT_ADJ_IO_CHECK },
            { IdValueEventEnum.CROSS_SET_RELAYS, IdValueEnum.ID_VALUE_EVENT_CROSS_SET_RELAYS },
            { IdValueEventEnum.EVSE_SET_CP, IdValueEnum.ID_VALUE_EVENT_EVSE_SET_CP },
            { IdValueEventEnum.EVSE_SET_PP, IdValueEnum.ID_VALUE_EVENT_EVSE_SET_PP },
            { IdValueEventEnum.EVSE_COLLECT_CP_CHART_DATA, IdValueEnum.ID_VALUE_EVENT_EVSE_COLLECT_CP_CHART_DATA },
            { IdValueEventEnum.SET_COMPARATOR_THRESHOLD, IdValueEnum.ID_VALUE_EVENT_SET_COMPARATOR_THRESHOLD },
            { IdValueEventEnum.ADJ_SET_PWM, IdValueEnum.ID_VALUE_EVENT_ADJ_SET_PWM },
            { IdValueEventEnum.ADJ_SET_TRIGGER_SETUP, IdValueEnum.ID_VALUE_EVENT_ADJ_SET_TRIGGER_SETUP },
            { IdValueEventEnum.SET_AUTOZERO_I_CLAMP, IdValueEnum.ID_VALUE_EVENT_SET_AUTOZERO_I_CLAMP },
            { IdValueEventEnum.RESET_AUTOZERO_I_CLAMP, IdValueEnum.ID_VALUE_EVENT_RESET_AUTOZERO_I_CLAMP },
            { IdValueEventEnum.SET_LED_U_PRESENCE_MAINS, IdValueEnum.ID_VALUE_EVENT_SET_LED_U_PRESENCE_MAINS },
            { IdValueEventEnum.SET_LED_U_PRESENCE_EVSE_IN, IdValueEnum.ID_VALUE_EVENT_SET_LED_U_PRESENCE_EVSE_IN },
            { IdValueEventEnum.SET_LED_U_PRESENCE_EVSE_OUT, IdValueEnum.ID_VALUE_EVENT_SET_LED_U_PRESENCE_EVSE_OUT },
            { IdValueEventEnum.GET_ID, IdValueEnum.ID_VALUE_EVENT_GET_DEVICE_ID },
            { IdValueEventEnum.GET_AVAILABLE_DEVICES, IdValueEnum.ID_VALUE_EVENT_GET_AVAILABLE_DEVICES },
            { IdValueEventEnum.SET_LED_FUSE_FAULT, IdValueEnum.ID_VALUE_EVENT_SET_LED_FUSE_FAULT },
            { IdValueEventEnum.PAIR_DEVICE, IdValueEnum.ID_VALUE_EVENT_PAIR_DEVICE },
            { IdValueEventEnum.UNPAIR_DEVICE, IdValueEnum.ID_VALUE_EVENT_UNPAIR_DEVICE },
            { IdValueEventEnum.CONNECT_DEVICE, IdValueEnum.ID_VALUE_EVENT_CONNECT_DEVICE },
            { IdValueEventEnum.DISCONNECT_DEVICE, IdValueEnum.ID_VALUE_EVENT_DISCONNECT_DEVICE },
            { IdValueEventEnum.GET_FAST_LOG_SAMPLE, IdValueEnum.ID_VALUE_EVENT_GET_FAST_LOG_SAMPLE },
            { IdValueEventEnum.SET_DATE, IdValueEnum.ID_VALUE_EVENT_SET_DATE },
            { IdValueEventEnum.RESET_FLAGS1, IdValueEnum.ID_VALUE_EVENT_RESET_FLAGS1 },
            { IdValueEventEnum.GET_SAMPLES_RANGE, IdValueEnum.ID_VALUE_EVENT_GET_SAMPLES_RANGE },
            { IdValueEventEnum.SET_FAN, IdValueEnum.ID_VALUE_EVENT_SET_FAN },
            { IdValueEventEnum.ADJ_FACTORY_TEST, IdValueEnum.ID_VALUE_EVENT_ADJ_FACTORY_TEST },
            { IdValueEventEnum.FINISH_PREMEASURE, IdValueEnum.ID_VALUE_EVENT_FINISH_PREMEASURE },
            { IdValueEventEnum.RESET_HAZARD, IdValueEnum.ID_VALUE_EVENT_RESET_HAZARD },
            { IdValueEventEnum.ADJ_MEAS_CURRENT_PHASE, IdValueEnum.ID_VALUE_EVENT_ADJ_MEAS_CURRENT_PHASE },
            { IdValueEventEnum.SUSPEND, IdValueEnum.ID_VALUE_EVENT_SUSPEND },
            { IdValueEventEnum.WAKE_UP, IdValueEnum.ID_VALUE_EVENT_WAKE_UP },
        };
    }
}
