/*
 * Combines a measurement board and a charger/USB board that share this controller's serial port
 * into one device. GetMeasurements polls both boards, merges their scalar values into one
 * dictionary, reads the array data once per completed measurement, and refreshes the key,
 * autozero, battery and error state. SetEvent sends each event to the board that handles it.
 * Opening, closing and setup go to the measurement board, while port autodetection and initial
 * parameters go to the charger board. A firmware update writes the progress and busy-flag fields
 * directly, and GetMeasurements does nothing while that flag is set.
 */
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.PVM.PVM1530.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PVM.PVM1530.MeasBoard;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Major.PVM.PVM1530
{
	#region Using directives.
	using ComponentModel;
	using SF;
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Linq;
	using Eeprom;
	using ElvaLix;
	using Communication.Eeprom.Families.MIC2511;
	using Communication.Eeprom.Families;
	using Measurements;
	using Telbetor.Devices.Measurments.Enums;

	#endregion

	[ComponentDataStoragePlace("PVM1530SerialController")]
	[ComponentDescription("CID_PVM1530SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnConnection)]
	public class PVM1530SerialController : SerialPortMultiDeviceController<PVM1530SerialPortCommunication,
	SerialPortDeviceControllerSettings>, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController,
	IDeviceSource, IMeterEvent, IPowerKeyState, IStopButtonMode
	{
		/// <summary>
		/// Passed by ref to the update helper; while true, GetMeasurements returns at once and the
		/// previous values stay in place.
		/// </summary>
		private bool _updateInProgress;
		/// <summary>
		/// Kept as a field so it can be passed by ref, which the property cannot be.
		/// </summary>
		private decimal _updateProgress;

		/// <summary>
		/// Rebuilt on every poll: charger-board errors first, then measurement-board errors.
		/// </summary>
		public List<string> Errors { get; private set; }
		public PVM1530MeasBoard MeasBoard { get; private set; }
		public PVM1530ChargerUsbBoard ChargerUsbBoard { get; private set; }

		/// <summary>
		/// Builds a new list on every access, so changing the returned list does not affect the
		/// controller.
		/// </summary>
		public override List<ControlledDevice> Devices
			=> [ChargerUsbBoard, MeasBoard];

		public IEmcOrders EmcController { get; private set; }

		public decimal UpdateProgress
		{
			get => _updateProgress;
			private set => _updateProgress = value;
		}

		public PowerButtonDetectedMode PowerKeyState { get; private set; }
		public bool IsAutoisoConnected { get; private set; }
		public bool IsRAutozero { get; private set; }
		public SmsContainerChargingStatus BatteryState { get; private set; }
		public bool IsStopKeyPressed { get; private set; }

		/// <summary>
		/// Stays null until the first completed poll, and is replaced only after all values have
		/// been gathered.
		/// </summary>
		private Dictionary<IdValueEnum, double> ValuesDouble { get; set; }
		/// <summary>
		/// Latch for array reads: true means the next completed measurement should be read, false
		/// means it has already been read.
		/// </summary>
		private bool _waitForNewArrayValues;
		/// <summary>
		/// Returned by reference from GetDoubleArrayValues and replaced rather than cleared, so a
		/// list handed out earlier keeps its contents.
		/// </summary>
		private List<double[]> _arrayValues;

		/// <summary>
		/// Both board controllers get this controller's SerialPort, so all traffic goes over one
		/// port.
		/// </summary>
		public PVM1530SerialController()
        {
			_waitForNewArrayValues = true;
            _arrayValues = new List<double[]>();

            this.ControllerSettings.PortName = this.SerialPort.PortName;

            this.MeasBoard = new PVM1530MeasBoard();
            this.MeasBoard.Controller = new PVM1530MeasBoardSerialController();
            (this.MeasBoard.Controller as PVM1530MeasBoardSerialController).SerialPort = SerialPort;

            this.ChargerUsbBoard = new PVM1530ChargerUsbBoard();
            this.ChargerUsbBoard.Controller = new PVM1530ChargerUsbBoardSerialController();
            (this.ChargerUsbBoard.Controller as PVM1530ChargerUsbBoardSerialController).SerialPort = SerialPort;

            // Must run after both boards exist, because it takes their realizers' EMC controllers;
            // an `as` cast yields null if the type differs.
            this.EmcController = new PVM1530EmcController(
				this.MeasBoard.Realizer.EmcController as PVM1530MeasBoardEmcController,
				this.ChargerUsbBoard.Realizer.EmcController as PVM1530ChargerUsbBoardEmcController);

            this.Errors = new List<string>();
        }

        /// <summary>
        /// Returns a new empty list on every access.
        /// </summary>
        public static List<string> MeterHwTypes => new();

        /// <summary>
        /// Функция для автоматического определения параметров связи с устройством.
        /// </summary>
        /// <param name="worker">Фоновый поток.</param>
        /// <returns>Результат определения автонастроек.</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
            => ChargerUsbBoard.Realizer.AutoDetectSettings(worker);

        /// <summary>
        /// The stop key is reported by the measurement board, so the reset event goes there; the
        /// power key is reset on the charger board instead.
        /// </summary>
        public void ClearStopKeyState()
        {
            this.IsStopKeyPressed = false;
            this.MeasBoard.SetEvent(new PredefinedEventContainer.ResetKeyEventContainer());
        }

        /// <summary>
        /// Open and Close act on the measurement board only.
        /// </summary>
        public bool Open()
        {
            return this.MeasBoard.Open();
        }

        public bool Close()
        {
            return this.MeasBoard.Close();
        }

        /// <summary>
        /// Initial port parameters, like autodetection, come from the charger board's realizer.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            return ChargerUsbBoard.Realizer.ConfigureSerialPortInitialParameters();
        }

        public double GetDoubleValue(IdValueEnum id)
        {
            return this.ValuesDouble.GetDoubleValue(id);
        }

        public List<double[]> GetDoubleArrayValues()
        {
            return this._arrayValues;
        }

        public void GetMeasurements()
        {
			if (_updateInProgress)
				return;

			// Dictionary.Add throws if both boards report the same key.
			Dictionary<IdValueEnum, double> measurements = [];

			MeasurementsContainer measurmentsMeasBoard = MeasBoard.Realizer.GetMeasurmentsContainer();
			MeasurementsContainer measurmentsChargerUsbBoard = ChargerUsbBoard.Realizer.GetMeasurmentsContainer();

			// Only float and byte values are kept from the measurement board; values of any other
			// type are dropped.
			foreach (IdValueEnum key in measurmentsMeasBoard.ContainerResults.Keys)
			{
				if (measurmentsMeasBoard.ContainerResults[key] is float)
				{
					measurements.Add(key, (float)measurmentsMeasBoard.ContainerResults[key]);
				}

				if (measurmentsMeasBoard.ContainerResults[key] is byte)
				{
					measurements.Add(key, (byte)measurmentsMeasBoard.ContainerResults[key]);
				}
			}

            // Only float values are kept from the charger board.
            foreach (IdValueEnum key in measurmentsChargerUsbBoard.ContainerResults.Keys)
            {
                if (measurmentsChargerUsbBoard.ContainerResults[key] is float)
                {
                    measurements.Add(key, (float)measurmentsChargerUsbBoard.ContainerResults[key]);
                }
            }
            // The charge level is a signed byte and is added on its own, since the float filter
            // above would skip it; a missing state-of-charge key throws.
            measurements.Add(IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE, (sbyte)measurmentsChargerUsbBoard.ContainerResults[IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE]);

			// The state is read back from the merged dictionary, so it must be one of the stored
			// byte values.
			IdMeasStateTypeEnum measurementState = (IdMeasStateTypeEnum)measurements.GetDoubleValue(IdValueEnum.ID_VALUE_UINT8_MEAS_STATE);
            // Example: state Completed with the latch true reads the arrays and sets the latch
            // false. Further Completed polls do nothing. The first poll in any other state empties
            // the arrays and sets the latch true again.
            if (_waitForNewArrayValues == true && measurementState == IdMeasStateTypeEnum.MEAS_STATE_COMPLETED)
            {
				object dataFrom = measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT16_ARRAY_LENGTH];
				object dataTo = measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT16_ARRAY_BUFFER_SIZE];
				object dataVarId = measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_ARRAY_ID_VAR];
				object dataCount = measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_ARRAY_COLUMN_COUNT];

				// The array length is passed as the start and the buffer size as the end of
				// the range; the results are unboxed as byte and ushort, so any other stored type
				// throws InvalidCastException.
				var data = MeasBoard.Realizer.GetArrayMeasurmentsContainer((IdVarEnum)(byte)dataVarId, (ushort)dataFrom, (ushort)dataTo, (byte)dataCount);

				// Each row's items are cast to float and widened to double; an item that is not a
				// float throws InvalidCastException.
				this._arrayValues = new List<double[]>();
				for (int i = 0; i < data.Count; i++)
				{
					_arrayValues.Add(Array.ConvertAll(data[i].Cast<float>().ToArray(), x => (double)x));
                }

				this._waitForNewArrayValues = false;
			}
            else if (_waitForNewArrayValues == false && measurementState != IdMeasStateTypeEnum.MEAS_STATE_COMPLETED)
            {
				this._arrayValues = new List<double[]>();
				this._waitForNewArrayValues = true;
			}

            // These values are unboxed as byte, so a value stored as another type throws. Only
            // exactly 1 counts as on.
            this.PowerKeyState = (PowerButtonDetectedMode)(byte)measurmentsChargerUsbBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_STATE_KEY_POWER];
            this.IsRAutozero = ((byte)measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_STATE_AUTOZERO_ON] == 1);
            this.IsStopKeyPressed = ((byte)measurmentsMeasBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_STATE_KEY_STOP] == 1);
			this.BatteryState = (SmsContainerChargingStatus)(byte)measurmentsChargerUsbBoard.ContainerResults[IdValueEnum.ID_VALUE_UINT8_CHARGING_STATUS];

            // The charger board always passes true, while the measurement board passes its own
            // ErrorProgramOnlyValue setting.
            Errors.Clear();
            Errors.AddRange(ErrorConverter.ConvertErrors(Resources.C_ChargerUsbBoard, measurmentsChargerUsbBoard, true));
            Errors.AddRange(ErrorConverter.ConvertErrors(Resources.C_MeasBoard, 
                measurmentsMeasBoard, MeasBoard.ErrorProgramOnlyValue));

            // A copy is stored, so the local dictionary is not shared with readers.
            this.ValuesDouble = new Dictionary<IdValueEnum, double>(measurements);
        }

        public string ObtainDeviceName()
            => MeasBoard.Realizer.ObtainDeviceName();

        public void ClearPowerKeyState()
        {
            PowerKeyState = PowerButtonDetectedMode.NotPressed;
            ChargerUsbBoard.SetEvent(new PredefinedEventContainer.ResetKeyEventContainer());
        }

        public void SetEvent(EventContainer eventContainer)
        {
            // Init events go to both boards, charger first; LED PC-connection events go to the
            // charger board; every other event goes to the measurement board.
            if (eventContainer is PredefinedEventContainer.InitEventContainer)
                SetInitEventToAll(eventContainer);
            else if (eventContainer is PredefinedEventContainer.SetLedPcConnectionEventContainer)
                ChargerUsbBoard.SetEvent(eventContainer);
            else
                MeasBoard.SetEvent(eventContainer);
        }

        private void SetInitEventToAll(EventContainer eventContainer)
        {
            ChargerUsbBoard.SetEvent(eventContainer);
            MeasBoard.SetEvent(eventContainer);
        }

        /// <summary>
        /// Tests both boards, checked against the device names known to the measurement board.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            return MultiDeviceDiscoveryHelper.TestOpenedController([MeasBoard, ChargerUsbBoard], true, 
				MeasBoard.Realizer.MeterDeviceNames);
        }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters([MeasBoard, ChargerUsbBoard], true);
        }


        /// <summary>
        /// True if any device implementing IUpgrade reports bootloader mode; Exists stops at the
        /// first match.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return this.Devices.FindAll(d => d is IUpgrade).Exists(x => (x as IUpgrade).CheckBootloaderMode());
        }

        /// <summary>
        /// The shared helper writes progress and the busy flag through refs, which pauses polling
        /// for the whole update.
        /// </summary>
        public void UpdateProcess(string artifactsPath)
        {
            MIC2511SerialController.UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);
        }

        /// <summary>
        /// The setup comes from the measurement board alone.
        /// </summary>
        public SetupContainerBase GetSetup()
        {
            return MeasBoard.GetSetup();
        }
	}
}
