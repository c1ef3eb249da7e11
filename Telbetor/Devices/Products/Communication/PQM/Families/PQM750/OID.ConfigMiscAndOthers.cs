/*
 * Declares named integer identifiers for one device family as nested int enums inside a partial
 * static class, so callers can use names instead of bare numbers for IEC 61850 configuration
 * fields, miscellaneous configuration commands, record fields, event kinds, hardware settings and
 * value types. There are no methods and no state, only compile-time constants. Every member has an
 * explicit value, so the same integer can appear in several enums (1 is both the IED name and the
 * first update command), and only the enum type tells them apart. Casting an int read from
 * elsewhere to one of these types does not check that a member with that value exists.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    public static partial class OID
    {
        /// <summary>
        /// Holds a single member at 0. HwPqm750General below also has a current-input-type member
        /// at 0, but the two are separate enum types and need a cast to compare.
        /// </summary>
        public enum PQMGeneral : int
        {
            OID_HW_PQM_CURRENT_INPUT_TYPE = 0
        }

        /// <summary>
        /// Numbering starts at 1, so 0 is not a member of this enum, and a default-initialised
        /// variable of this type holds a value with no name.
        /// </summary>
        public enum PqConfigIec61850 : int
        {
            /// <summary>
            /// Values 1 to 3 are the only single entries. Everything from 4 to 75 comes in pairs.
            /// </summary>
            OID_FN_PQ_CFG_IEC61850_IED_NAME = 1,
            OID_FN_PQ_CFG_IEC61850_IP_ADDRESS = 2,
            OID_FN_PQ_CFG_IEC61850_IP_PORT = 3,
            /// <summary>
            /// Each measured quantity from here on has a _DB_REF member on an even value followed
            /// by a _DB member on the next odd value. For example, phase voltage is 4 and 5, and
            /// battery voltage is 74 and 75. A new quantity should keep that pairing.
            /// </summary>
            OID_FN_PQ_CFG_IEC61850_PHASE_VOLTAGE_DB_REF = 4,
            OID_FN_PQ_CFG_IEC61850_PHASE_VOLTAGE_DB = 5,
            OID_FN_PQ_CFG_IEC61850_PHASE_TO_PHASE_VOLTAGE_DB_REF = 6,
            OID_FN_PQ_CFG_IEC61850_PHASE_TO_PHASE_VOLTAGE_DB = 7,
            OID_FN_PQ_CFG_IEC61850_UNE_VOLTAGE_DB_REF = 8,
            OID_FN_PQ_CFG_IEC61850_UNE_VOLTAGE_DB = 9,
            OID_FN_PQ_CFG_IEC61850_PHASE_CURRENT_DB_REF = 10,
            OID_FN_PQ_CFG_IEC61850_PHASE_CURRENT_DB = 11,
            OID_FN_PQ_CFG_IEC61850_N_CURRENT_DB_REF = 12,
            OID_FN_PQ_CFG_IEC61850_N_CURRENT_DB = 13,
            OID_FN_PQ_CFG_IEC61850_E_CURRENT_DB_REF = 14,
            OID_FN_PQ_CFG_IEC61850_E_CURRENT_DB = 15,
            OID_FN_PQ_CFG_IEC61850_ACTIVE_POWER_TOTAL_DB_REF = 16,
            OID_FN_PQ_CFG_IEC61850_ACTIVE_POWER_TOTAL_DB = 17,
            OID_FN_PQ_CFG_IEC61850_REACTIVE_POWER_TOTAL_DB_REF = 18,
            OID_FN_PQ_CFG_IEC61850_REACTIVE_POWER_TOTAL_DB = 19,
            OID_FN_PQ_CFG_IEC61850_APPARENT_POWER_TOTAL_DB_REF = 20,
            OID_FN_PQ_CFG_IEC61850_APPARENT_POWER_TOTAL_DB = 21,
            OID_FN_PQ_CFG_IEC61850_ACTIVE_POWER_PHASE_DB_REF = 22,
            OID_FN_PQ_CFG_IEC61850_ACTIVE_POWER_PHASE_DB = 23,
            OID_FN_PQ_CFG_IEC61850_REACTIVE_POWER_PHASE_DB_REF = 24,
            OID_FN_PQ_CFG_IEC61850_REACTIVE_POWER_PHASE_DB = 25,
            OID_FN_PQ_CFG_IEC61850_APPARENT_POWER_PHASE_DB_REF = 26,
            OID_FN_PQ_CFG_IEC61850_APPARENT_POWER_PHASE_DB = 27,
            OID_FN_PQ_CFG_IEC61850_FREQUENCY_DB_REF = 28,
            OID_FN_PQ_CFG_IEC61850_FREQUENCY_DB = 29,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_HARMONICS_DB_REF = 30,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_HARMONICS_DB = 31,
            OID_FN_PQ_CFG_IEC61850_CURRENT_HARMONICS_DB_REF = 32,
            OID_FN_PQ_CFG_IEC61850_CURRENT_HARMONICS_DB = 33,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_INTERHARMONICS_DB_REF = 34,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_INTERHARMONICS_DB = 35,
            OID_FN_PQ_CFG_IEC61850_CURRENT_INTERHARMONICS_DB_REF = 36,
            OID_FN_PQ_CFG_IEC61850_CURRENT_INTERHARMONICS_DB = 37,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_THD_DB_REF = 38,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_THD_DB = 39,
            OID_FN_PQ_CFG_IEC61850_CURRENT_THD_DB_REF = 40,
            OID_FN_PQ_CFG_IEC61850_CURRENT_THD_DB = 41,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_TID_DB_REF = 42,
            OID_FN_PQ_CFG_IEC61850_VOLTAGE_TID_DB = 43,
            OID_FN_PQ_CFG_IEC61850_CURRENT_TID_DB_REF = 44,
            OID_FN_PQ_CFG_IEC61850_CURRENT_TID_DB = 45,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_POSITIVE_SEQUENCE_DB_REF = 46,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_POSITIVE_SEQUENCE_DB = 47,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_NEGATIVE_SEQUENCE_DB_REF = 48,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_NEGATIVE_SEQUENCE_DB = 49,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_ZERO_SEQUENCE_DB_REF = 50,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_ZERO_SEQUENCE_DB = 51,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_POSITIVE_SEQUENCE_DB_REF = 52,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_POSITIVE_SEQUENCE_DB = 53,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_NEGATIVE_SEQUENCE_DB_REF = 54,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_NEGATIVE_SEQUENCE_DB = 55,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_ZERO_SEQUENCE_DB_REF = 56,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_ZERO_SEQUENCE_DB = 57,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_NEGATIVE_DB_REF = 58,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_VOLTAGE_NEGATIVE_DB = 59,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_NEGATIVE_DB_REF = 60,
            OID_FN_PQ_CFG_IEC61850_UNBALANCE_CURRENT_NEGATIVE_DB = 61,
            OID_FN_PQ_CFG_IEC61850_FLICKER_PST_DB_REF = 62,
            OID_FN_PQ_CFG_IEC61850_FLICKER_PST_DB = 63,
            OID_FN_PQ_CFG_IEC61850_FLICKER_PLT_DB_REF = 64,
            OID_FN_PQ_CFG_IEC61850_FLICKER_PLT_DB = 65,
            OID_FN_PQ_CFG_IEC61850_2_9_KHZ_VOLTAGE_DB_REF = 66,
            OID_FN_PQ_CFG_IEC61850_2_9_KHZ_VOLTAGE_DB = 67,
            OID_FN_PQ_CFG_IEC61850_2_9_KHZ_VOLTAGE_MAX_DB_REF = 68,
            OID_FN_PQ_CFG_IEC61850_2_9_KHZ_VOLTAGE_MAX_DB = 69,
            OID_FN_PQ_CFG_IEC61850_8_150_KHZ_VOLTAGE_DB_REF = 70,
            OID_FN_PQ_CFG_IEC61850_8_150_KHZ_VOLTAGE_DB = 71,
            OID_FN_PQ_CFG_IEC61850_8_150_KHZ_VOLTAGE_MAX_DB_REF = 72,
            OID_FN_PQ_CFG_IEC61850_8_150_KHZ_VOLTAGE_MAX_DB = 73,
            OID_FN_PQ_CFG_IEC61850_BATTERY_VOLTAGE_DB_REF = 74,
            OID_FN_PQ_CFG_IEC61850_BATTERY_VOLTAGE_DB = 75,
            /// <summary>
            /// ENDLIST is one more than the last real member (75 + 1 = 76), so a loop that treats
            /// it as an exclusive upper bound and starts at 1 covers every field. A new pair has to
            /// go before it, and ENDLIST must move up by two.
            /// </summary>
            OID_FN_PQ_CFG_IEC61850_ENDLIST = 76,
        }

        /// <summary>
        /// Values are grouped with gaps (1–5, 10–17, 20–21, 30–32, 1000–1014). Because every value
        /// is written out, adding a member never shifts the others. C# accepts duplicate enum
        /// values without complaint, so a new member must take an unused number, or two names will
        /// share one value.
        /// </summary>
        public enum ConfigMisc : int
        {
            OID_FN_PQ_UPDATE_RPI = 1,                      //zapis slusze updatu RPI (.upf)
            OID_FN_PQ_UPDATE_VERSION = 2,                  //numer wewnetrzny aktualnej wersji
            OID_FN_PQ_UPDATE_HARD = 3,                     //zapis uszczegolowionej wersji
            OID_FN_PQ_UPDATE_FILEINFO = 4,                 //odczyt z pliku aktualizacji info o produkcie

            /// <summary>
            /// Value 5 closes the first group; 6 to 9 are not assigned.
            /// </summary>
            OID_FN_PQ_UPDATE_DSP_FROM_WEB = 5,             //aktualizacja plikiem dsp z aplikacji webowej

            OID_FN_PQ_CONFIG_EXTDISK_INFO = 10,            // Konfiguracja Analizy / Informacje o dysku
            OID_FN_PQ_CONFIG_NTP_TIME_VALID = 11,          // Konfiguracja Analizy / Czas NTP
            OID_FN_PQ_CONFIG_NTP_TIME_GET = 12,            // Konfiguracja Analizy / Czas NTP
            OID_FN_PQ_CONFIG_RPI_TEMP_GET = 13,            // Konfiguracja Analizy / Temperatura
            OID_FN_PQ_CONFIG_TIME_SOURCE = 14,             // Konfiguracja Analizy / Synchronizacja Czasu
            OID_FN_PQ_CONFIG_ACTUAL_TIME = 15,             // Konfiguracja Analizy / Date Set in Firmware
            OID_FN_PQ_CONFIG_TURN_OFF = 16,                // Konfiguracja Analizy / Wyłącz Analizatorę
            /// <summary>
            /// Unlike its neighbours this member has no note; it sits at 17, and 18 and 19 stay
            /// unassigned before the file-list pair at 20.
            /// </summary>
            OID_FN_PQ_CONFIG_1PPS_CHECK = 17,
            OID_FN_PQ_CONFIG_PQC_FILES_INFO = 20,           // lista plików do wgrania
            OID_FN_PQ_CONFIG_PQC_FILE_SELECT = 21,          // wybór pliku do wgrania
            /// <summary>
            /// Values 30 to 32 form a small reset-and-reload group, separate from the 1000-series
            /// reload member below.
            /// </summary>
            OID_FN_PQ_CONFIG_DEFAULT_WEB_PASSWORD = 30,      //Reset web password

            OID_FN_PQ_CONFIG_DEFAULT_SETTINGS_RPI = 31,  // Reset rpi default
            OID_FN_PQ_CONFIG_RELOAD_RPI = 32,

            /// <summary>
            /// A second numeric range starts at 1000, well above the 1–32 block, so the two ranges
            /// can grow independently without colliding.
            /// </summary>
            OID_FN_PQ_CONFIG_UNLOCK_EDIT = 1000,
            OID_FN_PQ_CONFIG_RELOAD = 1001,              // reload PQ files
            /// <summary>
            /// Status and control for recording are adjacent values, 1002 and 1003.
            /// </summary>
            OID_FN_PQ_CONFIG_RECORDING_STATUS = 1002,
            OID_FN_PQ_CONFIG_RECORDING_CONTROL = 1003,

            /// <summary>
            /// External and internal card entries alternate: status is EXT 1004 and INT 1005, and
            /// format is EXT 1006 and INT 1007.
            /// </summary>
            OID_FN_PQ_CONFIG_SDCARD_STATUS_EXT = 1004,
            OID_FN_PQ_CONFIG_SDCARD_STATUS_INT = 1005,
            OID_FN_PQ_CONFIG_SDCARD_FORMAT_EXT = 1006,
            OID_FN_PQ_CONFIG_SDCARD_FORMAT_INT = 1007,

            OID_FN_PQ_CONFIG_FACTORY_DEFAULTS = 1008,

            /// <summary>
            /// Sits between the factory-defaults command (1008) and the analyzer status (1010) as a
            /// single value with no pair.
            /// </summary>
            OID_FN_PQ_CONFIG_OPERATION_PROGRESS = 1009,

            OID_FN_PQ_CONFIG_ANALYZER_STATUS = 1010,

            /// <summary>
            /// The 1-wire search and delete commands take consecutive values, 1011 and 1012.
            /// </summary>
            OID_FN_PQ_CONFIG_1WIRE_SEARCH = 1011,      //search 1wire temperature sensor 
            OID_FN_PQ_CONFIG_1WIRE_DELETE = 1012,

            /// <summary>
            /// The last two members, 1013 and 1014, end the 1000-series. The next free value in
            /// that range is 1015.
            /// </summary>
            OID_FN_PQ_CONFIG_GUI_PIN_ADMIN_ACTIVE = 1013,
            OID_FN_PQ_CONFIG_GUI_PUK = 1014
        }

        /// <summary>
        /// Unlike the two enums above, this one is contiguous from 0 to 30 with no gaps, so its
        /// highest value plus one (31) equals its member count.
        /// </summary>
        public enum PqDataOthers : int
        {
            /// <summary>
            /// Starts at 0, so a default-initialised variable of this type equals FILE_TYPE.
            /// </summary>
            OID_FN_PQ_DATA_OTHERS_FILE_TYPE = 0,
            OID_FN_PQ_DATA_OTHERS_RECORD_VER = 1,
            OID_FN_PQ_DATA_OTHERS_RECORD_INFO = 2,
            OID_FN_PQ_DATA_OTHERS_RECORD = 3,
            OID_FN_PQ_DATA_OTHERS_PERIOD = 4,
            OID_FN_PQ_DATA_OTHERS_FLAGS = 5,
            OID_FN_PQ_DATA_OTHERS_DATE_BEGIN = 6,
            OID_FN_PQ_DATA_OTHERS_DATE_END = 7,
            OID_FN_PQ_DATA_OTHERS_TIMESTAMP_BEGIN = 8,
            OID_FN_PQ_DATA_OTHERS_TIMESTAMP_END = 9,
            /// <summary>
            /// An OID and a GID are themselves stored as fields of a record, at 10 and 11.
            /// </summary>
            OID_FN_PQ_DATA_OTHERS_OID = 10,
            OID_FN_PQ_DATA_OTHERS_GID = 11,
            /// <summary>
            /// The scale factor and channel fields are consecutive values, 12 and 13.
            /// </summary>
            OID_FN_PQ_DATA_OTHERS_SCALE_FACTOR = 12,
            OID_FN_PQ_DATA_OTHERS_CHANNEL = 13,
            OID_FN_PQ_DATA_OTHERS_EVENT_COUNTER = 14,
            OID_FN_PQ_DATA_OTHERS_EVENT_TYPE = 15,
            OID_FN_PQ_DATA_OTHERS_EVENT_STATUS = 16,
            OID_FN_PQ_DATA_OTHERS_EVENT_THRESHOLD = 17,
            OID_FN_PQ_DATA_OTHERS_EVENT_EXTREMUM = 18,
            OID_FN_PQ_DATA_OTHERS_EVENT_AVG = 19,
            OID_FN_PQ_DATA_OTHERS_MSIGNALLING_FREQUENCY = 20,
            /// <summary>
            /// Values 21 to 25 cover timestamp-vector, waveform and chart entries; 24 and 25 are
            /// the waveform period and format.
            /// </summary>
            OID_FN_PQ_DATA_OTHERS_TIMESTAMP_VECTOR = 21,
            OID_FN_PQ_DATA_OTHERS_WAVEFORM_BLOB = 22,
            OID_FN_PQ_DATA_OTHERS_CHART_DATA = 23,
            OID_FN_PQ_DATA_OTHERS_WAVEFORM_PERIOD = 24,
            OID_FN_PQ_DATA_OTHERS_WAVEFORM_FORMAT = 25,
            OID_FN_PQ_DATA_OTHERS_RPI_LIVE_SYNC = 26,
            OID_FN_PQ_DATA_OTHERS_EVENT_LIST_200MS = 27,
            OID_FN_PQ_DATA_OTHERS_WAVEFORM_EVENTS_DATA = 28,
            OID_FN_PQ_DATA_OTHERS_RMS_EVENTS_DATA = 29,
            /// <summary>
            /// Highest value is 30. A new field would take 31 to keep the enum contiguous.
            /// </summary>
            OID_FN_PQ_DATA_OTHERS_CHART_EVENTS_PACKET_NUMBER = 30,
        }

        /// <summary>
        /// Contiguous from 0 to 21. Members are numbered by channel within each kind, so the
        /// channel count differs per kind.
        /// </summary>
        public enum PqEventOthers : int
        {
            /// <summary>
            /// Values 0 and 1 are the two polyphase voltage entries, a standard one and a user one.
            /// </summary>
            OID_FN_PQ_EVENT_OTHERS_VOLTAGE_POLYPHASE_STD = 0,
            OID_FN_PQ_EVENT_OTHERS_VOLTAGE_POLYPHASE_USER = 1,
            /// <summary>
            /// Transients have four voltage channels, U1 to U4 at 2 to 5. For these, channel n maps
            /// to value n + 1, so U3 is 4.
            /// </summary>
            OID_FN_PQ_EVENT_OTHERS_TRANSIENTS_U1 = 2,
            OID_FN_PQ_EVENT_OTHERS_TRANSIENTS_U2 = 3,
            OID_FN_PQ_EVENT_OTHERS_TRANSIENTS_U3 = 4,
            OID_FN_PQ_EVENT_OTHERS_TRANSIENTS_U4 = 5,
            OID_FN_PQ_EVENT_OTHERS_RVC_U1 = 6,
            OID_FN_PQ_EVENT_OTHERS_RVC_U2 = 7,
            OID_FN_PQ_EVENT_OTHERS_RVC_U3 = 8,
            /// <summary>
            /// RVC has three single channels (6–8) plus a polyphase entry at 9. Waveshape and phase
            /// jumps that follow have only three channels each, with no polyphase entry.
            /// </summary>
            OID_FN_PQ_EVENT_OTHERS_RVC_POLYPHASE = 9,
            OID_FN_PQ_EVENT_OTHERS_WAVESHAPE_U1 = 10,
            OID_FN_PQ_EVENT_OTHERS_WAVESHAPE_U2 = 11,
            OID_FN_PQ_EVENT_OTHERS_WAVESHAPE_U3 = 12,
            OID_FN_PQ_EVENT_OTHERS_PHASE_JUMPS_U1 = 13,
            OID_FN_PQ_EVENT_OTHERS_PHASE_JUMPS_U2 = 14,
            OID_FN_PQ_EVENT_OTHERS_PHASE_JUMPS_U3 = 15,
            /// <summary>
            /// TDD has five current channels, I1 to I5 at 16 to 20. Here channel n maps to value n
            /// + 15, so I5 is 20.
            /// </summary>
            OID_FN_PQ_EVENT_OTHERS_TDD_I1 = 16,
            OID_FN_PQ_EVENT_OTHERS_TDD_I2 = 17,
            OID_FN_PQ_EVENT_OTHERS_TDD_I3 = 18,
            OID_FN_PQ_EVENT_OTHERS_TDD_I4 = 19,
            OID_FN_PQ_EVENT_OTHERS_TDD_I5 = 20,
            /// <summary>
            /// Phasor is a single entry with no channel suffix and is the highest value, 21.
            /// </summary>
            OID_FN_PQ_EVENT_OTHERS_PHASOR = 21,
        }

        /// <summary>
        /// Values 0 and 10 leave 1 to 9 unassigned.
        /// </summary>
        public enum HwPqm750General : int
        {
            /// <summary>
            /// Shares the value 0 with the current-input-type member of PQMGeneral, but in a
            /// different enum type.
            /// </summary>
            OID_HW_PQM750_CURRENT_INPUT_TYPE = 0,
            /// <summary>
            /// Placed at 10, not 1, so the values between stay free.
            /// </summary>
            OID_HW_PQM750_COMPONENT_TEST = 10
        }

        /// <summary>
        /// Every member lies between 0 and 255, so each value fits in an unsigned byte even though
        /// the enum's underlying type is int.
        /// </summary>
        public enum OidType : int
        {
            // OID available from the oid_type_t enumeration list (MODBUS and EXT file)
            OID_TYPE_EMPTY = 0, // 0 OID of this type is not defined
            /// <summary>
            /// Values 1 to 10 are plain numeric and character types. Each one has an _EXT
            /// counterpart exactly 19 higher; for example INT8 1 becomes INT8_EXT 20, and CHAR2 10
            /// becomes CHAR2_EXT 29.
            /// </summary>
            OID_TYPE_INT8 = 1, // 1 8-bit signed integer
            OID_TYPE_UINT8 = 2, // 2 8-bit unsigned integer
            OID_TYPE_INT16 = 3, // 3 16-bit signed integer
            OID_TYPE_UINT16 = 4, // 4 16-bit unsigned integer
            OID_TYPE_INT32 = 5, // 5 32-bit signed integer
            OID_TYPE_UINT32 = 6, // 6 32-bit unsigned integer
            OID_TYPE_FLOAT32 = 7, // 7 32-bit floating-point value
            OID_TYPE_FLOAT64 = 8, // 8 64-bit floating-point value
            OID_TYPE_CHAR1 = 9, // 9 1 character
            OID_TYPE_CHAR2 = 10, // 10 2 characters
            /// <summary>
            /// Values 11 to 15 have no _EXT counterpart at value + 19. That would give 30 to 34,
            /// which are used for other types, so the +19 mapping holds only for 1 to 10.
            /// </summary>
            OID_TYPE_EXT8 = 11, // 11 reserved for future use (8 bit)
            OID_TYPE_EXT16 = 12, // 12 reserved for future use (16 bit)
            OID_TYPE_EXT32 = 13, // 13 reserved for future use (32 bit) 
            /// <summary>
            /// The two error-code widths, 14 and 15, end the plain range. 16 to 19 are unassigned.
            /// </summary>
            OID_TYPE_ERR8 = 14, // 14 error code (8-bit)
            OID_TYPE_ERR16 = 15, // 15 error code (16-bit)
            /// <summary>
            /// Values 20 to 29 mirror 1 to 10 in the same order.
            /// </summary>
            OID_TYPE_INT8_EXT = 20, // 20 8-bit signed integer EXT
            OID_TYPE_UINT8_EXT = 21, // 21 8-bit unsigned integer EXT
            OID_TYPE_INT16_EXT = 22, // 22 16-bit signed integer EXT
            OID_TYPE_UINT16_EXT = 23, // 23 16-bit unsigned integer EXT
            OID_TYPE_INT32_EXT = 24, // 24 32-bit signed integer EXT
            OID_TYPE_UINT32_EXT = 25, // 25 32-bit unsigned integer EXT
            OID_TYPE_FLOAT32_EXT = 26, // 26 32-bit floating-point value EXT
            OID_TYPE_FLOAT64_EXT = 27, // 27 64-bit floating-point value EXT
            OID_TYPE_CHAR1_EXT = 28, // 28 1 character EXT
            OID_TYPE_CHAR2_EXT = 29, // 29 2 characters EXT
            /// <summary>
            /// Values 30 to 35 are extended types with no plain counterpart below 20.
            /// </summary>
            OID_TYPE_INT64_EXT = 30, // 30 64-bit signed integer EXT
            OID_TYPE_UINT64_EXT = 31, // 31 64-bit unsigned integer EXT
            OID_TYPE_COMPLEX8_EXT = 32, // 32 8-bit signed int complex structure
            OID_TYPE_COMPLEX16_EXT = 33, // 33 16-bit signed int complex structure
            OID_TYPE_TIMESTAMPPQDIF_EXT = 34, // 34 special format for timestamp
            OID_TYPE_GUID_EXT = 35, // 35 guid anyOID

            /// <summary>
            /// Values 65 and 66 and then 70 to 72 are separate groups, leaving 36 to 64 and 67 to
            /// 69 unassigned.
            /// </summary>
            OID_TYPE_DECISON_EXT = 65, // 65 spec enum
            OID_TYPE_DECIPAT_EXT = 66, // 66 spec enum
            /// <summary>
            /// The three timestamp types take consecutive values from 70, with no match among the
            /// earlier timestamp type at 34.
            /// </summary>
            OID_TYPE_TIMESTAMP1_EXT = 70, // 70 spec unit64
            OID_TYPE_TIMESTAMP2_EXT = 71, // 71 spec unit32
            OID_TYPE_TIMESTAMP3_EXT = 72, // 72 spec unit64

            /// <summary>
            /// Each scaled group of four uses the same order: int8, uint8, int16, uint16. So (value
            /// − 80) mod 4 gives the position in that order. For example, 82 gives 2, which is
            /// int16, and 87 gives 3, which is uint16.
            /// </summary>
            OID_TYPE_INT8_SCALED_FLOAT32_EXT = 80, // 80 8-bit signed integer EXT
            OID_TYPE_UINT8_SCALED_FLOAT32_EXT = 81, // 81 8-bit signed unsigned EXT
            OID_TYPE_INT16_SCALED_FLOAT32_EXT = 82, // 82 16-bit signed integer EXT
            OID_TYPE_UINT16_SCALED_FLOAT32_EXT = 83, // 83 16-bit signed unsigned EXT

            /// <summary>
            /// Values 84 to 87 repeat the width and sign order of 80 to 83, four positions higher.
            /// </summary>
            OID_TYPE_INT8_SCALED_100_EXT = 84, // 84 int8 to float value
            OID_TYPE_UINT8_SCALED_100_EXT = 85, // 85 uint8 to float value
            OID_TYPE_INT16_SCALED_100_EXT = 86, // 86 int16 to float value
            OID_TYPE_UINT16_SCALED_100_EXT = 87, // 87 uint16 to float value

            /// <summary>
            /// 128 is the blob type. Nothing is assigned between 88 and 127 or between 129 and 254.
            /// </summary>
            OID_TYPE_BLOB_EXT = 128, // 128 arbitrary binary data (blob)
            /// <summary>
            /// 255 is the largest value in the enum and the largest an unsigned byte can hold.
            /// </summary>
            OID_TYPE_ERR_EXT = 255, // 255 error code (16-bit)
        };
    }
}
