using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.FS;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using FS = Telbetor.Devices.Products.Communication.FS;

namespace Telbetor.Devices.Products.Major.MPI.MPI520
{

	#region Public Classes

	/// <summary>
	/// Класс реализации всего тестера MPI-520
	/// </summary>
	[ComponentDataStoragePlaceAttribute("MPI520")]
	public class MPI520 : Product<MPI520SerialController>, IDiscoverableDeviceController, IRcdGenerator, IControllerTestability
						 , FS.ICoefficientsKnobOperation
						 , IMeasures
						 , ICheckSupply
						 , IAccess
						 , IUncertaintyOfMeasurement
	{

		#region Public Properties

		public override int DeviceSystemId
		{
			// This fixed identifier is returned for every instance and distinguishes this device
			// type within the product system.
			get { return 8; }
		}

		public override string Name
		{
			get { return Telbetor.Devices.Products.Major.Properties.Resources.MPI520; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Получить данные для определения устройства
		/// </summary>
		/// <returns></returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			// Every device operation below forwards to Realizer, so behaviour, exceptions and null
			// results come from that controller.
			return Realizer.ObtainDeviceDiscoveryParametersInBackground();
		}

		/// <summary>
		/// Получить данные для определения устройства
		/// </summary>
		/// <returns></returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			return Realizer.ObtainDeviceDiscoveryParameters();
		}

		/// <summary>
		/// Получить имя устройства
		/// </summary>
		/// <returns></returns>
		public string ObtainDeviceName()
		{
			return Realizer.ObtainDeviceName();
		}

		/// <summary>
		/// Произвести тест генератора УЗО
		/// </summary>
		/// <param name="signalType">Тип сигнала</param>
		/// <param name="amplitude">амплитуда тока УЗО</param>
		/// <param name="multiplier">кратность УЗО</param>
		/// <param name="correction">коррекция стоимости</param>
		/// <param name="periods">число периодов генерации</param>
		public void RcdGeneratorTest(SignalType signalType, double amplitude, double multiplier, bool correction, uint periods)
		{
			// The arguments are passed through unchanged, and no range checking happens at this
			// level.
			Realizer.RcdGeneratorTest(signalType, amplitude, multiplier, correction, periods);
		}

		public void RcdGeneratorTest(SignalType signalType, Communication.Eeprom.Families.MPI502.Enum.RcdCurrentRange currentRange, Communication.Eeprom.Families.MPI502.Enum.RCDMultiplier multiplier, bool correction, uint periods)
		{
			Realizer.RcdGeneratorTest(signalType, currentRange, multiplier, correction, periods);
		}

		/// <summary>
		/// Проверка и настройка работоспособности устройства в фоновом режиме
		/// </summary>
		/// <returns>Информация о состоянии устройства в случае успеха, null в случае неудачи</returns>
		public ControllerTestResult TestOpenedControllerInBackground()
		{
			return Realizer.TestOpenedControllerInBackground();
		}

		/// <summary>
		/// Проверка и настройка работоспособности устройства
		/// </summary>
		/// <returns>Информация о состоянии устройства в случае успеха, null в случае неудачи</returns>
		public ControllerTestResult TestOpenedController()
		{
			return Realizer.TestOpenedController();
		}

		/// <summary>
		/// Проверка и настройка работоспособности устройства в фоновом режиме
		/// </summary>
		/// <returns>Информация о состоянии устройства в случае успеха, null в случае неудачи</returns>
		public ControllerTestResult TestClosedControllerInBackground()
		{
			return Realizer.TestClosedControllerInBackground();
		}

		/// <summary>
		/// Проверка и настройка работоспособности устройства
		/// </summary>
		/// <returns>Информация о состоянии устройства в случае успеха, null в случае неудачи</returns>
		public ControllerTestResult TestClosedController()
		{
			return Realizer.TestClosedController();
		}

		/// <summary>
		/// Получить коэффициент из коэффициентов калибровки
		/// </summary>
		/// <param name="index">Индекс коэффициента в массиве калибровки 3 байта.</param>
		/// <param name="coeffA">Коэффициент 'A'.</param>
		public void LoadCoeffcients(ref ushort index, out float coeffA)
		{
			// The ref index is handed to the controller, which may change it. Callers reading it
			// afterwards get the value the controller left.
			Realizer.LoadCoeffcients(ref index, out coeffA);
		}

		/// <summary>
		/// Получить коэффициент из коэффициентов калибровки
		/// </summary>
		/// <param name="index">Индекс коэффициента в массиве калибровки 6 байт.</param>
		/// <param name="coeffA">Коэффициент 'A'.</param>
		/// <param name="coeffB">Коэффициент 'B'.</param>
		public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB)
		{
			Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB);
		}

		/// <summary>
		/// Получить коэффициент из коэффициентов калибровки
		/// </summary>
		/// <param name="index">Индекс коэффициента в массиве калибровки 9 байт.</param>
		/// <param name="coeffA">Коэффициент 'A'.</param>
		/// <param name="coeffB">Коэффициент 'B'.</param>
		/// <param name="coeffC">Коэффициент 'C'.</param>
		public void LoadCoeffcients(ref ushort index, out float coeffA, out float coeffB, out float coeffC)
		{
			Realizer.LoadCoeffcients(ref index, out coeffA, out coeffB, out coeffC);
		}

		/// <summary>
		/// Чтение всех коэффициенты калибровки
		/// </summary>
		/// <returns>Результат чтения коэффициентов</returns>
		public FS.ReadAllCoefficientsResult LoadAllCoefficients()
		{
			return Realizer.LoadAllCoefficients();
		}

		/// <summary>
		/// Сохранение коэффициента в регистры 3 байта.
		/// </summary>
		/// <param name="index">Индекс калибровочного коэффициента.</param>
		/// <param name="coeffA">Коэффициент A.</param>
		public void SaveCoeffcients(ushort index, float coeffA)
		{
			// The overload picks how many coefficients are written for the slot. It must match the
			// slot's layout, for example three values for a slot shared by A, B and C.
			Realizer.SaveCoeffcients(index, coeffA);
		}

		/// <summary>
		/// Сохранение коэффициента в регистры 6 байт.
		/// </summary>
		/// <param name="index">Индекс калибровочного коэффициента.</param>
		/// <param name="coeffA">Коэффициент A.</param>
		/// <param name="coeffB">Коэффициент B.</param>
		public void SaveCoeffcients(ushort index, float coeffA, float coeffB)
		{
			Realizer.SaveCoeffcients(index, coeffA, coeffB);
		}

		/// <summary>
		/// Сохранение коэффициента в регистры 9 байт.
		/// </summary>
		/// <param name="index">Индекс калибровочного коэффициента.</param>
		/// <param name="coeffA">Коэффициент A.</param>
		/// <param name="coeffB">Коэффициент B.</param>
		/// <param name="coeffC">Коэффициент C.</param>
		public void SaveCoeffcients(ushort index, float coeffA, float coeffB, float coeffC)
		{
			Realizer.SaveCoeffcients(index, coeffA, coeffB, coeffC);
		}

		/// <summary>
		/// Сохранить группу коэффициентов
		/// </summary>
		/// <param name="coefficients">Список группы коэффициентов, которые необходимо установить.</param>
		public void SaveGroupCoefficients(System.Collections.Generic.List<FS.CoefficientGroup> coefficients)
		{
			// The whole list is passed through as given, with no check here for an empty or null
			// list.
			Realizer.SaveGroupCoefficients(coefficients);
		}

		/// <summary>
		/// Возвращает индекс по названию параметра
		/// </summary>
		/// <param name="parameterName"></param>
		/// <returns></returns>
		public ushort GetMemoryLocation(string parameterName)
		{
			// Names are resolved by the controller's name-to-slot table, such as the one filled in
			// the MPI525 constructor.
			return Realizer.GetMemoryLocation(parameterName);
		}

		/// <summary>
		/// Установка RTC в указанное значение
		/// </summary>
		/// <param name="day">День от 1 до 31</param>
		/// <param name="month">Месяц от 1 до 12</param>
		/// <param name="year">Год от 13 до 37</param>
		/// <param name="hours">Часы от 0 до 24 где 1 = 0 часов</param>
		/// <param name="minutes">минуты от 0 до 60 где 1 = 0 минут</param>
		public void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes)
		{
			// The year is taken as a ushort while the other fields are bytes. All five are
			// forwarded without validation.
			Realizer.SetRtc(day, month, year, hours, minutes);
		}

		/// <summary>
		/// Установить серийный номер для прибора
		/// </summary>
		/// <param name="serialNumber">Серийный номер прибора</param>
		public void SetSerialNumber(string serialNumber)
		{
			Realizer.SetSerialNumber(serialNumber);
		}

		/// <summary>
		/// Записать коэффициент шаговой калибровки
		/// </summary>
		/// <param name="step">Шаг калибровки</param>
		public void WriteCalibratedSteps(byte step)
		{
			Realizer.WriteCalibratedSteps(step);
		}

		/// <summary>
		/// Сбросить FLASH память прибора
		/// </summary>
		public void ClearMeterDataFlash()
		{
			// This clears the meter's stored data flash through the controller, with no
			// confirmation step at this level.
			Realizer.ClearMeterDataFlash();
		}

		/// <summary>
		/// Настроить прибор для измерени на определенном канале и диапазоне
		/// </summary>
		/// <param name="routeID">Коммутация напряжения</param>
		/// <param name="rangesID">Коммутация диапазонов.</param>
		/// <param name="range">Диапазон измерения.</param>
		public void SterringMeasureChannel(RouteEnum routeID, RangesPaletteEnum rangesID, byte range)
		{
			// Both enums are cast to byte before sending. Any enum value above 255 would be
			// truncated.
			Realizer.SterringMeasureChannel((byte)routeID, (byte)rangesID, range);
		}

		/// <summary>
		/// Сделать интегрирования с вернувшим значением
		/// </summary>
		/// <param name="mode">Константа выбора режима работы.</param>
		/// <param name="count">Количество измерений 0 на запуск одного измерения.</param>
		/// <param name="time">Время опроса каждых 4 миллисекунд.</param>
		/// <param name="calibrate">Состояния калибровки sCalibrationModeModeDisable - выключить калибровку, sCalibrationModeModeEnabled - включить калибровку.</param>
		/// <returns>Значение интегрированного результата</returns>
		public double MeasureIntegrator(IntegrationModeEnum mode, byte count, ushort time, byte calibrate, ushort coeffID)
		{
			return Realizer.MeasureIntegrator(mode, count, time, calibrate, coeffID);
		}

		/// <summary>
		/// Правда, параметр только для управления генератором Rе
		/// </summary>
		/// <param name="mode">Режим работы.</param>
		public void SterringGeneratorRe(ReGenerationModesEnum mode)
		{
			Realizer.SterringGeneratorRe(mode);
		}

		/// <summary>
		/// Интегрирование с вернувшей результатом; К фиксированным параметрам: COEF=0, CYCLEINTEGRATION=20, PAUSESAMPLE=25; только для RE
		/// </summary>
		/// <param name="mode">Режим работы.</param>
		public double MeasureIntegratorRe(ReIntegrationModeEnum mode)
		{
			return Realizer.MeasureIntegratorRe(mode);
		}

		/// <summary>
		/// Интегрирование с вернувшей результатом; С фиксированным параметрами COEF=0, CYCLEINTEGRATION=20, PAUSESAMPLE=25;
		/// </summary>
		/// <returns>Измеренный результат</returns>
		public RmsAvgResult MeasureADS7822(ushort samplesNum, uint samplesInterval, byte count)
		{
			return Realizer.MeasureADS7822(samplesNum, samplesInterval, count);
		}

		/// <summary>
		/// Измерить напряжение блока батарее.
		/// </summary>
		/// <returns>Результат измерения</returns>
		public double MeasureBattery()
		{
			return Realizer.MeasureBattery();
		}


		/// <summary>
		/// Измерить напряжение в режиме от 26 до 253 Вольт
		/// </summary>
		/// <param name="LNRoute">Коммутация выводов</param>
		/// <param name="generate">Задание работы нагрузки 0x00-доформировать второй полупериод, 0x01-допроизвести первый полупериод</param>
		/// <param name="delayms">Задержка измерения 1 - 50 миллисекунд</param>
		public LoopVoltageMeasurementResult MeasureVoltageLoop(LoopRouteSetEnum LNRoute, byte generate, ushort delayms)
		{
			return Realizer.MeasureVoltageLoop(LNRoute, generate, delayms);
		}

		/// <summary>
		/// измерить сопротивление rOhmmeterBeep или rOhmmeterContinuity.
		/// </summary>
		/// <param name="setting">Режим работы.</param>
		/// <returns>Результат измерения</returns>
		public RBeepRContResistanceMeasurementResult MeasureRBeepRContResistance(RBeepRContSettingEnum setting)
		{
			return Realizer.MeasureRBeepRContResistance(setting);
		}

		/// <summary>
		/// Получить положение ручки селектора
		/// </summary>
		/// <returns>Позиция ручки</returns>
		public KnobPositionResult GetKnobPosition()
		{
			return Realizer.GetKnobPosition();
		}

		/// <summary>
		/// Калибровка амплитуды и смещения сигнала генератора УЗО
		/// </summary>
		/// <param name="signalType">Тип сигнала УЗО</param>
		/// <param name="shunt">Код выбора шунта:
		///shunt == 0 - при калибровке амплитуды может принимать любые значения; при калибровке смещения принимается 100.
		///shunt == 100 - при калибровке амплитуды и смещения принимается 100.
		///shunt == 200 - при калибровке амплитуды и смещения принимается 200.
		///shunt == 500 - при калибровке амплитуды и смещения принимается 500.
		///shunt == 750 - при калибровке амплитуды и смещения принимается 750.
		///shunt == 1000 - при калибровке амплитуды и смещения принимается 1000.
		///shunt == 15000 - при калибровке амплитуды и смещения принимается 1500.
		///shunt == 30000 - при калибровке амплитуды и смещения принимается 3000.
		///</param>
		/// <param name="amplitude">при калибровке амплитуды может принимать любые значения; при калибровке смещения принимается 0</param>
		/// <param name="count">Количество измерений</param>
		/// <param name="offset">Смещение  0 - 1023</param>
		public void RcdGeneratorCalibration(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count)
		{
			Realizer.RcdGeneratorCalibration(signalType, shunt, amplitude, offset, count);
		}

		/// <summary>
		/// Подтверждение завершения измерений и подготовки к загрузке данных в ПК
		/// </summary>
		public void MeasureComfirmation()
		{
			Realizer.MeasureComfirmation();
		}

		/// <summary>
		/// Измерить сопротивление РЕ с помощью тока заданной величины ОВ(ИПРОЗ).
		/// </summary>
		/// <param name="shunt">Код выбора шунта: shunt == 100 - 100 Ом, shunt == 200 - 200 Ом, shunt == 500 - 500 Ом,shunt == 750 - 750 Ом, shunt == 1000 - 1 кОм, shunt == 15000 - 15 кОм, shunt == 30000 - 30 кОм.</param>
		/// <param name="range">Диапазонный множитель 0-0%,1-25%,2-50%,3-100%.</param>
		/// <param name="current">При 70mA; При 3.5mA.</param>
		/// <returns>Величиной заданного тока</returns>
		public double RcdRe(byte shunt, byte range, float current)
		{
			return Realizer.RcdRe(shunt, range, current);
		}

		/// <summary>
		/// Посмотреть значение температуры термокомпенсации
		/// </summary>
		/// <param name="temperatureZ">Температура полного сопротивления петли</param>
		/// <param name="temperatureRCD">Температура УЗО</param>
		public void CheckTempLoop(out ushort temperatureZ, out ushort temperatureRCD)
		{
			Realizer.CheckTempLoop(out temperatureZ, out temperatureRCD);
		}

		/// <summary>
		/// Вычислить Up
		/// </summary>
		/// <param name="lnroute">Тип вывода</param>
		/// <param name="range">Диапазон измерения: 146 мкс-25%,29 мкс-50%, 6.8мкс-100%</param>
		/// <param name="shunt">Код выбора шунта: shunt == 100 - 100 Ом, shunt == 200 - 200 Ом, shunt == 500 - 500 Ом,shunt == 750 - 750 Ом, shunt == 1000 - 1 кОм, shunt == 15000 - 15 кОм, shunt == 30000 - 30 кОм.</param>
		/// <param name="current">0.. 3.0A</param>
		/// <param name="cycleCount">Период измерения 0 .. 255.</param>
		/// <param name="intCycleCount">Цикл интегрирования 0 .. 255.</param>
		/// <param name="up">Результат измерения</param>
		public void RpeLoop(LoopRouteSetEnum lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount, out int up)
		{
			Realizer.RpeLoop(lnroute, range, shunt, current, cycleCount, intCycleCount, out up);
		}

		/// <summary>
		/// Управлять ВИСО
		/// </summary>
		/// <param name="dacValue">Установка значения напряжения от 0х000 до 0х3FF</param>
		/// <param name="range">Установка диапазона 0-500В, 1-1000В</param>
		public void RisoDAC(ushort dacValue, byte range)
		{
			// dacValue is documented as 0x000 to 0x3FF, which is 10 bits, giving 1024 levels.
			// Nothing here masks or checks it.
			Realizer.RisoDAC(dacValue, range);
		}

		/// <summary>
		/// Управлять ВИСО
		/// </summary>
		/// <param name="dacValue">Установка значения напряжения от 0х000 до 0х3FF</param>
		/// <param name="range">Установка диапазона 0-1000В, 1-2500В</param>
		public void RisoUHV(ushort dacValue, byte range)
		{
			Realizer.RisoUHV(dacValue, range);
		}

		/// <summary>
		/// Сохранить результат фазы измерения, промежуточный результат кода АЦП
		/// </summary>
		/// <returns>Result - Промежуточный результат кода АЦП</returns>
		public double GetMeasureResult()
		{
			return Realizer.GetMeasureResult();
		}

		/// <summary>
		/// Измерить токов изоляции RISO
		/// </summary>
		/// <param name="range">Код выбора диапазона 0 ... 6</param>
		/// <param name="voltage">Напряжение</param>
		/// <param name="current">Ток установки</param>
		public void RisoCurrent(byte range, out double voltage, out double current)
		{
			Realizer.RisoCurrent(range, out voltage, out current);
		}

		/// <summary>
		/// Измерение тока срабатывания УЗО с токовыми клещами.
		/// </summary>
		/// <param name="range">Сопротивление матрицы A15LO 0 - 20Om, 1 - 200Om, 2 - 2000Om.</param>
		/// <returns>Эффективное значение тока.</returns>
		public double CurrentClamps(byte range)
		{
			return Realizer.CurrentClamps(range);
		}

		/// <summary>
		/// Измерение Автоматические измерения UL, токового Rz и напряжения LO при подключении измерительной аппаратуры
		/// </summary>
		/// <param name="current">Значение тока срабатывания УЗО</param>
		/// <param name="converterResult">Результат измерения</param>
		public void SteeringAutoIso(ushort current, out ushort converterResult)
		{
			Realizer.SteeringAutoIso(current, out converterResult);
		}

		/// <summary>
		/// Проверить целостность фаз
		/// </summary>
		/// <returns>Результат проверки целостности фаз</returns>
		public Measurements.CheckSupplyResult CheckSupply()
		{
			return Realizer.CheckSupply();
		}

		/// <summary>
		/// Открыть контроллер прибора
		/// </summary>
		/// <returns>результат открытия контроллера</returns>
		public bool Open()
		{
			// Open and Close go straight to the controller's serial port. No initialisation or
			// device test runs as part of them.
			return Realizer.SerialPort.Open();
		}

		/// <summary>
		/// Закрыть контроллер прибора
		/// </summary>
		/// <returns>результат закрытия контроллера</returns>
		public bool Close()
		{
			return Realizer.SerialPort.Close();
		}

		/// <summary>
		/// Инициализировать последовательный порт устройства
		/// </summary>
		/// <returns>результат инициализации</returns>
		public bool InitializeSerialPort()
		{
			// Serial port setup is separate from Open, so callers choose when it runs relative to
			// opening.
			return Realizer.InitializeSerialPort();
		}

		/// <summary>
		/// Переход в режим калибровки
		/// </summary>
		public void EnterCalibration()
		{
		}

		/// <summary>
		/// Переход в режим пользователя
		/// </summary>
		public void EnterUserMode()
		{
		}

		/// <summary>
		/// Проверить находиться ли прибор в режиме калибровки
		/// </summary>
		/// <returns>результат проверки режима калибровки</returns>
		public bool CheckCalibrationMode()
		{
			// Calibration mode is inferred from whether device discovery succeeds. Any discovery
			// failure, including a closed port, reads as not in calibration mode.
			return this.ObtainDeviceDiscoveryParameters().OperationResult;
		}


		/// <summary>
		/// Проверить находиться ли прибор в режиме калибровки
		/// </summary>
		/// <returns>результат проверки режима калибровки</returns>
		public bool CheckCheckingMode()
		{
			// Checking mode uses exactly the same test as calibration mode, so both methods always
			// return the same result.
			return this.CheckCalibrationMode();
		}

		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// Uncertainty is computed locally from the value and function without contacting the
			// meter. It is the only operation here that does not go through Realizer.
			return UncertaintyOfMeasurement.UncertaintyMPI520(measurmentValue, measurementFunction);
		}

		#endregion Public Methods
	}

	#endregion Public Classes
}
