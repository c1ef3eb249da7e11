using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс калибровочных функций изделия PAT86
    /// </summary>
    public interface IPatCalibration : IUnSetAllRelay, IMemoryDeviceParameter,
        ISerialNumber, IDiscoverableDeviceController, ICalibrationTime, IResetDiagnosticTimers
    {
        /// <summary>
        /// Установить режим калибровки
        /// </summary>
        /// <param name="calibrationSetting">режим</param>
        void SetCalibrationSetting(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Проведение калибровки на границе диапазона.
        /// </summary>
        /// <param name="calibrationSetting">режим.</param>
        /// <returns>Возвращает значение внутренней переменной.</returns>
        float MeasureNoScale(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Измерение для калибровки с масштабным коэффициентом
        /// </summary>
        /// <param name="calibrationSetting">режим калибровки</param>
        /// <returns>измеренное значение в вольтах</returns>
        float MeasureScale(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Измерение для калибровки с масштабным коэффициентом
        /// </summary>
        /// <param name="calibrationSetting">режим калибровки</param>
        /// <returns>измеренное значение в вольтах</returns>
        float MeasureScaleCombined(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Получить имя параметра А заданного режима калибровки
        /// </summary>
        /// <param name="calibrationSetting">режим калибровки</param>
        string CoeffAName(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Получить имя параметра B заданного режима калибровки
        /// </summary>
        /// <param name="calibrationSetting">режим калибровки</param>
        string CoeffBName(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Установить значение генератора (для калибровки)
        /// </summary>
        /// <param name="calibrationSetting">режим калибровки</param>
        float SetGenerator(CalibrationSetting calibrationSetting);

        /// <summary>
        /// Откл. все генераторы
        /// </summary>
        void ResetAllGenerators();

        /// <summary>
        /// Сбросить команды управления микроконтроллером
        /// </summary>
        void ResetSetupSettings();

        /// <summary>
        /// Очистка памяти (памяти не существует - НЕ РЕАЛИЗОВАНО)
        /// </summary>
        void ClearMemory();
    }
}
