/*
 * Controls the RCD simulator on a serial port. It configures the line, forwards set-time, start
 * and stop commands to the communication class, and implements testing, port auto-detection,
 * discovery, uncertainty and securing. Tests and discovery probe the device by sending a stop
 * command and treating a confirmed echo as success, so each probe also stops any running
 * simulation. Auto-detection repeats the closed-port test across the available ports. The
 * background variants run the same methods through BackgroundProcedureController and return
 * whatever result the lambda assigned.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Specialized.RCDSimulator;
using Telbetor.Devices.Specialized.RCDSimulator.ESWRcd;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.ComponentModel;
using System.Linq;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.RCDSimulator.ESWRcd
{

    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterCommunicationResourceOpening)]
    [ComponentDataStoragePlace("ESWRcd")]
    [ComponentDescription("CID_ESWRcdSerialController")]
    
    public partial class ESWRcdSerialController : SerialPortDeviceController<ESWRcdSerialCommunication, 
        ESWRcdFrameBuilder, SerialPortDeviceControllerSettings>, 
        IRCDSimulatorFunctionality, 
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController,
        IUncertaintyOfMeasurement,
        ISecureDevice
    {
        /// <summary>
        /// Returns false only when the port's current properties cannot be imported. If the new
        /// settings cannot be applied, it throws InvalidPortSettingsException instead. The line is
        /// set to 9600 baud, 8 data bits, no parity and one stop bit, with RTS and DTR disabled.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.ONESTOPBIT;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;
            dcb.RtsControl = RtsControl.Disabled;
            dcb.DtrControl = DtrControl.Disabled;

            SerialPort.SetDeviceControlBlock(dcb);

            timeouts.ReadIntervalTimeout = 30;
            timeouts.ReadTotalTimeoutConstant = 100;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge();
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;

        }
        /// <summary>
        /// Each command blocks for about four seconds after its echo is confirmed, and throws if
        /// the echo is wrong or missing.
        /// </summary>
        public void SetTime(ushort timeRCD)
        {
            SerialCommunication.SetTime(timeRCD);
        }
        public void SetStartSimulator()
        {
            SerialCommunication.SetStart();
        }
        public void SetStopSimulator()
        {
            SerialCommunication.SetStop();
        }

        /// <summary>
        /// Opens the port named in the settings and probes it with a stop command. It then closes
        /// the port if it is open, whether the probe passed or not. Exceptions become a failed
        /// result carrying the exception message, and the outcome is recorded against the device
        /// name through SetBusyPortName.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();

            try
            {
                SerialPort.PortName = ControllerSettings.PortName;

                // If initialization returns false, no probe is sent and the message stays unset.
                result.TestResult = InitializeSerialPort();
                if (result.TestResult)
                {
                    SerialCommunication.SetStop();
                    result.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {Resources.CID_ESWRcdSerialController}";
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

       
        /// <summary>
        /// Probes the already open port without opening or closing it. Unlike the closed test, a
        /// success sets no message.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                SerialCommunication.SetStop();
                result.TestResult = true;
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;

        }

        /// <summary>
        /// Returns whatever result the lambda assigned by the time Run returns. If the lambda never
        /// ran, the default result created here is returned.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);
            return result;

        }

        /// <summary>
        /// Returns false without scanning if an open port fails to close. Otherwise it tries the
        /// ports in this order: the current setting first, then ports not recorded as busy, then
        /// ports busy for other devices. It stops at the first port that passes the closed test.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
            {
                bool currentPortIsCorrect = true;

                if (SerialPort.IsOpen)
                    currentPortIsCorrect = SerialPort.Close();

                int count = 1;
                // countMax comes from a separate GetPortNames call, so the progress figures assume
                // the port list does not change. With 4 ports, the third one reports 3 * 100 / 4 =
                // 75 and "[3/4]".
                int countMax = SerialPortHelpers.GetPortNames().Count();

                if (currentPortIsCorrect)
                {
                    string currentPortName = ControllerSettings.PortName;
                    string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                    var busyPortNames = SerialPort.GetBusyPortsNames()
                        .Where(port => port != currentPortName && port != occupiedPortName).ToList();

                    // Reset so that a scan with no ports, or one that tests none, reports failure.
                    currentPortIsCorrect = false;

                    // Taking busy port names to the end, ignoring method GetPortNames precedence
                    // to execute them faster
                    foreach (string portName in SerialPortHelpers.GetPortNames().OrderBy(x =>
                        x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                    {
                        // Progress is reported before the cancellation check, so a cancelled step
                        // still advances the counter once.
                        worker.ReportProgress(count * 100 / countMax, $"{portName}, [{count}/{countMax}]");
                        count++;

                        // Cancellation ends the scan as a failure, so the port name held before
                        // the scan is restored below.
                        if (!worker.CancellationPending)
                        {
                            try
                            {
                                ControllerSettings.PortName = portName;
                                // TestClosedController turns most exceptions into a failed result
                                // itself. Anything thrown outside that handling is treated as a
                                // failure here, and the next port is tried.
                                currentPortIsCorrect = TestClosedController().TestResult;
                            }
                            catch (Exception)
                            {
                                currentPortIsCorrect = false;
                                continue;
                            }

                            if (currentPortIsCorrect)
                            {
                                break;
                            }
                        }
                        else
                        {
                            currentPortIsCorrect = false;
                            break;
                        }
                    }

                    // On success, the name of the port that passed is kept. On failure or
                    // cancellation, the name held before the scan is put back.
                    if (currentPortIsCorrect)
                    {
                        ControllerSettings.PortName = SerialPort.PortName;
                    }
                    else
                    {
                        ControllerSettings.PortName = currentPortName;
                    }
                }
                return currentPortIsCorrect;
          }
        

        /// <summary>
        /// Succeeds when a stop command is echoed. The device name is a fixed resource and the
        /// serial number is left empty. Any exception becomes a failed result carrying its message.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                SerialCommunication.SetStop();
                result.OperationResult = true;
                result.DeviceName = Resources.C_RCDSimulator;
                result.SerialNumber = string.Empty;
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            return result;

        }
        /// <summary>
        /// The simulator reports no identity, so the name is the one discovery reports.
        /// </summary>
        public string ObtainDeviceName()
        {
            return Resources.C_RCDSimulator;
        }

        /// <summary>
        /// Returns whatever result the lambda assigned by the time Run returns, or the default
        /// result if the lambda never ran.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            
            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);

            return result;

        }

        /// <summary>
        /// Passes the value and function unchanged to the ERS2 uncertainty rule.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyERS2(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Securing means stopping the simulation. It throws in the same cases as the stop command,
        /// for example when the echo is wrong or missing.
        /// </summary>
        public void SecureDevice()
        {
            SetStopSimulator();
        }
    }
}
