using Telbetor.Devices.Interfaces;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

/// <summary>
/// ID функций интерфейса времени калибровки
/// </summary>
public interface ICalibrationTime : IResetDiagnosticTimers, IMemoryDeviceParameter
{
    /// <summary>
    /// Получить адрес севого слова в EEPROM-памяти МК
    /// </summary>
    /// <returns>Целевой адрес</returns>
    ushort GetCalibrationTimeStartAddress();
}
