namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Методы для проверки защёлки разъёмов
/// </summary>
public interface IBananaConnectorProtectionTest
{
    /// <summary>
    /// Метод запрашивает состояние защёлки
    /// </summary>
    /// <param name="isDetected">Состояние защёлки: true - защёлка зафиксирована, false - защёлка расфиксирована</param>
    void CheckBananaConnectorProtection(out bool isDetected);
}
