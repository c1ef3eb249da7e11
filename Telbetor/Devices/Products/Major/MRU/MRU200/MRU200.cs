using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication.FS;
using Telbetor.Devices.Products.Communication.FS.Families.MRU200;
using Telbetor.ComponentModel;
using System;
using System.Collections.Generic;
using AdcChannelsEnum = Telbetor.Devices.Products.Communication.FS.Families.MRU200.AdcChannelsEnum;

namespace Telbetor.Devices.Products.Major.MRU.MRU200
{
    /// <summary>
    /// Представляет устройство МРУ200
    /// </summary>
    [ComponentDataStoragePlace("MRU200")]
    public class MRU200 : Product<MRU200SerialController>, IDiscoverableDeviceController, IControllerTestability, Communication.FS.ICoefficientsKnobOperation, Communication.FS.Families.MRU200.IMeasures, ICheckSupply, Communication.IAccess, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// The offset starts as NaN to mean it has not been set. GetMultiplierFrequency16HzOffset
        /// returns NaN until SetMultiplierFrequency16HzOffset is called. The value is kept only on
        /// this object and is never sent through Realizer.
        /// </summary>
        private double m_MultiplierFrequency16HzOffset = Double.NaN;

        /// <summary>
        /// System identifier of this device type, used as a fixed 29.
        /// </summary>
        public override int DeviceSystemId => 29;
        public override string Name => Devices.Products.Major.Properties.Resources.MRU200;

        #region Implementation of IDiscoverableDeviceController

