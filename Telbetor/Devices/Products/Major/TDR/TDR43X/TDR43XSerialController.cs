/*
 * Serial controller for the TDR43X that holds a single measurement board and routes device
 * operations to it. The constructor builds the board with its own TDR43XMeasBoardSerialController
 * and gives that controller this controller's SerialPort, so board traffic goes through the port
 * held here. GetMeasurements reads the board's container into the ValuesDouble snapshot that
 * GetDoubleValue serves, so it has to run first. While an update is in progress, GetMeasurements
 * returns early and the previous snapshot stays.
 */
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard;
using Telbetor.SF;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.TDR.TDR43X.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;


namespace Telbetor.Devices.Products.Major.TDR.TDR43X;

[ComponentDataStoragePlace("TDR43XSerialController")]
[ComponentDescription("CID_TDR43XSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLow)]
public class TDR43XSerialController : SerialPortMultiDeviceController<TDR43XSerialPortCommunication, SerialPortDeviceControllerSettings>,
                                     IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
                                     , IDeviceSource
                                     , IMeterEvent
                                     , IPowerKeyState
                                     , IStopButtonMode
{
    /// <summary>
    /// Both fields are passed by ref to MIC2511SerialController.UpdateProcess, which can write them
    /// during an update. GetMeasurements and UpdateProgress then read them.
    /// </summary>
    private bool _updateInProgress;
    private decimal _updateProgress;

    public TDR43XSerialController()
    {
        _waitForNewArrayValues = true;
        _arrayValues = new List<double[]>();
        ControllerSettings.PortName = SerialPort.PortName;
        // The cast chain views the board controller as its SerialPortDeviceController base type so
        // that its SerialPort setter can be given this controller's port.
        MeasBoard = new TDR43XMeasBoard
        {
            Controller = new TDR43XMeasBoardSerialController(),
            
        };
        ((SerialPortDeviceController<TDR43XMeasBoardSerialPortCommunication<TDR43XMeasBoardFrameBuilder>, TDR43XMeasBoardFrameBuilder, SerialPortDeviceControllerSettings>)(MeasBoard.Controller as TDR43XMeasBoardSerialController)).SerialPort = base.SerialPort;
        Errors = new List<string>();
    }

    private bool _waitForNewArrayValues;
    private List<double[]> _arrayValues;

    public List<string> Errors { get; private set; }

    /// <summary>
    /// Плата измерителя
    /// </summary>
    public TDR43XMeasBoard MeasBoard { get; private set; }

    /// <summary>
    /// A new list holding only the board is built on each read, and CheckBootloaderMode and
    /// UpdateProcess work over it.
    /// </summary>
    public override List<ControlledDevice> Devices => new List<ControlledDevice> { MeasBoard };

    public IEmcOrders EmcController { get; }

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

    private Dictionary<IdValueEnum, double> ValuesDouble { get; set; }

    public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
    {
        return MeasBoard.Realizer.AutoDetectSettings(worker);
    }

    public void ClearStopKeyState()
    {
        IsStopKeyPressed = false;
        MeasBoard.SetEvent(new ResetKeyEventContainer(0));
    }

    public bool Open()
    {
        return MeasBoard.Open();
    }

    public bool Close()
    {
        return MeasBoard.Close();
    }


    public override bool ConfigureSerialPortInitialParameters()
    {
        return MeasBoard.Realizer.ConfigureSerialPortInitialParameters();
    }

    public double GetDoubleValue(IdValueEnum id)
    {
        // Reads the snapshot built by the last GetMeasurements call; before the first such call
        // ValuesDouble is unassigned.
        return (double)ValuesDouble.GetDoubleValue(id);
    }

    public List<double[]> GetDoubleArrayValues()
    {
        return _arrayValues;
    }

    public void GetMeasurements()
    {
        // During an update the board is not polled, and ValuesDouble keeps its last contents.
        if (_updateInProgress)
        {
            return;
        }

        var values = new Dictionary<IdValueEnum, double>();
        var dataContainer = MeasBoard.Realizer.GetMeasurmentsContainer();

        // The cast assumes the realizer returns a PrototypeContainer; any other container type
        // makes it throw InvalidCastException.
        var devSource = (PrototypeContainer)dataContainer;

        foreach (IdValueEnum key in devSource.ContainerResults.Keys)
        {
            // Only float and byte results are kept, both widened to double, so a byte 3 becomes
            // 3.0. Entries of any other type are left out of the snapshot.
            if (devSource.ContainerResults[key] is float)
            {
                values.Add(key, (float)devSource.ContainerResults[key]);
            }

            if (devSource.ContainerResults[key] is byte)
            {
                values.Add(key, (byte)devSource.ContainerResults[key]);
            }
        }

        // The snapshot is replaced only after all entries are collected, so GetDoubleValue never
        // reads a half-built dictionary.
        ValuesDouble = new Dictionary<IdValueEnum, double>(values);
    }

    public string ObtainDeviceName()
    {
        return MeasBoard.Realizer.ObtainDeviceName();
    }

    public static List<string> MeterHwTypes => new();

    public void ClearPowerKeyState()
    { PowerKeyState = PowerButtonDetectedMode.NotPressed; }

    public void SetEvent(EventContainer eventContainer)
    {
        // Init events go through SetInitEventToAll and all others go straight to the board; with a
        // single board both paths end at MeasBoard.SetEvent.
        if (eventContainer is InitEventContainer)
        {
            SetInitEventToAll(eventContainer);
        }
        else
        { MeasBoard.SetEvent(eventContainer); }
    }

    private void SetInitEventToAll(EventContainer eventContainer)
    {
        MeasBoard.SetEvent(eventContainer);
    }

    public override ControllerTestResult TestOpenedController()
    {
        var devices = new List<ICheckBootloaderMode> { MeasBoard };
        // MultiDeviceDiscoveryHelper receives a one-element list, and the board's meter device
        // names are passed for the test.
        return MultiDeviceDiscoveryHelper.TestOpenedController(devices, true, MeasBoard.Realizer.MeterDeviceNames);
    }

    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var devices = new List<ICheckBootloaderMode> { MeasBoard };
        return MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters(devices, true);
    }

    public bool CheckBootloaderMode()
    {
        // Returns true if any device in Devices that implements IUpgrade reports bootloader mode.
        // It returns false when none does or none implements IUpgrade.
        return Devices.FindAll(d => d is IUpgrade).Exists(x => (x as IUpgrade).CheckBootloaderMode());
    }

    public void UpdateProcess(string artifactsPath)
    {
        // Progress and the in-progress flag are passed by ref, so the MIC2511 routine writes this
        // controller's fields directly.
        MIC2511SerialController.UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);
    }

    public SetupContainerBase GetSetup()
    {

        return MeasBoard.GetSetup();
    }
}
