namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID режимов генератора 1кГц в соответсвии с ТЗ
/// </summary>
public enum GeneratorModeEnum : byte
{
    /// <summary>
    /// IDs start at 1, and the byte value is what goes over the wire. The Description text is the
    /// label shown to users and has no effect on the value.
    /// </summary>
    [System.ComponentModel.Description("Galwaniczny")]
    ModeGalvanic = 1,
    [System.ComponentModel.Description("Cęgowy")]
    ModeClamp = 2,
    [System.ComponentModel.Description("Indukcyjny")]
    ModeInductive = 3
}
