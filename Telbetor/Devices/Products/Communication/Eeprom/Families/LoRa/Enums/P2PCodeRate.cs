namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Скорость кодирования
/// </summary>
public enum P2PCodeRate
{
    /// <summary>
    /// Скорость кодирования 4/5.
    /// Рекомендуемый параметр по умолчанию
    /// </summary>
    CodeRate_4Per5 = 0,

    /// <summary>
    /// Скорость кодирования 4/6
    /// </summary>
    CodeRate_4Per6,

    /// <summary>
    /// Скорость кодирования 4/7
    /// </summary>
    CodeRate_4Per7,

    /// <summary>
    /// Скорость кодирования 4/8
    /// </summary>
    CodeRate_4Per8,

    CodeRate_Default = CodeRate_4Per5
}
