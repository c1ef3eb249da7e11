namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Длина преамбулы для P2P-сети
/// </summary>
public enum P2PPreambleLength
{
    /// <summary>
    /// Минимальная длина преамбулы сигнала: 2
    /// </summary>
    Length_MIN = 2,

    /// <summary>
    /// Максимальная длина преамбулы сигнала: 65535
    /// </summary>
    Length_MAX = 65535,

    /// <summary>
    /// Преамбула длиной 8 бит задана по умолчанию
    /// </summary>
    Length_Default = 8
}
