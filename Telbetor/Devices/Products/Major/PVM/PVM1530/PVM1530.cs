using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using System;
using System.Drawing;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using SIDevice = Telbetor.Devices.Products.Communication.ISerialNumber;

namespace Telbetor.Devices.Products.Major.PVM.PVM1530
{
	/// <summary>
	/// Facade over PVM1530SerialController: almost every member forwards either to the controller
	/// itself, to its MeasBoard, or to its ChargerUsbBoard, so which board receives a call is
	/// decided here and nowhere else.
	/// </summary>
	[ComponentDataStoragePlace("PVM1530")]
	public class PVM1530 : Product<PVM1530SerialController>, IDiscoverableDeviceController,
		IControllerTestability, IMemoryDeviceParameter, ICheckSupply, IAccess, IDeviceSource, 
		IMeterEvent, IPowerKeyState, IStopButtonMode, 
		IRelay, IGeneratorRx, IGeneratorRcont, IDacI, IDacU, ICalibrationDate, 
		INextCalibrationDate, ICalibrationTime, IResetDiagnosticTimers, ISwitchHVOff,
		IVoltageNoScaleMeasure, IUpdateCRC, SIDevice, IHVSetVoltageCurrentCalibration,
		ICheckTriggerIUMeasure, ICheckMeasure, IUpdateProcess, ISetup, IUncertaintyOfMeasurement
	{
		/// <summary>
		/// Identity, schema image and system id all come from the measurement board, so the product
		/// reports itself as that board and not as the charger/USB board.
		/// </summary>
		public override string Name => Realizer.MeasBoard.Name;
		public override Image SchemaImage => Realizer.MeasBoard.SchemaImage;
		public override int DeviceSystemId => Realizer.MeasBoard.DeviceSystemId;

		/// <summary>
		/// These state properties hold whatever the last GetMeasurements call stored; they do not
		/// query the device, and until the first poll they keep their default values.
		/// </summary>
		public SmsContainerChargingStatus BatteryState => Realizer.BatteryState;
		public PowerButtonDetectedMode PowerKeyState => Realizer.PowerKeyState;
		public bool IsAutoIsoConnected => Realizer.IsAutoisoConnected;
		public bool IsRAutozero => Realizer.IsRAutozero;
		public bool IsStopKeyPressed => Realizer.IsStopKeyPressed;
		/// <summary>
		/// Progress is written by the firmware update routine through a ref field in the
		/// controller, so reading it during an update shows live progress.
		/// </summary>
		public decimal UpdateProgress => Realizer.UpdateProgress;

		/// <summary>
		/// Собирает результат автоматического обнаружения параметров устройства при подключении.
		/// </summary>
		/// <returns>Результат автоматического обнаружения параметров устройства при подключении.</returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
			=> Realizer.ObtainDeviceDiscoveryParameters();

		/// <summary>
		/// В фоновом рабочем потоке собирает результат автоматического обнаружения параметров устройства
		/// при подключении.
		/// </summary>
		/// <returns>Результат автоматического обнаружения параметров устройства при подключении.</returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
			=> Realizer.ObtainDeviceDiscoveryParametersInBackground();

		/// <summary>
		/// Получает имя устройства через интерфейс связи.
		/// </summary>
		/// <returns>Имя устройства.</returns>
		public string ObtainDeviceName()
			=> Realizer.ObtainDeviceName();

		/// <summary>
		/// Обеспечивает автоматическое тестирование устройства с закрытой крышкой.
		/// </summary>
		/// <returns>Результат тестирования устройства с закрытой крышкой.</returns>
		public ControllerTestResult TestClosedController()
			=> Realizer.TestClosedController();

		/// <summary>
		/// Обеспечивает автоматическое тестирование устройства с открытой крышкой.
		/// </summary>
		/// <returns>Результат тестирования устройства с открытой крышкой.</returns>
		public ControllerTestResult TestOpenedController()
			=> Realizer.TestOpenedController();

		/// <summary>
		/// В фоновом режиме тестирует подключение устройства с закрытой крышкой.
		/// </summary>
		/// <returns>Результат тестирования устройства с закрытой крышкой.</returns>
		public ControllerTestResult TestClosedControllerInBackground()
			=> Realizer.TestClosedControllerInBackground();

		/// <summary>
		/// В фоновом режиме тестирует подключение устройства с открытой крышкой.
		/// </summary>
		/// <returns>Результат тестирования устройства с открытой крышкой.</returns>
		public ControllerTestResult TestOpenedControllerInBackground()
			=> Realizer.TestOpenedControllerInBackground();

		/// <summary>
		/// Записывает значение параметра в память устройства.
		/// </summary>
		/// <param name="parameterValue">Значение параметра.</param>
		/// <param name="parameterName">Имя параметра.</param>
		/// <param name="parameterValueType">Тип значения параметра.</param>
		public void WriteDeviceParameterIntoMemory(double parameterValue,
			string parameterName, DeviceParameterValueType parameterValueType)
			=> Realizer.MeasBoard.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);

