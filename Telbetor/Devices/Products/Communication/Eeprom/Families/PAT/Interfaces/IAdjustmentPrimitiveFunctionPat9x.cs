using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс с основными функциями выставления коэффициентов
    /// </summary>
    public interface IAdjustmentPrimitiveFunctionPat9x
    {
        /// <summary>
        /// Сбросить все управляющие сигналы промкроконтроллера
        /// </summary>
        void ClearAll();

        /// <summary>
        /// This overload takes the typed RelayId, where the ICrossControl and IMpi overloads take
        /// object.
        /// </summary>
        void SetRelay(RelayId index, bool state);

        bool CheckRelay(RelayId index);

        void SetState(StateId index, bool state);

        bool CheckState(StateId index);

        /// <summary>
        /// The result is scaled. VoltageNoScaleMeasure gives the unscaled value for the same range.
        /// </summary>
        float CheckMeasure(Ranges range);

        /// <summary>
        /// Измерить значение под указанным диапазоном, учитывая множитель масштабирования (возвращается ВОЛЬТЫ)
        /// </summary>
        /// <param name="range">диапазон измерения</param>
        /// <returns>измеренное значение</returns>
        /// <remarks>
        /// Возникла необходимость для измерения шунтов в ручном режиме функционирования изделия
        /// Требуется вернуть измеренное значение, без учета масштабирования и преобразования индекса в вольты, т.к.
        ///   могут быть пересечения диапазонов разных значений
        /// </remarks>
        float VoltageNoScaleMeasure(Ranges range);

        /// <summary>
        /// Включить генератор RISO
        /// </summary>
        /// <param name="risoVoltage">Напряжения генератора</param>
        void SetRisoGenerator(RisoGeneratorVoltage risoVoltage);

        /// <summary>
        /// Включить генератор больших токов (большой шунт)
        /// </summary>
        void SetRpe200mAGenerator();

        /// <summary>
        /// Включить генератор больших токов (ошибка при калибровке малого шунта через большой - требуется переподключение)
        /// </summary>
        void SetRpe200mASmallGenerator();

        /// <summary>
        /// Включить генератор больших токов (для фиксированного сопротивления)
        /// </summary>
        void SetRpe25AGenerator(float pwmValue);

        /// <summary>
        /// Включить генератор для усилителя тока
        /// </summary>
        void SetIsubGenerator();

        /// <summary>
        /// Выключить все генераторы
        /// </summary>
        void ResetAllGenerators();

        /// <summary>
        /// The PWM value is passed unchanged. This interface states no range for it.
        /// </summary>
        void SetWelderGenerator(float pwmValue);

        /// <summary>
        /// Установить ток на следующих состояниях дросселирования
        /// </summary>
        /// <param name="current">ток в mA (допустимый диапазон значений 5 - 330)</param>
        /// <param name="rcdShape">форма дифф. тока</param>
        /// <remarks>будет работать в дальнейшем</remarks>
        void SetRcdGenerator(float current, RcdShape rcdShape);

        /// <summary>
        /// Same parameters as SetRcdGenerator, but this one drives the PRCD generator. No range is
        /// stated here for current.
        /// </summary>
        void SetPrcdGenerator(float current, RcdShape rcdShape);
    }
}
