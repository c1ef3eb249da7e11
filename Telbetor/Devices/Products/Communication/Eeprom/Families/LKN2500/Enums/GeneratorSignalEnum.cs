namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID сигналов в соответсвии с ТЗ.
/// Важно сохранить порядок. Влияет на запись и чтение из микропроцессора
/// </summary>
public enum GeneratorSignalEnum : byte
{
    /// <summary>
    /// IDs start at 1, so default(GeneratorSignalEnum), which is 0, matches no signal.
    /// </summary>
    [System.ComponentModel.Description("Specialny")]
    SignalSpecial = 1,
    [System.ComponentModel.Description("Sinus 8kHz")]
    SignalSinus8kHz = 2,
    [System.ComponentModel.Description("Sinus 32kHz")]
    SignalSinus32kHz = 3
}
