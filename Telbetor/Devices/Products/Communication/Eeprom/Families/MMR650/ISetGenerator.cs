using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// ID функций установки генерации тока
/// </summary>
public interface ISetGenerator
{
    /// <summary>
    /// Метод задающий величину тока
    /// </summary>
    void SetGenerator(PWMEnum pwmValue);
}
