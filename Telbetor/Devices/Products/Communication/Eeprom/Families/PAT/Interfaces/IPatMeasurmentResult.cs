using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс валидных измерений для измерительных устройств линейки "Прожигатель"
    /// </summary>
    public interface IPatMeasurmentResult
    {
        /// <summary>
        /// Пересчет измерения в напряжение пульсаций импульсного устройства
        /// </summary>
        /// <param name="welderVoltageMeasureInput">входные параметры измерения напряжения пульсаций</param>
        /// <returns>Результат измерения напряжения пульсаций</returns>
        WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput);

        /// <summary>
        /// Пересчет измерения в сопротивление изоляции, с учетом генерации напряжения.
        /// </summary>
        /// <param name="risoMeasureInput">Контейнер с входными параметрами</param>
        void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput);

        /// <summary>
        /// Пересчет измерения в сопротивление изоляции, с учетом генерации напряжения.
        /// </summary>
        /// <returns>Результат измерения сопротивление изоляции</returns>
        RisoMeasureResult ReadRisoVoltageEfficitResult();

        /// <summary>
        /// Первый этап для вычисления измерения сопротивления Rpe
        /// </summary>
        /// <remarks>для вычисления необходимо дважды вызывать <see cref="RpeReadResult"/>. После первого вызова, обязательно должен быть второй для получения окончательных значений</remarks>
        /// <param name="rpeMeasureInput">Контейнер с входными параметрами</param>
        void RpeStart(RpeMeasureInput rpeMeasureInput);

        /// <summary>
        /// Второй этап для вычисления измерения сопротивления Rpe
        /// </summary>
        /// <returns>Результат измерения</returns>
        RpeMeasureResult RpeReadResult();

        /// <summary>
        /// Измерение сопротивления Rpe (за один вызов функции)
        /// </summary>
        /// <remarks>Синхронная функция - используется в демо режиме программы</remarks>
        RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput);

        /// <summary>
        /// Измерение сопротивления Rpe c автомаштаблированием (за один вызов функции)
        /// </summary>
        /// <remarks>Синхронная функция - используется в демо режиме программы</remarks>
        RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput);

        /// <summary>
        /// Пересчет измерения в сопротивление изоляции
        /// </summary>
        /// <remarks>Синхронная функция - используется в демо режиме программы</remarks>
        /// <returns>Результат измерения сопротивление изоляции</returns>
        RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput);

        /// <summary>
        /// Пересчет тока усилителя относительно подключенных токоизмерительных клещей
        /// </summary>
        /// <param name="isubMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения тока усилителя (в выбранных единицах)</returns>
        IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput);

        /// <summary>
        /// Пересчет измерения ток утечки методом абсолютной разности (Idelta) относительно подключенных токоизмерительных клещей
        /// </summary>
        /// <param name="ideltaMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения ток утечки методом абсолютной разности (в выбранных единицах)</returns>
        IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput);

        /// <summary>
        /// Вычисление мощности потребления
        /// </summary>
        /// <param name="powerMeasureInput">Контейнер с входными параметрами измерения</param>
        /// <returns>Результат измерения мощности потребления и тока</returns>
        /// <remarks>Синхронная функция - используется в демо режиме программы</remarks>
        PowerMeasureResult Power(PowerMeasureInput powerMeasureInput);

        /// <summary>
        /// Тригирует функции измерения в спомогательном МК
        /// </summary>
        /// <param name="powerMeasureInput">Контейнер с входными параметрами измерения</param>
        void PowerStart(PowerMeasureInput powerMeasureInput);

        /// <summary>
        /// Функция чтения вычисленной мощности
        /// </summary>
        /// <returns>результат измерения мощности</returns>
        PowerMeasureResult PowerResult();

        /// <summary>
        /// Пересчет измерения клещей ISOMIC PE
        /// </summary>
        /// <param name="ipeMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения тока клещей ISOMIC PE (в выбранных единицах)</returns>
        IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput);

        /// <summary>
        /// Измерение токов утечки L, N за один вызов функции
        /// </summary>
        /// <param name="ilMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения токов утечки L и N(в выбранных единицах)</returns>
        /// <remarks>Синхронная функция - используется в демо режиме программы</remarks>
        IlMeasureResult Il(IlMeasureInput ilMeasureInput);

        /// <summary>
        /// инициация измерения токов утечки L, N за несколько вызовов функции
        /// </summary>
        /// <param name="ilMeasureInput">Контейнер с входными параметрами</param>
        void IlStart(IlMeasureInput ilMeasureInput);

        /// <summary>
        /// Второй этап для вычисления тока утечки L, N
        /// </summary>
        /// <returns>Результат измерения токов утечки L и N(в выбранных единицах)</returns>
        IlMeasureResult IlReadResult();

        /// <summary>
        /// Измерение дифференциального тока Itouch относительно подключенных токоизмерительных клещей
        /// </summary>
        /// <param name="itouchMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения дифференциального тока Itouch (в выбранных единицах)</returns>
        ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput);

        /// <summary>
        /// инициация измерения дифференциального тока Itouch
        /// </summary>
        /// <param name="itouchMeasureInput">Входные параметры дифференциального тока утечки</param>
        void ItouchStart(ItouchMeasureInput itouchMeasureInput);

        /// <summary>
        /// функция вычисления результата измерения дифференциального тока Itouch
        /// </summary>
        ItouchMeasureResult ItouchReadResult();

        /// <summary>
        /// Измерение сопротивления Rln относительно клещей или безразлично в автомате измерений МПИ 2511.
        /// </summary>
        /// <param name="rlnMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения сопротивления сопротивления Rln</returns>
        RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput);

        /// <summary>
        /// Измерение тока утечки прибора <see cref="Enums.MeasureMethod.IEC"/>
        /// </summary>
        /// <param name="iecMeasureInput">Контейнер с входными параметрами</param>
        /// <returns>Результат измерения тока утечки прибора <see cref="Enums.MeasureMethod.IEC"/></returns>
        IecMeasureResult Iec(IecMeasureInput iecMeasureInput);

        /// <summary>
        /// Измерение преднапряжения
        /// </summary>
        PreVoltageMeasureResult PreVoltage();

        /// <summary>
        /// Функция для тестирования УДТ и ПУДТ методом рампы, шагом 5мА от 0 до 330мА 
        /// </summary>
        void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput);

        /// <summary>
        /// Функция запроса результата теста УДТ и ПУДТ методом рампы
        /// </summary>
        void StopMeasure();

        /// <summary>
        /// Метод расчета результата сопротивления определенной рпе-цепи
        /// </summary>
        double GetMaxCurrentForRpeMeasure(RpeCurrent rpeCurrent, double resistance);
    }
}
