namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums
{
    /// <summary>
    /// The codes are implicit, from NONE = 0 to TEMPERATURE = 19. Inserting a member renumbers
    /// every code after it.
    /// </summary>
    public enum ErrorDisplay
    {
        /// <summary>
        /// ошибок нет
        /// </summary>
        NONE = 0,
        /// <summary>
        /// ошибка на шине SPI
        /// </summary>
        SPI,
        /// <summary>
        /// ошибка на шине I2C
        /// </summary>
        I2C,
        /// <summary>
        /// прошлый раз калибровка не была выполнена
        /// </summary>
        CALIBRATION,
        /// <summary>
        /// батарея разряжена при включении
        /// </summary>
        BATTERY_DEAD,
        /// <summary>
        ///  ошибка функционирования памяти
        /// </summary>
        MEMORY,
        /// <summary>
        /// ошибка контрольной суммы настроек
        /// </summary>
        CRC,
        /// <summary>
        /// не пройден тест
        /// </summary>
        INIT_TEST,
        /// <summary>
        /// высокое напряжение между LN
        /// </summary>
        VOLT_LN_TOO_HIGH,
        /// <summary>
        /// высокое напряжение между НПЕ
        /// </summary>
        TN_VOLT_NPE_TOO_HIGH,
        /// <summary>
        /// плохая частота
        /// </summary>
        VOLT_BAD_FREQ,
        /// <summary>
        /// ошибка напряжения на встроеном источнике питания
        /// </summary>
        VOLT_SUPPLY,
        /// <summary>
        /// неправильное направление фаз
        /// </summary>
        VOLT_LN_INV,
        /// <summary>
        /// ошибка включения реле
        /// </summary>
        RELAY,
        /// <summary>
        /// ошибка выбора режима перед запуском
        /// </summary>
        PROGRAM,
        /// <summary>
        /// неправильные настройки, выбрана только нагрузка без выбора идеального источника напряжения
        /// </summary>
        UDET,
        /// <summary>
        /// при выборе функции ИТ напряжение НПЕ за пределами +50В ... +11В
        /// </summary>
        IT_VOLT_NPE_INCORRECT,
        /// <summary>
        /// ошибка коммуникации по USB
        /// </summary>
        COMMUNICATION,
        /// <summary>
        /// ошибка блокировки безопасности
        /// </summary>
        SAFETY_LOCK,
        /// <summary>
        /// перегрев
        /// </summary>
        TEMPERATURE,
    }
}