		/// <summary>
		/// Считывает значение параметра из памяти устройства.
		/// </summary>
		/// <param name="parameterName">Имя параметра.</param>
		/// <param name="parameterValueType">Тип значения параметра.</param>
		/// <returns>Считанное из памяти значение.</returns>
		public double ReadDeviceParameterFromMemory(string parameterName,
			DeviceParameterValueType parameterValueType)
			=> Realizer.MeasBoard.ReadDeviceParameterFromMemory(parameterName, parameterValueType);

		/// <summary>
		/// Получает адрес в памяти устройства для указанного параметра.
		/// </summary>
		/// <param name="parameterName">Имя параметра.</param>
		/// <returns>Адрес в памяти устройства.</returns>
		public ushort GetMemoryLocation(string parameterName)
			=> Realizer.MeasBoard.GetMemoryLocation(parameterName);

		/// <summary>
		/// Считывает одинарное значение с устройства.
		/// Размер одинарного значения – 4 байта.
		/// </summary>
		/// <param name="memoryAddress">Адрес ячейки в памяти устройства.</param>
		/// <returns>Одинарное значение.</returns>
		public float ReadSingle(ushort memoryAddress)
			=> Realizer.MeasBoard.ReadSingle(memoryAddress);

		/// <summary>
		/// Записывает двухбайтовое целое непосредственно в память устройства.
		/// </summary>
		/// <param name="memoryAddress">Адрес ячейки в памяти устройства.</param>
		/// <param name="memoryValue">Записываеое значение.</param>
		public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
			=> Realizer.MeasBoard.WriteUInt16(memoryAddress, memoryValue);

		/// <summary>
		/// Записывает байтовое значение непосредственно в память устройства.
		/// </summary>
		/// <param name="memoryAddress">Адрес ячейки в памяти устройства.</param>
		/// <param name="memoryValue">Записываеое значение.</param>
		public void WriteByte(ushort memoryAddress, byte memoryValue)
			=> Realizer.MeasBoard.WriteByte(memoryAddress, memoryValue);

		/// <summary>
		/// Считывает байтовое значение непосредственно из памяти устройства.
		/// </summary>
		/// <param name="memoryAddress">Адрес ячейки в памяти устройства.</param>
		/// <returns>Считанное значение.</returns>
		public byte ReadByte(ushort memoryAddress)
			=> Realizer.MeasBoard.ReadByte(memoryAddress);


		/// <summary>
		/// Проверка источника питания
		/// </summary>
		public CheckSupplyResult CheckSupply()
			=> Realizer.ChargerUsbBoard.CheckSupply();

		/// <summary>
		/// Open and Close act on the measurement board only; the charger/USB board shares the same
		/// serial port and is not opened separately here.
		/// </summary>
		public bool Open()
		{
			return Realizer.Open();
		}

		public bool Close()
		{
			return Realizer.Close();
		}

		public bool InitializeSerialPort()
		{
			return Realizer.InitializeSerialPort();
		}

		/// <summary>
		/// The controller routes the event by its type: init events go to both boards, the
		/// PC-connection LED event to the charger/USB board, and everything else to the measurement
		/// board.
		/// </summary>
		public void SetEvent(EventContainer eventContainer)
		{
			Realizer.SetEvent(eventContainer);
		}

		/// <summary>
		/// Clears the cached key state locally and also sends a reset-key event, so the next poll
		/// does not report the old press again.
		/// </summary>
		public void ClearPowerKeyState()
		{
			Realizer.ClearPowerKeyState();
		}

		public void ClearStopKeyState()
		{
			Realizer.ClearStopKeyState();
		}

		/// <summary>
		/// Reads the dictionary built by the last GetMeasurements call; calling it before any poll
		/// depends on how GetDoubleValue treats a missing dictionary.
		/// </summary>
		public double GetDoubleValue(IdValueEnum id)
		{
			return Realizer.GetDoubleValue(id);
		}

		/// <summary>
		/// Returns the sweep arrays captured when the last measurement completed, or an empty list
		/// while a new measurement is still running.
		/// </summary>
		public List<double[]> GetDoubleArrayValues()
		{
			return Realizer.GetDoubleArrayValues();
		}

