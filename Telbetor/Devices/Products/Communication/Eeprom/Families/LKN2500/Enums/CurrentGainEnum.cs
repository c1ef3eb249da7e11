using Telbetor.Devices.Interfaces;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID усилений в соответсвии с ТЗ
/// </summary>
public enum CurrentGainEnum : byte
{
    /// <summary>
    /// Values start at 1 and fall as the gain rises, so x1000 is 1 and x10 is 3. The byte goes to
    /// the device as it is, so the numbers must not be renumbered to follow the gain order.
    /// </summary>
    [System.ComponentModel.Description("x 1000")]
    x1000 = 1,
    [System.ComponentModel.Description("x 100")]
    x100 = 2,
    [System.ComponentModel.Description("x 10")]
    x10 = 3
}
