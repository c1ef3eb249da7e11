namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums
{
    /// <summary>
    /// Группы Идентификаторов архитектуры прибора
    /// </summary>
    public static class GID
    {
        /// <summary>
        /// Группы Идентификаторов архитектуры прибора для функций и дополнительных Устройств Класса 'A'
        /// </summary>
        public enum GroupFn
        {
            // 0 - резервная группа
            GID_GROUP_RESERVED = 0x00,

            /// <summary>
            /// Group values are protocol identifiers; 0x13 is not assigned and the list jumps from
            /// 0x12 to 0x14.
            /// </summary>
            GID_GROUP_BASIC = 0x01,        // Базовые установки
            GID_GROUP_BASIC_EXTENDED = 0x02,        // Расширенные установки 
            GID_GROUP_RISO = 0x03,        // Режим измерения сопротивления изоляции
            GID_GROUP_RCONT = 0x04,        // Режим измерения переходного сопротивления заземления 
            GID_GROUP_ZLOOP = 0x05,        // Режим измерения полного сопротивления петли фаза-нуль
            GID_GROUP_PQ_CONFIG = 0x06,        // Настройки качества электроэнергии PQ
            GID_GROUP_PQ_LIVE = 0x07,        // Отображение текущих показателей качества электроэнергии PQ
            GID_GROUP_PQ_EVENT = 0x08,        // Журнал событий качества электроэнергии
            GID_GROUP_PQ_DATA = 0x09,        // Журнал данных качества электроэнергии

            /// <summary>
            /// The four USER journals differ only in aggregation: average, minimum, maximum and
            /// instantaneous.
            /// </summary>
            GID_GROUP_PQ_DATA_USER_AVG = 0x0A,        // Журнал данных качества электроэнергии (осреднение "USER AVG")
            GID_GROUP_PQ_DATA_USER_MIN = 0x0B,        // Журнал данных качества электроэнергии (осреднение "USER MIN")
            GID_GROUP_PQ_DATA_USER_MAX = 0x0C,        // Журнал данных качества электроэнергии (осреднение "USER MAX")
            GID_GROUP_PQ_DATA_USER_INST = 0x0D,        // Журнал данных качества электроэнергии (осреднение "USER INST")
            /// <summary>
            /// The STD journals are named by averaging interval, from 3 seconds through 2 hours.
            /// </summary>
            GID_GROUP_PQ_DATA_STD_AVG_3S = 0x0E,        // Журнал данных качества электроэнергии 3s (осреднение "STD")
            GID_GROUP_PQ_DATA_STD_AVG_10S = 0x0F,        // Журнал данных качества электроэнергии 10s (осреднение "STD")
            GID_GROUP_PQ_DATA_STD_AVG_10M = 0x10,        // Журнал данных качества электроэнергии 10m (осреднение "STD")
            GID_GROUP_PQ_DATA_STD_AVG_15M = 0x11,        // Журнал данных качества электроэнергии 15m (осреднение "STD")
            GID_GROUP_PQ_DATA_STD_AVG_2H = 0x12,        // Журнал данных качества электроэнергии 2h (осреднение "STD")

            GID_GROUP_PQ_MODULES = 0x14,        // Управление подключаемыми модулями типа "М"
            GID_GROUP_IEC61850 = 0x15         // Установки Протокола связи по IEC61850
        }

        /// <summary>
        /// Группы Идентификаторов архитектуры прибора для подключаемых Устройств Класса 'C'
        /// </summary>
        public enum GroupHw
        {
            // 0 - резервная группа
            GID_GROUP_HW_RESERVED = 0x00,

            /// <summary>
            /// Hardware groups are numbered separately from functional groups, so 0x01 here is not
            /// GID_GROUP_BASIC.
            /// </summary>
            GID_GROUP_HW_BASIC = 0x01,        // Базовые установки
            GID_GROUP_HW_PQM750 = 0x02,        // Группа X750
        }

        /// <summary>
        /// Пространства имен прибора
        /// </summary>
        public enum Namespace
        {
            /// <summary>
            /// Функциональные группы прибора
            /// </summary>
            GID_NAMESPACE_FUNCTIONAL = 0x00,

            /// <summary>
            /// Подключаемые устройства Класса 'C'
            /// </summary>
            GID_NAMESPACE_HARDWARE = 0x01,

            /// <summary>
            /// Подключаемые устройства Класса 'A'
            /// </summary>
            GID_NAMESPACE_ACCESSORIES = 0x02,

            /// <summary>
            /// Зарезервированно (Протокол ErrorCode - ошибка)
            /// </summary>
            GID_NAMESPACE_RESERVED = 0x03
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для Настроек функций PQ
        /// Реализация класса С750 - DEV: PQ_CONFIG
        /// </summary>
        public enum SubGroupConfig
        {
            /// <summary>
            /// Configuration subgroups are looked up within GID_GROUP_PQ_CONFIG only.
            /// </summary>
            GID_FN_PQ_CONFIG_BASIC = 0x00, // Базовые установки PQ
            GID_FN_PQ_CONFIG_MISC = 0x01, // Разные настройки PQ
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD
        /// </summary>
        public enum SubGroupPqData
        {
            /// <summary>
            /// Subgroup 0 is reserved in every journal and live enum below, so real subgroups start
            /// at 1.
            /// </summary>
            GID_FN_PQ_DATA_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_OTHERS = 0x02, // Other 
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала событий PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_EVENT_STD
        /// </summary>
        public enum SubGroupPqEvent
        {
            /// <summary>
            /// Event subgroups skip 0x0C and go to 0x0D for Others; 0x0C is the vector subgroup in
            /// the live enum, which has no event counterpart here.
            /// </summary>
            GID_FN_PQ_EVENT_RESERVED = 0x00, // РезервE
            GID_FN_PQ_EVENT_BASIC = 0x01, // Basic
            /// <summary>
            /// Values 0x02 to 0x0B match the live and user data subgroups one to one, so the same
            /// number names the same quantity across groups.
            /// </summary>
            GID_FN_PQ_EVENT_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_EVENT_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_EVENT_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_EVENT_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_EVENT_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_EVENT_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_EVENT_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_EVENT_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_EVENT_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_EVENT_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_EVENT_OTHERS = 0x0D // Other
        }

        /// <summary>
        /// Подгруппы MMS сервера для данных по станданру IEC61850
        /// </summary>
        public enum SubGroupPqIec61850
        {
            /// <summary>
            /// The only IEC61850 subgroup starts at 1, with no reserved 0 member.
            /// </summary>
            GID_FN_IEC61850_PQ_CONFIG = 0x01,// Конфигурация PQconfigPQ
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для Live индикации PQ
        /// Реализация класса С750 - DEV: PQ_LIVE
        /// </summary>
        public enum SubGroupPqLive
        {
            /// <summary>
            /// Live subgroup 0x0C selects the vector data whose object identifiers are listed in
            /// OID.PqLiveVector.
            /// </summary>
            GID_FN_PQ_LIVE_RESERVED = 0x00, // РезервE
            GID_FN_PQ_LIVE_BASIC = 0x01, // Basic
            GID_FN_PQ_LIVE_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_LIVE_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_LIVE_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_LIVE_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_LIVE_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_LIVE_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_LIVE_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_LIVE_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_LIVE_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_LIVE_2_150_KHZ = 0x0B, // 2–150 kHz
            /// <summary>
            /// Vector is the last live subgroup at 0x0C.
            /// </summary>
            GID_FN_PQ_LIVE_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для управления странично подключаемыми модулями 'М'
        /// </summary>
        public enum SubGroupPqModules
        {
            /// <summary>
            /// Module subgroups match the OID module enums: COMMON, UPDATE, GPS, GSM and IO each
            /// have their own command list starting at 0.
            /// </summary>
            GID_FN_PQ_MODULES_RESERVED = 0x00,
            GID_FN_PQ_MODULES_COMMON = 0x01,
            GID_FN_PQ_MODULES_UPDATE = 0x02,
            GID_FN_PQ_MODULES_GPS = 0x03,
            GID_FN_PQ_MODULES_GSM = 0x04,
            GID_FN_PQ_MODULES_IO = 0x05,

        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_USER_AVG
        /// </summary>
        public enum SubGroupPqUserAvg
        {
            /// <summary>
            /// The USER and STD data enums share one layout, including vector at 0x0C, so code may
            /// index them by the same number.
            /// </summary>
            GID_FN_PQ_DATA_USER_AVG_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_USER_AVG_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_USER_AVG_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_USER_AVG_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_USER_AVG_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_USER_AVG_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_USER_AVG_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_USER_MIN
        /// </summary>
        public enum SubGroupPqUserMin
        {
            GID_FN_PQ_DATA_USER_MIN_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_USER_MIN_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_USER_MIN_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_USER_MIN_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_USER_MIN_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_USER_MIN_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_USER_MIN_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_USER_MAX
        /// </summary>
        public enum SubGroupPqUserMax
        {
            GID_FN_PQ_DATA_USER_MAX_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_USER_MAX_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_USER_MAX_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_USER_MAX_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_USER_MAX_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_USER_MAX_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_USER_MAX_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_USER_INST
        /// </summary>
        public enum SubGroupPqUserInst
        {
            GID_FN_PQ_DATA_USER_INST_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_USER_INST_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_USER_INST_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_USER_INST_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_USER_INST_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_USER_INST_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_USER_INST_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_USER_INST_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_USER_INST_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_USER_INST_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_USER_INST_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_USER_INST_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_USER_INST_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD_AVG_3S
        /// </summary>
        public enum SubGroupPqUserAvg3s
        {
            /// <summary>
            /// The STD average enums for 3 s, 10 s, 10 min, 15 min and 2 h all reuse the 3S member
            /// names; only the enclosing type tells the interval apart.
            /// </summary>
            GID_FN_PQ_DATA_STD_AVG_3S_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_STD_AVG_3S_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_STD_AVG_3S_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD_AVG_10S
        /// </summary>
        public enum SubGroupPqUserAvg10s
        {
            /// <summary>
            /// Member names read 3S although this enum is for the 10 s interval; the values follow
            /// the same layout.
            /// </summary>
            GID_FN_PQ_DATA_STD_AVG_3S_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_STD_AVG_3S_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_STD_AVG_3S_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD_AVG_10m
        /// </summary>
        public enum SubGroupPqUserAvg10m
        {
            /// <summary>
            /// Member names read 3S in this 10 min enum as well.
            /// </summary>
            GID_FN_PQ_DATA_STD_AVG_3S_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_STD_AVG_3S_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_STD_AVG_3S_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD_AVG_15m
        /// </summary>
        public enum SubGroupPqUserAvg15m
        {
            /// <summary>
            /// Member names read 3S in this 15 min enum as well.
            /// </summary>
            GID_FN_PQ_DATA_STD_AVG_3S_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_STD_AVG_3S_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_STD_AVG_3S_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// Реализация класса С750 - DEV: PQ_DATA_STD_AVG_2h
        /// </summary>
        public enum SubGroupPqUserAvg2h
        {
            /// <summary>
            /// Member names read 3S in this 2 h enum as well.
            /// </summary>
            GID_FN_PQ_DATA_STD_AVG_3S_RESERVED = 0x00, // РезервE
            GID_FN_PQ_DATA_STD_AVG_3S_BASIC = 0x01, // Basic
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U = 0x02, // Harmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I = 0x03, // Harmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_U_ANGLE = 0x04, // Harmonics: Phase angle voltage
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_I_ANGLE = 0x05, // Harmonics: Phase angle intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_UI_ANGLE = 0x06, // Harmonics: Between voltage and intensity
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_ACTIVE_POWER = 0x07, // Harmonics: Active power
            GID_FN_PQ_DATA_STD_AVG_3S_HARMONICS_REACTIVE_POWER = 0x08, // Harmonics: Reactive power
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_U = 0x09, // Interharmonics: Voltage
            GID_FN_PQ_DATA_STD_AVG_3S_INTERHARMONICS_I = 0x0A, // Interharmonics: Intensity
            GID_FN_PQ_DATA_STD_AVG_3S_2_150_KHZ = 0x0B, // 2–150 kHz
            GID_FN_PQ_DATA_STD_AVG_3S_VECTOR = 0x0C  // Вектор
        }

        /// <summary>
        /// Подгруппы Идентификаторов архитектуры прибора для журнала данных PQ по станданру EN 50160
        /// </summary>
        public enum SubGroupPqm750
        {
            /// <summary>
            /// Общие элементы управления
            /// </summary>
            GID_HW_PQM750_GENERAL = 0x00 
        }


    }
}
