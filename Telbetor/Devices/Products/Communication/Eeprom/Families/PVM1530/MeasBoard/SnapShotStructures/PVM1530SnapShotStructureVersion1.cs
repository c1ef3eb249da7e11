/*
 * Describes, as data, the binary layout of a measurement-board snapshot record and of the two
 * nested structures it contains. The top-level list pairs each field name with its byte width and
 * with a parser that turns the bytes at a given offset into a value. Scalar fields are read
 * directly, and the two flag fields are decoded against enum name lists. The point and ADC-channel
 * fields copy a fixed slice and parse it with one of the two nested definitions below. The three
 * methods hold no state and build fresh lists on every call.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Containers.SnapShot;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.SnapShotStructures
{
    /// <summary>
    /// Groups the layout definitions for version 1 of the snapshot record. Every method returns a
    /// newly built list, so changes one caller makes to a returned list never reach another caller.
    /// </summary>
    public static class PVM1530SnapShotStructureVersion1
    {
        /// <summary>
        /// Returns 54 field definitions in record order. An entry carries a width but no offset, so
        /// a field's place follows from the widths listed before it; inserting, removing or
        /// resizing one field shifts every field after it. The widths total 406 bytes and end with
        /// the 2-byte crc16. For example, the first three fields take 1 + 2 + 1 bytes, so
        /// mb_system_timestamp_ms starts at byte 4. In the same way point_isc_premeas starts at
        /// byte 90, adc_ch_i at 224 and crc16 at 404.
        /// </summary>
        public static List<SnapShotFieldDefinitionHelper> PVM1530GetSnapShotStructure()
        {
            // Each ParseFunc receives the whole buffer plus the field's starting offset.
            // Single-byte fields index the buffer directly, while wider scalars go through
            // BitConverter, which uses the host's byte order. mb_system_timestamp_ms and the *_ms
            // durations are read as 4-byte floats; the *_us durations are 8-byte unsigned
            // integers. sms_gpio and sms_relays copy 8 bytes and pass them to SnapShot.ParseFlags
            // with the StateId or RelayId names. The structure fields copy 40 or 64 bytes, exactly
            // their Size, and re-fetch their nested definition on each call. A buffer shorter than
            // offset plus width makes the indexing, BitConverter or Array.Copy throw.
            return new List<SnapShotFieldDefinitionHelper>
            {
                new SnapShotFieldDefinitionHelper { Name = "this_structure_version"              , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "this_structure_size"                 , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "safety_lock_error_value"             , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "mb_system_timestamp_ms"              , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "sms_measure_type"                    , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "sms_gpio"                            , Size = 8  , ParseFunc = (bytes, offset) => {var data = new byte[8]; Array.Copy(bytes, offset, data, 0, 8); return SnapShot.ParseFlags(data, SnapShot.GetEnumNames<StateId>()); } },
                new SnapShotFieldDefinitionHelper { Name = "sms_relays"                          , Size = 8  , ParseFunc = (bytes, offset) => {var data = new byte[8]; Array.Copy(bytes, offset, data, 0, 8); return SnapShot.ParseFlags(data, SnapShot.GetEnumNames<RelayId>()); } },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_T_INSIDE_CASE"  , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_T_KEY_LOAD"     , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_T_KEY_ISC"      , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_T_R_LOAD"       , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_T_R_PRELOAD"    , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_U_SUPPLY"       , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_6_RESERVED"     , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adcaux_channel_value_7_HW_VERSION"   , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_premeas_terminal_voltage_DCP_DCM" , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_premeas_terminal_voltage_DCP_PE"  , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_premeas_terminal_voltage_DCM_PE"  , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_premeas_terminal_voltage_PE_RCONT", Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_stage_prev", Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_stage_actual", Size = 1, ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_reserved"  , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_u_input_avg", Size = 4 , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_u_pv_avg"  , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "iu_module_connection_data_i_pv_rms"  , Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "point_isc_premeas"                   , Size = 40 , ParseFunc = (bytes, offset) => {var data = new byte[40]; Array.Copy(bytes, offset, data, 0, 40); return SnapShot.ParseStructData(data, PVM1530GetSnapShotPointDataDefinition()); } },
                new SnapShotFieldDefinitionHelper { Name = "point_actual"                        , Size = 40 , ParseFunc = (bytes, offset) => {var data = new byte[40]; Array.Copy(bytes, offset, data, 0, 40); return SnapShot.ParseStructData(data, PVM1530GetSnapShotPointDataDefinition()); } },
                new SnapShotFieldDefinitionHelper { Name = "point_prev"                          , Size = 40 , ParseFunc = (bytes, offset) => {var data = new byte[40]; Array.Copy(bytes, offset, data, 0, 40); return SnapShot.ParseStructData(data, PVM1530GetSnapShotPointDataDefinition()); } },
                new SnapShotFieldDefinitionHelper { Name = "iu_flags"                            , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_samples_num"                , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_index_preload_start"        , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_index_isc_start"            , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_index_load_start"           , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_index_load_end"             , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_buff_index_preload_end"          , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "adc_ch_i"                            , Size = 64 , ParseFunc = (bytes, offset) => {var data = new byte[64]; Array.Copy(bytes, offset, data, 0, 64); return SnapShot.ParseStructData(data, PVM1530GetSnapshotAdcChannelDefinition()); } },
                new SnapShotFieldDefinitionHelper { Name = "adc_ch_u"                            , Size = 64 , ParseFunc = (bytes, offset) => {var data = new byte[64]; Array.Copy(bytes, offset, data, 0, 64); return SnapShot.ParseStructData(data, PVM1530GetSnapshotAdcChannelDefinition()); } },
                new SnapShotFieldDefinitionHelper { Name = "program_data_iu_state"              , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_iu_state_pending"      , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_iu_measure"             , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_isc_stage"              , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_temperature_state"      , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_range_u_initial"        , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_interrupted_reason"     , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_reserved"               , Size = 1  , ParseFunc = (bytes, offset) => bytes[offset] },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_isc_duration_ms", Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_isc_duration_us", Size = 8  , ParseFunc = (bytes, offset) => BitConverter.ToUInt64(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_load_duration_ms", Size = 4 , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_load_duration_us", Size = 8 , ParseFunc = (bytes, offset) => BitConverter.ToUInt64(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_preload_duration_ms", Size = 4  , ParseFunc = (bytes, offset) => BitConverter.ToSingle(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_preload_duration_us", Size = 8 , ParseFunc = (bytes, offset) => BitConverter.ToUInt64(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_sample_index_load_on", Size = 4 , ParseFunc = (bytes, offset) => BitConverter.ToUInt32(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "program_data_triggers_iu_trigger_in_progress", Size = 4, ParseFunc = (bytes, offset) => BitConverter.ToUInt32(bytes, offset) },
                new SnapShotFieldDefinitionHelper { Name = "crc16"                               , Size = 2  , ParseFunc = (bytes, offset) => BitConverter.ToUInt16(bytes, offset) },
            };
        }

        /// <summary>
        /// Layout shared by the two 64-byte ADC channel blocks, adc_ch_i and adc_ch_u. It lists
        /// names and value types, not widths, so its byte total comes from the types.
        /// </summary>
        public static List<SnapShotStructsData> PVM1530GetSnapshotAdcChannelDefinition()
        {
            // Taking Float as 4 bytes, Byte as 1 and UInt16 as 2, the 19 entries add up to 64
            // bytes. The ten raw (bit) and scaled statistics floats make 40 bytes. The two range
            // bytes and the reserved UInt16 bring the total to 44, coeff_a, coeff_b and the change
            // timestamp bring it to 56, and sampling_freq to 60. The two closing UInt16 values
            // make 64. That total has to stay equal to the 64-byte slice the top-level parsers
            // copy.
            return new List<SnapShotStructsData>
            {
                new SnapShotStructsData("value-bit-avg",         IdVarEnum.Float),
                new SnapShotStructsData("value-bit-rms",         IdVarEnum.Float),
                new SnapShotStructsData("value-bit-avg_prev",    IdVarEnum.Float),
                new SnapShotStructsData("value-bit-rms_prev",    IdVarEnum.Float),
                new SnapShotStructsData("value-bit-abs_max",     IdVarEnum.Float),
                new SnapShotStructsData("value-scaled-avg",      IdVarEnum.Float),
                new SnapShotStructsData("value-scaled-rms",      IdVarEnum.Float),
                new SnapShotStructsData("value-scaled-avg_prev", IdVarEnum.Float),
                new SnapShotStructsData("value-scaled-rms_prev", IdVarEnum.Float),
                new SnapShotStructsData("value-scaled-abs_max",  IdVarEnum.Float),
                new SnapShotStructsData("range-ucRange",         IdVarEnum.Byte),
                new SnapShotStructsData("range-ucRangePrev",     IdVarEnum.Byte),
                new SnapShotStructsData("range-reserved",        IdVarEnum.UInt16),
                new SnapShotStructsData("range-coeff_a",         IdVarEnum.Float),
                new SnapShotStructsData("range-coeff_b",         IdVarEnum.Float),
                new SnapShotStructsData("range-change_timestamp_ms", IdVarEnum.Float),
                new SnapShotStructsData("sampling_freq",         IdVarEnum.Float),
                new SnapShotStructsData("control_flags",         IdVarEnum.UInt16),
                new SnapShotStructsData("reserved",              IdVarEnum.UInt16),
            };
        }

        /// <summary>
        /// Layout shared by the three 40-byte point fields: point_isc_premeas, point_actual and
        /// point_prev. point_num and adc_samples_num are the only integer entries; the rest are
        /// floats.
        /// </summary>
        public static List<SnapShotStructsData> PVM1530GetSnapShotPointDataDefinition()
        {
            // Packed back to back, the entries fill exactly 40 bytes: two floats (8), point_num as
            // UInt16 (10), four floats (26), adc_samples_num as UInt16 (28) and three floats (40).
            // Because point_num sits between floats, r_preload starts at byte 10, not on a 4-byte
            // boundary. The total therefore matches the 40-byte slice only when no padding is
            // inserted between entries.
            return new List<SnapShotStructsData>
            {
                new SnapShotStructsData("i_pv_avg",              IdVarEnum.Float),
                new SnapShotStructsData("u_pv_avg",              IdVarEnum.Float),
                new SnapShotStructsData("point_num",             IdVarEnum.UInt16),
                new SnapShotStructsData("r_preload",             IdVarEnum.Float),
                new SnapShotStructsData("r_load",                IdVarEnum.Float),
                new SnapShotStructsData("r_pv_request",          IdVarEnum.Float),
                new SnapShotStructsData("pwm_duty",              IdVarEnum.Float),
                new SnapShotStructsData("adc_samples_num",       IdVarEnum.UInt16),
                new SnapShotStructsData("point_measure_time_ms", IdVarEnum.Float),
                new SnapShotStructsData("rest_time_ms",          IdVarEnum.Float),
                new SnapShotStructsData("energy_total_J",        IdVarEnum.Float),
            };
        }
    }
}