		/// <summary>
		/// Does nothing while a firmware update is running, so the values and states from before
		/// the update stay in place.
		/// </summary>
		public void GetMeasurements()
		{
			Realizer.GetMeasurements();
		}

		public List<string> GetAllCoefficientsNames()
			=> Realizer.MeasBoard.GetAllCoefficientsNames();

		/// <summary>
		/// Устанавливает устройство в режим калибровки.
		/// </summary>
		public void EnterCalibration()
			=> Realizer.MeasBoard.EnterCalibration();

		/// <summary>
		/// Устанавливает устройство в пользовательский режим.
		/// </summary>
		public void EnterUserMode()
			=> Realizer.MeasBoard.EnterUserMode();

		/// <summary>
		/// Проверяет, находится ли устройство в режиме калибровки.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public bool CheckCalibrationMode()
			=> Realizer.MeasBoard.CheckCalibrationMode();

		/// <summary>
		/// Проверяет, находится ли устройство в режиме проверки.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public bool CheckCheckingMode()
			=> Realizer.MeasBoard.CheckCheckingMode();

		/// <summary>
		/// Включает реле.
		/// </summary>
		/// <param name="relayId">Идентификатор реле.</param>
		public void RelayOn(byte relayId)
		{
			// Relay, DAC and generator commands all go to the measurement board; the charger/USB
			// board takes no part in them.
			Realizer.MeasBoard.RelayOn(relayId);
		}

		/// <summary>
		/// Выключает реле.
		/// </summary>
		/// <param name="relayId">Идентификатор реле.</param>
		public void RelayOff(byte relayId)
		{
			Realizer.MeasBoard.RelayOff(relayId);
		}

		/// <summary>
		/// Выключает все реле.
		/// </summary>
		public void RelayAllOff()
		{
			Realizer.MeasBoard.RelayAllOff();
		}

		/// <summary>
		/// Устанавливает значение напряжения ЦАП.
		/// </summary>
		/// <param name="dacValue">Значение напряжения ЦАП.</param>
		public void SetDacU(ushort dacValue)
		{
			Realizer.MeasBoard.SetDacU(dacValue);
		}

		/// <summary>
		/// Выключает выход напряжения ЦАП.
		/// </summary>
		public void SetDacUOff()
		{
			Realizer.MeasBoard.SetDacUOff();
		}

		/// <summary>
		/// Устанавливает значение тока ЦАП.
		/// </summary>
		/// <param name="dacValue">Значение тока ЦАП.</param>
		public void SetDacI(ushort dacValue)
		{
			Realizer.MeasBoard.SetDacI(dacValue);
		}

		/// <summary>
		/// Выключает выход тока ЦАП.
		/// </summary>
        public void SetDacIOff()
		{
			Realizer.MeasBoard.SetDacIOff();
		}

		/// <summary>
		/// Включает генератор сопротивления Rx.
		/// </summary>
		public void SetGeneratorRxOn()
		{
			Realizer.MeasBoard.SetGeneratorRxOn();
		}

		/// <summary>
		/// Включает генератор Rcont.
		/// </summary>
		public void SetGeneratorRcontOn()
		{
			Realizer.MeasBoard.SetGeneratorRcontOn();
		}

		#region ICalibrationDate

		/// <summary>
		/// Устанавливает дату последней калибровки.
		/// </summary>
		/// <param name="lastCalibrationDate">Дата последней калибровки.</param>
		public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
		{
			Realizer.MeasBoard.SetLastCalibrationDateTime(lastCalibrationDate);
		}

		/// <summary>
		/// Получает дату последней калибровки из устройства.
		/// </summary>
		/// <returns>Дата последней калибровки.</returns>
		public DateTime GetLastCalibrationDateTime()
		{
			return Realizer.MeasBoard.GetLastCalibrationDateTime();
		}

		#endregion

		#region INextCalibrationDate

		/// <summary>
		/// Устанавливает дату следующей калибровки.
		/// </summary>
		/// <param name="nextCalibrationDate">Дата следующей калибровки.</param>
		public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
		{
			Realizer.MeasBoard.SetNextCalibrationDateTime(nextCalibrationDate);
		}

		/// <summary>
		/// Получает дату следующей калибровки из устройства.
		/// </summary>
		/// <returns>Дата следующей калибровки.</returns>
		public DateTime GetNextCalibrationDateTime()
		{
			return Realizer.MeasBoard.GetNextCalibrationDateTime();
		}
		#endregion

