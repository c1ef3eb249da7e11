namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Центральная рабочая частота модуля LoRa.
/// Для корректной работы модуля, необходимо,
/// чтобы коммуницируемые модули работали на одной частоте.
/// Полоса частот - 2,5кГц; Значение по умолчанию - 869525000
/// </summary>
public enum P2PFreq
{
    /// <summary>
    /// Values are in Hz. The default of 869525000 Hz, which is 869.525 MHz, lies inside the 525 to
    /// 960 MHz bounds. Frequencies between the named values are passed by casting an int, and
    /// 960000000 still fits in an int.
    /// </summary>
    Freq_MIN = 525000000,
    Freq_MAX = 960000000,
    Freq_Default = 869525000
}
