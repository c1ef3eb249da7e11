namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID уровней мощности в соответсвии с ТЗ.
/// Важно соответсвие с командой включения 
/// Доп. информация:
/// мощность регулируется изменением выходного потенциала системы аналогов
/// управлениия мощностью (10 - 2,7mW, 20 - 12mW, 30 - 24mW на клеммах девайса).
/// </summary>
public enum GeneratorPowerEnum : byte
{
    /// <summary>
    /// These values are raw command bytes for the power level, not level numbers. They are not
    /// evenly spaced: level 1 is 8, level 2 is 16 and level 3 is 23. Casting a level number such as
    /// 2 to this enum does not select level 2.
    /// </summary>
    [System.ComponentModel.Description("Poziom 1")]
    PowerLevel1 = 8,
    [System.ComponentModel.Description("Poziom 2")]
    PowerLevel2 = 16,
    [System.ComponentModel.Description("Poziom 3")]
    PowerLevel3 = 23
}