		#region ICalibrationTime

        /// <summary>
        /// Calibration time and its start address are read from the measurement board's memory, the
        /// same store used by the date methods above.
        /// </summary>
        public CalibrationDateContainer GetCalibrationTime()
        {
			return Realizer.MeasBoard.GetCalibrationTime();
		}

		public ushort GetCalibrationTimeStartAddress()
		{
			return Realizer.MeasBoard.GetCalibrationTimeStartAddress();
		}

		#endregion

		/// <summary>
		/// Сбрасывает диагностические таймеры.
		/// </summary>
		public void ResetDiagnosticTimers()
		{
			Realizer.MeasBoard.ResetDiagnosticTimers();
		}

		/// <summary>
		/// Выключает высокое напряжение.
		/// </summary>
		public void SwitchHVOff()
		{
			Realizer.MeasBoard.SwitchHVOff();
		}

		/// <summary>
		/// Устанавливает напряжение высокого напряжения для калибровки.
		/// </summary>
		/// <param name="HV_Voltage">Напряжение высокого напряжения.</param>
		public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
		{
			Realizer.MeasBoard.HVSetVoltageCurrentCalibration(HV_Voltage);
		}

		/// <summary>
		/// Проверяет измерение по указанному каналу.
		/// </summary>
		/// <param name="channel">Канал измерения.</param>
		/// <param name="value">Значение измерения.</param>
		public void CheckMeasure(byte channel, out float value)
		{
			Realizer.MeasBoard.CheckMeasure(channel, out value);
		}

		/// <summary>
		/// Измеряет напряжение без масштабирования по указанному каналу.
		/// </summary>
		/// <param name="channel">Канал измерения.</param>
		/// <param name="Value">Измеренное значение.</param>
		public void VoltageNoScaleMeasure(byte channel, out float Value)
		{
			Realizer.MeasBoard.VoltageNoScaleMeasure(channel, out Value);
		}

		/// <summary>
		/// Обновляет CRC для проверки целостности данных.
		/// </summary>
		/// <param name="listCrc">Список CRC и их типов.</param>
		public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
		{
			Realizer.MeasBoard.UpdateCrc(out listCrc);
		}

		/// <summary>
		/// Устанавливает серийный номер устройства.
		/// </summary>
		/// <param name="serialNumber">Серийный номер.</param>
		public void SetSerialNumber(string serialNumber)
		{
			Realizer.MeasBoard.SetSerialNumber(serialNumber);
		}

		/// <summary>
		/// Получает серийный номер устройства.
		/// </summary>
		/// <returns>Серийный номер.</returns>
		public string GetSerialNumber()
		{
			return Realizer.MeasBoard.GetSerialNumber();
		}

		/// <summary>
		/// Проверяет режим загрузчика.
		/// </summary>
		/// <returns>Наличие в режиме загрузчика.</returns>
		public bool CheckBootloaderMode()
		{
			// True if any board that supports upgrading reports bootloader mode, not only when
			// every board does.
			return Realizer.CheckBootloaderMode();
		}

		/// <summary>
		/// Выполняет обновление прошивки
		/// </summary>
		/// <param name="path">Путь к обновляемому файлу</param>
		public void UpdateProcess(string path)
		{
			// Runs the shared update routine over both boards and blocks polling through the
			// in-progress flag until it returns.
			Realizer.UpdateProcess(path);
		}
		public SetupContainerBase GetSetup()
		{
			return Realizer.GetSetup();
		}

		public void SetState(StateId stateId, bool state)
		{
			// Goes through MeasBoard.Realizer directly rather than through a MeasBoard method,
			// unlike the other calls in this class.
			Realizer.MeasBoard.Realizer.SetState(stateId, state);
		}

		public void SetRisoGenerator(RisoVoltage risoVoltage)
		{
			Realizer.MeasBoard.Realizer.SetRisoGenerator(risoVoltage);
		}

		/// <summary>
		/// Computed locally from the value and the function, with no communication with the device.
		/// </summary>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
			=> UncertaintyOfMeasurement.UncertaintyPVM1530(measurmentValue, measurementFunction);

		public IUTriggerResult CheckTriggerIUMeasure(byte triggerSetup, float measureTimeMin)
		{
			return Realizer.MeasBoard.CheckTriggerIUMeasure(triggerSetup, measureTimeMin);
		}

		public float CheckFuseBurnTimeMesaure()
		{
			return Realizer.MeasBoard.CheckFuseBurnTimeMesaure();
		}
    }
}
