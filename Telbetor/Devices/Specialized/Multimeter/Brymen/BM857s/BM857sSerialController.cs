/*
 * Controls the BM857s multimeter over a serial port: it sets fixed port parameters, identifies the
 * meter for discovery and connection tests, scans ports to find it, and exposes voltage, current
 * and resistance readings. Identification and readings are delegated to BM857sSerialCommunication.
 * Most public calls wrap that work in a BackgroundProcedure and copy the result out through a
 * captured local. ControllerSettings.PortName and SerialPort.PortName are the shared state:
 * TestClosedController copies the setting onto the port, and AutoDetectSettings rewrites the
 * setting for each port it tries, then keeps or restores it.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s;

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Multimeter.Agilent;
using Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s.Enum;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;

[ComponentDataStoragePlace("BM857s")]
[ComponentDescription("CID_BM857sSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.MeasurementBegin)]
public partial class BM857sSerialController : SerialPortDeviceController<BM857sSerialCommunication, BM857sFrameBuilder, SerialPortDeviceControllerSettings>, IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
{
    /// <summary>
    /// The schema image is set once, at construction, from the shared Brymen resource.
    /// </summary>
    public BM857sSerialController()
    {
        this.SchemaImage = Resources.I_BrymenSchemaImage;
    }

    /// <summary>
    /// Returns false only when the current port properties cannot be imported; a failure to apply
    /// the new ones throws InvalidPortSettingsException instead.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!this.SerialPort.ImportPortProperties())
        {
            return false;
        }

        var dcb = this.SerialPort.DeviceControlBlock;
        var timeouts = this.SerialPort.Timeouts;

        // The link runs at 9600 baud, 8 data bits, no parity and one stop bit, with RTS and DTR
        // held enabled.
        dcb.BaudRate = Baudrate.Bauds9600;
        dcb.Parity = Parity.NoParity;
        dcb.StopBits = StopBits.One;
        dcb.ByteSize = 8;
        dcb.EofCharacter = 0xC8;
        dcb.RtsControl = RtsControl.Enable;
        dcb.DtrControl = DtrControl.Enable;

        // Reads end after 300 of silence between bytes, or after a total of 5000 plus 30 per
        // requested byte; writes allow 100 plus 30 per byte, all in the port's timeout units.
        timeouts.ReadIntervalTimeout = 300;
        timeouts.ReadTotalTimeoutConstant = 5000;
        timeouts.ReadTotalTimeoutMultiplier = 30;
        timeouts.WriteTotalTimeoutConstant = 100;
        timeouts.WriteTotalTimeoutMultiplier = 30;

        this.SerialPort.SetDeviceControlBlock(dcb);
        this.SerialPort.SetTimeouts(timeouts, this.SerialPort.Delays);

        this.SerialPort.Purge(true, true, true, true);

        if (!this.SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }

        return true;
    }

    /// <summary>
    /// Turns the four expected communication failures into a failed result carrying the exception
    /// message; any other exception, such as PortClosedException, propagates to the caller.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();

        try
        {
            this.SerialCommunication.CheckIdentification();
            // Success only means a reply with a valid checksum arrived; DeviceName is the fixed
            // resource name, not text read from the meter.
            result.OperationResult = true;
            result.DeviceName = Resources.CID_BM857sSerialController;
        }
        catch (AnswerIncorrectException answerEx)
        {
            result.OperationResult = false;
            result.ErrorMessage = answerEx.Message;
        }
        catch (NoResponseException responseEx)
        {
            result.OperationResult = false;
            result.ErrorMessage = responseEx.Message;
        }
        catch (PortOperationException portEx)
        {
            result.OperationResult = false;
            result.ErrorMessage = portEx.Message;
        }
        catch (ArgumentNullException argNullEx)
        {
            result.OperationResult = false;
            result.ErrorMessage = argNullEx.Message;
        }

        return result;
    }

    /// <summary>
    /// Returns whatever the lambda stored by the time Run returns; if the lambda never ran, the
    /// caller gets a default-constructed result.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        DeviceDiscoveryResult discoveryResult = new();

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    discoveryResult = this.ObtainDeviceDiscoveryParameters();
                    return null;
                }),
            Resources.M_GettingDeviceAdditionalInformations);

        return discoveryResult;
    }

    /// <summary>
    /// Unlike the discovery methods, this lets identification failures propagate as exceptions.
    /// </summary>
    public string ObtainDeviceName()
    {
        this.SerialCommunication.CheckIdentification();
        return Resources.CID_BM857sSerialController;
    }

    /// <summary>
    /// Points the port at the name in the settings, initializes it and identifies the meter; after
    /// any handled outcome, the port is closed if it is open.
    /// </summary>
    public ControllerTestResult TestClosedController()
    {
        var testResult = new ControllerTestResult();

        try
        {
            this.SerialPort.PortName = this.ControllerSettings.PortName;

            testResult.TestResult = this.InitializeSerialPort();

            // When InitializeSerialPort reports false, identification is skipped and TestMessage
            // stays unset.
            if (testResult.TestResult)
            {
                this.SerialCommunication.CheckIdentification();
                // The message joins the localized connection text and the controller name with a
                // single space.
                testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, Resources.CID_BM857sSerialController);
                testResult.TestResult = true;
            }
        }
        catch (AnswerIncorrectException answerEx)
        {
            testResult.TestMessage = answerEx.Message;
            testResult.TestResult = false;
        }
        catch (NoResponseException responseEx)
        {
            testResult.TestMessage = responseEx.Message;
            testResult.TestResult = false;
        }
        catch (PortOperationException portEx)
        {
            testResult.TestMessage = portEx.Message;
            testResult.TestResult = false;
        }
        catch (ArgumentNullException argNullEx)
        {
            testResult.TestMessage = argNullEx.Message;
            testResult.TestResult = false;
        }
        catch (PortClosedException closedEx)
        {
            testResult.TestMessage = closedEx.Message;
            testResult.TestResult = false;
        }

        // This is also reached after any of the caught exceptions; an uncaught one skips both the
        // close and the busy-port update.
        if (this.SerialPort.IsOpen)
        {
            this.SerialPort.Close();
        }

        // The outcome, together with the device and port names, goes to SetBusyPortName for every
        // handled result, success or failure.
        this.SerialPort.SetBusyPortName(this.Device.Name, this.SerialPort.PortName, testResult.TestResult);
        return testResult;
    }

    /// <summary>
    /// Uses the port as it stands: the port name is not changed, the port is not initialized and it
    /// is not closed.
    /// </summary>
    public ControllerTestResult TestOpenedController()
    {
        var testResult = new ControllerTestResult();

        try
        {
            this.SerialCommunication.CheckIdentification();
            testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, Resources.CID_BM857sSerialController);
            // The formatted message always contains at least the separating space, so on this path
            // TestResult is always true.
            testResult.TestResult = testResult.TestMessage?.Length > 0;
        }
        catch (AnswerIncorrectException answerEx)
        {
            testResult.TestMessage = answerEx.Message;
            testResult.TestResult = false;
        }
        catch (NoResponseException responseEx)
        {
            testResult.TestMessage = responseEx.Message;
            testResult.TestResult = false;
        }
        catch (PortOperationException portEx)
        {
            testResult.TestMessage = portEx.Message;
            testResult.TestResult = false;
        }
        catch (ArgumentNullException argNullEx)
        {
            testResult.TestMessage = argNullEx.Message;
            testResult.TestResult = false;
        }
        catch (PortClosedException closedEx)
        {
            testResult.TestMessage = closedEx.Message;
            testResult.TestResult = false;
        }

        this.SerialPort.SetBusyPortName(this.Device.Name, this.SerialPort.PortName, testResult.TestResult);
        return testResult;
    }

    /// <summary>
    /// Uses the same capture pattern as ObtainDeviceDiscoveryParametersInBackground; the default
    /// result is returned if the procedure never assigns one.
    /// </summary>
    public ControllerTestResult TestClosedControllerInBackground()
    {
        ControllerTestResult testResult = new();

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    testResult = this.TestClosedController();
                    return null;
                }),
            Resources.M_TestingDeviceControllerSettings);

        return testResult;
    }

    /// <summary>
    /// Uses the same capture pattern as the closed-controller variant, running TestOpenedController
    /// under the same progress message.
    /// </summary>
    public ControllerTestResult TestOpenedControllerInBackground()
    {
        ControllerTestResult testResult = new();

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    testResult = this.TestOpenedController();
                    return null;
                }),
            Resources.M_TestingDeviceControllerSettings);

        return testResult;
    }

    /// <summary>
    /// Tries each serial port in turn with TestClosedController until the meter answers, reporting
    /// progress and checking for cancellation through the worker. Returns false if the open port
    /// cannot be closed first, if every port fails, or if the scan is cancelled.
    /// </summary>
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        var operationResult = true;

        if (this.SerialPort.IsOpen)
        {
            // If closing fails, operationResult is false and no port is scanned, so the settings
            // stay untouched.
            operationResult = this.SerialPort.Close();
        }

        // Number of operation that currently execute:
        var curState = 1;

        // Number of all operation that need to execute:
        var maxState = SerialPortHelpers.GetPortNames().Count();

        if (operationResult)
        {
            var currentPortName = this.ControllerSettings.PortName;
            var occupiedPortName = this.SerialPort.GetBusyPortsName(this.Device.Name);
            // The busy list leaves out the configured port and the port this device itself
            // occupies, so neither is pushed to the back of the scan.
            var busyPortNames = this.SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

            operationResult = false;

            // Sort ports names. First current port, then not busy ports and than busy ports.
            // Second sort indicator is just port name.
            var orderedPortNames = SerialPortHelpers.GetPortNames().OrderBy(
                x => x == currentPortName
                    ? 0
                    : busyPortNames.Contains(x)
                        ? 2
                        : 1);

            foreach (var portName in orderedPortNames)
            {
                if (!worker.CancellationPending)
                {
                    // Progress uses integer division: with 3 ports it reports 33, 66 and 100; with
                    // no ports the loop body never runs, so nothing is divided.
                    worker.ReportProgress(curState * 100 / maxState, $"{portName}, [{curState}/{maxState}]");
                    curState++;

                    try
                    {
                        // TestClosedController reads the port name from the settings, so the name
                        // must be written before the call.
                        this.ControllerSettings.PortName = portName;
                        operationResult = this.TestClosedController().TestResult;
                        if (operationResult)
                        {
                            break;
                        }
                    }
                    catch (AnswerIncorrectException)
                    {
                        operationResult = false;
                    }
                    catch (NoResponseException)
                    {
                        operationResult = false;
                    }
                    catch (PortOperationException)
                    {
                        operationResult = false;
                    }
                    catch (ArgumentNullException)
                    {
                        operationResult = false;
                    }
                }
                else
                {
                    // Cancellation counts as failure, so the original port name is restored below.
                    operationResult = false;
                    break;
                }
            }

            if (operationResult)
            {
                // On success, SerialPort.PortName holds the port that answered, because
                // TestClosedController copied it from the settings.
                this.ControllerSettings.PortName = this.SerialPort.PortName;
            }
            else
            {
                // On failure or cancellation, the port name configured before the scan is put
                // back.
                this.ControllerSettings.PortName = currentPortName;
            }
        }

        return operationResult;
    }

    /// <summary>
    /// The result starts as NaN and stays NaN if the procedure never assigns it; the progress text
    /// names this controller through Device.GetControllerName.
    /// </summary>
    public double GetACVoltage(bool useAutoRange = true)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetVoltageAC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetVoltageAC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public double GetDCVoltage(bool useAutoRange = true)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetVoltageDC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetVoltageDC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    /// <summary>
    /// Returns a value only if the meter replies with the AcDcA function code; otherwise
    /// CheckMeasurement throws inside the background procedure.
    /// </summary>
    public double GetACCurrent(CurrentRangeEnum range)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetCurrentAC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public double GetDCCurrent(CurrentRangeEnum range)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetCurrentDC();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    /// <summary>
    /// Needs the meter to report the Ohm function; otherwise CheckMeasurement throws inside the
    /// procedure.
    /// </summary>
    public double GetResistance()
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetResistance();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public double GetResistance(MeasurementRate rate)
    {
        var result = double.NaN;

        this.BackgroundProcedureController.Run(
            new BackgroundProcedure(
                () =>
                {
                    result = this.SerialCommunication.GetResistance();
                    return null;
                }),
            $"{Resources.M_Operating} : {this.Device.GetControllerName(this.GetType())}");

        return result;
    }

    public void SecureDevice()
    {
        this.SetModeACVoltage();
    }
}
