/*
 * Sets up the serial controller that signal towers share. It sets the port line settings, tests a
 * port by opening it and running the derived identity check, and searches all ports for the
 * device. It also turns named signals into LED and sound commands sent through the typed
 * SerialCommunication object. AutoDetectSettings calls TestClosedController once per port,
 * changing ControllerSettings.PortName each time. TestClosedController opens that port, calls
 * TestOpenedController and closes the port again. The InBackground methods wrap the synchronous
 * calls in BackgroundProcedureController.Run and return the variable the delegate assigns.
 */
using System.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using System.Threading;
using Telbetor.SF;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.SignalTower;

/// <summary>
/// Shared controller for signal towers. Derived classes supply the identity check in
/// TestOpenedController.
/// </summary>
public abstract class SignalTowerSerialController<TSerialPortCommunication, TFrameBuilder> : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>, IControllerTestability, ISettingsAutodetection, ISecureDevice, IDiscoverableDeviceController
    where TSerialPortCommunication : SignalTowerSerialCommunication<TFrameBuilder>, new() 
    where TFrameBuilder : SignalTowerFrameBuilder, new() 
{

    /// <summary>
    /// TestClosedController calls this only after InitializeSerialPort succeeds, so implementations
    /// may assume the port is open.
    /// </summary>
    public abstract ControllerTestResult TestOpenedController();

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();

        // Any exception from the exchange, such as a missing reply or a failed CRC check, is
        // reported as OperationResult false with its message rather than thrown.
        try
        {
            result.DeviceName = this.SerialCommunication!.ObtainDeviceName();
            result.OperationResult = true;
            // No serial number is read from a signal tower, so success gives an empty string and
            // an exception leaves it unset.
            result.SerialNumber = string.Empty;
        }
        catch (Exception e)
        {
            result.OperationResult = false;
            result.ErrorMessage = e.Message;
        }

        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        var result = new DeviceDiscoveryResult();
        this.BackgroundProcedureController.Run(
            delegate
            {
                // The captured result is replaced by the discovery result. The delegate's null
                // return is not the discovery outcome.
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

    public ControllerTestResult TestClosedController()
    {
        var testResult = new ControllerTestResult();

        try
        {
            // The port comes from the settings on every call, which is how AutoDetectSettings
            // steers which port is tried.
            this.SerialPort!.PortName = this.ControllerSettings!.PortName!;
            // The derived identity check runs only when the port opened. The port is always closed
            // afterwards.
            testResult.TestResult = this.InitializeSerialPort();
            if (testResult.TestResult)
            {
                // On success, this replaces the local result with the derived test's object, so
                // the message and busy-port registration come from there.
                testResult = this.TestOpenedController();
            }
        }
        catch (Exception e)
        {
            // An exception from opening or testing becomes a failed result carrying its message
            // instead of propagating.
            testResult.TestMessage = e.Message;
            testResult.TestResult = false;
        }

        if (this.SerialPort!.IsOpen)
        {
            this.SerialPort.Close();
        }

        return testResult;
    }

    /// <summary>
    /// Port order is the configured port, then free ports, then ports busy with other devices. The
    /// first port that passes the test wins.
    /// </summary>
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        var result = true;
        if (this.SerialPort!.IsOpen)
        {
            // If an open port cannot be closed, the search returns false at once and the settings
            // are left untouched.
            result = this.SerialPort!.Close();
        }

        var currentOperation = 1;
        // With 4 ports, the third attempt reports 3 * 100 / 4 = 75 percent. With no ports the loop
        // never runs, so the division is never reached.
        var numberOfOperations = SerialPortHelpers.GetPortNames().Count();

        if (result)
        {
            string currentPortName = this.ControllerSettings!.PortName!;
            string occupiedPortName = SerialPort.GetBusyPortsName(Device!.Name);

            // This device's own busy port is left out, so a port it already holds is not sorted
            // last.
            var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

            result = false;
            // OrderBy is stable, so ports of equal rank keep their listed order. For example, with
            // COM3 configured, COM1 busy with another device and the list COM1, COM2, COM3, the
            // order tried is COM3, COM2, COM1.
            foreach (var currentPort in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
            {
                // Cancellation is checked only before each port, so a test already running
                // finishes first.
                if (!worker.CancellationPending)
                {
                    worker.ReportProgress(currentOperation * 100 / numberOfOperations, currentPort + ", [" + currentOperation + "/" + numberOfOperations + "]");
                    currentOperation++;
                    try
                    {
                        // The setting must change before the test, because TestClosedController
                        // opens whichever port the settings name.
                        this.ControllerSettings!.PortName = currentPort;
                        result = TestClosedController().TestResult;
                        if (result)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception on one port moves on to the next; a false TestResult does
                        // the same by falling through.
                        result = false;
                        continue;
                    }
                }
                else
                {
                    // A cancelled search reports failure, which restores the starting port below.
                    result = false;
                    break;
                }
            }

            // Keeps the port that answered, or restores the original one on failure or
            // cancellation.
            if (result)
            {
                // SerialPort.PortName still names the last tested port after TestClosedController
                // closed it.
                this.ControllerSettings!.PortName = this.SerialPort!.PortName;
            }
            else
            {
                this.ControllerSettings!.PortName = currentPortName;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns false only if the current port properties cannot be imported. The new values are
    /// built on the imported block and timeouts, and a failure to apply them throws.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!this.SerialPort!.ImportPortProperties())
        {
            return false;
        }

        DeviceControlBlock deviceControlBlock = this.SerialPort!.DeviceControlBlock;
        CommunicationTimeouts timeOutProperties = this.SerialPort.Timeouts;

        // Line settings: 9600 baud, 8 data bits, no parity, one stop bit, RTS off.
        deviceControlBlock.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds9600;
        deviceControlBlock.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.NoParity;
        deviceControlBlock.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.OneStopBit;
        deviceControlBlock.ByteSize = 8;
        deviceControlBlock.EofCharacter = 200;
        deviceControlBlock.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Disabled;
        deviceControlBlock.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Disabled;
        this.SerialPort.SetDeviceControlBlock(deviceControlBlock);
      
        // A read stops after 30 ms of silence between bytes.
        timeOutProperties.ReadIntervalTimeout = 30;
        // The read total limit is 300 ms plus 30 ms per byte, and DTR stays off.
        timeOutProperties.ReadTotalTimeoutConstant = 300;
        // The 15-byte name read gets 300 + 15 * 30 = 750 ms, and a 3-byte answer gets 390 ms.
        timeOutProperties.ReadTotalTimeoutMultiplier = 30;
        // Writes are limited to 100 ms plus 30 ms per byte.
        timeOutProperties.WriteTotalTimeoutConstant = 100;
        timeOutProperties.WriteTotalTimeoutMultiplier = 30;
        this.SerialPort.SetTimeouts(timeOutProperties, this.SerialPort.Delays);

        // Stale input from earlier traffic is discarded so it cannot be taken as the next reply.
        this.SerialPort.Purge();

        if (!this.SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }
        return true;
    }

    public void SetStateLed(LedColors ledColor, int ledOnTime, int ledOffTime)
    {
        // Each command waits for a CRC-checked reply and throws unless its first byte is ACK.
        this.SerialCommunication!.SetStateLed(ledColor, ledOnTime, ledOffTime);
    }

    public void ClearState()
    {
        this.SerialCommunication!.ClearState();
    }

    public void SetSound(int[] timeLength, int[] frequency)
    {
        // The communication layer rejects arrays of unequal length, or more than 62 entries,
        // before anything is sent.
        this.SerialCommunication!.SetSound(timeLength, frequency);
    }

    /// <summary>
    /// Waits 2.5 s after the self-test command before returning control.
    /// </summary>
    public void InitialTest()
    {
        this.SerialCommunication!.InitialTest();
        Thread.Sleep(2500);
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        var testResult = new ControllerTestResult();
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

    /// <summary>
    /// The tower is always cleared first, so each signal replaces the last one and Off just leaves
    /// it cleared.
    /// </summary>
    public void SetSignal(Signals signal)
    {
        // If clearing throws, the switch never runs and no new signal is sent.
        ClearState();
        switch (signal)
        {
            case Signals.Off:
                break;
            case Signals.GreenSignal:
                // On time 1 and off time 0 give a steady light.
                this.SetStateLed(LedColors.Green, 1, 0);
                break;
            case Signals.YellowSignal:
                this.SetStateLed(LedColors.Yellow, 1, 0);
                break;
            case Signals.YellowAlert:
                // 700 ms on and 700 ms off, where YellowSignal stays steady, and YellowAlert also
                // adds sound.
                this.SetStateLed(LedColors.Yellow, 700, 700);
                var sonSequenceForTheYellowAlert = new int[2];
                var sonSequenceFrequencyForTheYellowAlert = new int[2];
                sonSequenceForTheYellowAlert[0] = 500;
                // A 2000 Hz tone for 500 ms, then 20000 ms at frequency 0.
                sonSequenceForTheYellowAlert[1] = 20000;
                sonSequenceFrequencyForTheYellowAlert[0] = 2000;
                sonSequenceFrequencyForTheYellowAlert[1] = 0;
                this.SetSound(sonSequenceForTheYellowAlert, sonSequenceFrequencyForTheYellowAlert);
                break;
            case Signals.RedAlert:
                // 500 ms on and 300 ms off, with two 1000 ms tones, 1200 Hz then 2000 Hz.
                this.SetStateLed(LedColors.Red, 500, 300);
                var sonSequenceForTheRedAlert = new int[2];
                var sonSequenceFrequencyForTheRedAlert = new int[2];
                sonSequenceForTheRedAlert[0] = 1000;
                sonSequenceForTheRedAlert[1] = 1000;
                sonSequenceFrequencyForTheRedAlert[0] = 1200;
                sonSequenceFrequencyForTheRedAlert[1] = 2000;
                this.SetSound(sonSequenceForTheRedAlert, sonSequenceFrequencyForTheRedAlert);
                break;
            case Signals.RedSignal:
                this.SetStateLed(LedColors.Red, 1, 0);
                break;
            default:
                // A Signals value without a case throws after the tower has already been cleared.
                throw new ArgumentOutOfRangeException();
        }     
    }

    /// <summary>
    /// The base reports no button; the ASS-2 controller overrides this to ask the device.
    /// </summary>
    public virtual bool GetButtonStatus()
    {
        return false;
    }

    /// <summary>
    /// Clears all lights and sound.
    /// </summary>
    public void SecureDevice()
    {
        SetSignal(Signals.Off);
    }
}
