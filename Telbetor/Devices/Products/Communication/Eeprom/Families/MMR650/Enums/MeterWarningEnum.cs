namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Набор возможных предупреждений
/// </summary>
public enum MeterWarningEnum : byte
{
    /// <summary>
    /// Обнаружено напряжение на клемме RX
    /// </summary>
    UDET_U_FLAG = 0x00,

    /// <summary>
    /// Обнаружен внешний ток
    /// </summary>
    UDET_I_FLAG = 0x01,

    /// <summary>
    /// Перегрев генератора
    /// </summary>
    TEMP_OVF_GENERATOR = 0x02, 

    /// <summary>
    ///   Перегрев аккумулятора
    /// </summary>
    TEMP_OVF_ACC = 0x03, 

    /// <summary>
    ///   Перегрев платы зарядки
    /// </summary>
    TEMP_OVF_CHARGER = 0x04
}
