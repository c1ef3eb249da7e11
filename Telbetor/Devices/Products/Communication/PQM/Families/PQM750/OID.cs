namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    /// <summary>
    /// Идентификаторы объектов данных.
    /// Константы, идентифицирующие объекты данных, чтобы обратиться к ним в методах драйвера.
    /// </summary>
    /// <remarks>
    /// В ExchangeProtocol они называются AddressEx
    /// </remarks>
    public static partial class OID
    {
        /// <summary>
        /// Базовые управляющие константы
        /// </summary>
        public enum BasicControl
        {
            /// <summary>
            /// The numeric values are sent to the device as the object address, so they must not be
            /// renumbered; the comment's 0/1 gives the only accepted values for the mode.
            /// </summary>
            OID_HW_BASIC_CONTROL_ENABLE_MODE = 0x00, // режим калибровки (0/1).
            OID_HW_BASIC_CONTROL_SET_STATE = 0x01,
            OID_HW_BASIC_CONTROL_GET_PROGRESS = 0x02,
            OID_HW_BASIC_CONTROL_SIGNAL_STATE = 0x03,
        }

        /// <summary>
        /// These start addresses are private and only mark where each configuration range of object
        /// identifiers begins; the gaps between them (1, 1000, 1500, 2000, 3000) bound how many
        /// identifiers each range can hold, so moving one shifts every identifier derived from it.
        /// </summary>
        private const int OID_FN_PQ_CFG_IEC61850_STARTADDRESS = 1;
        /// <summary>
        /// Начало диапазона базовых функциональных данных
        /// </summary>
        private const int OID_FN_PQ_CFG_ANALYZER_STARTADDRESS = 1000;
        private const int OID_FN_PQ_CFG_NETWORK_STARTADDRESS = 1500;
        private const int OID_FN_PQ_CFG_MEASUREMENT_STARTADDRESS = 2000;
        private const int OID_FN_PQ_CFG_RELAYS_STARTADDRESS = 3000;

        /// <summary>
        /// Базовые данные
        /// <see cref="BasicData"/>
        /// </summary>
        public enum BasicData
        {
            /// <summary>
            /// калибровочные коэффициенты. версия f11b1bc OID_FN_CALIBRATION_COEFFICIENTS
            /// </summary>
            OID_HW_BASIC_DATA_COEFF = 0x00,
            /// <summary>
            /// показания АЦП. версия f11b1bc OID_FN_ADC_VALUE
            /// </summary>
            OID_HW_BASIC_DATA_ADC_VALUE = 0x01,
            /// <summary>
            /// заводской номер. версия f11b1bc OID_HW_BASIC_SERIAL_NUMBER
            /// </summary>
            OID_HW_BASIC_DATA_SERIAL_NUMBER = 0x02,
            /// <summary>
            /// Дата и время калибровки. версия f11b1bc OID_HW_BASIC_CAL_DATETIME
            /// </summary>
            OID_HW_BASIC_DATA_CAL_DATETIME = 0x03,
            /// <summary>
            /// MAC-адрес версия f11b1bc OID_HW_BASIC_MAC_ADDRESS
            /// </summary>
            OID_HW_BASIC_DATA_MAC_ADDRESS = 0x04,
            /// <summary>
            /// Уникальный код процессора (идентификатор) 12 байт.
            /// </summary>
            OID_HW_BASIC_DATA_UNIQUE_ID = 0x05
        }
        /// <summary>
        /// Базовые функциональные константы. Файлы
        /// </summary>
        /// <remarks>
        /// Версия 3 документа Manual caller (13.03.2015)
        /// </remarks>
        public enum BasicFile
        {
            /// <summary>
            /// File codes start at 1, not 0, unlike the other enums, so a default value of this
            /// enum matches no file operation.
            /// </summary>
            OID_FN_BASIC_FILE_OPEN = 1,
            OID_FN_BASIC_FILE_CREATE = 2,
            OID_FN_BASIC_FILE_READ = 3,
            OID_FN_BASIC_FILE_WRITE = 4,
            OID_FN_BASIC_FILE_CLOSE = 5,
            OID_FN_BASIC_FILE_DELETE = 6,
            OID_FN_BASIC_FILE_DIR_LIST = 7
        }

        /// <summary>
        /// Функциональные константы. Общие
        /// </summary>
        /// <remarks>
        /// Идентификаторы внесены в ExchangeProtocol.FunctionCodeIdentifiers
        /// </remarks>
        public enum BasicGeneral
        {
            /// <summary>
            /// Zero is kept as a reserved code, so a default-initialised BasicGeneral value never
            /// addresses a real query.
            /// </summary>
            OID_FN_BASIC_RESERVED = 0x00,
            /// <summary>
            /// Получения версии ПО 
            /// версия f11b1bc OID_FN_SOFTWARE_VERSION
            /// </summary>
            OID_FN_BASIC_HELLO = 0x01,
            /// <summary>
            /// получения версии ВПО
            /// </summary>
            OID_FN_BASIC_FIRMWARE_VERSION = 0x02,	// получения версии ВПО
            /// <summary>
            /// получения версии АПО
            /// версия f11b1bc OID_FN_HARDWARE_VERSION
            /// </summary>
            OID_FN_BASIC_HARDWARE_VERSION = 0x03,	// получения версии АПО
            /// <summary>
            /// заводской номер
            /// версия f11b1bc OID_FN_BASIC_SERIAL_NUMBER
            /// </summary>
            OID_FN_BASIC_SERIAL_NO = (0x04),
            /// <summary>
            ///  название прибора
            ///  версия f11b1bc OID_FN_METER_NAME_SPECIAL
            /// </summary>
            OID_FN_BASIC_METER_NAME = (0x05),
            /// <summary>
            /// пин-код
            /// версия f11b1bc OID_FN_METER_PIN
            /// </summary>
            OID_FN_BASIC_METER_PIN = (0x06),
            /// <summary>
            /// Codes 0x07 to 0x09 are not assigned here; date, time and combined date-time are
            /// separate codes, so reading one does not read the others.
            /// </summary>
            OID_FN_BASIC_DATE = 0x0A,
            OID_FN_BASIC_TIME = 0x0B,
            OID_FN_BASIC_DATE_TIME = 0x0C,
            /// <summary>
            /// This value is 0x3e8, that is 1000, far outside the small codes above; it equals the
            /// analyzer range start, but the two belong to different enums and are not linked by
            /// the code.
            /// </summary>
            OID_FN_BASIC_CRC16MODBUS = 0x3e8,
        }
    }
}
