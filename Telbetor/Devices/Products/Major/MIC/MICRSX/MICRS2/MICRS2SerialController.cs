/*
 * Drives an instrument built from two boards, a measurement board and a charger/USB board, over
 * one serial port that the constructor hands to both board controllers. Almost every measurement
 * and test command is forwarded to the measurement board's realizer. The charger board is used to
 * switch the instrument into boot mode during update preparation and closed-port testing. Port
 * autodetection ranks the available COM ports and runs the closed-controller test on each in turn
 * until one answers. Update progress and the in-progress flag are plain fields, advanced by
 * reference by the shared MIC2511 update routine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.MIC.MICRS2.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MICRSX.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2.MeasBoard;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;

[ComponentDescription(nameof(Major.Properties.Resources.CID_MICRS2SerialController))]
[ComponentDataStoragePlace("MICRS2SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WhenControllerOpen)]
public class MICRS2SerialController:SerialPortMultiDeviceController<MICRSXSerialPortCommunication<MICRSXFrameBuilder>, SerialPortDeviceControllerSettings>,
    IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
{
    /// <summary>
    /// Backing field kept separate so it can be passed by ref to the shared update routine.
    /// </summary>
    private decimal _updateProgress;
    private bool _updateInProgress;

    /// <summary>
    /// Defaults to the device name, which makes AutoDetectSettings use the short-name branch; a
    /// subclass returning a different non-empty text switches it to the description-match branch.
    /// </summary>
    protected virtual string AutodetectPortName => Device.Name;

    public MICRS2MeasBoard MB { get; private set; }
    public MICRS2ChargerUsbBoard CU { get; private set; }
    #region Constructor

    public MICRS2SerialController()
    {
        // Starts the settings from the serial port's current name so the settings and the port
        // agree before any detection runs.
        ControllerSettings.PortName = SerialPort.PortName;

        // Both board controllers receive this controller's SerialPort object, so the boards share
        // one physical port; opening or closing it through one board affects the other.
        MB = new MICRS2MeasBoard { Controller = new MICRS2MeasBoardSerialController() };
        (MB.Controller as MICRS2MeasBoardSerialController).SerialPort = SerialPort;

        CU = new MICRS2ChargerUsbBoard { Controller = new MICRS2ChargerUsbBoardSerialController() };
        (CU.Controller as MICRS2ChargerUsbBoardSerialController).SerialPort = SerialPort;
    }

    #endregion
    #region ICommonMethod

    public bool Open()
    {
        return MB.Open();
    }

    public bool Close()
    {
        return MB.Close();
    }

    public decimal UpdateProgress { get => _updateProgress; private set => _updateProgress = value; }
    #endregion

    #region BaseRealizationOfController
    /// <summary>
    /// A new list is built on each access, with the measurement board first and the charger/USB
    /// board second; the shared update and bootloader checks walk it in that order.
    /// </summary>
    public override List<ControlledDevice> Devices =>
        new List<ControlledDevice>
        {
            MB,
            CU,
        };

    #region CheckBootloaderMode
    public bool CheckBootloaderMode()
    {
        // Every entry is cast to IUpgrade, so both boards are expected to implement it.
        return Devices.Exists(x => (x as IUpgrade).CheckBootloaderMode());
    }
    #endregion
    #region IUpgrade

    public void UpdateProcess(string artifactsPath)
    {
       // The shared MIC2511 routine updates each board in Devices and writes progress and the busy
       // flag straight into this controller's fields through the refs.
       MIC2511SerialController.UpdateProcess(artifactsPath, Devices,  ref _updateProgress,
        ref _updateInProgress);
    }
    #endregion

    #endregion
    #region  ControllerPatternBoard_SerialController_OnePacket
    public string ObtainDeviceName()
    {
        return MB.Realizer.ObtainDeviceName();
    }

    #endregion
    #region ControllerPatternBoard_SerialController_MultiPacket


    /// <summary>
    /// Попытаться автоматически определить настройки связи с прибором
    /// </summary>
    /// <returns>true если приблу удалось установить параметры порта</returns>
    public override bool ConfigureSerialPortInitialParameters()
    {
        // Port parameter detection is done entirely by the measurement board's realizer.
        return MB.Realizer.ConfigureSerialPortInitialParameters();
    }

    /// <summary>
    /// Auto set device parameters
    /// </summary>
    /// <param name="worker">Background worker</param>
    /// <returns>True if setting detected,false if setting not detected</returns>
    /// <remarks>
    /// Класс реализации контроллера где реализуется метод должен реализовать интерфейс <see cref="ISettingsAutodetection"/>
    /// <example>public class PATPROIPSerialController : SerialPortDeviceController&lt;PATPROIPSerialPortProtocol, ModbusPDUFrame, ModbusPDUFrameBuilder, MP311FrameDecoder&gt;, ISettingsAutodetection</example>
    /// </remarks>
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        // Stays true when the port is already closed; if the port is open and closing it fails,
        // detection is skipped and false is returned.
        var isDeviceDetected = true;
        if (SerialPort.IsOpen)
            isDeviceDetected = SerialPort.Close();

        if (isDeviceDetected)
        {
            var portsWithDescription = SerialPortHelpers.GetPortNamesWithDescription();
            var portCounter = 1;
            var portCountInTotal = SerialPortHelpers.GetPortNames().Count();
            var currentPortName = ControllerSettings.PortName;

            // Takes the first run of capital letters at the start or after a non-word character;
            // for a name such as "ABC-DE1" the match is "ABC".
            const string pattern = @"(^|\W)[A-Z]+";
            var shortDeviceName = Regex.Match(Device.Name, pattern).Value;
            // The port already held by this device is excluded from the busy list, so it is not
            // pushed to the end of the order.
            var occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
            List<string> busyPortNames = SerialPort.GetBusyPortsNames()
                .Where(port => port != currentPortName && port != occupiedPortName).ToList();
            IOrderedEnumerable<string> sortedPorts;
            if (AutodetectPortName != Device.Name && !string.IsNullOrEmpty(AutodetectPortName))
            {
                var portsWithAutodetecName = portsWithDescription
                    .Where(x => x.Value.Contains(AutodetectPortName))
                    .Select(x => x.Key).DefaultIfEmpty(string.Empty)
                    .ToArray();
                // Ranking used when a custom autodetect name is set: current port 0, ports whose
                // description contains that name 1, free ports 2, busy ports 3. OrderBy keeps the
                // system order inside each rank.
                sortedPorts = SerialPortHelpers.GetPortNames().OrderBy(x =>
                    x == currentPortName
                        ? 0
                        : portsWithAutodetecName.Contains(x)
                            ? 1
                            : busyPortNames.Contains(x)
                                ? 3
                                : 2);
            }
            else
            {
                var portsWithDeviceName = portsWithDescription
                    .Where(x => x.Value.Contains(shortDeviceName))
                    .Select(x => x.Key).DefaultIfEmpty(string.Empty)
                    .ToArray();
                // Ranking used by default: ports whose description contains the short device name
                // go first, then the current port, then free ports, then busy ones.
                sortedPorts = SerialPortHelpers.GetPortNames().OrderBy(x =>
                    portsWithDeviceName.Contains(x)
                        ? 0
                        : x == currentPortName
                            ? 1
                            : busyPortNames.Contains(x)
                                ? 3
                                : 2);
            }

            isDeviceDetected = false;
            foreach (var portName in sortedPorts)
            {
                if (!worker.CancellationPending)
                {
                    // Percent is integer-divided; for port 2 of 4, 2*100/4 gives 50.
                    worker.ReportProgress(portCounter * 100 / portCountInTotal,
                        $"{portName}, [{portCounter}/{portCountInTotal}]");
                    portCounter++;
                    try
                    {
                        ControllerSettings.PortName = portName;

                        // TestClosedController opens the port named in the settings, tests the
                        // device and closes the port again, so each candidate is tried from a
                        // closed state.
                        isDeviceDetected = TestClosedController().TestResult;
                        if (isDeviceDetected)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception on one port counts as not found, and the search moves on to
                        // the next port.
                        isDeviceDetected = false;
                    }
                }
                else
                {
                    // Cancellation ends the search and reports failure, and the original port name
                    // is restored below.
                    isDeviceDetected = false;
                    break;
                }
            }

            if (isDeviceDetected)
                ControllerSettings.PortName = SerialPort.PortName;
            else
                ControllerSettings.PortName = currentPortName;
        }

        return isDeviceDetected;
    }

    public override ControllerTestResult TestOpenedController()
    {
        return MB.Realizer.TestOpenedController();
    }

    #endregion
    #region RealizationOfMethodFunctions
    public void SetVoltageVoltgeLv(ushort dacValue)
    {
        MB.Realizer.SetVoltageVoltgeLv(dacValue);
    }

    public void SetVoltageVoltgeHv(ushort dacValue)
    {
        MB.Realizer.SetVoltageVoltgeHv(dacValue);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyMIC5001(measurementValue, measurementFunction);
    }

    public MeasureResultContainer GetMeasure()
    {
        return MB.Realizer.GetMeasure();
    }

    public void SetSubState(MeasureTypeEnum measureType, ushort voltage)
    {
        MB.Realizer.SetSubState(measureType, voltage);
    }

    public void SetLedState(byte stateLed, bool stateBacklight)
    {
        MB.Realizer.SetLedState(stateLed, stateBacklight);
    }

    public void SwitchHVOff()
    {
        MB.Realizer.SwitchHVOff();
    }
    
    public void VoltageNoScaleMeasure(byte channel, out float Value)
    {
        MB.Realizer.VoltageNoScaleMeasure(channel, out Value);
    }
    
    public void ResetDiagnosticTimers()
    {
        MB.Realizer.ResetDiagnosticTimers();
    }
    
    public void CheckMeasure(byte channel, out float value)
    {
        MB.Realizer.CheckMeasure(channel, out value);
    }
    
    public void HVSetVoltageCurrentCalibration(ushort HvVoltage)
    {
        MB.Realizer.HVSetVoltageCurrentCalibration(HvVoltage);
    }
    
    public void SwitchCurrentSourceRCONT()
    {
        MB.Realizer.SwitchCurrentSourceRCONT();
    }
    
    public void SwitchCurrentSourceRCONTOff()
    {
        MB.Realizer.SwitchCurrentSourceRCONTOff();
    }
    
    public void SetCalibrationModeMicRs()
    {
        MB.Realizer.SetCalibrationModeMicRs();
    }
    #endregion


    #region CommonMethodFunctions
    public void PreparationForUpdate()
    {
        // Order matters: the charger board is switched to boot mode and given its delay before the
        // measurement board is asked to enter legacy communication.
        CU.ChangeBootUserMode(BootUserMode.Boot);
        Thread.Sleep(CU.GetTimeToDelayToChangeBootMode());

        MB.EnterLegacyCommunicationMode();

        // delay before start communication after entering legacy mode
        Thread.Sleep(CU.GetTimeToDelayAfterEnterLegacyModeMs());
    }
    #endregion

    /// <summary>
    ///     Получить параметры для обнаружения прибора
    /// </summary>
    /// <returns>Параметры обнаружения прибора</returns>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult deviceDiscoveryResult = new();

        // Discovery queries only the measurement board; the charger board is not included.
        deviceDiscoveryResult = MultiDeviceDiscoveryHelper.ObtainDeviceWithoutBootloaderDiscoveryParameters(new ICheckBootloaderMode[]
        {
            MB
        }, true);

        string softwareVersion = deviceDiscoveryResult.SoftwareVersion;
        // The last two characters of the reported text become the hardware version and the rest
        // the software version; for a 7-character string the split is 5 and 2. A string shorter
        // than two characters makes Substring throw.
        deviceDiscoveryResult.HardwareVersion = softwareVersion.Substring(softwareVersion.Length - 2, 2);
        deviceDiscoveryResult.SoftwareVersion = softwareVersion.Remove(softwareVersion.Length - 2);

        return deviceDiscoveryResult;
    }
    #region IDiscoverableDeviceController

    /// <summary>
    ///     Обнаружить прибор c возможным изменением параметров устройства, закрыв/открыв порт и перевод прибора в бутлоадер
    /// </summary>
    /// <returns>Результат обнаружения прибора</returns>
    public override ControllerTestResult TestClosedController()
    {
        ControllerTestResult controllerTestResult=new ControllerTestResult();
        try
        {
            // The settings' port name is applied first, so AutoDetectSettings can probe a port by
            // changing only ControllerSettings.PortName.
            SerialPort.PortName = ControllerSettings.PortName;

            controllerTestResult.TestResult= InitializeSerialPort(); // open port
            if (controllerTestResult.TestResult)
            {
                // The device is moved into boot and legacy mode before testing, so the
                // opened-controller test talks to it in that mode.
                PreparationForUpdate();

                // Start device discovery module
                controllerTestResult = TestOpenedController();
            }
        }
        catch (Exception e)
        {
            // Any exception becomes a failed result carrying its message rather than propagating
            // to the caller.
            controllerTestResult.TestMessage = e.Message;
            controllerTestResult.TestResult = false;
        }

        // The port is closed whether the test passed, failed or threw, leaving it closed for the
        // next probe.
        if (SerialPort.IsOpen) SerialPort.Close();

        return controllerTestResult;
    }

    #endregion
    #region IControllerTestability
    ControllerTestResult IControllerTestability.TestClosedControllerInBackground()
    {
        // The explicit interface implementations route to the base class's background versions.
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
    #endregion
}
