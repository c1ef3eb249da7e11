/*
 * Controls three boards that share one serial port: a measuring board, a cross-control board and a
 * charger USB board. The constructor builds each board with its own controller and gives every
 * controller the same SerialPort. It also builds one combined EMC controller and an Evse100Status
 * over all three. Port setup, settings detection, open, close, device name and fake-device calls
 * go to MB alone. Status, events, setups, adapters and additional-board errors go to _status.
 * Bootloader checks, discovery and firmware update work across all three boards.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.DebugDevices;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.SF;
using System.ComponentModel;
using ElvaLix = Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using PAT86Containers = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100
{
    [ComponentDataStoragePlace("EVSE100SerialController")]
    [ComponentDescription("CID_EVSE100SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LessThan30Sec)]
    public class EVSE100SerialController : SerialPortMultiDeviceController<EVSE100SerialPortCommunication,
        SerialPortDeviceControllerSettings>,
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController,
        IStatus,
        Communication.Eeprom.Families.ElvaLix.Interfaces.ISetup,
        IAdapters
    {
        /// <summary>
        /// Aggregate built from the three boards. Status, test parameters, setup, adapters and
        /// ErrorsAdditionalBoards are all read from it.
        /// </summary>
        private readonly Evse100Status _status;
        /// <summary>
        /// Passed by ref to UpdateProcess together with _updateProgress, so the update routine
        /// writes straight into these fields and UpdateProgress shows its progress.
        /// </summary>
        private bool _updateInProgress;
        private decimal _updateProgress;

        public EVSE100SerialController()
        {
            // The settings take their port name from the shared SerialPort before any board is
            // created.
            ControllerSettings.PortName = SerialPort.PortName;

            //...Create tree for EVSE100 dll
            MB = new EVSE100MeasBoard();
            // Each board controller is given the same SerialPort instance, so all three boards
            // talk over one port.
            MB.Controller = new EVSE100MeasBoardSerialController();
            (MB.Controller as EVSE100MeasBoardSerialController)!.SerialPort = SerialPort;

            CC = new EVSE100CrossControlBoard();
            CC.Controller = new EVSE100CrossControlBoardSerialController();
            (CC.Controller as EVSE100CrossControlBoardSerialController)!.SerialPort = SerialPort;

            CU = new EVSE100ChargerUsbBoard();
            CU.Controller = new EVSE100ChargerUsbBoardSerialController();
            (CU.Controller as EVSE100ChargerUsbBoardSerialController)!.SerialPort = SerialPort;

            // The MB part comes from the board itself, while the CU and CC parts come from their
            // Realizer. Each one goes through an "as" cast, which gives null if the object has a
            // different type.
            EmcController = new EVSE100EmcController(
                MB.EmcController as MPIMP1EmcController, 
                CU.Realizer.EmcController as EVSE100ChargerUsbBoardEmcController,
                CC.Realizer.EmcController as EVSE100CrossControlBoardEmcController);

            // Built last, because it needs all three boards.
            _status = new Evse100Status(MB, CC, CU);
        }


        public EVSE100MeasBoard MB { get; private set; }

        public EVSE100CrossControlBoard CC { get; private set; }

        public EVSE100ChargerUsbBoard CU { get; private set; }

        public Interfaces.Emc.IEmcOrders EmcController { get; private set; }

        /// <summary>
        /// Creates a new list on every access, always in the order MB, CC, CU.
        /// </summary>
        public override List<ControlledDevice> Devices
            => new()
            {
                MB,
                CC,
                CU
            };

        public decimal UpdateProgress
        {
            get => _updateProgress;
            private set => _updateProgress = value;
        }

        public List<string> ErrorsAdditionalBoards => _status.ErrorsAdditionalBoards;

        /// <summary>
        /// Only MB takes part here. The CC and CU controllers share its port but are not set up
        /// separately.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
            => MB.Realizer.ConfigureSerialPortInitialParameters();


        public bool AutoDetectSettings(BackgroundWorker worker)
            => MB.Realizer.AutoDetectSettings(worker);


        /// <summary>
        /// These boards are passed in the order MB, CU, CC, which differs from the order in
        /// Devices.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
            => MultiDeviceDiscoveryHelper.TestOpenedController(new ICheckBootloaderMode[] { MB, CU, CC }, true, MB.Realizer.MeterDeviceNames);

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
            => MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters(new ICheckBootloaderMode[] { MB, CU, CC }, true);


        public string ObtainDeviceName() => MB.Realizer.ObtainDeviceName();

        /// <summary>
        /// Open and Close act only through MB.
        /// </summary>
        public bool Open()
            => MB.Open();

        public bool Close()
            => MB.Close();

        public PAT86Containers.Status GetStatusInfo()
            => _status.GetStatusInfo();

        public void SetEvent(Event eventPat, PAT86Containers.TestParameters testParameters)
            => _status.SetEvent(eventPat, testParameters);



        public List<PAT86Containers.TestParameters> GetAllTestParameters()
            => _status.GetAllTestParameters();


        public Communication.Eeprom.Families.ElvaLix.Containers.SetupContainerBase GetSetup()
            => _status.GetSetup();


        /// <summary>
        /// Checks boards in Devices order and stops at the first one in bootloader mode.
        /// </summary>
        public bool CheckBootloaderMode()
            => Devices.Exists(x => (x as IUpgrade)!.CheckBootloaderMode());


        /// <summary>
        /// The static MIC2511 routine receives this controller's three boards and updates progress
        /// and the in-progress flag through the ref fields.
        /// </summary>
        public void UpdateProcess(string artifactsPath)
            => MIC2511SerialController.UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);


        /// <summary>
        /// The mb argument is not used; reads always go to MB.Realizer, and the write methods below
        /// work the same way.
        /// </summary>
        public float FakeMeasurementRead(int measurementType, Telbetor.Devices.ElvaLix.Enum.MeasureBoard mb)
            => MB.Realizer.FakeMeasurementRead(measurementType);

        public void FakeMeasurementWrite(int measurementType, float measValue, Telbetor.Devices.ElvaLix.Enum.MeasureBoard mb)
            => MB.Realizer.FakeMeasurementWrite(measurementType, measValue);

        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, Telbetor.Devices.ElvaLix.Enum.MeasureBoard mb)
            => MB.Realizer.WriteErrorsToFakeDevice(
                programError,
                systemErrors,
                chargingErrors,
                chargingFlags,
                resultsFlags,
                statusFlags,
                batteryState,
                warnings);

        public void SetDefaultProtocol()
            => MB.Realizer.SetDefaultProtocol();

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
            => _status.GetAdapters();
    }
}
