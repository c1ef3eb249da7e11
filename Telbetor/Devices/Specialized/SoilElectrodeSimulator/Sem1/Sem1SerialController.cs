/*
 * Controls the SEM-1 soil electrode simulator over a serial port. Each resistance choice maps to
 * one numbered relay, which Sem1SerialCommunication switches on or off. Tests and autodetection
 * open the port named in ControllerSettings.PortName, ask the device for its name and accept it
 * only if the name contains "SEM-1". The outcome is recorded through SetBusyPortName, and port
 * searches use those records to try busy ports last. The background variants run the same work
 * through BackgroundProcedureController and return the result captured by their delegate.
 */
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using System.ComponentModel;
using Telbetor.SF;

using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator.Sem1;

[ComponentDataStoragePlace("SEM_1")]
[ComponentDescription(nameof(Resources.CID_SEM_1SerialController))]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.ClosedControllerOnPortSearch)]
public class Sem1SerialController : SerialPortDeviceController<Sem1SerialCommunication, Sem1FrameBuilder, SerialPortDeviceControllerSettings>, ISoilElectrodeSimulatorFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice
{

    public override bool ConfigureSerialPortInitialParameters()
    {
        // If the port's current properties cannot be imported, configuration stops with false
        // before anything is changed.
        if (!this.SerialPort.ImportPortProperties())
        {
            return false;
        }

        DeviceControlBlock deviceControlBlock = this.SerialPort!.DeviceControlBlock;
        CommunicationTimeouts communicationTimeouts = this.SerialPort.Timeouts;

        deviceControlBlock.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds9600;
        deviceControlBlock.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.NoParity;
        deviceControlBlock.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.OneStopBit;
        deviceControlBlock.ByteSize = 8;
        deviceControlBlock.EofCharacter = 200;
        deviceControlBlock.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Disabled;
        deviceControlBlock.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Enabled;

        this.SerialPort.SetDeviceControlBlock(deviceControlBlock);
        
        communicationTimeouts.ReadIntervalTimeout = 30;
        communicationTimeouts.ReadTotalTimeoutConstant = 100;
        communicationTimeouts.ReadTotalTimeoutMultiplier = 30;
        communicationTimeouts.WriteTotalTimeoutConstant = 100;
        communicationTimeouts.WriteTotalTimeoutMultiplier = 30;
        // Timeouts are passed together with the port's existing Delays, so the delays keep their
        // current values.
        this.SerialPort.SetTimeouts(communicationTimeouts, this.SerialPort.Delays);

        // Purge is called after the new line settings and timeouts are applied and before
        // SetPortProperties commits them.
        this.SerialPort.Purge();

        // A failed commit throws InvalidPortSettingsException instead of returning false, so only
        // the import step reports failure through the return value.
        if(!this.SerialPort!.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }
        return true;
    }

    public void SetElectrodeE_ES(ResistanceElectrodeE_ES resistance, bool state)
    {
        // Each E-ES resistance has its own relay: R_0 → 7, R_100 → 8, R_1k → 9, R_500 → 11. A
        // value not listed matches no case, and no relay is touched.
        switch (resistance)
        {
            case ResistanceElectrodeE_ES.R_0:
                this.SerialCommunication.SetRelay(7, state);
                break;              
            case ResistanceElectrodeE_ES.R_100:
                this.SerialCommunication.SetRelay(8, state);
                break;             
            case ResistanceElectrodeE_ES.R_1k:
                this.SerialCommunication.SetRelay(9, state);
                break;            
            case ResistanceElectrodeE_ES.R_500:
                this.SerialCommunication.SetRelay(11, state);
                break;
        }
    }

