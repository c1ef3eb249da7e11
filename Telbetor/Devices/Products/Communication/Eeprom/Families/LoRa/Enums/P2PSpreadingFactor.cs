namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Фактор распределения спектра сигнала. Возможные значения: 6, 7, 8, 9, 10, 11, 12
/// Чем выше значение фактора, тем более длина преамбулы больше, а длина пакета может быть
/// максимальной. И наоборот, чем ниже значение фактора, тем выше скорость передачи.
/// </summary>
public enum P2PSpreadingFactor
{
    /// <summary>
    /// Each value equals the spreading factor itself, so casting to int gives 6 to 12 directly,
    /// with no lookup table.
    /// </summary>
    Factor_6  = 6,
    Factor_7  = 7,
    Factor_8  = 8,
    Factor_9  = 9,
    Factor_10 = 10,
    Factor_11 = 11,
    Factor_12 = 12,
    Factor_Default = Factor_7
}