        /// <summary>
        /// Получает параметры обнаружения прибора в фоновом потоке, информирует
        /// через событие AfterObtainDeviceDiscoveryParametersInBackground
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            // Every public operation passes straight through to Realizer, the
            // MRU200SerialController. Any validation, timing or errors therefore come from there.
            return Realizer.ObtainDeviceDiscoveryParametersInBackground();
        }

        /// <summary>
        /// Получает параметры обнаружения прибора
        /// </summary>
        /// <returns>Возвращает результат получения параметров обнаружения прибора</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return Realizer.ObtainDeviceDiscoveryParameters();
        }

        /// <summary>
        /// Returns whatever name the controller reports.
        /// </summary>
        public string ObtainDeviceName()
        {
            return Realizer.ObtainDeviceName();
        }

        #endregion

        #region Implementation of IControllerTestability

        /// <summary>
        /// Выполняет начальный тест прибора в открытом состоянии в фоновом режиме, 
        /// информирует о выполнении через событие AfterTestOpenedControllerInBackground
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            return Realizer.TestOpenedControllerInBackground();
        }

        /// <summary>
        /// Выполняет тест прибора в открытом состоянии
        /// </summary>
        /// <returns>Перечисление состояния выполнения теста.</returns>
        public ControllerTestResult TestOpenedController()
        {
            return Realizer.TestOpenedController();
        }

        /// <summary>
        /// Выполняет тест прибора в закрытом состоянии в фоновом режиме, 
        /// информирует о выполнении через событие AfterTestClosedControllerInBackground
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            return Realizer.TestClosedControllerInBackground();
        }

        /// <summary>
        /// Выполняет тест прибора в закрытом состоянии
        /// </summary>
        /// <returns>Перечисление состояния выполнения теста.</returns>
        public ControllerTestResult TestClosedController()
        {
            return Realizer.TestClosedController();
        }

        #endregion

        #region Implementation of Interfaces

        /// <summary>
        /// Загрузка корректирующих коэффициентов мастабирования доп преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">[out] Возвращаемый корректирующие коэффициенты K</param>
        public void LoadCoeffcients(ref UInt16 index, out float coeffA)
        {
            // index is passed by ref, so the controller may change it. Callers that loop over
            // coefficients should read it back after each call instead of assuming it stays the
            // same.
            Realizer.LoadCoeffcients(ref index, out coeffA);
        }

        /// <summary>
        /// Загрузка корректирующих коэффициентов мастабирования доп. преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">[out] Возвращаемый корректирующий коэффициент K(A)</param>
        /// <param name="coeffB">[out] Возвращаемый корректирующий коэффициент K(B)</param>
        public void LoadCoeffcients(ref UInt16 index, out float coeffA, out float coeffB)
        {
            Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB);
        }

        /// <summary>
        /// Загрузка корректирующих коэффициентов мастабирования доп. преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">[out] Возвращаемый корректирующий коэффициент K(A)</param>
        /// <param name="coeffB">[out] Возвращаемый корректирующий коэффициент K(B)</param>
        /// <param name="coeffC">[out] Возвращаемый корректирующий коэффициент K(C)</param>
        public void LoadCoeffcients(ref UInt16 index, out float coeffA, out float coeffB, out float coeffC)
        {
            Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB, out coeffC);
        }

        /// <summary>
        /// Загрузка всех корректирующих коэффициентов с преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <returns>Возвращаемый корректирующие коэффициенты</returns>
        public ReadAllCoefficientsResult LoadAllCoefficients()
        {
            return Realizer.LoadAllCoefficients();
        }

        /// <summary>
        /// Сохранение корректирующих коэффициентов мастабирования доп преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">Корректирующий коэффициент K</param>
        public void SaveCoeffcients(UInt16 index, float coeffA)
        {
            Realizer.SaveCoeffcients(index, coeffA);
        }

        /// <summary>
        /// Сохранение корректирующих коэффициентов мастабирования доп. преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">Корректирующий коэффициент K(A)</param>
        /// <param name="coeffB">Корректирующий коэффициент K(B)</param>
        public void SaveCoeffcients(UInt16 index, float coeffA, float coeffB)
        {
            Realizer.SaveCoeffcients(index, coeffA, coeffB);
        }

        /// <summary>
        /// Сохранение корректирующих коэффициентов мастабирования доп. преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="index">Номер устанавливаемого значения</param>
        /// <param name="coeffA">Корректирующий коэффициент K(A)</param>
        /// <param name="coeffB">Корректирующий коэффициент K(B)</param>
        /// <param name="coeffC">Корректирующий коэффициент K(C)</param>
        public void SaveCoeffcients(UInt16 index, float coeffA, float coeffB, float coeffC)
        {
            Realizer.SaveCoeffcients(index, coeffA, coeffB, coeffC);
        }

        /// <summary>
        /// Сохранение всех корректирующих коэффициентов с преобразователя 
        /// ввода напряжеия и тока с поворотного механизма
        /// </summary>
        /// <param name="coefficients">Лист структур корректирующих коэффициентов</param>
        public void SaveGroupCoefficients(List<CoefficientGroup> coefficients)
        {
            Realizer.SaveGroupCoefficients(coefficients);
        }

        /// <summary>
        /// Возвращает ячейку памяти метамодели, в которой хранится параметр
        /// </summary>
        /// <param name="parameterName">Имя параметра</param>
        /// <returns>Абсолютная позиция в памяти метамодели</returns>
        public UInt16 GetMemoryLocation(string parameterName)
        {
            return Realizer.GetMemoryLocation(parameterName);
        }

        /// <summary>
        /// Получает положение поворотного переключателя
        /// </summary>
        public KnobPositionResult GetKnobPosition()
        {
            return Realizer.GetKnobPosition();
        }

        /// <summary>
        /// Устанавливает серийный номер
        /// </summary>
        public void SetSerialNumber(string serialNumber)
        {
            Realizer.SetSerialNumber(serialNumber);
        }

        /// <summary>
        /// Установка дата времени
        /// </summary>
        /// <param name="day">День</param>
        /// <param name="month">Месяц</param>
        /// <param name="year">Год</param>
        /// <param name="hours">Часы</param>
        /// <param name="minutes">Минуты</param>
        public void SetRtc(byte day, byte month, UInt16 year, byte hours, byte minutes)
        {
            Realizer.SetRtc(day, month, year, hours, minutes);
        }

        /// <summary>
        /// Задание шага регулирования
        /// </summary>
        /// <param name="step">Величина шага</param>
        public void WriteCalibratedSteps(byte step)
        {
            Realizer.WriteCalibratedSteps(step);
        }

        /// <summary>
        /// Очищает хранилище архива
        /// </summary>
        public void ClearMeterDataFlash()
        {
            Realizer.ClearMeterDataFlash();
        }

        /// <summary>
        /// Управление схемой подключения и пределами измерения
        /// </summary>
        /// <param name="routeID">Тип схемы подключения</param>
        /// <param name="rangesID">Обозначение сочетания пределов измерения тока и напряжения</param>
        /// <param name="range">Индекс предела в выбранном сочетании</param>
        public void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range)
        {
            // The route and range-set enums are narrowed to byte before being sent. Any enum value
            // above 255 would be cut down to its low byte.
            Realizer.SterringMeasureChannel((byte)routeID, (byte)rangesID, range);
        }

        /// <summary>
        /// Измерение параметров интегратора
        /// </summary>
        /// <param name="mode">Режим измерения интегратора</param>
        /// <param name="count">Номер параметра</param>
        public double MeasureIntegrator(IntegrationModeEnum mode, byte count)
        {
            return Realizer.MeasureIntegrator(mode, count);
        }

        /// <summary>
        /// Управление генераторами
        /// </summary>
        /// <param name="voltage">Переключение напряжения генератора</param>
        /// <param name="current">Установка тока генератора переменного тока</param>
        /// <param name="mode">Режим работы генераторов</param>
        public void SterringGenerator(float voltage, float current, GenerationModesEnum mode)
        {
            Realizer.SterringGenerator(voltage, current, mode);
        }

        /// <summary>
        /// Измерение сопротивления заземления и перенапряжения
        /// </summary>
        /// <param name="range">Предел шунта</param>
        /// <param name="rising">Время нарастания</param>
        /// <param name="falling">Время убывания</param>
        /// <param name="soft">Способ переключения</param>
        /// <param name="offset">Смещение</param>
        /// <param name="resistance">Скорректированное значение</param>
        public void MeasureImpact(byte range, float rising, float falling, float soft, out double offset, out double resistance)
        {
            Realizer.MeasureImpact(range, rising, falling, soft, out offset, out resistance);
        }

        /// <summary>
        /// Измерение АЦП
        /// </summary>
        /// <param name="adcChannelMask">Выбираемый канал</param>
        /// <param name="mode">Режим измерения</param>
        public double MeasureAdcInternal(AdcChannelsEnum adcChannelMask, RmsModesEnum mode)
        {
            return Realizer.MeasureAdcInternal(adcChannelMask, mode);
        }

        /// <summary>
        /// Задает смещение множителя для преобразователя перемнного тока с коэффициентом 1/16
        /// </summary>
        /// <param name="multiplierFrequency16HzOffset">Значение смещения</param>
        public void SetMultiplierFrequency16HzOffset(double multiplierFrequency16HzOffset)
        {
            // This only stores the value in memory; nothing is written to the device.
            m_MultiplierFrequency16HzOffset = multiplierFrequency16HzOffset;
        }

        /// <summary>
        /// Получает смещение множителя для преобразователя переменного тока с коэффициентом 1/16
        /// </summary>
        /// <returns>Значение смещения</returns>
        public double GetMultiplierFrequency16HzOffset()
        {
            return m_MultiplierFrequency16HzOffset;
        }

        /// <summary>
        /// Получает погрешность схемы при разомкнутых электродах D и С
        /// </summary>
        public AutoZeroMeasureContainter GetAutoZeroMeasure()
        {
            // The result of this call is meant to feed GetRe2PMeasumerent as autoZeroValue when
            // autoZeroEnable is true.
            return Realizer.AutoZero();
        }

        /// <summary>
        /// Получает сопротивление заземления по двухполюсной схеме
        /// </summary>
        /// <param name="frequency">Частота измерения</param>
        /// <param name="autoZeroValue">Значение погрешности схемы при разомкнутых электродах D и С</param>
        /// <param name="autoZeroEnable">Выполнение коррекции</param>
        public Re2PMeasureContainter GetRe2PMeasumerent(FrequencyEnum frequency, double autoZeroValue, bool autoZeroEnable)
        {
            return Realizer.MeasureRe2P(frequency, autoZeroValue, autoZeroEnable);
        }

        /// <summary>
        /// Получает предварительное значение измерения сопротивления заземления по трёхполюсной схеме
        /// </summary>
        public PreMeasureContainter GetPreMeasumerentRe3P()
        {
            return Realizer.PreMeasureRe3P();
        }

        /// <summary>
        /// Получает значение измерения сопротивления заземления по трёхполюсной схеме
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="voltage">Напряжение измерительного сигнала</param>
        public Re3PMeasureContainter GetRe3PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage)
        {
            return Realizer.MeasureRe3P(frequency, voltage);
        }

        /// <summary>
        /// Получает значение измерения сопротивления заземления по четырёхполюсной схеме
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="voltage">Напряжение измерительного сигнала</param>
        public Re4PMeasureContainter GetRe4PMeasumerent(FrequencyEnum frequency, VoltateEnum voltage)
        {
            return Realizer.MeasureRe4P(frequency, voltage);
        }

        /// <summary>
        /// Получает значение измерения сопротивления заземления с использованием токоизмерительных клещей
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="voltage">Напряжение измерительного сигнала</param>
        /// <param name="clmapsCalibration">Значение калибровки клещей</param>
        public Re3PClampsMeasureContainter GetRe3PCMeasumerent(FrequencyEnum frequency, VoltateEnum voltage, double clmapsCalibration)
        {
            return Realizer.MeasureRe3PC(frequency, voltage, clmapsCalibration);
        }

        /// <summary>
        /// Получает значение измерения сопротивления петли заземления с использованием токоизмерительных клещей
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="clampsCalibration">Значение калибровки клещей</param>
        public Re2ClampsMeasureContainter GetRe2CMeasumerent(FrequencyEnum frequency, double clampsCalibration)
        {
            return Realizer.MeasureRe2C(frequency, clampsCalibration);
        }

        /// <summary>
        /// Получает значение измерения удельного сопротивления грунта
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="length">Длина зонда</param>
        public ResistivityMeasureContainter GetResistivityMeasumerent(FrequencyEnum frequency, int length)
        {
            return Realizer.MeasureResistivity(frequency, length);
        }

        /// <summary>
        /// Получает значение перенапряжений
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="time">Время нарастания испытательного тока</param>
        public ImpactMeasureContainter GetImpactyMeasumerent(FrequencyEnum frequency, RiseTimeEnum time)
        {
            return Realizer.MeasureImpact(frequency, time);
        }

        /// <summary>
        /// Получает значение измерения тока со стандартными токоизмерительными клещыми
        /// </summary>
        /// <param name="frequency">Частота измерительного напряжения</param>
        /// <param name="clampTypesEnum">Тип подключаемых токоизмерительных клещей</param>
        public CurrentMeasureContainter GetCurrentMeasure(FrequencyEnum frequency, ClampTypesEnum clampTypesEnum)
        {
            return Realizer.MeasureCurrent(frequency, clampTypesEnum);
        }

        /// <summary>
        /// Получает значение калибровочного коэффициента для стандартных клещей
        /// </summary>
        public double GetClampsCalibration()
        {
            return Realizer.ClampsCalibration();
        }

        #endregion

        #region Implementation of ICheckSupply

        /// <summary>
        /// Проверяет напряжение питания устройства 
        /// </summary>
        /// <returns>CheckSupplyResult.NotEnough - напряжения питания не достаточно для работы прибора, 
        /// CheckSupplyResult.Warning - заряд аккумуляторов близок к минимальному значению
        /// CheckSupplyResult.Normal - напряжения достаточно для работы прибора</returns>
        public CheckSupplyResult CheckSupply()
        {
             return Realizer.CheckSupply();
        }
        #endregion

        #region Implementaion of IAccess

        /// <summary>
        /// Open and Close act on the controller's serial port directly, without going through the
        /// controller's own access logic.
        /// </summary>
        public bool Open()
        {
            return Realizer.SerialPort.Open();
        }

        public bool Close()
        {
            return Realizer.SerialPort.Close();
        }

        public bool InitializeSerialPort()
        {
            return Realizer.InitializeSerialPort();
        }

        #endregion

        #region Implementarion of IAccess

        /// <summary>
        /// Entering calibration mode or user mode does nothing on this device. The mode checks
        /// below depend only on whether discovery succeeds.
        /// </summary>
        public void EnterCalibration()
        {
        }

        public void EnterUserMode()
        {
        }

        /// <summary>
        /// The device counts as being in calibration mode whenever a discovery exchange succeeds,
        /// so this sends traffic on every call.
        /// </summary>
        public bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Checking mode and calibration mode cannot be told apart here; both give the same
        /// discovery result.
        /// </summary>
        public bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        #endregion

        #region Implementation of IUncertaintyOfMeasurement

        /// <summary>
        /// The uncertainty is worked out locally from the value and the measurement function, with
        /// no call to the device.
        /// </summary>
        public Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU200(measurmentValue, measurementFunction);
        }

        #endregion
    }
}
