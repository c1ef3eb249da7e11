namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750;

/// <summary>
/// Класс содержит константы, определяющие идентификаторы регистров устройств семейства PQM-750.
/// </summary>
public static partial class OID
{
    /// <summary>
    /// Константы, определяющие идентификаторы параметров и настроек прибора.
    /// </summary>
    public enum Config
    {
        /// <summary>
        /// Values are the register numbers the analyzer uses, so renumbering a member changes which
        /// setting is read or written. The device-information block runs from 1000 up to its end
        /// marker at 1063.
        /// </summary>
        OID_FN_PQ_CFG_METER_NAME = 1000, // Обозначение прибора, строка ASCII
        OID_FN_PQ_CFG_FIRMWARE_VERSION = 1001, // Версия ПО, строка ASCII
        OID_FN_PQ_CFG_HARDWARE_VERSION = 1002, // Версия аппаратуры, строка ASCII
        OID_FN_PQ_CFG_SERIAL_NUMBER = 1003, // Серийный номер, строка ASCII
        OID_FN_PQ_CFG_METER_USER_INFO = 1004, // Пользовательская информация, строка ASCII
        /// <summary>
        /// A bit mask, so one read can report several localizations at once.
        /// </summary>
        OID_FN_PQ_CFG_LOCALIZATION = 1005, // Существующие языковые локализации (битовая маска)
        /// <summary>
        /// A bit mask of options rather than a single option number.
        /// </summary>
        OID_FN_PQ_CFG_METER_FEATURES = 1006, // Доступные опции (битовая маска)
        OID_FN_PQ_CFG_CONFIG_NAME = 1007, // Название профиля, строка ASCII
        /// <summary>
        /// Holds only the file name; a path would not fit what the comment allows, and the
        /// extension is expected to be .qca or .cfg.
        /// </summary>
        OID_FN_PQ_CFG_CONFIG_FILENAME =
            1008, // Имя файла профиля (без пути), строка ASCII, расширение .qca или .cfg
        OID_FN_PQ_CFG_TIMEZONE = 1009, // Часовой пояс, строка ASCII
        OID_FN_PQ_CFG_DAYLIGHT_SAVINGS_TIME = 1010, // Переход на летнее время
        OID_FN_PQ_CFG_TIME_SYNC_MODE = 1011, // Источник синхронизации времени
        OID_FN_PQ_CFG_GUI_LANGUAGE = 1012, // Выбранная локализация
        OID_FN_PQ_CFG_WIFI_ENABLE = 1013, // Включение/отключение WiFi
        OID_FN_PQ_CFG_GSM_ENABLE = 1014, // Включение/отключение GSM
        OID_FN_PQ_CFG_ANTI_THEFT_ENABLE = 1015, // Включение/отключение защиты от взлома
        OID_FN_PQ_CFG_HEATER_ENABLE = 1016, // Включение/отключение подогрева
        OID_FN_PQ_CFG_BATTERY_AUTO_OFF_IN_SECONDS = 1017, // Время выключения при работе от батареи
        OID_FN_PQ_CFG_LCD_SLEEP_TIMEOUT_IN_SECONDS = 1018, // Тайм-аут отключения подсветки
        OID_FN_PQ_CFG_LCD_BRIGHTNESS_IN_PERCENT = 1019, // Яркость подсветки
        OID_FN_PQ_CFG_BUZZER_ENABLE = 1020, // Включение/отключение зуммера
        OID_FN_PQ_CFG_COM_PORT_2_MODE = 1021, // Режим работы COM-порта
        OID_FN_PQ_CFG_PHASOR_ROTATION_ANGLE = 1022, // Диапазон отображения углов пофазора
        OID_FN_PQ_CFG_USER_RECORDING_SPACE_QUOTA_IN_PERCENT = 1023, // Квота под пользовательские записи
        OID_FN_PQ_CFG_STD_RECORDING_SPACE_QUOTA_IN_PERCENT = 1024, // Квота под стандартные записи
        OID_FN_PQ_CFG_ENERGY_COUNTERS_SPACE_QUOTA_IN_PERCENT = 1025, // Квота под записи энергии
        OID_FN_PQ_CFG_GSM_IP_ADDRESS = 1026, // IP-адрес модема
        OID_FN_PQ_CFG_GSM_APN_NAME = 1027, // Название точки входа
        OID_FN_PQ_CFG_GSM_APN_USERNAME = 1028, // Имя пользовательской учетной записи на сервере сотовой связи
        OID_FN_PQ_CFG_GSM_APN_PASSWORD = 1029, // Пароль пользовательской учетной записи
        /// <summary>
        /// The four SMS recipients sit in pairs: the number at 1030 + 2·(n−1) and its on/off flag
        /// one above it. For recipient 4 that gives 1036 and 1037.
        /// </summary>
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_1 = 1030, // Номер телефона получателя SMS 1
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_1_ACTIVE = 1031, // Включение/отключение отправки SMS получателю 1
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_2 = 1032, // Номер телефона получателя SMS 2
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_2_ACTIVE = 1033, // Включение/отключение отправки SMS получателю 2
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_3 = 1034, // Номер телефона получателя SMS 3
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_3_ACTIVE = 1035, // Включение/отключение отправки SMS получателю 3
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_4 = 1036, // Номер телефона получателя SMS 4
        OID_FN_PQ_CFG_GSM_SMS_PHONE_NUMBER_4_ACTIVE = 1037, // Включение/отключение отправки SMS получателю 4
        OID_FN_PQ_CFG_GSM_SIM_PIN = 1038, // PIN-код SIM-карты
        /// <summary>
        /// Tied to GPS time synchronization, next to the step threshold at 1040.
        /// </summary>
        OID_FN_PQ_CFG_GPS_RESYNC_COEFFICIENT =
            1039, // Коэффициент замедления или ускорения часов от способа синхронизации времени GPS
        OID_FN_PQ_CFG_GPS_STEP_TIME_THRESHOLD_IN_SECONDS = 1040, // Порог рассинхронизации времени в GPS
        OID_FN_PQ_CFG_WIFI_ACCESS_POINT_ENABLE = 1041, // Включение/отключение создания собственной точки доступа WIFI
        OID_FN_PQ_CFG_WIFI_SSID = 1042, // Название WiFi-точки доступа
        OID_FN_PQ_CFG_WIFI_KEY =
            1043, // Ключ доступа к WiFi-точке, используемый для аутентификации при подключении к ней клиентов
        OID_FN_PQ_CFG_WIFI_TCP_SOCKET =
            1044, // WiFi-порт, по которому прибор будет принимать входящие TCP-соединения от программного обеспечения
        OID_FN_PQ_CFG_WIFI_DHCP_ENABLE = 1045, // Включение/отключение режима DHCP (используется в режиме клиента)
        OID_FN_PQ_CFG_WIFI_MAC_ADDRESS = 1046, // MAC-адрес устройства
        OID_FN_PQ_CFG_WIFI_IP_ADDRESS = 1047, // IP-адрес устройства
        OID_FN_PQ_CFG_WIFI_NETWORK_MASK = 1048, // Маска подсети
        OID_FN_PQ_CFG_WIFI_GATEWAY_ADDRESS = 1049, // Адрес шлюза
        OID_FN_PQ_CFG_MODBUS_RTU_ENABLE = 1050, // Включение/отключение работы блока MODBUS по порту RS485
        OID_FN_PQ_CFG_MODBUS_RTU_SLAVE_ADDRESS = 1051, // Адрес подчиненного устройства
        OID_FN_PQ_CFG_MODBUS_RTU_COM_PORT =
            1052, // Выбор используемого последовательного порта, к которому подключен RS485
        OID_FN_PQ_CFG_MODBUS_RTU_BAUDRATE = 1053, // Скорость обмена
        OID_FN_PQ_CFG_MODBUS_RTU_PARITY = 1054, // Четность
        OID_FN_PQ_CFG_MODBUS_RTU_ENDIANNESS = 1055, // Порядок чтения регистров
        OID_FN_PQ_CFG_INSTALLED_TRANSIENT = 1056, // Наличие высокочастотного модуля
        OID_FN_PQ_CFG_INSTALLED_GPS = 1057, // Наличие GPS-модуля
        OID_FN_PQ_CFG_INSTALLED_GSM = 1058, // Наличие GSM-модуля
        OID_FN_PQ_CFG_INSTALLED_IO = 1059, // Наличие ввода/вывода
        OID_FN_PQ_CFG_SDCARD_CAPACITY_EXT = 1060, // Ёмкость внешней карты памяти в Мб
        OID_FN_PQ_CFG_SDCARD_CAPACITY_INT = 1061, // Ёмкость внутренней карты памяти в Мб
        OID_FN_PQ_CFG_FAN_ENABLE_THRESHOLD = 1062, // Температура включения вентилятора
        /// <summary>
        /// End marker for the device-information block, one past the last setting at 1062. A loop
        /// that polls 1000 up to but not including this value covers every setting in the block;
        /// new settings have to go before it, and the marker then moves up.
        /// </summary>
        OID_FN_PQ_CFG_ANALYZER_ENDLIST = 1063, // Конец списка прямого опроса

        /// <summary>
        /// The network block starts at 1500. Nothing in this enum uses 1064–1499, so casting a
        /// number from that gap to Config gives an unnamed value that Enum.IsDefined reports as
        /// false.
        /// </summary>
        OID_FN_PQ_CFG_ETHERNET_DHCP_ENABLE =
            1500, // Включение/отключение автоматического получения настроек протокола TCP/IP через Ethernet-порт посредством протокола DHCP
        OID_FN_PQ_CFG_ETHERNET_MAC_ADDRESS = 1501, // MAC-адрес устройства
        OID_FN_PQ_CFG_ETHERNET_IP_ADDRESS = 1502, // IP-адрес устройства
        OID_FN_PQ_CFG_ETHERNET_NETWORK_MASK = 1503, // Маска подсети
        OID_FN_PQ_CFG_ETHERNET_GATEWAY_ADDRESS = 1504, // Адрес шлюза
        OID_FN_PQ_CFG_ETHERNET_DNS_ADDRESS = 1505, // Адрес DNS-сервера
        OID_FN_PQ_CFG_NTP_ENABLE =
            1506, // Включение/отключение синхронизации времени с NTP-сервером через Ethernet-порт
        OID_FN_PQ_CFG_NTP_SERVER_1_NAME = 1507, // Адрес NTP-сервера 1
        OID_FN_PQ_CFG_NTP_SERVER_2_NAME = 1508, // Адрес NTP-сервера 2
        OID_FN_PQ_CFG_NTP_SERVER_3_NAME = 1509, // Адрес NTP-сервера 3
        OID_FN_PQ_CFG_NTP_SERVER_4_NAME = 1510, // Адрес NTP-сервера 4
        OID_FN_PQ_CFG_FTP_ENABLE =
            1511, // Включение/отключение ежедневной автоматической отправки файлов записей на FTP-сервер
        OID_FN_PQ_CFG_FTP_CONNECTION_TYPE = 1512, // Выбор типа подключения к FTP-серверу
        OID_FN_PQ_CFG_FTP_MODE = 1513, // Режим работы FTP
        OID_FN_PQ_CFG_FTP_UPLOAD_TIME = 1514, // Время ежедневной отправки файлов
        OID_FN_PQ_CFG_FTP_SERVER_IP = 1515, // IP-адрес FTP-сервера
        OID_FN_PQ_CFG_FTP_SERVER_PORT =
            1516, // FTP-порт, по которому прибор будет подключаться к серверу для передачи файлов
        OID_FN_PQ_CFG_FTP_USER_DATA_UPLOAD =
            1517, // Включение/отключение отправки файлов записей, созданных пользователем
        OID_FN_PQ_CFG_FTP_USER_NAME = 1518, // Имя пользовательской учетной записи на FTP-сервере
        OID_FN_PQ_CFG_FTP_PASSWORD = 1519, // Пароль для доступа к пользовательской учетной записи на FTP-сервере
        OID_FN_PQ_CFG_FTP_DEST_DIRECTORY = 1520, // Каталог FTP-сервера, в который передаются файлы
        OID_FN_PQ_CFG_MODBUS_TCP_ENABLE = 1521, // Включение/отключение работы ModbusTCP-сервера
        OID_FN_PQ_CFG_MODBUS_TCP_SLAVE_ADDRESS = 1522, // Адрес подчиненного устройства
        OID_FN_PQ_CFG_MODBUS_TCP_PORT = 1523, // TCP-порт
        OID_FN_PQ_CFG_MODBUS_TCP_ENDIANNESS = 1524, // Порядок чтения регистров
        OID_FN_PQ_CFG_IEC61850_ENABLE = 1525, // Включение/отключение сервера IEC61850
        OID_FN_PQ_CFG_SF_PORT_4005_ENABLE = 1526, // Включение/отключение сервера Telbetor Flow
        /// <summary>
        /// End marker for the network block, one past MODBUS/flow server setting 1526, so the
        /// network range is 1500 up to but not including 1527.
        /// </summary>
        OID_FN_PQ_CFG_NETWORK_ENDLIST = 1527, // Конец списка сетевых настроек

