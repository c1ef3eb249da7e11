/*
 * Drives a BK Precision linear power supply over a serial port through
 * BKPrecisionSerialCommunication. Each setter and reader wraps a short command sequence in
 * BackgroundProcedureController.Run. A typical sequence is remote mode, channel 1 for the plus
 * output or channel 2 for the minus output, the values, then output on. Readings leave the lambda
 * through a captured local. Discovery and the tests parse the comma-separated identification
 * string, and AutoDetectSettings runs TestClosedController on port after port until one answers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.SF;
using TelbetorProperties = Telbetor.Devices.Properties.Resources;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.BKPrecision
{
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysDeviceWarmed)]
    [ComponentDataStoragePlace("BKPrecision")]
    [ComponentDescription("CID_BKPrecisionSerialController")]
    public class BKPrecisionSerialController : SerialPortDeviceController<BKPrecisionSerialCommunication, BKPrecisionFrameBuilder, SerialPortDeviceControllerSettings>,
        ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        public BKPrecisionSerialController()
        {

        }

        #region IDiscoverableDeviceController members
        /// <summary>
        /// Splits the identification reply at commas. Fields 0 and 1 form the name, and field 2 is
        /// the version unless field 3 replaces it. For "A,B,C" the name is "A B" and the version
        /// "C"; for "A,B,C,D" the version becomes "D". Fewer than three fields throws inside the
        /// try, so OperationResult reverts to false and the message is prefixed with the bracketed
        /// device name.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                string[] Ident = SerialCommunication.GetIdent().Split(',');
                result.OperationResult = true;

                result.DeviceName = Ident[0] + " " + Ident[1];

                result.SoftwareVersion = Ident[2];

                // A missing fourth field is not an error; the field 2 value is kept.
                try
                {
                    result.SoftwareVersion = Ident[3];
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = $"[{Device.Name}]" + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// The lambda overwrites the captured result; if it never assigns, the empty instance
        /// created here is returned.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }
        #endregion

        #region ILinearPowerSupplyFunctionality members
        public String ObtainDeviceName()
        {
            return SerialCommunication.GetIdent();
        }

        /// <summary>
        /// The sign of the voltage selects the output: zero or positive goes to channel 1 with the
        /// plus setters, and negative goes to channel 2 with the minus setters. Voltage and current
        /// limit are written before the output is switched on.
        /// </summary>
        public void SetDCVoltage(double voltage, double maxCurrent)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                if (voltage >= 0.0) // plus
                {
                    SerialCommunication.SetChannel(1);
                    SerialCommunication.SetVoltagePlus(voltage); // plus
                    SerialCommunication.SetCurrentPlus(maxCurrent);

                    SerialCommunication.SetOutputOn(); // plus
                }
                else       // minus
                {
                    SerialCommunication.SetChannel(2);
                    SerialCommunication.SetVoltageMinus(voltage); // minus
                    SerialCommunication.SetCurrentMinus(maxCurrent);

                    SerialCommunication.SetOutputOn(); // minus
                }
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// Reads only the plus-output current, and returns NaN if the lambda never assigns a value.
        /// </summary>
        public double ObtainDC()
        {
            var result = double.NaN;

            BackgroundProcedureController.Run(() =>
            {
                result = SerialCommunication.GetCurrentPlus();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
            return result;
        }

        /// <summary>
        /// Zeroes both voltages and both current limits before switching the output off;
        /// SecureDevice uses this same sequence.
        /// </summary>
        public void SetAllPowerSupplyOutputsOff()
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetVoltageMinus(0.0);
                SerialCommunication.SetVoltagePlus(0.0);
                SerialCommunication.SetCurrentMinus(0);
                SerialCommunication.SetCurrentPlus(0);

                SerialCommunication.SetOutputOff();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// true means standby, so the output is switched off; false switches it back on.
        /// </summary>
        public void SetPowerSupplyStandby(bool state)
        {
            BackgroundProcedureController.Run(() =>
            {
                if(state)
                    SerialCommunication.SetOutputOff();
                else
                    SerialCommunication.SetOutputOn();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// This overload selects channel 1 and sets only the voltage, without calling SetRemoteMode
        /// or touching the current limit.
        /// </summary>
        public void SetDCPlusVoltage(double voltage)
        {
            BackgroundProcedureController.Run(() =>
             {
                 SerialCommunication.SetChannel(1);
                 SerialCommunication.SetVoltagePlus(voltage); // plus
                 SerialCommunication.SetOutputOn(); // plus
                 return null;
             }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        public void SetDCMinusVoltage(double voltage)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(2);
                SerialCommunication.SetVoltageMinus(voltage); // minus
                SerialCommunication.SetOutputOn(); // minus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        public void SetDCPlusVoltage(double voltage, double maxCurrent)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(1);
                SerialCommunication.SetVoltagePlus(voltage);
                SerialCommunication.SetCurrentPlus(maxCurrent);
                SerialCommunication.SetOutputOn(); // plus 
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        public void SetDCMinusVoltage(double voltage, double maxCurrent)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(2);
                SerialCommunication.SetVoltageMinus(voltage); // minus
                SerialCommunication.SetCurrentMinus(maxCurrent);
                SerialCommunication.SetOutputOn(); // minus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// Like the other readers, returns NaN unless the lambda assigns a reading.
        /// </summary>
        public double GetDCPlusVoltage()
        {
            var result = double.NaN;

            BackgroundProcedureController.Run(() =>
            {
                result = SerialCommunication.GetVoltagePlus();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
            return result;
        }

        public double GetDCMinusVoltage()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(() =>
            {
                result = SerialCommunication.GetVoltageMinus();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
            return result;
        }

        public void SetDCPlusMaxCurrent(double current)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(1);
                SerialCommunication.SetCurrentPlus(current); // plus
                SerialCommunication.SetOutputOn(); // plus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        public void SetDCMinusMaxCurrent(double current)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(2);
                SerialCommunication.SetCurrentMinus(current); // minus
                SerialCommunication.SetOutputOn(); // minus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// Arguments come as current then voltage, the reverse of SetDCPlusVoltage(voltage,
        /// maxCurrent), yet the voltage is still written before the current.
        /// </summary>
        public void SetDCPlusMaxCurrent(double current, double voltage)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(1);
                SerialCommunication.SetVoltagePlus(voltage); // plus
                SerialCommunication.SetCurrentPlus(current); // plus
                SerialCommunication.SetOutputOn(); // plus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        /// <summary>
        /// Same order as the plus variant, on channel 2 with the minus setters.
        /// </summary>
        public void SetDCMinusMaxCurrent(double current, double voltage)
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetRemoteMode();
                SerialCommunication.SetChannel(2);
                SerialCommunication.SetVoltageMinus(voltage); // minus
                SerialCommunication.SetCurrentMinus(current); // minus
                SerialCommunication.SetOutputOn(); // minus
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        }

        public double GetDCPlusCurrent()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(() =>
            {
                result = SerialCommunication.GetCurrentPlus();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
            return result;
        }

        public double GetDCMinusCurrent()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(() =>
            {
                result = SerialCommunication.GetCurrentMinus();
                return null;
            }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
            return result;
        }
        #endregion

        #region ISettingsAutoDetection members
        /// <summary>
        /// Loads the port's current properties and returns false if that fails. It then sets 9600
        /// baud, 8 data bits, no parity, one stop bit, DTR on and RTS off, plus the read and write
        /// timeouts. The timeouts and control block are written back, the port buffers are purged,
        /// and SetPortProperties commits everything. A failure at that last step throws
        /// InvalidPortSettingsException instead of returning false.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            var deviceControlBlock = SerialPort.DeviceControlBlock;
            var communicationTimeouts = SerialPort.Timeouts;

            deviceControlBlock.BaudRate = Advanced.Baudrate.Bauds9600;
            deviceControlBlock.Parity = Advanced.Parity.NoParity;
            deviceControlBlock.StopBits = Advanced.StopBits.OneStopBit;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;

            deviceControlBlock.RtsControl = Advanced.RtsControl.Disabled;
            deviceControlBlock.DtrControl = Advanced.DtrControl.Enabled;

            communicationTimeouts.ReadIntervalTimeout = 150;
            communicationTimeouts.ReadTotalTimeoutConstant = 300;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 30;
            communicationTimeouts.WriteTotalTimeoutConstant = 100;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
            SerialPort.SetDeviceControlBlock(deviceControlBlock);

            SerialPort.Purge();

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        /// <summary>
        /// Closes an open port first; if closing fails, no port is tried and false is returned.
        /// Ports are tried in order: the configured port, then free ports, then ports held by other
        /// devices. Each candidate goes into ControllerSettings.PortName and is probed by
        /// TestClosedController, and an exception counts as a miss. Cancellation ends the search
        /// with false, and if no port answers, the original port name is restored.
        /// </summary>
        public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
        {
            var operationCompleted = true;

            if (SerialPort.IsOpen)
            {
                operationCompleted = SerialPort.Close();
            }

            int step = 1;
            
            // With no ports the loop below never runs, so there is no division by zero and the
            // result is false.
            int total = SerialPortHelpers.GetPortNames().Count();
            if (operationCompleted)
            {
                string currentPortName = ControllerSettings.PortName;
                // The port registered for this device is removed from the busy list so that it is
                // not pushed to the end.
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                List<string> busyPortNames = SerialPort.GetBusyPortsNames()
                    .Where(port=> port !=currentPortName && port !=occupiedPortName)
                    .ToList();

                operationCompleted = false;
                foreach (var portName in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : (busyPortNames.Contains(x) ? 2 : 1)))
                {
                    if (!worker.CancellationPending)
                    {
                        // Progress is the integer percentage of ports started: the second of four
                        // ports reports 2 * 100 / 4 = 50.
                        worker.ReportProgress(step * 100 / total, portName + ", [" + step + "/" + total + "]");
                        step++;
                        try
                        {
                            ControllerSettings.PortName = portName;
                            operationCompleted = TestClosedController().TestResult;
                            if (operationCompleted)
                                break;
                        }
                        catch (Exception)
                        {
                            operationCompleted = false;
                        }
                        continue;
                    }

                    operationCompleted = false;
                    break;
                }
                if (operationCompleted)
                {
                    // TestClosedController copied the setting into SerialPort.PortName, so this
                    // keeps the port that answered.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return operationCompleted;
        }
        #endregion

        #region IControllerTestable members

        /// <summary>
        /// Needs at least four identification fields, because fields 1 and 3 go into the message.
        /// Fewer fields throw IndexOutOfRangeException, which is caught below as a failed test. The
        /// result is true only when a message was built, and the outcome is recorded as this
        /// device's busy-port state.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();

            try
            {
                string[] Ident = SerialCommunication.GetIdent().Split(',');

                if (Ident.Length != 0)
                {
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
                        TelbetorProperties.M_ConnectionSetWith, Ident[1], Ident[3]);
                }

                result.TestResult = result.TestMessage.Length > 0;
            }
            catch (Exception ex)
            {
                result.TestMessage = $"[{Device.Name}]" + ex.Message;
                result.TestResult = false;
            }

            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            
            return result;
        }

        /// <summary>
        /// Opens the configured port, reads the identification and accepts only a model field that
        /// contains LPS305B-TC after upper-casing. It then sends SetOutputOff, so a successful
        /// probe leaves the output off. An AnswerIncorrectException there fails the test but still
        /// fills the message, with field 3 as polarity when it was read.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();

            try
            {
                SerialPort.PortName = ControllerSettings.PortName;

                result.TestResult = InitializeSerialPort();

                if (result.TestResult)   // PS Appeared
                {
                    string[] Ident = SerialCommunication.GetIdent().Split(',');
                    string polarity = string.Empty;

                    if ((Ident.Length != 0) && (Ident[1].ToUpper(CultureInfo.CurrentCulture).Contains("LPS305B-TC")))
                    {
                        try
                        {
                            SerialCommunication.SetOutputOff();
                            polarity = Ident[3];
                        }
                        catch (Communication.Exceptions.AnswerIncorrectException)
                        {
                            result.TestResult = false;
                        }

                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}", 
                            TelbetorProperties.M_ConnectionSetWith, Ident[1], " " + polarity);
                    }
                    else
                    {
                        result.TestResult = false;
                    }

                    // Joins the model and output-off checks with the requirement that a message
                    // was built.
                    result.TestResult = result.TestResult && result.TestMessage.Length > 0;
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = $"[{Device.Name}]" + ex.Message;
                result.TestResult = false;
            }

            // Closes the port on every outcome, including failures, before the busy-port state is
            // recorded.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            
            return result;
        }

        /// <summary>
        /// Runs TestClosedController through BackgroundProcedureController; the empty result is
        /// returned if the lambda never assigns.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Same wrapper for TestOpenedController.
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }
        #endregion

        #region ISecureDevice members

        /// <summary>
        /// Securing the device runs the full output-off sequence: both voltages and current limits
        /// go to zero, then the output is switched off.
        /// </summary>
        public void SecureDevice()
        {
            SetAllPowerSupplyOutputsOff();
        }
        #endregion
    }
}
