/*
 * Presents an EV charging station tester as a product whose calls all go to its
 * EVSE100SerialController (Realizer), and it keeps no state of its own. Calls are routed three
 * ways. Whole-device work (discovery, controller tests, open and close, status, updates, fake
 * device access and adapters) goes to the controller itself. Modes, setup reset, image and system
 * id go to its measure board (MB), and CP/PP simulator settings go to its cross control board
 * (CC). Measurement uncertainty is worked out locally from a fixed model, with no device call.
 */
#region using

using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

#endregion

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100;

/// <summary>
/// EV charging station tester made of a measure board (MB) and a cross control board (CC).
/// Identity, image and modes come from MB, while CP/PP simulation goes to CC.
/// </summary>
[ComponentDataStoragePlace("EVSE100")]
public class EVSE100 : Product<EVSE100SerialController>, IControllerTestability,
    IUncertaintyOfMeasurement, IDiscoverableDeviceController,
    IAccess, IUpdateProcess, IStatus, ISetup, IAdapters, IResetSetupSettings, IFakeStatus
{
    #region Public and private fields, properties, constructor

    public override string Name => Resources.EVSE100;

    /// <summary>
    /// The schema image is taken from the measure board alone, in the same way as the mode calls
    /// further down.
    /// </summary>
    public override Image SchemaImage => Realizer.MB.SchemaImage;

    /// <summary>
    /// The system id is read from the measure board, so it depends on that board being set up.
    /// </summary>
    public override int DeviceSystemId => Realizer.MB.DeviceSystemId;

    /// <summary>
    /// The progress value is read from the controller each time it is asked for; nothing is cached
    /// in this class.
    /// </summary>
    public decimal UpdateProgress => Realizer.UpdateProgress;

    #endregion

    #region Public and private methods

    /// <summary>
    /// Discovery has a foreground and a background variant, and each returns the controller's
    /// result unchanged.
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

    /// <summary>
    /// Each of the four test variants returns the controller's result as it is; no single board is
    /// chosen here.
    /// </summary>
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
    /// Open and Close pass on the controller's bool result, and this class keeps no connection flag
    /// of its own.
    /// </summary>
    public bool Open()
    {
        return Realizer.Open();
    }

    public bool Close()
    {
        return Realizer.Close();
    }

    /// <summary>
    /// Serial port setup is left to the controller, which holds the port for both boards.
    /// </summary>
    public bool InitializeSerialPort()
    {
        return Realizer.InitializeSerialPort();
    }

    /// <summary>
    /// Calibration mode, user mode and the two mode checks act only on the measure board; nothing
    /// is sent to the cross control board here.
    /// </summary>
    public void EnterCalibration()
    {
        Realizer.MB.EnterCalibration();
    }

    public void EnterUserMode()
    {
        Realizer.MB.EnterUserMode();
    }

    public bool CheckCalibrationMode()
    {
        return Realizer.MB.CheckCalibrationMode();
    }

    public bool CheckCheckingMode()
    {
        return Realizer.MB.CheckCheckingMode();
    }

    /// <summary>
    /// Status, PAT86 events, test parameters and setup come from the controller as a whole, not
    /// from one board.
    /// </summary>
    public Status GetStatusInfo()
    {
        return Realizer.GetStatusInfo();
    }

    public void SetEvent(Communication.Eeprom.Families.PAT.PAT86.Enums.Event eventPat,
        TestParameters testParameters)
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

    /// <summary>
    /// The option's byte value is sent to the cross control board as the CP simulator setting; PP
    /// works the same way below.
    /// </summary>
    public void SetCp(CpSimulatorOptions option)
    {
        Realizer.CC.SetEvent(new PredefinedEventContainer.EvseSetCpContainer((byte)option));
    }
    
    public void SetPp(PpSimulatorOptions option)
    {
        Realizer.CC.SetEvent(new PredefinedEventContainer.EvseSetPpContainer((byte)option));
    }

    /// <summary>
    /// The bootloader check and the firmware update are handled by the controller, and the path is
    /// passed on without any check here.
    /// </summary>
    public bool CheckBootloaderMode()
    {
        return Realizer.CheckBootloaderMode();
    }
    
    public void UpdateProcess(string path)
    {
        Realizer.UpdateProcess(path);
    }
    /// <summary>
    /// Uses the fixed EVSE100 uncertainty model; the device is not asked.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyEVSE100(measurmentValue, measurementFunction);
    }

    /// <summary>
    /// Resetting setup settings acts only on the measure board, while GetSetup above reads from the
    /// controller as a whole.
    /// </summary>
    public void ResetSetupSettings()
    {
        Realizer.MB.ResetSetupSettings();
    }
    /// <summary>
    /// The fake read, write and error methods act on the board named by mb, for testing against a
    /// simulated device.
    /// </summary>
    public float FakeMeasurementRead(int measurementType, MeasureBoard mb)
    {
        return Realizer.FakeMeasurementRead(measurementType, mb);
    }

    public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb)
    {
        Realizer.FakeMeasurementWrite(measurementType, measValue, mb);
    }

    public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb)
    {
        Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings, mb);
    }

    /// <summary>
    /// Protocol reset and the adapter map are forwarded to the controller, and the dictionary it
    /// returns is handed back as it is.
    /// </summary>
    public void SetDefaultProtocol()
    {
        Realizer.SetDefaultProtocol();
    }
    public Dictionary<AdapterCode, AdapterStates> GetAdapters()
    {
        return Realizer.GetAdapters();
    }
    #endregion
}
