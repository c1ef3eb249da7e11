/*
 * Presents the PAT-98 tester as a single product and forwards most calls to its Realizer, whose
 * members match PAT98SerialController. Discovery, testing, opening, status, events, setup,
 * firmware update, adapters and fake-device calls go straight to that controller. Calibration,
 * mode checks and setup reset go one level further, to its measurement board MB_PAT. The name
 * comes from resources. The schema image and system id are taken from that same measurement board,
 * so the product identifies itself as that board.
 */
using System.Collections.Generic;
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT98
{
    [ComponentDataStoragePlace("PAT98")]
    public class PAT98 :
        Product<PAT98SerialController>, IControllerTestability, IDiscoverableDeviceController, IAccess, IUpdateProcess,
        IStatus, ISetup, IAdapters, IResetSetupSettings, IFakeStatus, IUpdateProcessComplete
    {
        public override string Name => Resources.PAT98;


        /// <summary>
        /// The cast to Device gives access to SchemaImage. With DeviceSystemId below, the whole
        /// product takes its picture and id from the measurement board, so changing that board's
        /// values changes the product's as well.
        /// </summary>
        public override Image SchemaImage => ((Device)Realizer.MB_PAT).SchemaImage;

        public override int DeviceSystemId => Realizer.MB_PAT.DeviceSystemId;

        /// <summary>
        /// Reads the controller's progress value, which its UpdateProcess moves forward through a
        /// ref parameter while an update runs.
        /// </summary>
        public decimal UpdateProgress => Realizer.UpdateProgress;

        /// <summary>
        /// The discovery and testing calls below pass through unchanged, and the controller decides
        /// which boards take part.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return Realizer.ObtainDeviceDiscoveryParameters();
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            return Realizer.ObtainDeviceDiscoveryParametersInBackground();
        }

        public string ObtainDeviceName()
        {
            return Realizer.ObtainDeviceName();
        }

        public ControllerTestResult TestClosedController()
        {
            return Realizer.TestClosedController();
        }

        public ControllerTestResult TestOpenedController()
        {
            return Realizer.TestOpenedController();
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            return Realizer.TestClosedControllerInBackground();
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            return Realizer.TestOpenedControllerInBackground();
        }

        /// <summary>
        /// Open and Close return the controller's result, and the controller routes both through
        /// its measurement board only.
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
        /// Unlike the status calls, calibration and user mode switch only the measurement board
        /// MB_PAT, not the other boards the controller holds.
        /// </summary>
        public void EnterCalibration()
        {
            Realizer.MB_PAT.EnterCalibration();
        }

        public void EnterUserMode()
        {
            Realizer.MB_PAT.EnterUserMode();
        }

        public bool CheckCalibrationMode()
        {
            return Realizer.MB_PAT.CheckCalibrationMode();
        }

        public bool CheckCheckingMode()
        {
            return Realizer.MB_PAT.CheckCheckingMode();
        }

        /// <summary>
        /// The controller collects status, events, test parameters and setup from all of its boards
        /// through one shared status object.
        /// </summary>
        public Status GetStatusInfo()
        {
            return Realizer.GetStatusInfo();
        }

        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            Realizer.SetEvent(eventPat, testParameters);
        }

        public List<TestParameters> GetAllTestParameters()
        {
            return Realizer.GetAllTestParameters();
        }

        public SetupContainerBase GetSetup()
        {
            return Realizer.GetSetup();
        }

        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }

        /// <summary>
        /// The path is handed on unchanged. The controller treats it as the folder that holds the
        /// firmware files for every board.
        /// </summary>
        public void UpdateProcess(string path)
        {
            Realizer.UpdateProcess(path);
        }

        public void ResetSetupSettings()
        {
            Realizer.MB_PAT.ResetSetupSettings();
        }

        /// <summary>
        /// mb selects which board's fake measurement is read. The controller throws
        /// NotImplementedException for any MeasureBoard value other than MB_PAT, MB_MPI and FT.
        /// </summary>
        public float FakeMeasurementRead(int measurementType, MeasureBoard mb)
        {
            return Realizer.FakeMeasurementRead(measurementType, mb);
        }

        public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb)
        {
            Realizer.FakeMeasurementWrite(measurementType, measValue, mb);
        }

        /// <summary>
        /// All flag words go to the one board chosen by mb, with the same three-board routing as
        /// the fake measurements.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
            ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings,
            MeasureBoard mb)
        {
            Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags,
                statusFlags, batteryState, warnings, mb);
        }

        /// <summary>
        /// The controller resets the protocol on the measurement boards MB_PAT and MB_MPI only.
        /// </summary>
        public void SetDefaultProtocol()
        {
            Realizer.SetDefaultProtocol();
        }

        public string GetUpgradeInstruction()
        {
            throw new System.NotImplementedException();
        }

        public bool CheckCommunicationAfterUpgrade()
        {
            throw new System.NotImplementedException();
        }

        public int GetTimeToStartAfterUpdate()
        {
            throw new System.NotImplementedException();
        }

        public void PreparationForUpdate()
        {
        }

        /// <summary>
        /// Adapter states come from the controller's shared status object.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            return Realizer.GetAdapters();
        }
    }
}
