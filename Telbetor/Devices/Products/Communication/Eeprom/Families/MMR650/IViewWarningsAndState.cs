namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Метод запроса состояния системы и наличия предупреждений
/// </summary>
public interface IViewWarningsAndState
{
    /// <summary>
    /// Метод запроса состояния системы и наличия предупреждений
    /// </summary>
    void ViewWarningAndStatus(out string status);
}