        /// <summary>
        /// The measurement block starts at 2000 and runs to its end marker at 2522. It holds
        /// recording setup, user event thresholds and the EN50160 dip, swell and interruption
        /// thresholds.
        /// </summary>
        OID_FN_PQ_CFG_NOMINAL_VOLTAGE = 2000, // Номинальное напряжение сигнала
        /// <summary>
        /// The five channel nominal currents take 2000 + n, so channel 1 is 2001 and channel 5 is
        /// 2005.
        /// </summary>
        OID_FN_PQ_CFG_NOMINAL_CURRENT_CH1 = 2001, // Номинальный ток канала 1
        OID_FN_PQ_CFG_NOMINAL_CURRENT_CH2 = 2002, // Номинальный ток канала 2
        OID_FN_PQ_CFG_NOMINAL_CURRENT_CH3 = 2003, // Номинальный ток канала 3
        OID_FN_PQ_CFG_NOMINAL_CURRENT_CH4 = 2004, // Номинальный ток канала 4
        OID_FN_PQ_CFG_NOMINAL_CURRENT_CH5 = 2005, // Номинальный ток канала 5
        OID_FN_PQ_CFG_NOMINAL_FREQUENCY = 2006, // Номинальная частота сигнала
        OID_FN_PQ_CFG_SYSTEM_TYPE = 2007, // Тип системы
        /// <summary>
        /// Probe types take 2007 + n: channel 1 is 2008, channel 5 is 2012.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_PROBE_CH1 = 2008, // Тип токоизмерительного датчика или токоизмерительных клещей
        OID_FN_PQ_CFG_CURRENT_PROBE_CH2 = 2009, // Тип токоизмерительного датчика или токоизмерительных клещей
        OID_FN_PQ_CFG_CURRENT_PROBE_CH3 = 2010, // Тип токоизмерительного датчика или токоизмерительных клещей
        OID_FN_PQ_CFG_CURRENT_PROBE_CH4 = 2011, // Тип токоизмерительного датчика или токоизмерительных клещей
        OID_FN_PQ_CFG_CURRENT_PROBE_CH5 = 2012, // Тип токоизмерительного датчика или токоизмерительных клещей
        /// <summary>
        /// The shared voltage ratio sits in front of its five per-channel values, which take 2013 +
        /// n (2014–2018). The voltage primaries at 2019 and secondaries at 2025 follow the same
        /// pattern of one shared entry plus five.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_TRANSDUCER_RATIO = 2013, // Коэффициент трансформации напряжений
        OID_FN_PQ_CFG_VOLTAGE_CH1_TRANSDUCER_RATIO = 2014, // Коэффициент трансформации напряжения канала 1
        OID_FN_PQ_CFG_VOLTAGE_CH2_TRANSDUCER_RATIO = 2015, // Коэффициент трансформации напряжения канала 2
        OID_FN_PQ_CFG_VOLTAGE_CH3_TRANSDUCER_RATIO = 2016, // Коэффициент трансформации напряжения канала 3
        OID_FN_PQ_CFG_VOLTAGE_CH4_TRANSDUCER_RATIO = 2017, // Коэффициент трансформации напряжения канала 4
        OID_FN_PQ_CFG_VOLTAGE_CH5_TRANSDUCER_RATIO = 2018, // Коэффициент трансформации напряжения канала 5
        /// <summary>
        /// The shared primary comes first; channel n primary is 2019 + n, so channel 3 is 2022.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_TRANSDUCER_PRIMARY = 2019, // Первичная обмотка трансформатора напряжений
        OID_FN_PQ_CFG_VOLTAGE_CH1_TRANSDUCER_PRIMARY =
            2020, // Первичная обмотка трансформатора или делителя напряжения канала 1
        OID_FN_PQ_CFG_VOLTAGE_CH2_TRANSDUCER_PRIMARY =
            2021, // Первичная обмотка трансформатора или делителя напряжения канала 2
        OID_FN_PQ_CFG_VOLTAGE_CH3_TRANSDUCER_PRIMARY =
            2022, // Первичная обмотка трансформатора или делителя напряжения канала 3
        OID_FN_PQ_CFG_VOLTAGE_CH4_TRANSDUCER_PRIMARY =
            2023, // Первичная обмотка трансформатора или делителя напряжения канала 4
        OID_FN_PQ_CFG_VOLTAGE_CH5_TRANSDUCER_PRIMARY =
            2024, // Первичная обмотка трансформатора или делителя напряжения канала 5
        /// <summary>
        /// Channel n secondary is 2025 + n, so channel 5 is 2030.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_TRANSDUCER_SECONDARY = 2025, // Вторичная обмотка трансформатора напряжений
        OID_FN_PQ_CFG_VOLTAGE_CH1_TRANSDUCER_SECONDARY =
            2026, // Вторичная обмотка трансформатора или делителя напряжения канала 1
        OID_FN_PQ_CFG_VOLTAGE_CH2_TRANSDUCER_SECONDARY =
            2027, // Вторичная обмотка трансформатора или делителя напряжения канала 2
        OID_FN_PQ_CFG_VOLTAGE_CH3_TRANSDUCER_SECONDARY =
            2028, // Вторичная обмотка трансформатора или делителя напряжения канала 3
        OID_FN_PQ_CFG_VOLTAGE_CH4_TRANSDUCER_SECONDARY =
            2029, // Вторичная обмотка трансформатора или делителя напряжения канала 4
        OID_FN_PQ_CFG_VOLTAGE_CH5_TRANSDUCER_SECONDARY =
            2030, // Вторичная обмотка трансформатора или делителя напряжения канала 5
        /// <summary>
        /// The current transformer settings repeat the voltage layout 18 numbers higher: ratio at
        /// 2031 + n, primary at 2037 + n, secondary at 2043 + n. For channel 2 that gives 2033,
        /// 2039 and 2045.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_TRANSDUCER_RATIO = 2031, // Коэффициент трансформации токов
        OID_FN_PQ_CFG_CURRENT_CH1_TRANSDUCER_RATIO = 2032, // Коэффициент трансформации тока канала 1
        OID_FN_PQ_CFG_CURRENT_CH2_TRANSDUCER_RATIO = 2033, // Коэффициент трансформации тока канала 2
        OID_FN_PQ_CFG_CURRENT_CH3_TRANSDUCER_RATIO = 2034, // Коэффициент трансформации тока канала 3
        OID_FN_PQ_CFG_CURRENT_CH4_TRANSDUCER_RATIO = 2035, // Коэффициент трансформации тока канала 4
        OID_FN_PQ_CFG_CURRENT_CH5_TRANSDUCER_RATIO = 2036, // Коэффициент трансформации тока канала 5
        OID_FN_PQ_CFG_CURRENT_TRANSDUCER_PRIMARY = 2037, // Первичная обмотка трансформатора или шунта токов
        OID_FN_PQ_CFG_CURRENT_CH1_TRANSDUCER_PRIMARY =
            2038, // Первичная обмотка трансформатора или шунта тока канала 1
        OID_FN_PQ_CFG_CURRENT_CH2_TRANSDUCER_PRIMARY =
            2039, // Первичная обмотка трансформатора или шунта тока канала 2
        OID_FN_PQ_CFG_CURRENT_CH3_TRANSDUCER_PRIMARY =
            2040, // Первичная обмотка трансформатора или шунта тока канала 3
        OID_FN_PQ_CFG_CURRENT_CH4_TRANSDUCER_PRIMARY =
            2041, // Первичная обмотка трансформатора или шунта тока канала 4
        OID_FN_PQ_CFG_CURRENT_CH5_TRANSDUCER_PRIMARY =
            2042, // Первичная обмотка трансформатора или шунта тока канала 5
        OID_FN_PQ_CFG_CURRENT_TRANSDUCER_SECONDARY = 2043, // Вторичная обмотка трансформатора или шунта токов
        OID_FN_PQ_CFG_CURRENT_CH1_TRANSDUCER_SECONDARY =
            2044, // Вторичная обмотка трансформатора или шунта тока канала 1
        OID_FN_PQ_CFG_CURRENT_CH2_TRANSDUCER_SECONDARY =
            2045, // Вторичная обмотка трансформатора или шунта тока канала 2
        OID_FN_PQ_CFG_CURRENT_CH3_TRANSDUCER_SECONDARY =
            2046, // Вторичная обмотка трансформатора или шунта тока канала 3
        OID_FN_PQ_CFG_CURRENT_CH4_TRANSDUCER_SECONDARY =
            2047, // Вторичная обмотка трансформатора или шунта тока канала 4
        OID_FN_PQ_CFG_CURRENT_CH5_TRANSDUCER_SECONDARY =
            2048, // Вторичная обмотка трансформатора или шунта тока канала 5
        /// <summary>
        /// These recording switches keep the OID_FN_PQ_CONFIG_ prefix where their neighbours use
        /// OID_FN_PQ_CFG_. Code that finds members by name prefix has to allow for both.
        /// </summary>
        OID_FN_PQ_CONFIG_USER_DATA_REC_ENABLE = 2049, // Включение/отключение пользовательских записей
        OID_FN_PQ_CONFIG_STD_DATA_REC_ENABLE = 2050, // Включение/отключение стандартных записей
        OID_FN_PQ_CONFIG_USER_WAVEFORMS_AND_RMS12_REC_ENABLE =
            2051, // Включение/отключение записей мгновенных значений и RMS
        OID_FN_PQ_CONFIG_STD_WAVEFORMS_AND_RMS12_REC_ENABLE =
            2052, // Включение/отключение записей мгновенных значений и RMS для записи EN50160
        OID_FN_PQ_CFG_AGGREGATION_PERIOD_USER = 2053, // Период интегрирования
        OID_FN_PQ_CFG_ENERGY_PERIOD = 2054, // Период усреднения мощностей для подсчета энергии
        OID_FN_PQ_CFG_VOLTAGE_MIN_MAX_AVERAGING_PERIOD =
            2055, // Длительность окна усреднения при измерении и определении экстремумов напряжений
        OID_FN_PQ_CFG_CURRENT_MIN_MAX_AVERAGING_PERIOD =
            2056, // Длительность окна усреднения при измерении и определении экстремумов токов
        OID_FN_PQ_CFG_EVENTS_HYSTERESIS = 2057, // Гистерезис события
        OID_FN_PQ_CFG_RECORDING_START_MODE = 2058, // Режим запуска записи по расписанию
        /// <summary>
        /// The four schedule windows sit in pairs: start at 2059 + 2·(n−1) and stop one above it.
        /// Window 4 therefore gives 2065 and 2066.
        /// </summary>
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_START_1 = 2059, // Дата и время начала записи 1
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_STOP_1 = 2060, // Дата и время окончания записи 1
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_START_2 = 2061, // Дата и время начала записи 2
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_STOP_2 = 2062, // Дата и время окончания записи 2
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_START_3 = 2063, // Дата и время начала записи 3
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_STOP_3 = 2064, // Дата и время окончания записи 3
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_START_4 = 2065, // Дата и время начала записи 4
        OID_FN_PQ_CFG_SCHEDULE_DATETIME_STOP_4 = 2066, // Дата и время окончания записи 4
        /// <summary>
        /// The eight instantaneous-value recordings each take four consecutive numbers (format,
        /// duration, pretrigger, channel bitmap) starting at 2067 + 4·(n−1). Recording 8 starts at
        /// 2095 and ends at 2098.
        /// </summary>
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_1 = 2067, // Формат записи 1 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_1 = 2068, // Длительность записи 1 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_1 = 2069, // Предзапуск записи 1 мгновенных значений
        /// <summary>
        /// A bitmap of channels, so several channels can be chosen in one value.
        /// </summary>
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_1 = 2070, // Каналы записи 1 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_2 = 2071, // Формат записи 2 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_2 = 2072, // Длительность записи 2 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_2 = 2073, // Предзапуск записи 2 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_2 = 2074, // Каналы записи 2 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_3 = 2075, // Формат записи 3 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_3 = 2076, // Длительность записи 3 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_3 = 2077, // Предзапуск записи 3 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_3 = 2078, // Каналы записи 3 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_4 = 2079, // Формат записи 4 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_4 = 2080, // Длительность записи 4 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_4 = 2081, // Предзапуск записи 4 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_4 = 2082, // Каналы записи 4 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_5 = 2083, // Формат записи 5 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_5 = 2084, // Длительность записи 5 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_5 = 2085, // Предзапуск записи 5 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_5 = 2086, // Каналы записи 5 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_6 = 2087, // Формат записи 6 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_6 = 2088, // Длительность записи 6 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_6 = 2089, // Предзапуск записи 6 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_6 = 2090, // Каналы записи 6 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_7 = 2091, // Формат записи 7 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_7 = 2092, // Длительность записи 7 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_7 = 2093, // Предзапуск записи 7 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_7 = 2094, // Каналы записи 7 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_FORMAT_8 = 2095, // Формат записи 8 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_REC_DURATION_8 = 2096, // Длительность записи 8 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_PRETRIGGER_DURATION_8 = 2097, // Предзапуск записи 8 мгновенных значений
        OID_FN_PQ_CFG_WAVEFORM_CHANNELS_BITMAP_8 = 2098, // Каналы записи 8 мгновенных значений
        /// <summary>
        /// The eight RMS recordings use a stride of three (duration, pretrigger, channel bitmap)
        /// starting at 2099 + 3·(n−1). Recording 8 starts at 2120, and its bitmap at 2122 is the
        /// last entry before 2123.
        /// </summary>
        OID_FN_PQ_CFG_RMS12_REC_TIME_1 = 2099, // Длительность записи 1 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_1 = 2100, // Предзапуск записи 1 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_1 = 2101, // Каналы записи 1 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_2 = 2102, // Длительность записи 2 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_2 = 2103, // Предзапуск записи 2 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_2 = 2104, // Каналы записи 2 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_3 = 2105, // Длительность записи 3 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_3 = 2106, // Предзапуск записи 3 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_3 = 2107, // Каналы записи 3 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_4 = 2108, // Длительность записи 4 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_4 = 2109, // Предзапуск записи 4 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_4 = 2110, // Каналы записи 4 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_5 = 2111, // Длительность записи 5 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_5 = 2112, // Предзапуск записи 5 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_5 = 2113, // Каналы записи 5 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_6 = 2114, // Длительность записи 6 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_6 = 2115, // Предзапуск записи 6 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_6 = 2116, // Каналы записи 6 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_7 = 2117, // Длительность записи 7 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_7 = 2118, // Предзапуск записи 7 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_7 = 2119, // Каналы записи 7 действующих значений
        OID_FN_PQ_CFG_RMS12_REC_TIME_8 = 2120, // Длительность записи 8 действующих значений
        OID_FN_PQ_CFG_RMS12_PRETRIGGER_TIME_8 = 2121, // Предзапуск записи 8 действующих значений
        OID_FN_PQ_CFG_RMS12_CHANNELS_BITMAP_8 = 2122, // Каналы записи 8 действующих значений
        OID_FN_PQ_CFG_USER_AGGREGATION_WAVEFORM_DEFINITION =
            2123, // Определение границ интегрирования для записей мгновенных значений и записей RMS пользователя
        OID_FN_PQ_CFG_STD_AGGREGATION_WAVEFORM_DEFINITION =
            2124, // Определение границ интегрирования для записей мгновенных значений и записей RMS записи EN50160
        OID_FN_PQ_CFG_USER_AGGREGATION_WAVEFORM_ENABLE =
            2125, // Включение/отключение интегрирования записей мгновенных значений и RMS пользователя
        OID_FN_PQ_CFG_STD_AGGREGATION_WAVEFORM_ENABLE =
            2126, // Включение/отключение интегрирования записей мгновенных значений и RMS записи EN50160
        OID_FN_PQ_CFG_STD_TYPE = 2127, // Тип записи EN50160
        /// <summary>
        /// The number of harmonics used for THD, kept separate from the processing and recording
        /// counts at 2144–2150.
        /// </summary>
        OID_FN_PQ_CFG_THD_HARMONICS_NUM = 2128, // Количество гармоник для расчета коэффициента гармоник THD
        OID_FN_PQ_CFG_POWER_CALCULATION_METHOD = 2129, // Метод расчета мощностей
        OID_FN_PQ_CFG_PHASE_ROTATION = 2130, // Направление вращения фаз
        OID_FN_PQ_CFG_UNPE_CHANNEL_ENABLE = 2131, // Вычисление напряжения UN-PE
        OID_FN_PQ_CFG_CURRENT_CH4_ENABLE = 2132, // Включение/отключение измерений канала 4
        OID_FN_PQ_CFG_CURRENT_CH4_CALCULATED =
            2133, // Вычисление тока канала 4 для четырехпроводных систем сбора данных
        OID_FN_PQ_CFG_CURRENT_CH5_ENABLE = 2134, // Включение/отключение измерений канала 5
        OID_FN_PQ_CFG_CURRENT_CH5_CALCULATED =
            2135, // Вычисление тока канала 5 для пятипроводных систем сбора данных
        OID_FN_PQ_CFG_CURRENT_ZEROING_ENABLE = 2136, // Включение/отключение зановки нуля для токов
        OID_FN_PQ_CFG_CURRENT_ZEROING_THRESHOLD_IN_PERCENT =
            2137, // Порог занижения показания токового канала
        /// <summary>
        /// Inversion flags take 2137 + n, so channel 1 is 2138 and channel 5 is 2142.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_CH1_INVERT_ENABLE =
            2138, // Параметр, позволяющий инвертировать фазу сигнала тока канала 1
        OID_FN_PQ_CFG_CURRENT_CH2_INVERT_ENABLE =
            2139, // Параметр, позволяющий инвертировать фазу сигнала тока канала 2
        OID_FN_PQ_CFG_CURRENT_CH3_INVERT_ENABLE =
            2140, // Параметр, позволяющий инвертировать фазу сигнала тока канала 3
        OID_FN_PQ_CFG_CURRENT_CH4_INVERT_ENABLE =
            2141, // Параметр, позволяющий инвертировать фазу сигнала тока канала 4
        OID_FN_PQ_CFG_CURRENT_CH5_INVERT_ENABLE =
            2142, // Параметр, позволяющий инвертировать фазу сигнала тока канала 5
        OID_FN_PQ_CFG_FLICKER_LAMP = 2143, // Параметр, определяющий мощность лампы, используемой при расчете фликера
        OID_FN_PQ_CFG_HARMONICS_PROCESS_NUM =
            2144, // Параметр задает количество гармоник в анализируемом сигнале  для низкочастотных записей
        OID_FN_PQ_CFG_INTERHARMONICS_PROCESS_NUM =
            2145, // Параметр задает количество (с учетом дробной части) интергармоник для расчета
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_REC_NUM =
            2146, // Количество сохраняемых в записи гармоник напряжения с максимальным (эффективным) значением
        OID_FN_PQ_CFG_CURRENT_HARMONICS_REC_NUM =
            2147, // Количество сохраняемых в записи гармоник тока с максимальным (эффективным) значением
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_REC_NUM =
            2148, // Количество сохраняемых в записи интергармоник напряжения с максимальным (эффективным) значением
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_REC_NUM =
            2149, // Количество сохраняемых в записи интергармоник тока с максимальным (эффективным) значением
        OID_FN_PQ_CFG_HARMONICS_ANGLES_UI_REC_NUM =
            2150, // Количество сохраняемых в записи углов между основными гармониками напряжения и тока
        /// <summary>
        /// The comment limits this setting to PQM-750 devices.
        /// </summary>
        OID_FN_PQ_CFG_PLL_OK_SIGNAL_LEVEL_THRESHOLD_IN_VOLTS =
            2151, // Пороговая амплитуда для захвата токового сигнала для приборов PQM-750
        /// <summary>
        /// The comment names both PQM-750 and PQM-700 for the FactorK coefficients at 2152 and
        /// 2153. The FactorK event itself is at 2361–2362.
        /// </summary>
        OID_FN_PQ_CFG_FACTORK_E_COEFFICIENT =
            2152, // Коэффициент E для вычисления FactorK для приборов PQM-750 / PQM-700
        OID_FN_PQ_CFG_FACTORK_Q_COEFFICIENT =
            2153, // Коэффициент Q для вычисления FactorK для приборов PQM-750 / PQM-700
        OID_FN_PQ_CFG_USER_DATA_MEMORY_MODEL =
            2154, // Размещение пользовательских записей в библиотеке записей
        OID_FN_PQ_CFG_STD_DATA_MEMORY_MODEL = 2155, // Размещение стандартных записей в библиотеке записей
        OID_FN_PQ_CFG_ENERGY_DATA_MEMORY_MODEL = 2156, // Размещение записей энергии в библиотеке записей
        OID_FN_PQ_CFG_USER_DATA_HISTORY_IN_DAYS = 2157, // Срок хранения пользовательских записей
        OID_FN_PQ_CFG_STD_DATA_HISTORY_IN_DAYS = 2158, // Срок хранения стандартных записей
        OID_FN_PQ_CFG_ENERGY_DATA_HISTORY_IN_DAYS = 2159, // Срок хранения записей энергии
        /// <summary>
        /// Imported fundamental angles take 2159 + n, so channel 5 is 2164.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_CH1_FUND_ANGLE_EXT =
            2160, // Фазовый угол основной гармоники тока 1-ой фазы для случая импортируемого значения
        OID_FN_PQ_CFG_CURRENT_CH2_FUND_ANGLE_EXT =
            2161, // Фазовый угол основной гармоники тока 2-ой фазы для случая импортируемого значения
        OID_FN_PQ_CFG_CURRENT_CH3_FUND_ANGLE_EXT =
            2162, // Фазовый угол основной гармоники тока 3-ей фазы для случая импортируемого значения
        OID_FN_PQ_CFG_CURRENT_CH4_FUND_ANGLE_EXT =
            2163, // Фазовый угол основной гармоники тока 4-ой фазы для случая импортируемого значения
        OID_FN_PQ_CFG_CURRENT_CH5_FUND_ANGLE_EXT =
            2164, // Фазовый угол основной гармоники тока 5-ой фазы для случая импортируемого значения

