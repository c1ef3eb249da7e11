namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Набор возможных статусов измерителя
/// </summary>
public enum MeterStatusEnum : byte
{
    /// <summary>
    /// Внешний ток измерения подключен
    /// </summary>
    CHARGING_OBJECT_FLAG = 0x00,

    /// <summary>
    /// Источник питания подключен
    /// </summary>
    POWER_SUPP_CONN_FLAG = 0x01, 
                           
    /// <summary>
    /// Аккумулятор присоединен и заряжен
    /// </summary>
    ACC_CHARGING_FLAG    = 0x02,

    /// <summary>
    /// Датчик температуры присоединен
    /// </summary>
    TEMP_SENSOR_CONN_FLAG= 0x03,

    /// <summary>
    /// Была нажата кнопка запуска
    /// </summary>
    START_BUTTON_FLAG    = 0x04,

    /// <summary>
    /// Десяток состояния прибора
    /// </summary>
    METER_STATE_FLAG1    = 0x05,

    /// <summary>
    /// Единицы состояния прибора
    /// </summary>
    METER_STATE_FLAG2    = 0x06,

    /// <summary>
    /// Есть результат измерений
    /// </summary>
    NEW_RESULT_FLAG      = 0x07
}