    public void SetElectrodeH_S(ResistanceElectrodeH_S resistance, bool state)
    {
        // H-S relays are R_100 → 1, R_1k → 2, R_10k → 3, R_500 → 4, R_5 → 5, R_0 → 6, R_50 → 10
        // and R_100R → 12. Any other value is ignored without error.
        switch (resistance)
        {
            case ResistanceElectrodeH_S.R_100:
                this.SerialCommunication.SetRelay(1, state);
                break;                         
            case ResistanceElectrodeH_S.R_1k:
                this.SerialCommunication.SetRelay(2, state);
                break;                        
            case ResistanceElectrodeH_S.R_10k:
                this.SerialCommunication.SetRelay(3, state);
                break;      
            case ResistanceElectrodeH_S.R_500:
                this.SerialCommunication.SetRelay(4, state);
                break;
            case ResistanceElectrodeH_S.R_0:
                this.SerialCommunication.SetRelay(6, state);
                break;
            case ResistanceElectrodeH_S.R_5:
                this.SerialCommunication.SetRelay(5, state);
                break;          
            case ResistanceElectrodeH_S.R_50:
                this.SerialCommunication.SetRelay(10, state);
                break;         
            case ResistanceElectrodeH_S.R_100R:
                this.SerialCommunication.SetRelay(12, state);
                break;
        }
    }

    public void SetElectrodes(ResistanceElectrodeH_S resistanceHS, ResistanceElectrodeE_ES resistanceEES, bool state)
    {
        // Disconnecting comes first. E-ES is then set before H-S, both with the same state flag.
        this.SerialCommunication.DisconnectAllElectrodes();
        this.SetElectrodeE_ES(resistanceEES, state);
        this.SetElectrodeH_S(resistanceHS, state);
    }

    public void DisconnectAllElectrodes()
    {
        this.SerialCommunication.DisconnectAllElectrodes();
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        var testResult = new ControllerTestResult();
        // The delegate writes into the captured testResult and returns null. The method returns
        // whatever testResult holds once Run returns, which is a fresh ControllerTestResult if the
        // delegate has not run.
        this.BackgroundProcedureController.Run(
            delegate
            {
                testResult = TestClosedController();
                return null;
            },
            Resources.M_TestingDeviceControllerSettings);
        return testResult;
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        var testResult = new ControllerTestResult();
        this.BackgroundProcedureController.Run(
            delegate
            {
                testResult = TestOpenedController();
                return null;
            },
            Resources.M_TestingDeviceControllerSettings);
        return testResult;
    }

    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        var result = true;
        // An open port is closed before scanning so that each TestClosedController call starts
        // from a closed port. If closing fails, no port is tried and false is returned.
        if (this.SerialPort!.IsOpen)
        {
            result = this.SerialPort!.Close();
        }

        var currentOperation = 1;
        // The progress percentage is currentOperation × 100 / numberOfOperations in integer math,
        // e.g. 33, 66 and 100 with 3 ports. With no ports the loop body never runs, so there is no
        // division by zero.
        var numberOfOperations = SerialPortHelpers.GetPortNames().Count();

