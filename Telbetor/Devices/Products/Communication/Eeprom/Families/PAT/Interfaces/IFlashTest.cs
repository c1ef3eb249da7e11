using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Основные функции (измерения) устройстава "Прожигатель"
    /// </summary>
    public interface IFlashTest :
        IUnSetAllRelay,
        IMeterEvent,
        IRelay,
        IUpgrade,
        IDiscoverableDeviceController,
        IControllerTestability,
        IMeasurementsContainer,
        IDacGeneralPurpose,
        IGeneratorRamp,
        ISetup,
        IResetAllSetup,
        IResetDiagnosticTimers,
        ICalibrationDate,
        INextCalibrationDate,
        ICheckBootloaderMode,
        IResetSetupSettings,
        ISerialNumber,
        ICrossControl
    {
        /// <summary>
        /// Включить генератор с плавным нарастанием
        /// </summary>
        void GeneratorRampOn();

        /// <summary>
        /// Откл. все генераторы
        /// </summary>
        void ResetAllGenerators();

        /// <summary>
        /// Измерить значение под указанным диапазоном (возвращаются единицы)
        /// </summary>
        /// <param name="range">диапазон измерений</param>
        /// <returns>усредненная пара значений</returns>
        RmsAvgResult MeasureNoScaleRmsAvg(object range);

        /// <summary>
        /// Измерить значение под указанным диапазоном (возвращаются единицы)
        /// </summary>
        /// <param name="range">диапазон измерений</param>
        /// <returns>усредненная пара значений</returns>
        RmsAvgResult CheckMeasureRmsAvg(object range);

        /// <summary>
        /// Измерить значение частоты и угла для заданной измерительной линии (фаза-нейтраль или фаза-ЗЦ)
        /// </summary>
        /// <returns>вектор: значения частоты и угла соответственно</returns>
        (float, float) CheckMeasureFreqAndAngle();

        /// <summary>
        /// Запрос серийного номера
        /// </summary>
        /// <returns>cтрока с серийным номером</returns>
        string ObtainSerialNumber();

        /// <summary>
        /// Очистка памяти (памяти не существует - НЕ РЕАЛИЗОВАНО)
        /// </summary>
        void ClearMemory();
    }
}