        /// <summary>
        /// From here on most user events follow one pattern: a _REC_OPT switch, then its MIN and/or
        /// MAX thresholds in the numbers just after it.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_RMS_USER_REC_OPT =
            2165, // Обнаружение пользовательского события по действующему значению напряжения
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_USER_DIP =
            2166, // Пороговое занижение для пользовательского события по действующему значению напряжения
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_USER_SWELL =
            2167, // Пороговое завышение для пользовательского события по действующему значению напряжения
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_USER_INTERRUPTION =
            2168, // Пороговое завышение для пользовательского события прерывания по действующему значению напряжения
        /// <summary>
        /// Channels 4 and 5 get their own voltage limits, separate from the shared dip, swell and
        /// interruption thresholds above.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_MAX_CH4 =
            2169, // Максимально возможное пороговое завышение для действующего значения напряжения для 4-го канала
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_MAX_CH5 =
            2170, // Максимально возможное пороговое завышение для действующего значения напряжения для 5-го канала
        OID_FN_PQ_CFG_CURRENT_RMS_REC_OPT =
            2171, // Обнаружение пользовательского события по действующему значению тока
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MIN =
            2172, // Пороговое занижение для пользовательского события по действующему значению тока
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MAX =
            2173, // Пороговое завышение для пользовательского события по действующему значению тока
        /// <summary>
        /// Channels 4 and 5 have current thresholds apart from the shared MIN/MAX at 2172–2173.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MIN_CH4 =
            2174, // Пороговое занижение для пользовательского события по действующему значению тока для 4-го канала
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MAX_CH4 =
            2175, // Пороговое завышение для пользовательского события по действующему значению тока для 4-го канала
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MIN_CH5 =
            2176, // Пороговое занижение для пользовательского события по действующему значению тока для 5-го канала
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MAX_CH5 =
            2177, // Пороговое завышение для пользовательского события по действующему значению тока для 5-го канала
        /// <summary>
        /// _NS and _DNS are thresholds for the zero- and negative-sequence currents, following the
        /// channel 5 pair.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MIN_NS =
            2178, // Нижнее пороговое занижение для тока нулевой последовательности
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MAX_NS =
            2179, // Верхнее пороговое завышение для тока нулевой последовательности
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MIN_DNS =
            2180, // Нижнее пороговое занижение для тока обратной последовательности
        OID_FN_PQ_CFG_CURRENT_RMS_EVENT_THRESHOLD_MAX_DNS =
            2181, // Верхнее пороговое завышение для тока обратной последовательности
        OID_FN_PQ_CFG_VOLTAGE_CREST_FACTOR_REC_OPT =
            2182, // Обнаружение пользовательского события по пик-фактору напряжения
        OID_FN_PQ_CFG_VOLTAGE_CREST_FACTOR_EVENT_THRESHOLD_MIN =
            2183, // Пороговое занижение для пользовательского события по пик-фактору напряжения
        OID_FN_PQ_CFG_VOLTAGE_CREST_FACTOR_EVENT_THRESHOLD_MAX =
            2184, // Пороговое завышение для пользовательского события по пик-фактору напряжения
        OID_FN_PQ_CFG_CURRENT_CREST_FACTOR_REC_OPT =
            2185, // Обнаружение пользовательского события по пик-фактору тока
        OID_FN_PQ_CFG_CURRENT_CREST_FACTOR_EVENT_THRESHOLD_MIN =
            2186, // Пороговое занижение для пользовательского события по пик-фактору тока
        OID_FN_PQ_CFG_CURRENT_CREST_FACTOR_EVENT_THRESHOLD_MAX =
            2187, // Пороговое завышение для пользовательского события по пик-фактору тока
        OID_FN_PQ_CFG_FREQUENCY_REC_OPT = 2188, // Обнаружение пользовательского события по частоте сигнала
        OID_FN_PQ_CFG_FREQUENCY_EVENT_THRESHOLD_MIN =
            2189, // Пороговое занижение для пользовательского события по частоте сигнала
        OID_FN_PQ_CFG_FREQUENCY_EVENT_THRESHOLD_MAX =
            2190, // Пороговое завышение для пользовательского события по частоте сигнала
        OID_FN_PQ_CFG_ACTIVE_POWER_REC_OPT =
            2191, // Обнаружение пользовательского события по активной мощности (по модулю)
        OID_FN_PQ_CFG_ACTIVE_POWER_EVENT_THRESHOLD_MIN =
            2192, // Пороговое занижение для пользовательского события по активной мощности (по модулю)
        OID_FN_PQ_CFG_ACTIVE_POWER_EVENT_THRESHOLD_MAX =
            2193, // Пороговое завышение для пользовательского события по активной мощности (по модулю)
        OID_FN_PQ_CFG_ACTIVE_POWER_PLUS_REC_OPT =
            2194, // Обнаружение пользовательского события по активной мощности +
        OID_FN_PQ_CFG_ACTIVE_POWER_PLUS_EVENT_THRESHOLD_MIN =
            2195, // Пороговое занижение для пользовательского события по активной мощности +
        OID_FN_PQ_CFG_ACTIVE_POWER_PLUS_EVENT_THRESHOLD_MAX =
            2196, // Пороговое завышение для пользовательского события по активной мощности +
        OID_FN_PQ_CFG_ACTIVE_POWER_MINUS_REC_OPT =
            2197, // Обнаружение пользовательского события по активной мощности -
        OID_FN_PQ_CFG_ACTIVE_POWER_MINUS_EVENT_THRESHOLD_MIN =
            2198, // Пороговое занижение для пользовательского события по активной мощности -
        OID_FN_PQ_CFG_ACTIVE_POWER_MINUS_EVENT_THRESHOLD_MAX =
            2199, // Пороговое завышение для пользовательского события по активной мощности -
        OID_FN_PQ_CFG_ACTIVE_POWER_FUNDAMENTAL_REC_OPT =
            2200, // Обнаружение пользовательского события по активной мощности основной гармоники
        OID_FN_PQ_CFG_ACTIVE_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MIN =
            2201, // Пороговое занижение для пользовательского события по активной мощности основной гармоники
        OID_FN_PQ_CFG_ACTIVE_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MAX =
            2202, // Пороговое завышение для пользовательского события по активной мощности основной гармоники
        OID_FN_PQ_CFG_REACTIVE_POWER_REC_OPT =
            2203, // Обнаружение пользовательского события по реактивной мощности (по модулю)
        OID_FN_PQ_CFG_REACTIVE_POWER_EVENT_THRESHOLD_MIN =
            2204, // Пороговое занижение для пользовательского события по реактивной мощности (по модулю)
        OID_FN_PQ_CFG_REACTIVE_POWER_EVENT_THRESHOLD_MAX =
            2205, // Пороговое завышение для пользовательского события по реактивной мощности (по модулю)
        OID_FN_PQ_CFG_REACTIVE_POWER_FUNDAMENTAL_REC_OPT =
            2206, // Обнаружение пользовательского события по реактивной мощности основной гармоники
        OID_FN_PQ_CFG_REACTIVE_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MIN =
            2207, // Пороговое занижение для пользовательского события по реактивной мощности основной гармоники
        OID_FN_PQ_CFG_REACTIVE_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MAX =
            2208, // Пороговое завышение для пользовательского события по реактивной мощности основной гармоники
        OID_FN_PQ_CFG_REACTIVE_POWER_BUDEANU_REC_OPT =
            2209, // Обнаружение пользовательского события по реактивной мощности (Будяну)
        OID_FN_PQ_CFG_REACTIVE_POWER_BUDEANU_EVENT_THRESHOLD_MIN =
            2210, // Пороговое занижение для пользовательского события по реактивной мощности (Будяну)
        OID_FN_PQ_CFG_REACTIVE_POWER_BUDEANU_EVENT_THRESHOLD_MAX =
            2211, // Пороговое завышение для пользовательского события по реактивной мощности (Будяну)
        OID_FN_PQ_CFG_APPARENT_POWER_REC_OPT = 2212, // Обнаружение пользовательского события по полной мощности
        OID_FN_PQ_CFG_APPARENT_POWER_EVENT_THRESHOLD_MIN =
            2213, // Пороговое занижение для пользовательского события по полной мощности
        OID_FN_PQ_CFG_APPARENT_POWER_EVENT_THRESHOLD_MAX =
            2214, // Пороговое завышение для пользовательского события по полной мощности
        OID_FN_PQ_CFG_APPARENT_POWER_FUNDAMENTAL_REC_OPT =
            2215, // Обнаружение пользовательского события по полной мощности основной гармоники
        OID_FN_PQ_CFG_APPARENT_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MIN =
            2216, // Пороговое занижение для пользовательского события по полной мощности основной гармоники
        OID_FN_PQ_CFG_APPARENT_POWER_FUNDAMENTAL_EVENT_THRESHOLD_MAX =
            2217, // Пороговое завышение для пользовательского события по полной мощности основной гармоники
        OID_FN_PQ_CFG_APPARENT_POWER_NONFUNDAMENTAL_REC_OPT =
            2218, // Обнаружение пользовательского события по полной мощности искажений
        OID_FN_PQ_CFG_APPARENT_POWER_NONFUNDAMENTAL_EVENT_THRESHOLD_MIN =
            2219, // Пороговое занижение для пользовательского события по полной мощности искажений
        OID_FN_PQ_CFG_APPARENT_POWER_NONFUNDAMENTAL_EVENT_THRESHOLD_MAX =
            2220, // Пороговое завышение для пользовательского события по полной мощности искажений
        OID_FN_PQ_CFG_DISTORTION_POWER_BUDEANU_REC_OPT =
            2221, // Обнаружение пользовательского события по мощности искажений (Будяну)
        OID_FN_PQ_CFG_DISTORTION_POWER_BUDEANU_EVENT_THRESHOLD_MIN =
            2222, // Пороговое занижение для пользовательского события по мощности искажений (Будяну)
        OID_FN_PQ_CFG_DISTORTION_POWER_BUDEANU_EVENT_THRESHOLD_MAX =
            2223, // Пороговое завышение для пользовательского события по мощности искажений (Будяну)
        /// <summary>
        /// The two-quadrant power factor setting has a single MIN/MAX pair. The four-quadrant form
        /// from 2227 has one switch and then eight thresholds, a MIN/MAX pair for each quadrant
        /// from 1 to 4: quadrant q MIN is 2228 + 2·(q−1), so quadrant 4 MIN is 2234.
        /// </summary>
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_REC_OPT =
            2224, // Обнаружение пользовательского события по коэффициенту мощности смещения (cos)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_EVENT_THRESHOLD_MIN =
            2225, // Пороговое занижение для пользовательского события по коэффициенту мощности смещения (cos) (2-х квадрантное)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_EVENT_THRESHOLD_MAX =
            2226, // Пороговое завышение для пользовательского события по коэффициенту мощности смещения (cos) (2-х квадрантное)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_4Q_REC_OPT =
            2227, // Обнаружение пользовательского события по коэффициенту мощности смещения (cos) (4-х квадрантное)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT1_EVENT_THRESHOLD_MIN =
            2228, // Пороговое занижение для пользовательского события по коэффициенту мощности смещения (cos) (1 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT1_EVENT_THRESHOLD_MAX =
            2229, // Пороговое завышение для пользовательского события по коэффициенту мощности смещения (cos) (1 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT2_EVENT_THRESHOLD_MIN =
            2230, // Пороговое занижение для пользовательского события по коэффициенту мощности смещения (cos) (2 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT2_EVENT_THRESHOLD_MAX =
            2231, // Пороговое завышение для пользовательского события по коэффициенту мощности смещения (cos) (2 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT3_EVENT_THRESHOLD_MIN =
            2232, // Пороговое занижение для пользовательского события по коэффициенту мощности смещения (cos) (3 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT3_EVENT_THRESHOLD_MAX =
            2233, // Пороговое завышение для пользовательского события по коэффициенту мощности смещения (cos) (3 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT4_EVENT_THRESHOLD_MIN =
            2234, // Пороговое занижение для пользовательского события по коэффициенту мощности смещения (cos) (4 квадрант)
        OID_FN_PQ_CFG_DISPLACEMENT_POWER_FACTOR_QUADRANT4_EVENT_THRESHOLD_MAX =
            2235, // Пороговое завышение для пользовательского события по коэффициенту мощности смещения (cos) (4 квадрант)
        OID_FN_PQ_CFG_POWER_FACTOR_REC_OPT = 2236, // Обнаружение пользовательского события по общему PF (2-х квадр.)
        OID_FN_PQ_CFG_POWER_FACTOR_EVENT_THRESHOLD_MIN =
            2237, // Пороговое занижение для пользовательского события по общему PF (2-х квадр.)
        OID_FN_PQ_CFG_POWER_FACTOR_EVENT_THRESHOLD_MAX =
            2238, // Пороговое завышение для пользовательского события по общему PF (2-х квадр.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_REC_OPT =
            2239, // Обнаружение пользовательского события по PF основной гармоники
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_EVENT_THRESHOLD_MIN =
            2240, // Пороговое занижение для пользовательского события по PF основной гармоники
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_EVENT_THRESHOLD_MAX =
            2241, // Пороговое завышение для пользовательского события по PF основной гармоники
        /// <summary>
        /// Unlike its neighbours this comment does not say "Обнаружение", but it plays the same
        /// switch role for the four-quadrant PF group that follows, with quadrant q MIN at 2243 +
        /// 2·(q−1).
        /// </summary>
        OID_FN_PQ_CFG_POWER_FACTOR_4Q_REC_OPT = 2242, // Признак генерации пользовательского события по общему PF
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT1_EVENT_THRESHOLD_MIN =
            2243, // Пороговое занижение для пользовательского события по общему PF (1 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT1_EVENT_THRESHOLD_MAX =
            2244, // Пороговое завышение для пользовательского события по общему PF (1 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT2_EVENT_THRESHOLD_MIN =
            2245, // Пороговое занижение для пользовательского события по общему PF (2 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT2_EVENT_THRESHOLD_MAX =
            2246, // Пороговое завышение для пользовательского события по общему PF (2 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT3_EVENT_THRESHOLD_MIN =
            2247, // Пороговое занижение для пользовательского события по общему PF (3 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT3_EVENT_THRESHOLD_MAX =
            2248, // Пороговое завышение для пользовательского события по общему PF (3 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT4_EVENT_THRESHOLD_MIN =
            2249, // Пороговое занижение для пользовательского события по общему PF (4 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_QUADRANT4_EVENT_THRESHOLD_MAX =
            2250, // Пороговое завышение для пользовательского события по общему PF (4 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_4Q_REC_OPT =
            2251, // Обнаружение пользовательского события по PF основной гармоники (4-х квадрантное)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT1_EVENT_THRESHOLD_MIN =
            2252, // Пороговое занижение для пользовательского события по PF основной гармоники (1 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT1_EVENT_THRESHOLD_MAX =
            2253, // Пороговое завышение для пользовательского события по PF основной гармоники (1 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT2_EVENT_THRESHOLD_MIN =
            2254, // Пороговое занижение для пользовательского события по PF основной гармоники (2 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT2_EVENT_THRESHOLD_MAX =
            2255, // Пороговое завышение для пользовательского события по PF основной гармоники (2 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT3_EVENT_THRESHOLD_MIN =
            2256, // Пороговое занижение для пользовательского события по PF основной гармоники (3 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT3_EVENT_THRESHOLD_MAX =
            2257, // Пороговое завышение для пользовательского события по PF основной гармоники (3 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT4_EVENT_THRESHOLD_MIN =
            2258, // Пороговое занижение для пользовательского события по PF основной гармоники (4 кв.)
        OID_FN_PQ_CFG_POWER_FACTOR_FUNDAMENTAL_QUADRANT4_EVENT_THRESHOLD_MAX =
            2259, // Пороговое завышение для пользовательского события по PF основной гармоники (4 кв.)
        /// <summary>
        /// tg has no two-quadrant form, only the four-quadrant switch with MIN/MAX per quadrant
        /// from 2261 to 2268.
        /// </summary>
        OID_FN_PQ_CFG_TANGENT_4Q_REC_OPT = 2260, // Обнаружение пользовательского события по тангенсу tg
        OID_FN_PQ_CFG_TANGENT_QUADRANT1_EVENT_THRESHOLD_MIN =
            2261, // Пороговое занижение для пользовательского события по тангенсу tg (1 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT1_EVENT_THRESHOLD_MAX =
            2262, // Пороговое завышение для пользовательского события по тангенсу tg (1 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT2_EVENT_THRESHOLD_MIN =
            2263, // Пороговое занижение для пользовательского события по тангенсу tg (2 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT2_EVENT_THRESHOLD_MAX =
            2264, // Пороговое завышение для пользовательского события по тангенсу tg (2 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT3_EVENT_THRESHOLD_MIN =
            2265, // Пороговое занижение для пользовательского события по тангенсу tg (3 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT3_EVENT_THRESHOLD_MAX =
            2266, // Пороговое завышение для пользовательского события по тангенсу tg (3 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT4_EVENT_THRESHOLD_MIN =
            2267, // Пороговое занижение для пользовательского события по тангенсу tg (4 кв.)
        OID_FN_PQ_CFG_TANGENT_QUADRANT4_EVENT_THRESHOLD_MAX =
            2268, // Пороговое завышение для пользовательского события по тангенсу tg (4 кв.)
        /// <summary>
        /// The energy events have MAX thresholds only, with no MIN, unlike the power events above.
        /// </summary>
        OID_FN_PQ_CFG_ACTIVE_ENERGY_REC_OPT =
            2269, // Обнаружение пользовательского события по активной энергии (по модулю)
        OID_FN_PQ_CFG_ACTIVE_ENERGY_PLUS_EVENT_THRESHOLD_MAX =
            2270, // Пороговое завышение для пользовательского события по активной энергии +
        OID_FN_PQ_CFG_ACTIVE_ENERGY_MINUS_EVENT_THRESHOLD_MAX =
            2271, // Пороговое завышение для пользовательского события по активной энергии -
        /// <summary>
        /// A four-quadrant energy group takes five numbers: the switch plus one MAX for each
        /// quadrant (2273–2276).
        /// </summary>
        OID_FN_PQ_CFG_REACTIVE_ENERGY_4Q_REC_OPT =
            2272, // Обнаружение пользовательского события по реактивной энергии (4-х квадрантное)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_QUADRANT1_EVENT_THRESHOLD_MAX =
            2273, // Пороговое завышение для пользовательского события по реактивной энергии (1 кв.)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_QUADRANT2_EVENT_THRESHOLD_MAX =
            2274, // Пороговое завышение для пользовательского события по реактивной энергии (2 кв.)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_QUADRANT3_EVENT_THRESHOLD_MAX =
            2275, // Пороговое завышение для пользовательского события по реактивной энергии (3 кв.)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_QUADRANT4_EVENT_THRESHOLD_MAX =
            2276, // Пороговое завышение для пользовательского события по реактивной энергии (4 кв.)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_BUDEANU_4Q_REC_OPT =
            2277, // Обнаружение пользовательского события по реактивной энергии (4-х квадрантное) (Будяну)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_BUDEANU_QUADRANT1_EVENT_THRESHOLD_MAX =
            2278, // Пороговое завышение для пользовательского события по реактивной энергии (1 кв.) (Будяну)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_BUDEANU_QUADRANT2_EVENT_THRESHOLD_MAX =
            2279, // Пороговое завышение для пользовательского события по реактивной энергии (2 кв.)  (Будяну)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_BUDEANU_QUADRANT3_EVENT_THRESHOLD_MAX =
            2280, // Пороговое завышение для пользовательского события по реактивной энергии (3 кв.)  (Будяну)
        OID_FN_PQ_CFG_REACTIVE_ENERGY_BUDEANU_QUADRANT4_EVENT_THRESHOLD_MAX =
            2281, // Пороговое завышение для пользовательского события по реактивной энергии (4 кв.)  (Будяну)
        OID_FN_PQ_CFG_APPARENT_ENERGY_REC_OPT = 2282, // Обнаружение пользовательского события по полной энергии
        OID_FN_PQ_CFG_APPARENT_ENERGY_EVENT_THRESHOLD_MAX =
            2283, // Пороговое завышение для пользовательского события по полной энергии
        /// <summary>
        /// The ten voltage harmonic slots alternate threshold and order. Slot k threshold is 2285 +
        /// 2·(k−1) and its order is one above, so slot 10 gives 2303 and 2304.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_REC_OPT =
            2284, // Обнаружение пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_1_THRESHOLD_MAX =
            2285, // Первое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_1_ORDER =
            2286, // Номер первой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_2_THRESHOLD_MAX =
            2287, // Второе максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_2_ORDER =
            2288, // Номер второй гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_3_THRESHOLD_MAX =
            2289, // Третье максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_3_ORDER =
            2290, // Номер третьей гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_4_THRESHOLD_MAX =
            2291, // Четвертое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_4_ORDER =
            2292, // Номер четвертой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_5_THRESHOLD_MAX =
            2293, // Пятое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_5_ORDER =
            2294, // Номер пятой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_6_THRESHOLD_MAX =
            2295, // Шестое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_6_ORDER =
            2296, // Номер шестой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_7_THRESHOLD_MAX =
            2297, // Седьмое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_7_ORDER =
            2298, // Номер седьмой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_8_THRESHOLD_MAX =
            2299, // Восьмое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_8_ORDER =
            2300, // Номер восьмой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_9_THRESHOLD_MAX =
            2301, // Девятое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_9_ORDER =
            2302, // Номер девятой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_10_THRESHOLD_MAX =
            2303, // Десятое максимальное пороговое завышение для пользовательского события по гармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_EVENT_10_ORDER =
            2304, // Номер десятой гармоники напряжения для события по неизвестному порядку гармоники напряжения
        /// <summary>
        /// The current harmonic slots follow the same alternating layout from 2306, so slot 10 is
        /// 2324/2325.
        /// </summary>
        OID_FN_PQ_CFG_CURRENT_HARMONICS_REC_OPT =
            2305, // Обнаружение пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_1_THRESHOLD_MAX =
            2306, // Первое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_1_ORDER =
            2307, // Номер первой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_2_THRESHOLD_MAX =
            2308, // Второе максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_2_ORDER =
            2309, // Номер второй гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_3_THRESHOLD_MAX =
            2310, // Третье максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_3_ORDER =
            2311, // Номер третьей гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_4_THRESHOLD_MAX =
            2312, // Четвертое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_4_ORDER =
            2313, // Номер четвертой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_5_THRESHOLD_MAX =
            2314, // Пятое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_5_ORDER =
            2315, // Номер пятой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_6_THRESHOLD_MAX =
            2316, // Шестое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_6_ORDER =
            2317, // Номер шестой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_7_THRESHOLD_MAX =
            2318, // Седьмое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_7_ORDER =
            2319, // Номер седьмой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_8_THRESHOLD_MAX =
            2320, // Восьмое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_8_ORDER =
            2321, // Номер восьмой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_9_THRESHOLD_MAX =
            2322, // Девятое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_9_ORDER =
            2323, // Номер девятой гармоники тока для события по неизвестному порядку гармоники тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_10_THRESHOLD_MAX =
            2324, // Десятое максимальное пороговое завышение для пользовательского события по гармоникам тока
        OID_FN_PQ_CFG_CURRENT_HARMONICS_EVENT_10_ORDER =
            2325, // Номер десятой гармоники тока для события по неизвестному порядку гармоники тока
        /// <summary>
        /// These angle and harmonic-power switches have no threshold numbers of their own here.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_HARMONICS_ANGLES_REC_OPT =
            2326, // Обнаружение пользовательского события по углам между основными гармониками напряжения
        OID_FN_PQ_CFG_CURRENT_HARMONICS_ANGLES_REC_OPT =
            2327, // Обнаружение пользовательского события по углам между основными гармониками тока
        OID_FN_PQ_CFG_HARMONICS_ANGLES_UI_REC_OPT =
            2328, // Обнаружение пользовательского события по углам между основными гармониками напряжения и тока
        OID_FN_PQ_CFG_ACTIVE_POWER_HARMONICS_REC_OPT =
            2329, // Обнаружение пользовательского события по активной энергии гармоник (по модулю)
        OID_FN_PQ_CFG_REACTIVE_POWER_HARMONICS_REC_OPT =
            2330, // Обнаружение пользовательского события по реактивной энергии гармоник
        OID_FN_PQ_CFG_VOLTAGE_DC_REC_OPT = 2331, // Обнаружение пользовательского события по постоянному напряжению
        OID_FN_PQ_CFG_VOLTAGE_DC_EVENT_THRESHOLD_MIN =
            2332, // Пороговое занижение для пользовательского события по постоянному напряжению
        OID_FN_PQ_CFG_VOLTAGE_DC_EVENT_THRESHOLD_MAX =
            2333, // Пороговое завышение для пользовательского события по постоянному напряжению
        /// <summary>
        /// The P2P pair follows the plain DC pair, so the voltage DC group takes five numbers while
        /// the current DC group at 2336 takes three.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_DC_P2P_EVENT_THRESHOLD_MIN =
            2334, // Пороговое занижение для пользовательского события по постоянной составляющей напряжения
        OID_FN_PQ_CFG_VOLTAGE_DC_P2P_EVENT_THRESHOLD_MAX =
            2335, // Пороговое завышение для пользовательского события по постоянной составляющей напряжения
        OID_FN_PQ_CFG_CURRENT_DC_REC_OPT = 2336, // Обнаружение пользовательского события по постоянному току
        OID_FN_PQ_CFG_CURRENT_DC_EVENT_THRESHOLD_MIN =
            2337, // Пороговое занижение для пользовательского события по постоянному току
        OID_FN_PQ_CFG_CURRENT_DC_EVENT_THRESHOLD_MAX =
            2338, // Пороговое завышение для пользовательского события по постоянному току
        OID_FN_PQ_CFG_VOLTAGE_THDF_REC_OPT =
            2339, // Обнаружение пользовательского события по основному коэффициенту гармонических искажений напряжения
        OID_FN_PQ_CFG_VOLTAGE_THDF_THRESHOLD_MAX =
            2340, // Пороговое завышение для пользовательского события по основному коэффициенту гармонических искажений напряжения
        OID_FN_PQ_CFG_VOLTAGE_THDR_REC_OPT =
            2341, // Обнаружение пользовательского события по единому коэффициенту гармонических искажений напряжения
        OID_FN_PQ_CFG_VOLTAGE_THDR_THRESHOLD_MAX =
            2342, // Пороговое завышение для пользовательского события по единому коэффициенту гармонических искажений напряжения
        OID_FN_PQ_CFG_VOLTAGE_THD0_REC_OPT =
            2343, // Обнаружение пользовательского события по коэффициенту гармонических искажений напряжения нулевой последовательности
        OID_FN_PQ_CFG_VOLTAGE_THD0_THRESHOLD_MAX =
            2344, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений напряжения нулевой последовательности
        OID_FN_PQ_CFG_VOLTAGE_THD1_REC_OPT =
            2345, // Обнаружение пользовательского события по коэффициенту гармонических искажений напряжения прямой последовательности
        OID_FN_PQ_CFG_VOLTAGE_THD1_THRESHOLD_MAX =
            2346, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений напряжения прямой последовательности
        OID_FN_PQ_CFG_VOLTAGE_THD2_REC_OPT =
            2347, // Обнаружение пользовательского события по коэффициенту гармонических искажений напряжения обратной последовательности
        OID_FN_PQ_CFG_VOLTAGE_THD2_THRESHOLD_MAX =
            2348, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений напряжения обратной последовательности
        OID_FN_PQ_CFG_CURRENT_THDF_REC_OPT =
            2349, // Обнаружение пользовательского события по основному коэффициенту гармонических искажений тока
        OID_FN_PQ_CFG_CURRENT_THDF_THRESHOLD_MAX =
            2350, // Пороговое завышение для пользовательского события по основному коэффициенту гармонических искажений тока
        OID_FN_PQ_CFG_CURRENT_THDR_REC_OPT =
            2351, // Обнаружение пользовательского события по единому коэффициенту гармонических искажений тока
        OID_FN_PQ_CFG_CURRENT_THDR_THRESHOLD_MAX =
            2352, // Пороговое завышение для пользовательского события по единому коэффициенту гармонических искажений тока
        OID_FN_PQ_CFG_CURRENT_THD0_REC_OPT =
            2353, // Обнаружение пользовательского события по коэффициенту гармонических искажений тока нулевой последовательности
        OID_FN_PQ_CFG_CURRENT_THD0_THRESHOLD_MAX =
            2354, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений тока нулевой последовательности
        OID_FN_PQ_CFG_CURRENT_THD1_REC_OPT =
            2355, // Обнаружение пользовательского события по коэффициенту гармонических искажений тока прямой последовательности
        OID_FN_PQ_CFG_CURRENT_THD1_THRESHOLD_MAX =
            2356, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений тока прямой последовательности
        OID_FN_PQ_CFG_CURRENT_THD2_REC_OPT =
            2357, // Обнаружение пользовательского события по коэффициенту гармонических искажений тока обратной последовательности
        OID_FN_PQ_CFG_CURRENT_THD2_THRESHOLD_MAX =
            2358, // Пороговое завышение для пользовательского события по коэффициенту гармонических искажений тока обратной последовательности
        OID_FN_PQ_CFG_KFACTOR_REC_OPT = 2359, // Обнаружение пользовательского события по K-фактору
        OID_FN_PQ_CFG_KFACTOR_THRESHOLD_MAX =
            2360, // Пороговое завышение для пользовательского события по К-фактору
        OID_FN_PQ_CFG_FACTORK_REC_OPT = 2361, // Обнаружение пользовательского события по FactorK
        OID_FN_PQ_CFG_FACTORK_THRESHOLD_MAX =
            2362, // Пороговое завышение для пользовательского события по FactorK
        OID_FN_PQ_CFG_VOLTAGE_UNBALANCE_REC_OPT =
            2363, // Обнаружение пользовательского события по коэффициенту несимметрии напряжения
        OID_FN_PQ_CFG_VOLTAGE_UNBALANCE_THRESHOLD_MAX =
            2364, // Пороговое завышение для пользовательского события по коэффициенту несимметрии напряжения
        OID_FN_PQ_CFG_CURRENT_UNBALANCE_REC_OPT =
            2365, // Обнаружение пользовательского события по коэффициенту несимметрии тока
        OID_FN_PQ_CFG_CURRENT_UNBALANCE_THRESHOLD_MAX =
            2366, // Пороговое завышение для пользовательского события по коэффициенту несимметрии тока
        OID_FN_PQ_CFG_FLICKER_PST_REC_OPT = 2367, // Обнаружение пользовательского события по PST
        OID_FN_PQ_CFG_FLICKER_PST_THRESHOLD_MAX =
            2368, // Пороговое завышение для пользовательского события по PST
        OID_FN_PQ_CFG_FLICKER_PLT_REC_OPT = 2369, // Обнаружение пользовательского события по PLT
        OID_FN_PQ_CFG_FLICKER_PLT_THRESHOLD_MAX =
            2370, // Пороговое завышение для пользовательского события по PLT
        /// <summary>
        /// Interharmonic slots use the same alternating threshold/order layout as the harmonic
        /// slots. Voltage slot k threshold is 2372 + 2·(k−1) (slot 10: 2390/2391), and current
        /// starts at 2393 (slot 10: 2411/2412).
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_REC_OPT =
            2371, // Обнаружение пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_1_THRESHOLD_MAX =
            2372, // Первое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_1_ORDER =
            2373, // Номер первой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_2_THRESHOLD_MAX =
            2374, // Второе максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_2_ORDER =
            2375, // Номер второй интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_3_THRESHOLD_MAX =
            2376, // Третье максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_3_ORDER =
            2377, // Номер третьей интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_4_THRESHOLD_MAX =
            2378, // Четвертое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_4_ORDER =
            2379, // Номер четвертой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_5_THRESHOLD_MAX =
            2380, // Пятое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_5_ORDER =
            2381, // Номер пятой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_6_THRESHOLD_MAX =
            2382, // Шестое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_6_ORDER =
            2383, // Номер шестой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_7_THRESHOLD_MAX =
            2384, // Седьмое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_7_ORDER =
            2385, // Номер седьмой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_8_THRESHOLD_MAX =
            2386, // Восьмое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_8_ORDER =
            2387, // Номер восьмой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_9_THRESHOLD_MAX =
            2388, // Девятое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_9_ORDER =
            2389, // Номер девятой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_10_THRESHOLD_MAX =
            2390, // Десятое максимальное пороговое завышение для пользовательского события по интергармоникам напряжения
        OID_FN_PQ_CFG_VOLTAGE_INTERHARMONICS_EVENT_10_ORDER =
            2391, // Номер десятой интергармоники напряжения для события по неизвестному порядку интергармоники напряжения
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_REC_OPT =
            2392, // Обнаружение пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_1_THRESHOLD_MAX =
            2393, // Первое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_1_ORDER =
            2394, // Номер первой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_2_THRESHOLD_MAX =
            2395, // Второе максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_2_ORDER =
            2396, // Номер второй интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_3_THRESHOLD_MAX =
            2397, // Третье максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_3_ORDER =
            2398, // Номер третьей интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_4_THRESHOLD_MAX =
            2399, // Четвертое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_4_ORDER =
            2400, // Номер четвертой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_5_THRESHOLD_MAX =
            2401, // Пятое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_5_ORDER =
            2402, // Номер пятой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_6_THRESHOLD_MAX =
            2403, // Шестое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_6_ORDER =
            2404, // Номер шестой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_7_THRESHOLD_MAX =
            2405, // Седьмое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_7_ORDER =
            2406, // Номер седьмой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_8_THRESHOLD_MAX =
            2407, // Восьмое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_8_ORDER =
            2408, // Номер восьмой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_9_THRESHOLD_MAX =
            2409, // Девятое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_9_ORDER =
            2410, // Номер девятой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_10_THRESHOLD_MAX =
            2411, // Десятое максимальное пороговое завышение для пользовательского события по интергармоникам тока
        OID_FN_PQ_CFG_CURRENT_INTERHARMONICS_EVENT_10_ORDER =
            2412, // Номер десятой интергармоники тока для события по неизвестному порядку интергармоники тока
        OID_FN_PQ_CFG_VOLTAGE_TIDF_REC_OPT =
            2413, // Обнаружение пользовательского события по основному коэффициенту гармонических искажений напряжения с учетом интергармоник
        OID_FN_PQ_CFG_VOLTAGE_TIDF_THRESHOLD_MAX =
            2414, // Пороговое завышение для пользовательского события по основному коэффициенту гармонических искажений напряжения с учетом интергармоник
        OID_FN_PQ_CFG_VOLTAGE_TIDR_REC_OPT =
            2415, // Обнаружение пользовательского события по единому коэффициенту гармонических искажений напряжения с учетом интергармоник
        OID_FN_PQ_CFG_VOLTAGE_TIDR_THRESHOLD_MAX =
            2416, // Пороговое завышение для пользовательского события по единому коэффициенту гармонических искажений напряжения с учетом интергармоник
        OID_FN_PQ_CFG_CURRENT_TIDF_REC_OPT =
            2417, // Обнаружение пользовательского события по основному коэффициенту гармонических искажений тока с учетом интергармоник
        OID_FN_PQ_CFG_CURRENT_TIDF_THRESHOLD_MAX =
            2418, // Пороговое завышение для пользовательского события по основному коэффициенту гармонических искажений тока с учетом интергармоник
        OID_FN_PQ_CFG_CURRENT_TIDR_REC_OPT =
            2419, // Обнаружение пользовательского события по единому коэффициенту гармонических искажений тока с учетом интергармоник
        OID_FN_PQ_CFG_CURRENT_TIDR_THRESHOLD_MAX =
            2420, // Пороговое завышение для пользовательского события по единому коэффициенту гармонических искажений тока с учетом интергармоник
        /// <summary>
        /// Each mains-signalling channel takes four numbers (switch, frequency, threshold,
        /// duration): UR1 at 2421–2424 and UR2 at 2425–2428.
        /// </summary>
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR1_REC_OPT =
            2421, // Обнаружение пользовательского события по сигналам управления (напряжение) 1
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR1_FREQUENCY =
            2422, // Частота сигнала управления (напряжение) 1 для события по напряжению сигнала управления
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR1_THRESHOLD_MAX =
            2423, // Пороговое завышение для пользовательского события по напряжению сигнала управления 1
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR1_REC_DURATION =
            2424, // Длительность записи для сигнала управления (напряжение) 1
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR2_REC_OPT =
            2425, // Обнаружение пользовательского события по сигналам управления (напряжение) 2
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR2_FREQUENCY =
            2426, // Частота сигнала управления (напряжение) 2 для события по напряжению сигнала управления
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR2_THRESHOLD_MAX =
            2427, // Пороговое завышение для пользовательского события по напряжению сигнала управления 2
        OID_FN_PQ_CFG_MAINS_SIGNALLING_UR2_REC_DURATION =
            2428, // Длительность записи для сигнала управления (напряжение) 2
        /// <summary>
        /// The transient group runs from 2429 to 2435. Members 2431 and 2432 carry no comment, and
        /// nothing here states their units.
        /// </summary>
        OID_FN_PQ_CFG_TRANSIENTS_REC_OPT = 2429, // Обнаружение пользовательского события по произвольным импульсам
        OID_FN_PQ_CFG_TRANSIENTS_THRESHOLD = 2430, // Пороговое завышение для пользовательского события по произвольным импульсам
        /// <summary>
        /// Placed between the threshold and the method in the transient group. The numbers after it
        /// depend on it staying at 2431.
        /// </summary>
        OID_FN_PQ_CFG_TRANSIENTS_SAMPLING_FREQUENCY = 2431,
        OID_FN_PQ_CFG_TRANSIENTS_REFERENCE_CHANNEL = 2432,
        OID_FN_PQ_CFG_TRANSIENTS_METHOD =
            2433, // Метод обнаружения импульсов для обнаружения пользовательского события по произвольным импульсам
        OID_FN_PQ_CFG_TRANSIENTS_REC_DURATION =
            2434, // Длительность записи для обнаружения по произвольным импульсам
        OID_FN_PQ_CFG_TRANSIENTS_PRETRIGGER_DURATION =
            2435, // Предзапуск записи для обнаружения по произвольным импульсам
        OID_FN_PQ_CFG_RVC_REC_OPT = 2436, // Обнаружение пользовательского события по коэффициенту напряжения
        OID_FN_PQ_CFG_RVC_HYSTERESIS =
            2437, // Гистерезис обнаружения пользовательского события по коэффициенту напряжения
        OID_FN_PQ_CFG_RVC_THRESHOLD =
            2438, // Пороговое завышение для пользовательского события по коэффициенту напряжения
        OID_FN_PQ_CFG_WAVESHAPE_VARIATIONS_REC_OPT =
            2439, // Обнаружение пользовательского события по проседаниям напряжения
        OID_FN_PQ_CFG_WAVESHAPE_VARIATIONS_DEADTIME =
            2440, // Задержки для обнаружения пользовательского события по проседаниям напряжения
        OID_FN_PQ_CFG_WAVESHAPE_VARIATIONS_THRESHOLD =
            2441, // Пороговое завышение для пользовательского события по проседаниям напряжения
        OID_FN_PQ_CFG_PHASE_JUMPS_REC_OPT = 2442, // Обнаружение пользовательского события по углу сдвига между напряжением и током
        OID_FN_PQ_CFG_PHASE_JUMPS_THRESHOLD =
            2443, // Пороговое завышение для пользовательского события по углу сдвига между напряжением и током
        /// <summary>
        /// TDD has a demand value at 2445 between the switch and its threshold.
        /// </summary>
        OID_FN_PQ_CFG_TDD_REC_OPT = 2444, // Обнаружение пользовательского события по TDD
        OID_FN_PQ_CFG_TDD_IL = 2445, // Минимальное значение спроса по току для события по TDD
        OID_FN_PQ_CFG_TDD_THRESHOLD = 2446, // Пороговое завышение для пользовательского события по TDD
        OID_FN_PQ_CFG_PHASOR_REC_OPT = 2447, // Обнаружение пользовательского события по срезам векторов (пофазоров)
        /// <summary>
        /// Each digital input takes a switch and an active-state pair: the two internal inputs at
        /// 2448–2451, and external input e from 2452 + 2·(e−1), so external 8 gives 2466/2467.
        /// </summary>
        OID_FN_PQ_CFG_DIGITAL_INPUT_INTERNAL1_REC_OPT =
            2448, // Обнаружение пользовательского события по первому внутреннему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_INTERNAL1_ACTIVE_STATE =
            2449, // Активное состояние цифрового входа для события по первому дискретному внутреннему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_INTERNAL2_REC_OPT =
            2450, // Обнаружение пользовательского события по второму внутреннему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_INTERNAL2_ACTIVE_STATE =
            2451, // Активное состояние цифрового входа для события по второму дискретному внутреннему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL1_REC_OPT =
            2452, // Обнаружение пользовательского события по первому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL1_ACTIVE_STATE =
            2453, // Активное состояние цифрового входа для события по первому дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL2_REC_OPT =
            2454, // Обнаружение пользовательского события по второму внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL2_ACTIVE_STATE =
            2455, // Активное состояние цифрового входа для события по второму дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL3_REC_OPT =
            2456, // Обнаружение пользовательского события по третьему внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL3_ACTIVE_STATE =
            2457, // Активное состояние цифрового входа для события по третьему дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL4_REC_OPT =
            2458, // Обнаружение пользовательского события по четвертому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL4_ACTIVE_STATE =
            2459, // Активное состояние цифрового входа для события по четвертому дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL5_REC_OPT =
            2460, // Обнаружение пользовательского события по пятому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL5_ACTIVE_STATE =
            2461, // Активное состояние цифрового входа для события по пятому дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL6_REC_OPT =
            2462, // Обнаружение пользовательского события по шестому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL6_ACTIVE_STATE =
            2463, // Активное состояние цифрового входа для события по шестому дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL7_REC_OPT =
            2464, // Обнаружение пользовательского события по седьмому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL7_ACTIVE_STATE =
            2465, // Активное состояние цифрового входа для события по седьмому дискретному внешнему входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL8_REC_OPT =
            2466, // Обнаружение пользовательского события по восьмому внешнему цифровому входу
        OID_FN_PQ_CFG_DIGITAL_INPUT_EXTERNAL8_ACTIVE_STATE =
            2467, // Активное состояние цифрового входа для события по восьмому дискретному внешнему входу
        /// <summary>
        /// Each analog input takes a switch plus MIN/MAX, a stride of three: input 1 from 2468,
        /// input 2 from 2471.
        /// </summary>
        OID_FN_PQ_CFG_ANALOG_INPUT1_REC_OPT =
            2468, // Обнаружение пользовательского события по первому внешнему аналоговому входу
        OID_FN_PQ_CFG_ANALOG_INPUT1_EVENT_THRESHOLD_MIN =
            2469, // Пороговое занижение для пользовательского события по первому внешнему аналоговому входу
        OID_FN_PQ_CFG_ANALOG_INPUT1_EVENT_THRESHOLD_MAX =
            2470, // Пороговое завышение для пользовательского события по первому внешнему аналоговому входу
        OID_FN_PQ_CFG_ANALOG_INPUT2_REC_OPT =
            2471, // Обнаружение пользовательского события по второму внешнему аналоговому входу
        OID_FN_PQ_CFG_ANALOG_INPUT2_EVENT_THRESHOLD_MIN =
            2472, // Пороговое занижение для пользовательского события по второму внешнему аналоговому входу
        OID_FN_PQ_CFG_ANALOG_INPUT2_EVENT_THRESHOLD_MAX =
            2473, // Пороговое завышение для пользовательского события по второму внешнему аналоговому входу
        /// <summary>
        /// The temperature sensors also use a stride of three: 1-Wire sensor c at 2474 + 3·(c−1)
        /// (sensor 4: 2483–2485), then internal sensors from 2486.
        /// </summary>
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH1_REC_OPT =
            2474, // Обнаружение пользовательского события по показаниям первого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH1_EVENT_THRESHOLD_MIN =
            2475, // Пороговое занижение для пользовательского события по показаниям первого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH1_EVENT_THRESHOLD_MAX =
            2476, // Пороговое завышение для пользовательского события по показаниям первого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH2_REC_OPT =
            2477, // Обнаружение пользовательского события по показаниям второго внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH2_EVENT_THRESHOLD_MIN =
            2478, // Пороговое занижение для пользовательского события по показаниям второго внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH2_EVENT_THRESHOLD_MAX =
            2479, // Пороговое завышение для пользовательского события по показаниям второго внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH3_REC_OPT =
            2480, // Обнаружение пользовательского события по показаниям третьего внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH3_EVENT_THRESHOLD_MIN =
            2481, // Пороговое занижение для пользовательского события по показаниям третьего внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH3_EVENT_THRESHOLD_MAX =
            2482, // Пороговое завышение для пользовательского события по показаниям третьего внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH4_REC_OPT =
            2483, // Обнаружение пользовательского события по показаниям четвертого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH4_EVENT_THRESHOLD_MIN =
            2484, // Пороговое занижение для пользовательского события по показаниям четвертого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_1WIRE_CH4_EVENT_THRESHOLD_MAX =
            2485, // Пороговое завышение для пользовательского события по показаниям четвертого внешнего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH1_REC_OPT =
            2486, // Обнаружение пользовательского события по показаниям первого внутреннего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH1_EVENT_THRESHOLD_MIN =
            2487, // Пороговое занижение для пользовательского события по показаниям первого внутреннего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH1_EVENT_THRESHOLD_MAX =
            2488, // Пороговое завышение для пользовательского события по показаниям первого внутреннего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH2_REC_OPT =
            2489, // Обнаружение пользовательского события по показаниям второго внутреннего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH2_EVENT_THRESHOLD_MIN =
            2490, // Пороговое занижение для пользовательского события по показаниям второго внутреннего датчика температуры
        OID_FN_PQ_CFG_TEMPERATURE_INTERNAL_CH2_EVENT_THRESHOLD_MAX =
            2491, // Пороговое завышение для пользовательского события по показаниям второго внутреннего датчика температуры
        /// <summary>
        /// The 2-9kHz group has a switch, channel and overall threshold, then five
        /// frequency/threshold pairs. Pair k frequency is 2495 + 2·(k−1), so pair 5 gives 2503 and
        /// 2504.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_2_9K_REC_OPT = 2492, // Обнаружение пользовательского события 2-9kHz
        OID_FN_PQ_CFG_VOLTAGE_2_9K_REFERENCE_CHANNEL = 2493, // Канал событий 2-9kHz
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_THRESHOLD_MAX =
            2494, // Пороговое завышение для пользовательского события 2-9kHz
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_1_FREQUENCY =
            2495, // Частота для события 2-9kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_1_THRESHOLD_MAX =
            2496, // Пороговое завышение для события 2-9kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_2_FREQUENCY =
            2497, // Частота для события 2-9kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_2_THRESHOLD_MAX =
            2498, // Пороговое завышение для события 2-9kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_3_FREQUENCY =
            2499, // Частота для события 2-9kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_3_THRESHOLD_MAX =
            2500, // Пороговое завышение для события 2-9kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_4_FREQUENCY =
            2501, // Частота для события 2-9kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_4_THRESHOLD_MAX =
            2502, // Пороговое завышение для события 2-9kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_5_FREQUENCY =
            2503, // Частота для события 2-9kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_2_9K_EVENT_5_THRESHOLD_MAX =
            2504, // Пороговое завышение для события 2-9kHz на определенной частоте
        /// <summary>
        /// The 8-150kHz group mirrors 2-9kHz 13 numbers higher, so pair 5 gives 2516 and 2517.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_8_150K_REC_OPT = 2505, // Обнаружение пользовательского события 8-150kHz
        OID_FN_PQ_CFG_VOLTAGE_8_150K_REFERENCE_CHANNEL = 2506, // Канал событий 8-150kHz
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_THRESHOLD_MAX =
            2507, // Пороговое завышение для пользовательского события 8-150kHz
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_1_FREQUENCY =
            2508, // Частота для события 8-150kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_1_THRESHOLD_MAX =
            2509, // Пороговое завышение для события 8-150kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_2_FREQUENCY =
            2510, // Частота для события 8-150kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_2_THRESHOLD_MAX =
            2511, // Пороговое завышение для события 8-150kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_3_FREQUENCY =
            2512, // Частота для события 8-150kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_3_THRESHOLD_MAX =
            2513, // Пороговое завышение для события 8-150kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_4_FREQUENCY =
            2514, // Частота для события 8-150kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_4_THRESHOLD_MAX =
            2515, // Пороговое завышение для события 8-150kHz на определенной частоте
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_5_FREQUENCY =
            2516, // Частота для события 8-150kHz, при которой будет сгенерировано событие
        OID_FN_PQ_CFG_VOLTAGE_8_150K_EVENT_5_THRESHOLD_MAX =
            2517, // Пороговое завышение для события 8-150kHz на определенной частоте
        /// <summary>
        /// The EN50160 voltage thresholds are in a separate group from the user dip, swell and
        /// interruption thresholds at 2165–2168.
        /// </summary>
        OID_FN_PQ_CFG_VOLTAGE_RMS_STD_REC_OPT =
            2518, // Обнаружение пользовательского события по действующему значению напряжения EN50160
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_STD_DIP =
            2519, // Пороговое занижение для пользовательского события по действующему значению напряжения EN50160
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_STD_SWELL =
            2520, // Пороговое завышение для пользовательского события по действующему значению напряжения EN50160
        OID_FN_PQ_CFG_VOLTAGE_RMS_EVENT_THRESHOLD_STD_INTERRUPTION =
            2521, // Пороговое завышение для пользовательского события прерывания по действующему значению напряжения EN50160
        /// <summary>
        /// End marker for the measurement block, one past 2521. Settings added to this block have
        /// to go before it, and the marker then moves up.
        /// </summary>
        OID_FN_PQ_CFG_MEASUREMENT_ENDLIST = 2522, // Конец списка настроек измерений

