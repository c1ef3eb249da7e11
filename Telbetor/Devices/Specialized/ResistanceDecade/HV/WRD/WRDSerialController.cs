/*
 * Controls the WRD decade over a serial port at 2400 baud. Resistance changes run as background
 * procedures that write the value and read back what the device actually set, and securing the
 * device drives it to its maximal resistance. Port detection walks the available ports and tests
 * each with TestClosedController, which opens the port, expects an identification reply containing
 * WRD, closes it again and records the busy-port registration. Discovery, tests and name queries
 * all go through WRDSerialCommunication.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.WRD
{
    [ComponentDataStoragePlaceAttribute("WRD")]
    [ComponentDescription(nameof(Resources.CID_WRDSerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnInitialization)]
    public class WRDSerialController : SerialPortDeviceController<WRDSerialCommunication, WRDFrameBuilder, SerialPortDeviceControllerSettings>, IHVResistanceDecadeFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        #region public methods

        /// <summary>
        /// Accepted range in ohms for SetResistance, which rejects values at or beyond either
        /// limit.
        /// </summary>
        public double MinimalResistance
        {
            get { return 44000.0; }
        }

        public double MaximalResistance
        {
            get { return 4.5e10; }
        }

        public void SecureDevice()
        {
            double resistance = Double.MaxValue;
            SetMaximalResistance(out resistance);
        }

        /// <summary>
        /// Ustawienie rezystancji dekady w omach
        /// </summary>
        /// <param name="resistance">Ustwiona rezystancja dekady w omach</param>
        public void SetResistance(ref double resistance)
        {
            // Held as float because the set and read-back frames carry single-precision values;
            // the lambda below writes the read-back value into this captured variable, which is
            // copied to resistance after Run.
            var floatResistance = (float)resistance;

            BackgroundProcedureController.Run(() =>
            {
                // The comparisons are strict, so exactly 44000 or 4.5e10 is rejected as well; e.g.
                // 1e6 passes.
                if (floatResistance <= MinimalResistance || floatResistance >= MaximalResistance)
                {
                    throw new ArgumentOutOfRangeException();
                }
                // After a confirmed set, the value is read back so the caller receives the
                // device's own value rather than the request.
                if (SerialCommunication.SetResistance(ref floatResistance))
                {
                    if (!SerialCommunication.GetResistance(ref floatResistance))
                    {
                        throw new OperationCanceledException();
                    }
                }
                else
                {
                    throw new OperationCanceledException();
                }
                return null;
            },
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            resistance = floatResistance;
        }

        /// <summary>
        /// Ustawienie maksymalnej rezystancji dekady w omach
        /// </summary>
        /// <param name="maximalResistance">Ustawiona maksymalna rezystancja dekady w omach</param>
        public void SetMaximalResistance(out double maximalResistance)
        {
            // Loads MaximalResistance into the out parameter and hands it to SetResistance, which
            // on success replaces it with the read-back value.
            maximalResistance = MaximalResistance;
            SetResistance(ref maximalResistance);
        }

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Any open port is closed first; if Close fails, result is false and no port is
            // scanned.
            bool result = true;
            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }

            int portNumber = 1;
            int portCount = SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                string currentPortName = ControllerSettings.PortName;
                string occupiedPortName = SerialPort.GetBusyPortsName(((Device)Device).Name);
                // Ports registered as busy by other devices, excluding the configured port and the
                // one registered under this device's name.
                List<string> busyPortNames = SerialPort.GetBusyPortsNames()
                    .Where(port => port != currentPortName && port != occupiedPortName)
                    .ToList();

                result = false;
                IEnumerable<string> orderedPortNames = SerialPortHelpers.GetPortNames()
                    .OrderBy(port => port == currentPortName ? 0 : (busyPortNames.Contains(port) ? 2 : 1));

                foreach (string portName in orderedPortNames)
                {
                    if (worker.CancellationPending)
                    {
                        result = false;
                        break;
                    }

                    // Progress is a percentage: with 3 ports the reports are 33, 66 and 100.
                    worker.ReportProgress(portNumber * 100 / portCount, portName + ", [" + portNumber + "/" + portCount + "]");
                    portNumber++;

                    try
                    {
                        ControllerSettings.PortName = portName;
                        // TestClosedController reads the port name set here; exceptions are
                        // swallowed so one bad port does not stop the scan.
                        result = TestClosedController().TestResult;
                        if (result)
                        {
                            break;
                        }
                    }
                    catch
                    {
                        /* try the next port */
                    }
                }

                if (result)
                {
                    // On success TestClosedController has left SerialPort.PortName at the working
                    // port; on failure or cancellation the original name is restored.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return result;
        }

        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();
            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                testResult.TestResult = InitializeSerialPort();
                if (testResult.TestResult)
                {
                    string deviceName = SerialCommunication.GetDeviceName();
                    // ToUpper makes the check case-insensitive; a reply without WRD marks the test
                    // failed and leaves no message.
                    if (deviceName.ToUpper().Contains("WRD"))
                    {
                        testResult.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                    }
                    else
                    {
                        testResult.TestResult = false;
                    }
                }
            }
            catch (Exception exception)
            {
                testResult.TestMessage = exception.Message;
                testResult.TestResult = false;
            }

            // The port is closed whatever the outcome, and the busy-port registry is updated with
            // this port and the test result.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        /// <summary>
        /// Expects the port to be open already and leaves it open; success needs a non-empty device
        /// name, and the message then adds the serial number from a second identification exchange.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();
            try
            {
                string deviceName = SerialCommunication.GetDeviceName();
                string serialNumber = string.Empty;
                if (deviceName.Length > 0)
                {
                    serialNumber = SerialCommunication.GetSerialNumber();
                    testResult.TestMessage = string.Format("{0} {1} {2}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName, serialNumber);
                    testResult.TestResult = true;
                }
            }
            catch (Exception exception)
            {
                testResult.TestMessage = exception.Message;
                testResult.TestResult = false;
            }

            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            // The lambda stores its result in the captured variable, which is returned after Run.
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            },
                Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            },
                Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult discoveryResult = new DeviceDiscoveryResult();
            try
            {
                // Set to true up front and reset to false if any call below throws.
                discoveryResult.OperationResult = true;
                // GetDeviceName prefixes "WRD, ", so the first three characters give "WRD"; a
                // shorter name throws and is reported through ErrorMessage.
                discoveryResult.DeviceName = SerialCommunication.GetDeviceName().Substring(0, 3);
                discoveryResult.SerialNumber = SerialCommunication.GetSerialNumber();
            }
            catch (Exception exception)
            {
                discoveryResult.OperationResult = false;
                discoveryResult.ErrorMessage = exception.Message;
            }
            return discoveryResult;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            },
                Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        public string ObtainDeviceName()
        {
            return SerialCommunication.GetDeviceName();
        }

        public override bool ConfigureSerialPortInitialParameters()
        {
            // Failing to import the current port properties returns false, whereas failing to
            // apply the new ones below throws InvalidPortSettingsException.
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            deviceControlBlock.BaudRate = Baudrate.Bauds2400;
            deviceControlBlock.Parity = Parity.None;
            deviceControlBlock.StopBits = StopBits.One;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;
            deviceControlBlock.RtsControl = RtsControl.Disable;
            deviceControlBlock.DtrControl = DtrControl.Disable;
            SerialPort.SetDeviceControlBlock(deviceControlBlock);

            // Under the Win32 COMMTIMEOUTS meaning these fields mirror, a zero interval timeout
            // disables the gap limit between bytes, and a read may take 500 ms plus 35 ms per
            // requested byte, e.g. 710 ms for 6 bytes.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 500;
            timeouts.ReadTotalTimeoutMultiplier = 35;
            timeouts.WriteTotalTimeoutConstant = 500;
            timeouts.WriteTotalTimeoutMultiplier = 10;
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }
        #endregion
    }
}
