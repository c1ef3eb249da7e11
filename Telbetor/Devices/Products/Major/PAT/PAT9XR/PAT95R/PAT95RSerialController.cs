/*
 * Drives a PAT95R unit as two devices on one serial port: the measurement board MB and the
 * charger/USB board CU. The constructor builds both boards and gives each its own controller
 * sharing this controller's SerialPort. It then combines their EMC controllers and wraps both
 * boards in a PAT95RStatus. Port setup, auto-detection, naming, open/close and the fake-device
 * calls go through MB only, while discovery, bootloader checks and firmware update cover both
 * boards. PAT95RStatus answers the status, setup, test parameter and adapter calls.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT95R.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT9XR;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard;
using Telbetor.SF;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R
{
    [ComponentDataStoragePlace("PAT95RSerialController")]
    [ComponentDescription("CID_PAT95RSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Standard)]
    public class PAT95RSerialController : SerialPortMultiDeviceController<PAT9XRSerialPortCommunication, SerialPortDeviceControllerSettings>,
                                           IControllerTestability,
                                           ISettingsAutodetection,
                                           IDiscoverableDeviceController,
                                           IStatus,
                                           ISetup,
                                           IAdapters,
                                           IFakeStatus
    {
        /// <summary>
        /// Built once over MB and CU; every status, setup, event and adapter call goes through it.
        /// </summary>
        private readonly PAT95RStatus _status;
        /// <summary>
        /// Both update fields are passed by ref to MIC2511SerialController.UpdateProcess, which
        /// writes them directly during an update; UpdateProgress reads _updateProgress.
        /// </summary>
        private      bool         _updateInProgress;
        private      decimal      _updateProgress;

        public PAT95RSerialController()
        {
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Copies the serial port's name into the settings at construction.
            ControllerSettings.PortName   = SerialPort.PortName;

            // Both board controllers receive this controller's SerialPort, so MB and CU use the
            // same port object.
            MB                             = new PAT95RMeasBoard();
            MB.Controller                  = new PAT95RMeasBoardSerialController();
            (MB.Controller as PAT95RMeasBoardSerialController).SerialPort = SerialPort;

            CU                             = new PAT95RChargerUsbBoard();
            CU.Controller                  = new PAT95RChargerUsbBoardSerialController();
            (CU.Controller as PAT95RChargerUsbBoardSerialController).SerialPort = SerialPort;

            // Comes after the boards are built because it reads MB and CU, which are null before
            // that. Each as cast yields null if that controller's EmcController is not of the
            // named type.
            EmcController =
                new Pat95REmcController(MB.Realizer.EmcController as PAT9XRMeasBoardEmcController, CU.Realizer.EmcController as PAT9XRChargerUsbBoardEmcController);

            _status = new PAT95RStatus(MB, CU);
        }

        public PAT95RMeasBoard MB
        {
            get;
            private set;
        }

        public PAT95RChargerUsbBoard CU
        {
            get;
            private set;
        }

        public override List<ControlledDevice> Devices
        {
            get
            {
                // Builds a new list on each read, with MB first and CU second, so adding to it
                // does not add a device.
                return new List<ControlledDevice> { MB, CU };
            }
        }

        public decimal UpdateProgress
        {
            get
            {
                return _updateProgress;
            }
            private set
            {
                _updateProgress = value;
            }
        }

        public override bool ConfigureSerialPortInitialParameters()
        {
            // Only MB configures the port; CU shares the same SerialPort object.
            return MB.Realizer.ConfigureSerialPortInitialParameters();
        }

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            return MB.Realizer.AutoDetectSettings(worker);
        }

        public override ControllerTestResult TestOpenedController()
        {
            // Both boards are checked, but the expected device names come from MB's controller
            // only.
            return MultiDeviceDiscoveryHelper.TestOpenedController(new ICheckBootloaderMode[] { MB, CU }, true, MB.Realizer.MeterDeviceNames);
        }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters(new ICheckBootloaderMode[] { MB, CU }, true);
        }

        public string ObtainDeviceName()
        {
            return MB.Realizer.ObtainDeviceName();
        }

        public bool Open()
        {
            // Opening and closing go through MB alone.
            return MB.Open();
        }

        public bool Close()
        {
            return MB.Close();
        }

        public Status GetStatusInfo()
        {
            return _status.GetStatusInfo();
        }

        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            _status.SetEvent(eventPat, testParameters);
        }

        public List<TestParameters> GetAllTestParameters()
        {
            return _status.GetAllTestParameters();
        }

        public SetupContainerBase GetSetup()
        {
            return _status.GetSetup();
        }

        public bool CheckBootloaderMode()
        {
            // Returns true when any device reports bootloader mode. Exists stops at the first
            // true, so CU is not asked if MB is already in bootloader mode. Each device is cast to
            // IUpgrade, which throws InvalidCastException for a device that does not implement it.
            return Devices.Exists(x => ((IUpgrade)x).CheckBootloaderMode());
        }

        public void UpdateProcess(string artifactsPath)
        {
            // Updates CU before MB, the reverse of the order in Devices; the progress value and
            // the in-progress flag are written through the ref fields.
            MIC2511SerialController.UpdateProcess(artifactsPath, new List<ControlledDevice>() { CU, MB }, ref _updateProgress, ref _updateInProgress);
        }

        public float FakeMeasurementRead(int measurementType, ElvaLix.Enum.MeasureBoard mb)
        {
            // The mb selector is not used: every fake read, fake write, error write and default
            // protocol call goes to MB's controller.
            return MB.Realizer.FakeMeasurementRead(measurementType);
        }

        public void FakeMeasurementWrite(int measurementType, float measValue, ElvaLix.Enum.MeasureBoard mb)
        {
            MB.Realizer.FakeMeasurementWrite(measurementType, measValue);
        }

        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags,
                                            ushort  statusFlags, ushort batteryState, ushort warnings, ElvaLix.Enum.MeasureBoard mb)
        {
            MB.Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings);
        }

        public void SetDefaultProtocol()
        {
            MB.Realizer.SetDefaultProtocol();
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            return _status.GetAdapters();
        }

        public IEmcOrders EmcController
        {
            get;
            private set;
        }

        ControllerTestResult IControllerTestability.TestClosedControllerInBackground()
        {
            // These explicit interface implementations route the background test and discovery
            // calls to the base controller's versions.
            return base.TestClosedControllerInBackground();
        }

        ControllerTestResult IControllerTestability.TestOpenedControllerInBackground()
        {
            return base.TestOpenedControllerInBackground();
        }

        DeviceDiscoveryResult IDiscoverableDeviceController.ObtainDeviceDiscoveryParametersInBackground()
        {
            return base.ObtainDeviceDiscoveryParametersInBackground();
        }
    }
}
