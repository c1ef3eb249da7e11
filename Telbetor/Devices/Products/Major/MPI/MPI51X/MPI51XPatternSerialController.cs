using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using System.Collections.Generic;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using System.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus;
using Telbetor.SF;
using System;
using ControlledDevice = Telbetor.Devices.ControlledDevice;
using ControllerTestResult = Telbetor.Devices.ControllerTestResult;
using DeviceController = Telbetor.Devices.DeviceController;
using DeviceDiscoveryResult = Telbetor.Devices.DeviceDiscoveryResult;
using ICheckBootloaderMode = Telbetor.Devices.ICheckBootloaderMode;
using ISettingsAutodetection = Telbetor.Devices.ISettingsAutodetection;
using MeasureBoard = Telbetor.Devices.ElvaLix.Enum.MeasureBoard;
using MeasureBoardSerialController = Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard.MPI51XMeasBoardSerialController;
using SerialPortDeviceControllerSettings = Telbetor.Devices.SerialPortDeviceControllerSettings;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X
{
    /// <summary>
    /// Storage place and description keys identify this controller's saved settings and UI text.
    /// Renaming them detaches previously stored data. The controller is opened on the UI thread.
    /// </summary>
    [ComponentDataStoragePlace("MPI51XSerialController")]
    [ComponentDescription("CID_MPI51XSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UIThread)]

    public class MPI51XPatternSerialController
        : SerialPortMultiDeviceController<MPI51XSerialPortCommunication<Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.MPI51XMBFrameBuilder>, SerialPortDeviceControllerSettings>,
            IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IStatus, ISetup,
            IAdapters, Communication.IAccess, IUpdateProcess, Communication.Eeprom.Families.IResetSetupSettings, IFakeStatus
    {

        /// <summary>
        /// Measurement board. Open, Close, naming, discovery, emulator calls, calibration and
        /// settings reset all go through it.
        /// </summary>
        public MeasBoard.MPI51XMeasBoard MB { get; private set; }
        /// <summary>
        /// Charger/USB board. It takes part only in status, bootloader checks, discovery tests and
        /// firmware update.
        /// </summary>
        public ChargerUsbBoard.MPI51XChargerUsbBoard CU { get; private set; }
        /// <summary>
        /// Never assigned in the shown constructor, so it stays null unless set elsewhere.
        /// </summary>
        public Telbetor.Devices.Interfaces.Emc.IEmcOrders EmcController { get; private set; }

        /// <summary>
        /// Builds both boards and gives each its own board controller. Both are wired to this
        /// controller's single SerialPort, so they share one physical port.
        /// </summary>
        public MPI51XPatternSerialController()
        {
            // Copies the port name into the settings before the boards are created, so the saved
            // settings and the port agree from the start.
            ControllerSettings.PortName = SerialPort.PortName;
            // The measurement board must exist before the status object is built, because
            // MPI51XStatus takes it in its constructor.
            MB = new Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard.MPI51XMeasBoard();
            ((ControlledDevice)MB).Controller = (DeviceController)new Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard.MPI51XMeasBoardSerialController();
            ((SerialPortDeviceController<Communication.Eeprom.Families.Mpi.MPI51X.MPI51XSerialPortCommunication<Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.MPI51XMBFrameBuilder>, Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.MPI51XMBFrameBuilder, SerialPortDeviceControllerSettings>)((object)((ControlledDevice)MB).Controller as Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard.MPI51XMeasBoardSerialController)).SerialPort = SerialPort;

            // The charger/USB board is attached to the same SerialPort instance as the measurement
            // board. Opening or closing through one affects traffic for both.
            CU = new ChargerUsbBoard.MPI51XChargerUsbBoard();
            ((ControlledDevice)CU).Controller = (DeviceController)new Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard.MPI51XCChargerUsbBoardSerialController();
            ((SerialPortDeviceController<Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard.MPI51XChargerUsbBoardSerialPortCommunication<Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard.MPI51XChargerUsbBoardFrameBuilder>, Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard.MPI51XChargerUsbBoardFrameBuilder,
                SerialPortDeviceControllerSettings>)
                ((object)((ControlledDevice)CU).Controller as ChargerUsbBoard.MPI51XCChargerUsbBoardSerialController)).SerialPort = SerialPort;

            // Status is created last, once both boards have controllers and ports. Every status,
            // setup, adapter and test-parameter call is delegated to it.
            _status = new MPI51XStatus(MB, CU);
        }

        /// <summary>
        /// Returns a new list on every access, always with the measurement board first and the
        /// charger/USB board second. Changing the list does not change the boards, and firmware
        /// update and the bootloader check follow this order.
        /// </summary>
        public override List<ControlledDevice> Devices => new List<ControlledDevice>((IEnumerable<ControlledDevice>)new ControlledDevice[2]
        {
            (ControlledDevice) MB,
            (ControlledDevice) CU
        });

        /// <summary>
        /// Backed by an explicit field because UpdateProcess passes _updateProgress by ref to the
        /// shared update routine. That routine writes the progress while the update runs.
        /// </summary>
        public decimal UpdateProgress { get => _updateProgress; private set => _updateProgress = value; }



        /// <summary>
        /// Настраивает первоначальные параметры последовательного порта для его открытия.
        /// </summary>
        /// <returns><see langword="true"/>, если порт был успешно настроен, иначе <see langword="false"/>.</returns>
        public override bool ConfigureSerialPortInitialParameters() => MB.Realizer.ConfigureSerialPortInitialParameters();

        /// <summary>
        /// Автоматическое определение настроек
        /// </summary>
        /// <param name="worker">Фоновый управляющий процесс</param>
        public bool AutoDetectSettings(BackgroundWorker worker) => MB.Realizer.AutoDetectSettings(worker);

        /// <summary>
        /// Метод для проверки прибора(открытого) в фоне
        /// </summary>
        public override ControllerTestResult TestOpenedController() => MultiDeviceDiscoveryHelper.TestOpenedController((IEnumerable<ICheckBootloaderMode>)new ICheckBootloaderMode[]{MB, CU}, true, (IEnumerable<string>) MB.Realizer.MeterDeviceNames);

        /// <summary>
        /// Метод для получения информации о сигнальных подборках и скорости последовательного порта (в фоне)
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters((IEnumerable<ICheckBootloaderMode>)new ICheckBootloaderMode[]{MB, CU}, true);

        /// <summary>
        /// Проверка и формирование имени устройства
        /// </summary>
        public string ObtainDeviceName() => MB.Realizer.ObtainDeviceName();

        /// <summary>
        /// Открывает контроллер устройства.
        /// </summary>
        /// <returns><see langword="true"/>, если операция прошла успешно, <see langword="false"/>, если операция не прошла.</returns>
        /// <exception cref="System.Exception">Ошибка при попытке открыть контроллер.</exception>
        public bool Open() => MB.Open();

        /// <summary>
        /// Закрывает контроллер устройства.
        /// </summary>
        /// <exception cref="System.Exception">Ошибка при попытке закрыть контроллер.</exception>
        public bool Close() => MB.Close();

        /// <summary>
        /// Информация о статусе устройства
        /// </summary>
        public Status GetStatusInfo() => _status.GetStatusInfo();


        /// <summary>
        /// Установить событие
        /// </summary>
        /// <param name="eventPat">Событие</param>
        /// <param name="testParameters">Параметры тестов</param>
        public void SetEvent(Event eventPat, TestParameters testParameters) => _status.SetEvent(eventPat, testParameters);

        /// <summary>
        /// Получить параметры тестов
        /// </summary>
        /// <returns>Параметры тестов</returns>
        public List<TestParameters> GetAllTestParameters() => _status.GetAllTestParameters();

        /// <summary>
        /// Настройки устройства
        /// </summary>
        public SetupContainerBase GetSetup() => _status.GetSetup();

        /// <summary>
        /// Для проверки режима самозагрузки
        /// </summary>
        public bool CheckBootloaderMode() => Devices.Exists((Predicate<ControlledDevice>)(x => (x as IUpgrade).CheckBootloaderMode()));

        /// <summary>
        /// Обновить прошивку
        /// </summary>
        /// <param name="artifactsPath">Путь к файлу</param>
        public void UpdateProcess(string artifactsPath) => MIC2511SerialController.UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);

        /// <summary>
        /// Устанавливает значение измеренного параметра (тока, напряжения и т.д.) для эмулированного устройства.
        /// </summary>
        /// <param name="measurementType">Тип измерения.</param>
        /// <param name="measValue"> Значение измеренного параметра в соответствующих единицах измерения:
        /// Generator0 = A
        /// R, Rx, Riso = Ohm
        /// Ud, Uac, Udc = V
        /// I, Ilow, Ihigh, Idiff, Rcd = A, mA
        /// Freq = Hz
        /// Rpe = mOhm
        /// Fuse = A
        /// </param>
        /// <param name="mb">блок измерений</param>
        public float FakeMeasurementRead(int measurementType, MeasureBoard mb) => MB.Realizer.FakeMeasurementRead(measurementType);

        /// <summary>
        /// Записать результат измерения (для эмулятора)
        /// </summary>
        /// <param name="measurementType">Тип измерения, м. б. Uac, Udc, Idiff, Ilow, Ihigh, Rpe, It, Ri</param>
        /// <param name="measValue">Значение записанное в мкбрейку</param>
        /// <param name="mb">блок измерений</param>
        public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb) => MB.Realizer.FakeMeasurementWrite(measurementType, measValue);

        /// <summary>
        /// Записать значение ошибки на устройство
        /// </summary>
        /// <param name="programError">ошибка программы</param>
        /// <param name="systemErrors">ошибка системы</param>
        /// <param name="chargingErrors">ошибка зарядного устройства</param>
        /// <param name="chargingFlags">флаги зарядного устройства</param>
        /// <param name="resultsFlags">флаги измерений</param>
        /// <param name="statusFlags">флаги состояния</param>
        /// <param name="batteryState">состояние батареи</param>
        /// <param name="warnings">предупреждения</param>
        /// <param name="mb">блок измерений</param>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags,
                                            ushort batteryState, ushort warnings, MeasureBoard mb) => MB.Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings);

        /// <summary>
        /// сбросить протокол передачи
        /// </summary>
        public void SetDefaultProtocol() => MB.Realizer.SetDefaultProtocol();

        /// <summary>
        /// Same as the pattern's ResetSetupSettings, but goes through the measurement board's
        /// realizer.
        /// </summary>
        public void ResetSetupSettings() => MB.Realizer.ResetSetupSettings();

        /// <summary>
        /// Calibration entry is sent only to the measurement board.
        /// </summary>
        public void EnterCalibration() => MB.Realizer.EnterCalibration();

        /// <summary>
        /// Returns the measurement board to user mode. The charger/USB board receives no command.
        /// </summary>
        public void EnterUserMode() => MB.Realizer.EnterUserMode();

        /// <summary>
        /// Always returns true without asking the device. The pattern class asks the measurement
        /// board directly instead.
        /// </summary>
        public bool CheckCalibrationMode() => true;

        /// <summary>
        /// Always returns true without asking the device, the same as CheckCalibrationMode.
        /// </summary>
        public bool CheckCheckingMode() => true;

        /// <summary>
        /// Adapter states come from the status object, which reads them from the boards given to it
        /// at construction.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters() => _status.GetAdapters();

        /// <summary>
        /// Errors collected by the status object for the boards other than the main one.
        /// </summary>
        public List<string> ErrorsAdditionalBoards => _status.ErrorsAdditionalBoards;



        /// <summary>
        /// Set only in the constructor. Status, setup and adapters depend on it being non-null.
        /// </summary>
        private readonly MPI51XStatus _status;
        /// <summary>
        /// Passed by ref to the shared update routine, which uses it to mark an update in progress.
        /// </summary>
        private bool _updateInProgress;
        /// <summary>
        /// Written by the update routine through a ref parameter and read through UpdateProgress.
        /// </summary>
        private decimal _updateProgress;

        /// <summary>
        /// Explicit implementation that exposes the base class's background test through the
        /// interface without hiding it on the class.
        /// </summary>
        ControllerTestResult IControllerTestability.TestClosedControllerInBackground() => base.TestClosedControllerInBackground();

        /// <summary>
        /// Explicit implementation forwarding the opened-controller background test to the base
        /// class.
        /// </summary>
        ControllerTestResult IControllerTestability.TestOpenedControllerInBackground() => base.TestOpenedControllerInBackground();

        /// <summary>
        /// Explicit implementation forwarding background discovery to the base class. The
        /// non-background version is overridden above to probe both boards.
        /// </summary>
        DeviceDiscoveryResult IDiscoverableDeviceController.ObtainDeviceDiscoveryParametersInBackground() => base.ObtainDeviceDiscoveryParametersInBackground();

        /// <summary>
        /// Explicit implementation forwarding port setup to the base class, whose port both boards
        /// share.
        /// </summary>
        bool Communication.IAccess.InitializeSerialPort() => base.InitializeSerialPort();
    }
}
