namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Тип топологии сети
/// </summary>
public enum NetworkType
{
    /// <summary>
    /// Сеть точка-точка
    /// </summary>
    P2P = 0,
    
    /// <summary>
    /// Топология сети LoRaWAN сети
    /// </summary>
    LoRaWAN
}