        if (result)
        {
            string currentPortName = this.ControllerSettings!.PortName!;
            // occupiedPortName is the port recorded for this device. It and the configured port
            // are removed from the busy list so they are not pushed to the back.
            string occupiedPortName = SerialPort.GetBusyPortsName(Device!.Name);

            var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

            result = false;
            // Ports are ordered with the configured port first (key 0), free ports next (1) and
            // ports busy for other devices last (2). For example, COM1 to COM3 with COM2
            // configured and COM3 busy gives COM2, COM1, COM3. Ties keep their GetPortNames order.
            foreach (var currentPort in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
            {
                if (!worker.CancellationPending)
                {
                    worker.ReportProgress(currentOperation * 100 / numberOfOperations, currentPort + ", [" + currentOperation + "/" + numberOfOperations + "]");
                    currentOperation++;
                    try
                    {
                        // The candidate is written into ControllerSettings because
                        // TestClosedController takes its port name from there.
                        this.ControllerSettings!.PortName = currentPort;
                        result = TestClosedController().TestResult;
                        if (result)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception on one port fails only that candidate, and the scan moves
                        // on to the next port.
                        result = false;
                        continue;
                    }
                }
                else
                {
                    // Cancellation ends the scan with false, which restores the original port name
                    // below.
                    result = false;
                    break;
                }
            }

            if (result)
            {
                // On success SerialPort.PortName equals the port just tested, because
                // TestClosedController copied it from the settings.
                this.ControllerSettings!.PortName = this.SerialPort!.PortName;
            }
            else
            {
                // On failure or cancellation the settings go back to the port name held before the
                // scan.
                this.ControllerSettings!.PortName = currentPortName;
            }
        }
        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();

        try
        {
            // Both the name and the serial number must be read. Any exception leaves
            // OperationResult false, with the device name in brackets before the message.
            result.DeviceName = this.SerialCommunication!.ObtainDeviceName();
            result.SerialNumber = this.SerialCommunication.GetSerialNumber();
            result.OperationResult = true;
        }
        catch (Exception e)
        {
            result.OperationResult = false;
            result.ErrorMessage = "[" + Device!.Name + "]" + e.Message;
        }

        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        var result = new DeviceDiscoveryResult();
        // This uses the same background pattern as the tests: result starts as an empty
        // DeviceDiscoveryResult and is replaced only when the delegate runs.
        this.BackgroundProcedureController.Run(
            delegate
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            },
            Resources.M_GettingDeviceAdditionalInformations);
        return result;
    }

    public string ObtainDeviceName()
    {
        return this.SerialCommunication!.ObtainDeviceName();
    }

    public ControllerTestResult TestOpenedController()
    {
        var testResult = new ControllerTestResult();

        try
        {
            if (this.SerialCommunication!.ObtainDeviceName().Contains("SEM-1"))
            {
                // The name is queried a second time for the message, so a passing test makes two
                // name exchanges.
                testResult.TestMessage = this.SerialCommunication.ObtainDeviceName();
                testResult.TestResult = true;
            }
        }
        catch (Exception e)
        {
            testResult.TestMessage = "[" + Device!.Name + "]" + e.Message;
            testResult.TestResult = false;
        }

        // The busy-port record for this device is updated with the test outcome, whether it passed
        // or failed.
        this.SerialPort!.SetBusyPortName(Device!.Name, this.SerialPort!.PortName, testResult.TestResult);
        return testResult;
    }

    public ControllerTestResult TestClosedController()
    {
        var testResult = new ControllerTestResult();

        try
        {
            // The port name is taken from the settings, which AutoDetectSettings sets for each
            // candidate.
            this.SerialPort!.PortName = this.ControllerSettings!.PortName!;
            // The test succeeds only if the port initializes and the identity matches.
            testResult.TestResult = false;
            if (this.InitializeSerialPort() && this.SerialCommunication!.ObtainDeviceName().Contains("SEM-1"))
            {
                testResult.TestMessage = this.SerialCommunication.ObtainDeviceName();
                testResult.TestResult = true;
            }
        }
        catch (Exception e)
        {
            testResult.TestMessage = "[" + Device!.Name + "]" + e.Message;
            testResult.TestResult = false;
        }

        // The port is closed after every closed-controller test, whether it succeeded or not, so
        // the controller is left closed.
        if (this.SerialPort!.IsOpen)
        {
            this.SerialPort.Close();
        }

        this.SerialPort.SetBusyPortName(Device!.Name, this.SerialPort.PortName, testResult.TestResult);
        return testResult;
    }

   
    public Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
    {
        // Passes the value and function unchanged to UncertaintyOfMeasurement.UncertaintyERS2.
        return UncertaintyOfMeasurement.UncertaintyERS2(measurmentValue, measurementFunction);
    }

    public void SecureDevice()
    {
        // Securing the simulator disconnects every electrode through the serial link.
        this.DisconnectAllElectrodes();
    }
}