        /// <summary>
        /// The ten relays each take four consecutive numbers (active state, mode, activation delay,
        /// release delay). Relay r starts at 3000 + 4·(r−1), so relay 10 takes 3036–3039.
        /// </summary>
        OID_FN_PQ_CFG_RELAY1_ACTIVESTATE = 3000, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY1_MODE = 3001, // Режим работы
        OID_FN_PQ_CFG_RELAY1_ACTIVE_TIME = 3002, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY1_DEAD_TIME = 3003, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY2_ACTIVESTATE = 3004, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY2_MODE = 3005, // Режим работы
        OID_FN_PQ_CFG_RELAY2_ACTIVE_TIME = 3006, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY2_DEAD_TIME = 3007, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY3_ACTIVESTATE = 3008, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY3_MODE = 3009, // Режим работы
        OID_FN_PQ_CFG_RELAY3_ACTIVE_TIME = 3010, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY3_DEAD_TIME = 3011, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY4_ACTIVESTATE = 3012, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY4_MODE = 3013, // Режим работы
        OID_FN_PQ_CFG_RELAY4_ACTIVE_TIME = 3014, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY4_DEAD_TIME = 3015, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY5_ACTIVESTATE = 3016, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY5_MODE = 3017, // Режим работы
        OID_FN_PQ_CFG_RELAY5_ACTIVE_TIME = 3018, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY5_DEAD_TIME = 3019, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY6_ACTIVESTATE = 3020, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY6_MODE = 3021, // Режим работы
        OID_FN_PQ_CFG_RELAY6_ACTIVE_TIME = 3022, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY6_DEAD_TIME = 3023, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY7_ACTIVESTATE = 3024, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY7_MODE = 3025, // Режим работы
        OID_FN_PQ_CFG_RELAY7_ACTIVE_TIME = 3026, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY7_DEAD_TIME = 3027, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY8_ACTIVESTATE = 3028, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY8_MODE = 3029, // Режим работы
        OID_FN_PQ_CFG_RELAY8_ACTIVE_TIME = 3030, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY8_DEAD_TIME = 3031, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY9_ACTIVESTATE = 3032, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY9_MODE = 3033, // Режим работы
        OID_FN_PQ_CFG_RELAY9_ACTIVE_TIME = 3034, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY9_DEAD_TIME = 3035, // Время ожидания отключения реле
        OID_FN_PQ_CFG_RELAY10_ACTIVESTATE = 3036, // Активный уровень выходного сигнала
        OID_FN_PQ_CFG_RELAY10_MODE = 3037, // Режим работы
        OID_FN_PQ_CFG_RELAY10_ACTIVE_TIME = 3038, // Время ожидания срабатывания реле
        OID_FN_PQ_CFG_RELAY10_DEAD_TIME = 3039, // Время ожидания отключения реле

