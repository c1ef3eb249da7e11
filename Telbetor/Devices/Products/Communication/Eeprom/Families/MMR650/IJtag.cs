namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Методы для работы с Jtag-интерфейсом
/// </summary>
public interface IJtag
{
    /// <summary>
    /// Метод отключает JTAG-интерфейс, переводит МК виртуального конфигуратора в режим перепрограммирования
    /// </summary>
    void DisableJtag();
    /// <summary>
    /// Метод включает JTAG-интерфейс, фиксирует МК виртуального конфигуратора в текущем состоянии
    /// </summary>
    void EnableJtag();
}