        /// <summary>
        /// The relay rules come next. The dip, swell and interruption rules take three numbers per
        /// relay (switch, channel map, single threshold), for relays 1–4: dip from 3040, swell from
        /// 3052, interruption from 3064. Relay n dip switch is 3040 + 3·(n−1), so relay 4 is 3049.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP1_REC_OPT = 3040, // Срабатывание реле 1 на пользовательское событие Dip
        /// <summary>
        /// Channel maps select which channels trigger the relay.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP1_MAP = 3041, // Каналы отслеживания для пользовательского события Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP1_THRESHOLD_MIN = 3042, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP2_REC_OPT =
            3043, // Срабатывание реле 2 на пользовательское событие Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP2_MAP = 3044, // Каналы отслеживания для пользовательского события Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP2_THRESHOLD_MIN = 3045, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP3_REC_OPT =
            3046, // Срабатывание реле 3 на пользовательское событие Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP3_MAP = 3047, // Каналы отслеживания для пользовательского события Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP3_THRESHOLD_MIN = 3048, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP4_REC_OPT =
            3049, // Срабатывание реле 4 на пользовательское событие Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP4_MAP = 3050, // Каналы отслеживания для пользовательского события Dip
        OID_FN_PQ_CFG_RELAY_VOLTAGE_DIP4_THRESHOLD_MIN = 3051, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL1_REC_OPT =
            3052, // Срабатывание реле 1 на пользовательское событие Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL1_MAP = 3053, // Каналы отслеживания для пользовательского события Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL1_THRESHOLD_MAX =
            3054, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL2_REC_OPT =
            3055, // Срабатывание реле 2 на пользовательское событие Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL2_MAP = 3056, // Каналы отслеживания для пользовательского события Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL2_THRESHOLD_MAX =
            3057, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL3_REC_OPT =
            3058, // Срабатывание реле 3 на пользовательское событие Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL3_MAP = 3059, // Каналы отслеживания для пользовательского события Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL3_THRESHOLD_MAX =
            3060, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL4_REC_OPT =
            3061, // Срабатывание реле 4 на пользовательское событие Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL4_MAP = 3062, // Каналы отслеживания для пользовательского события Swell
        OID_FN_PQ_CFG_RELAY_VOLTAGE_SWELL4_THRESHOLD_MAX =
            3063, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT1_REC_OPT =
            3064, // Срабатывание реле 1 на пользовательское событие Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT1_MAP =
            3065, // Каналы отслеживания для пользовательского события Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT1_THRESHOLD_MIN =
            3066, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT2_REC_OPT =
            3067, // Срабатывание реле 2 на пользовательское событие Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT2_MAP =
            3068, // Каналы отслеживания для пользовательского события Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT2_THRESHOLD_MIN =
            3069, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT3_REC_OPT =
            3070, // Срабатывание реле 3 на пользовательское событие Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT3_MAP =
            3071, // Каналы отслеживания для пользовательского события Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT3_THRESHOLD_MIN =
            3072, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT4_REC_OPT =
            3073, // Срабатывание реле 4 на пользовательское событие Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT4_MAP =
            3074, // Каналы отслеживания для пользовательского события Interrupt
        OID_FN_PQ_CFG_RELAY_VOLTAGE_INTERRUPT4_THRESHOLD_MIN =
            3075, // Пороговое занижение для срабатывания реле 4
        /// <summary>
        /// The current rules take four numbers per relay (switch, map, MIN, MAX) and cover relays
        /// 1–5. Relay n starts at 3076 + 4·(n−1), so relay 5 starts at 3092.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_CURRENT1_REC_OPT = 3076, // Срабатывание реле 1 на пользовательское событие Current
        OID_FN_PQ_CFG_RELAY_CURRENT1_MAP = 3077, // Каналы отслеживания для пользовательского события Current
        OID_FN_PQ_CFG_RELAY_CURRENT1_THRESHOLD_MIN = 3078, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_CURRENT1_THRESHOLD_MAX = 3079, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_CURRENT2_REC_OPT = 3080, // Срабатывание реле 2 на пользовательское событие Current
        OID_FN_PQ_CFG_RELAY_CURRENT2_MAP = 3081, // Каналы отслеживания для пользовательского события Current
        OID_FN_PQ_CFG_RELAY_CURRENT2_THRESHOLD_MIN = 3082, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_CURRENT2_THRESHOLD_MAX = 3083, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_CURRENT3_REC_OPT = 3084, // Срабатывание реле 3 на пользовательское событие Current
        OID_FN_PQ_CFG_RELAY_CURRENT3_MAP = 3085, // Каналы отслеживания для пользовательского события Current
        OID_FN_PQ_CFG_RELAY_CURRENT3_THRESHOLD_MIN = 3086, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_CURRENT3_THRESHOLD_MAX = 3087, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_CURRENT4_REC_OPT = 3088, // Срабатывание реле 4 на пользовательское событие Current
        OID_FN_PQ_CFG_RELAY_CURRENT4_MAP = 3089, // Каналы отслеживания для пользовательского события Current
        OID_FN_PQ_CFG_RELAY_CURRENT4_THRESHOLD_MIN = 3090, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_CURRENT4_THRESHOLD_MAX = 3091, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_CURRENT5_REC_OPT = 3092, // Срабатывание реле 5 на пользовательское событие Current
        OID_FN_PQ_CFG_RELAY_CURRENT5_MAP = 3093, // Каналы отслеживания для пользовательского события Current
        OID_FN_PQ_CFG_RELAY_CURRENT5_THRESHOLD_MIN = 3094, // Пороговое занижение для срабатывания реле 5
        OID_FN_PQ_CFG_RELAY_CURRENT5_THRESHOLD_MAX = 3095, // Пороговое завышение для срабатывания реле 5
        /// <summary>
        /// Frequency has a single rule with no relay index, at 3096–3099.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_FREQUENCY_REC_OPT = 3096, // Срабатывание реле  на пользовательское событие Frequency
        OID_FN_PQ_CFG_RELAY_FREQUENCY_MAP = 3097, // Каналы отслеживания для пользовательского события Frequency
        OID_FN_PQ_CFG_RELAY_FREQUENCY_THRESHOLD_MIN = 3098, // Пороговое занижение для срабатывания реле
        OID_FN_PQ_CFG_RELAY_FREQUENCY_THRESHOLD_MAX = 3099, // Пороговое завышение для срабатывания реле
        /// <summary>
        /// Active+, Active-, Reactive, Apparent, DPF and PF each take four numbers per relay for
        /// relays 1–4, starting at 3100, 3116, 3132, 3148, 3164 and 3180. For example, Active-
        /// relay 3 starts at 3116 + 8 = 3124.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS1_REC_OPT =
            3100, // Срабатывание реле 1 на пользовательское событие Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS1_MAP =
            3101, // Каналы отслеживания для пользовательского события Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS1_THRESHOLD_MIN =
            3102, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS1_THRESHOLD_MAX =
            3103, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS2_REC_OPT =
            3104, // Срабатывание реле 2 на пользовательское событие Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS2_MAP =
            3105, // Каналы отслеживания для пользовательского события Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS2_THRESHOLD_MIN =
            3106, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS2_THRESHOLD_MAX =
            3107, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS3_REC_OPT =
            3108, // Срабатывание реле 3 на пользовательское событие Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS3_MAP =
            3109, // Каналы отслеживания для пользовательского события Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS3_THRESHOLD_MIN =
            3110, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS3_THRESHOLD_MAX =
            3111, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS4_REC_OPT =
            3112, // Срабатывание реле 4 на пользовательское событие Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS4_MAP =
            3113, // Каналы отслеживания для пользовательского события Active+
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS4_THRESHOLD_MIN =
            3114, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_PLUS4_THRESHOLD_MAX =
            3115, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS1_REC_OPT =
            3116, // Срабатывание реле 1 на пользовательское событие Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS1_MAP =
            3117, // Каналы отслеживания для пользовательского события Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS1_THRESHOLD_MIN =
            3118, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS1_THRESHOLD_MAX =
            3119, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS2_REC_OPT =
            3120, // Срабатывание реле 2 на пользовательское событие Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS2_MAP =
            3121, // Каналы отслеживания для пользовательского события Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS2_THRESHOLD_MIN =
            3122, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS2_THRESHOLD_MAX =
            3123, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS3_REC_OPT =
            3124, // Срабатывание реле 3 на пользовательское событие Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS3_MAP =
            3125, // Каналы отслеживания для пользовательского события Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS3_THRESHOLD_MIN =
            3126, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS3_THRESHOLD_MAX =
            3127, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS4_REC_OPT =
            3128, // Срабатывание реле 4 на пользовательское событие Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS4_MAP =
            3129, // Каналы отслеживания для пользовательского события Active-
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS4_THRESHOLD_MIN =
            3130, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_ACTIVE_POWER_MINUS4_THRESHOLD_MAX =
            3131, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER1_REC_OPT =
            3132, // Срабатывание реле 1 на пользовательское событие Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER1_MAP = 3133, // Каналы отслеживания для пользовательского события Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER1_THRESHOLD_MIN = 3134, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER1_THRESHOLD_MAX = 3135, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER2_REC_OPT =
            3136, // Срабатывание реле 2 на пользовательское событие Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER2_MAP = 3137, // Каналы отслеживания для пользовательского события Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER2_THRESHOLD_MIN = 3138, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER2_THRESHOLD_MAX = 3139, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER3_REC_OPT =
            3140, // Срабатывание реле 3 на пользовательское событие Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER3_MAP = 3141, // Каналы отслеживания для пользовательского события Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER3_THRESHOLD_MIN = 3142, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER3_THRESHOLD_MAX = 3143, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER4_REC_OPT =
            3144, // Срабатывание реле 4 на пользовательское событие Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER4_MAP = 3145, // Каналы отслеживания для пользовательского события Reactive
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER4_THRESHOLD_MIN = 3146, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_REACTIVE_POWER4_THRESHOLD_MAX = 3147, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER1_REC_OPT =
            3148, // Срабатывание реле 1 на пользовательское событие Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER1_MAP = 3149, // Каналы отслеживания для пользовательского события Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER1_THRESHOLD_MIN = 3150, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER1_THRESHOLD_MAX = 3151, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER2_REC_OPT =
            3152, // Срабатывание реле 2 на пользовательское событие Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER2_MAP = 3153, // Каналы отслеживания для пользовательского события Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER2_THRESHOLD_MIN = 3154, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER2_THRESHOLD_MAX = 3155, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER3_REC_OPT =
            3156, // Срабатывание реле 3 на пользовательское событие Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER3_MAP = 3157, // Каналы отслеживания для пользовательского события Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER3_THRESHOLD_MIN = 3158, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER3_THRESHOLD_MAX = 3159, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER4_REC_OPT =
            3160, // Срабатывание реле 4 на пользовательское событие Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER4_MAP = 3161, // Каналы отслеживания для пользовательского события Apparent
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER4_THRESHOLD_MIN = 3162, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_APPARENT_POWER4_THRESHOLD_MAX = 3163, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR1_REC_OPT =
            3164, // Срабатывание реле 1 на пользовательское событие DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR1_MAP =
            3165, // Каналы отслеживания для пользовательского события DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR1_THRESHOLD_MIN =
            3166, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR1_THRESHOLD_MAX =
            3167, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR2_REC_OPT =
            3168, // Срабатывание реле 2 на пользовательское событие DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR2_MAP =
            3169, // Каналы отслеживания для пользовательского события DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR2_THRESHOLD_MIN =
            3170, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR2_THRESHOLD_MAX =
            3171, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR3_REC_OPT =
            3172, // Срабатывание реле 3 на пользовательское событие DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR3_MAP =
            3173, // Каналы отслеживания для пользовательского события DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR3_THRESHOLD_MIN =
            3174, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR3_THRESHOLD_MAX =
            3175, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR4_REC_OPT =
            3176, // Срабатывание реле 4 на пользовательское событие DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR4_MAP =
            3177, // Каналы отслеживания для пользовательского события DPF
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR4_THRESHOLD_MIN =
            3178, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_DISPLACEMENT_POWER_FACTOR4_THRESHOLD_MAX =
            3179, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR1_REC_OPT =
            3180, // Срабатывание реле 1 на пользовательское событие PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR1_MAP = 3181, // Каналы отслеживания для пользовательского события PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR1_THRESHOLD_MIN = 3182, // Пороговое занижение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR1_THRESHOLD_MAX = 3183, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR2_REC_OPT =
            3184, // Срабатывание реле 2 на пользовательское событие PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR2_MAP = 3185, // Каналы отслеживания для пользовательского события PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR2_THRESHOLD_MIN = 3186, // Пороговое занижение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR2_THRESHOLD_MAX = 3187, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR3_REC_OPT =
            3188, // Срабатывание реле 3 на пользовательское событие PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR3_MAP = 3189, // Каналы отслеживания для пользовательского события PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR3_THRESHOLD_MIN = 3190, // Пороговое занижение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR3_THRESHOLD_MAX = 3191, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR4_REC_OPT =
            3192, // Срабатывание реле 4 на пользовательское событие PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR4_MAP = 3193, // Каналы отслеживания для пользовательского события PF
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR4_THRESHOLD_MIN = 3194, // Пороговое занижение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_POWER_FACTOR4_THRESHOLD_MAX = 3195, // Пороговое завышение для срабатывания реле 4
        /// <summary>
        /// The THDF, PST, PLT, WaveVar and PHJ rules have a MAX threshold only, so they take three
        /// numbers per relay. They start at 3196, 3208, 3220, 3232, 3244 and 3256.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF1_REC_OPT =
            3196, // Срабатывание реле 1 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF1_MAP = 3197, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF1_THRESHOLD_MAX =
            3198, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF2_REC_OPT =
            3199, // Срабатывание реле 2 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF2_MAP = 3200, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF2_THRESHOLD_MAX =
            3201, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF3_REC_OPT =
            3202, // Срабатывание реле 3 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF3_MAP = 3203, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF3_THRESHOLD_MAX =
            3204, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF4_REC_OPT =
            3205, // Срабатывание реле 4 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF4_MAP = 3206, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_VOLTAGE_THDF4_THRESHOLD_MAX =
            3207, // Пороговое завышение для срабатывания реле 4
        /// <summary>
        /// The current THDF rules follow the voltage ones; relay 4 starts at 3208 + 9 = 3217.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF1_REC_OPT =
            3208, // Срабатывание реле 1 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF1_MAP = 3209, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF1_THRESHOLD_MAX =
            3210, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF2_REC_OPT =
            3211, // Срабатывание реле 2 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF2_MAP = 3212, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF2_THRESHOLD_MAX =
            3213, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF3_REC_OPT =
            3214, // Срабатывание реле 3 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF3_MAP = 3215, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF3_THRESHOLD_MAX =
            3216, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF4_REC_OPT =
            3217, // Срабатывание реле 4 на пользовательское событие THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF4_MAP = 3218, // Каналы отслеживания для пользовательского события THDF
        OID_FN_PQ_CFG_RELAY_CURRENT_THDF4_THRESHOLD_MAX =
            3219, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_FLICKER_PST1_REC_OPT = 3220, // Срабатывание реле 1 на пользовательское событие PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST1_MAP = 3221, // Каналы отслеживания для пользовательского события PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST1_THRESHOLD_MAX = 3222, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_FLICKER_PST2_REC_OPT = 3223, // Срабатывание реле 2 на пользовательское событие PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST2_MAP = 3224, // Каналы отслеживания для пользовательского события PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST2_THRESHOLD_MAX = 3225, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_FLICKER_PST3_REC_OPT = 3226, // Срабатывание реле 3 на пользовательское событие PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST3_MAP = 3227, // Каналы отслеживания для пользовательского события PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST3_THRESHOLD_MAX = 3228, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_FLICKER_PST4_REC_OPT = 3229, // Срабатывание реле 4 на пользовательское событие PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST4_MAP = 3230, // Каналы отслеживания для пользовательского события PST
        OID_FN_PQ_CFG_RELAY_FLICKER_PST4_THRESHOLD_MAX = 3231, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT1_REC_OPT = 3232, // Срабатывание реле 1 на пользовательское событие PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT1_MAP = 3233, // Каналы отслеживания для пользовательского события PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT1_THRESHOLD_MAX = 3234, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT2_REC_OPT = 3235, // Срабатывание реле 2 на пользовательское событие PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT2_MAP = 3236, // Каналы отслеживания для пользовательского события PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT2_THRESHOLD_MAX = 3237, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT3_REC_OPT = 3238, // Срабатывание реле 3 на пользовательское событие PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT3_MAP = 3239, // Каналы отслеживания для пользовательского события PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT3_THRESHOLD_MAX = 3240, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT4_REC_OPT = 3241, // Срабатывание реле 4 на пользовательское событие PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT4_MAP = 3242, // Каналы отслеживания для пользовательского события PLT
        OID_FN_PQ_CFG_RELAY_FLICKER_PLT4_THRESHOLD_MAX = 3243, // Пороговое завышение для срабатывания реле 4
        OID_FN_PQ_CFG_RELAY_WAVESHAPE1_REC_OPT = 3244, // Срабатывание реле 1 на пользовательское событие WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE1_MAP = 3245, // Каналы отслеживания для пользовательского события WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE1_THRESHOLD_MAX = 3246, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_WAVESHAPE2_REC_OPT = 3247, // Срабатывание реле 2 на пользовательское событие WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE2_MAP = 3248, // Каналы отслеживания для пользовательского события WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE2_THRESHOLD_MAX = 3249, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_WAVESHAPE3_REC_OPT = 3250, // Срабатывание реле 3 на пользовательское событие WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE3_MAP = 3251, // Каналы отслеживания для пользовательского события WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE3_THRESHOLD_MAX = 3252, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_WAVESHAPE4_REC_OPT = 3253, // Срабатывание реле 4 на пользовательское событие WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE4_MAP = 3254, // Каналы отслеживания для пользовательского события WaveVar
        OID_FN_PQ_CFG_RELAY_WAVESHAPE4_THRESHOLD_MAX = 3255, // Пороговое завышение для срабатывания реле 4
        /// <summary>
        /// Relay 4 phase-jump rule at 3265–3267 is the last entry before the end marker.
        /// </summary>
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP1_REC_OPT = 3256, // Срабатывание реле 1 на пользовательское событие PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP1_MAP = 3257, // Каналы отслеживания для пользовательского события PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP1_THRESHOLD_MAX = 3258, // Пороговое завышение для срабатывания реле 1
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP2_REC_OPT = 3259, // Срабатывание реле 2 на пользовательское событие PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP2_MAP = 3260, // Каналы отслеживания для пользовательского события PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP2_THRESHOLD_MAX = 3261, // Пороговое завышение для срабатывания реле 2
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP3_REC_OPT = 3262, // Срабатывание реле 3 на пользовательское событие PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP3_MAP = 3263, // Каналы отслеживания для пользовательского события PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP3_THRESHOLD_MAX = 3264, // Пороговое завышение для срабатывания реле 3
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP4_REC_OPT = 3265, // Срабатывание реле 4 на пользовательское событие PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP4_MAP = 3266, // Каналы отслеживания для пользовательского события PHJ
        OID_FN_PQ_CFG_RELAY_PHASE_JUMP4_THRESHOLD_MAX = 3267, // Пороговое завышение для срабатывания реле 4
        /// <summary>
        /// End marker for the relay block, one past 3267. Relay range loops stop before it, and a
        /// new rule has to go in front of it.
        /// </summary>
        OID_FN_PQ_CFG_RELAYS_ENDLIST = 3268// Конец списка выходных реле
    }
}
