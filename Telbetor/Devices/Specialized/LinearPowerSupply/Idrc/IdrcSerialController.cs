/*
 * Drives a linear power supply over a serial port. It exposes one positive DC channel for setting
 * the voltage and current limit, switching the output, and measuring voltage and current, while
 * every minus-channel method throws NotImplementedException. Each device operation is wrapped in a
 * BackgroundProcedure handed to BackgroundProcedureController.Run, and values come back through
 * variables captured in the lambda, so a method returns whatever those variables hold once Run
 * returns. The test methods open the port, query the device identification and close it again, and
 * AutoDetectSettings repeats that closed test across the machine's ports until one answers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Idrc
{
    [ComponentDataStoragePlace("Idrc")]
    [ComponentDescription("CID_IdrcSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.None)]
    public class IdrcSerialController : SerialPortDeviceController<IdrcSerialCommunication, IdrcFrameBuilder, SerialPortDeviceControllerSettings>, ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        #region Construction

        public IdrcSerialController()
        {
            SchemaImage = null;
        }

        #endregion

        #region IDiscoverableDeviceController Members

        /// <summary>
        /// Reads the device name as the discovery data. Any exception is caught and turned into
        /// OperationResult false, with the message prefixed by the device name in brackets, so
        /// callers get a result object instead of an exception.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var retVal = new DeviceDiscoveryResult();

            try
            {
                retVal.DeviceName = ObtainDeviceName();
                retVal.OperationResult = true;
            }
            catch (Exception exception)
            {
                retVal.OperationResult = false;
                retVal.ErrorMessage = "[" + Device.Name + "]" + exception.Message;
            }

            return retVal;
        }

        /// <summary>
        /// Runs the discovery on the background controller with a progress caption. The default
        /// DeviceDiscoveryResult is returned if the lambda has not assigned its result by the time
        /// Run returns.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var discoveryResult = new DeviceDiscoveryResult();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                discoveryResult = ObtainDeviceDiscoveryParameters();
                return null;
            }), Resources.M_GettingDeviceAdditionalInformations);
            return discoveryResult;
        }

        #endregion

        #region ILinearPowerSupplyFunctionality Members

        public string ObtainDeviceName()
        {
            return SerialCommunication.Identification();
        }

        /// <summary>
        /// Sets the voltage, then the current limit, then leaves standby, so the output is switched
        /// on only after both values have been sent.
        /// </summary>
        public void SetDCVoltage(double voltage, double maxCurrent)
        {
            SetDCPlusVoltage(voltage);
            SetDCPlusMaxCurrent(maxCurrent);
            SetPowerSupplyStandby(false);
        }

        public double ObtainDC()
        {
            // NaN marks that no measurement reached the variable. Measure reads voltage and
            // current together, and only the voltage is kept.
            var dc = double.NaN;
            var backgroundProcedure = new BackgroundProcedure(() =>
            {
                double u, i;
                SerialCommunication.Measure(out u, out i); dc = u;
                return null;
            });
            BackgroundProcedureController.Run(backgroundProcedure,
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return dc;
        }

        public void SetAllPowerSupplyOutputsOff()
        {
            SetPowerSupplyStandby(true);
        }

        /// <summary>
        /// The flag is inverted: standby true sends output state false (off), and false switches
        /// the output on. SetAllPowerSupplyOutputsOff and SecureDevice rely on this.
        /// </summary>
        public void SetPowerSupplyStandby(bool state)
        {
            var backgroundProcedure = new BackgroundProcedure(() =>
            {
                SerialCommunication.SetOutputState(!state); 
                return null;
            });
            BackgroundProcedureController.Run(backgroundProcedure,
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetDCPlusVoltage(double voltage)
        {
            var backgroundProcedure = new BackgroundProcedure(() => { SerialCommunication.SetVoltage(voltage); return null; });
            BackgroundProcedureController.Run(backgroundProcedure,
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetDCMinusVoltage(double voltage)
        {
            // Only the plus channel exists here, so every minus-channel call throws with the
            // device name and an out-of-range message.
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        /// <summary>
        /// Behaves exactly like SetDCVoltage, including switching the output on.
        /// </summary>
        public void SetDCPlusVoltage(double voltage, double maxCurrent)
        {
            SetDCVoltage(voltage, maxCurrent);
        }

        public void SetDCMinusVoltage(double voltage, double maxCurrent)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        public double GetDCPlusVoltage()
        {
            return ObtainDC();
        }

        public double GetDCMinusVoltage()
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        public void SetDCPlusMaxCurrent(double current)
        {
            var backgroundProcedure = new BackgroundProcedure(() => { SerialCommunication.SetCurrent(current); return null; });
            BackgroundProcedureController.Run(backgroundProcedure,
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

        }

        public void SetDCMinusMaxCurrent(double current)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        /// <summary>
        /// Arguments are current first and voltage second. They are swapped into
        /// SetDCVoltage(voltage, current), so the output also ends up switched on.
        /// </summary>
        public void SetDCPlusMaxCurrent(double current, double voltage)
        {
            SetDCVoltage(voltage, current);
        }

        public void SetDCMinusMaxCurrent(double current, double voltage)
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        public double GetDCPlusCurrent()
        {
            // Same measurement as ObtainDC, but the current reading is kept instead of the
            // voltage.
            double dc = Double.NaN;
            var backgroundProcedure = new BackgroundProcedure(() =>
            {
                double u, i;

                SerialCommunication.Measure(out u, out i);
                dc = i;
                return null;
            });
            BackgroundProcedureController.Run(backgroundProcedure,
                Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return dc;
        }

        public double GetDCMinusCurrent()
        {
            throw new NotImplementedException("[" + Device.Name + "]" + Resources.E_DeviceOutOfRange);
        }

        #endregion

        #region SerialPortDeviceController Members

        /// <summary>
        /// Returns false without changing anything when importing the stored properties fails, but
        /// throws InvalidPortSettingsException when the final settings cannot be applied, so
        /// callers must handle two different failure forms.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (SerialPort.ImportPortProperties() == false)
            {
                return false;
            }

            Telbetor.IO.SerialCommunication.DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            Telbetor.IO.SerialCommunication.CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // Line format is 115200 baud, 8 data bits, no parity and two stop bits, with RTS held
            // off and DTR held on.
            dcb.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds115200;
            dcb.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.NoParity;
            dcb.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.TwoStopBits;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Disabled;
            dcb.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Enabled;

            // Timeouts and the control block are set on the port object, the port is purged with
            // all four flags true, and only then is the result of SetPortProperties checked.
            timeouts.ReadIntervalTimeout = 150;
            timeouts.ReadTotalTimeoutConstant = 300;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.Purge(true, true, true, true);

            if (SerialPort.SetPortProperties() == false)
            {
                throw new Telbetor.IO.SerialCommunication.InvalidPortSettingsException();
            }

            return true;
        }

        #endregion

        #region ISettingsAutodetection Members

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool retVal = true;

            // An open port is closed first, because each candidate is tried through
            // TestClosedController. If closing fails, the scan is skipped and false is returned
            // with the settings unchanged.
            if (SerialPort.IsOpen)
            {
                retVal = SerialPort.Close();
            }

            int progress = 1;
            // Progress is progress * 100 / totalportscount in integer arithmetic; with 4 ports the
            // reports are 25, 50, 75 and 100.
            int totalportscount = SerialPortHelpers.GetPortNames().Count();

            if (retVal)
            {
                string currentPortName = ControllerSettings.PortName;
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);

                // Collects ports held by other devices, leaving out the configured port and the
                // one recorded for this device, so they can be tried last.
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
                retVal = false;

                // Ordering key 0 puts the configured port first, 1 the remaining ports, and 2 the
                // ports busy elsewhere. OrderBy is stable, so each group keeps the GetPortNames
                // order. With COM1, COM2 and COM3, configured COM3 and COM1 busy elsewhere, the
                // order is COM3, COM2, COM1.
                foreach (string currentPort in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                {
                    // Cancellation ends the scan with false, which restores the original port name
                    // below.
                    if (worker.CancellationPending)
                    {
                        retVal = false;
                        break;
                    }

                    worker.ReportProgress(progress * 100 / totalportscount, currentPort + ", [" + progress + "/" + totalportscount + "]");
                    progress++;


                    // A port whose test throws counts as a failed candidate, and the loop moves on
                    // to the next one.
                    try
                    {
                        ControllerSettings.PortName = currentPort;
                        retVal = TestClosedController().TestResult;
                        if (retVal)
                        {
                            break;
                        }

                    }
                    catch (Exception)
                    {
                        retVal = false;
                    }
                }

                // On success SerialPort.PortName still holds the port just tested, because
                // TestClosedController copied it there. On failure or cancellation the name saved
                // before the scan is put back.
                if (retVal)
                {
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return retVal;
        }
        #endregion

        #region IControllerTestability Members

        /// <summary>
        /// The identification query serves as the connectivity test. A returned name counts as
        /// success and becomes the test message, while any exception becomes a failed result
        /// carrying the device name and the error.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var retVal = new ControllerTestResult();

            try
            {
                var testMessage = ObtainDeviceName();

                retVal.TestMessage = testMessage;
                retVal.TestResult = true;
            }
            catch (Exception exception)
            {
                retVal.TestMessage = "[" + Device.Name + "]" + exception.Message;
                retVal.TestResult = false;
            }
            // The outcome is reported to SetBusyPortName for this device and port on both success
            // and failure.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, retVal.TestResult);

            return retVal;
        }

        /// <summary>
        /// Opens the configured port, runs the opened test and closes the port again, so the port
        /// is left closed whatever the outcome.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var retVal = new ControllerTestResult();

            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                retVal.TestResult = InitializeSerialPort();

                // When initialization returns false, the result stays failed with no message. On
                // success the opened test's result replaces retVal entirely.
                if (retVal.TestResult)
                {
                    retVal = TestOpenedController();
                }
            }
            catch (Exception exception)
            {
                retVal.TestMessage = "[" + Device.Name + "]" + exception.Message;
                retVal.TestResult = false;                
            }

            // Runs after both success and caught exceptions, so a port opened only for the test is
            // not left open.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns a fresh default result if the lambda has not assigned one by the time Run
        /// returns.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var backgroundData = new ControllerTestResult();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                backgroundData = TestClosedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);
            return backgroundData;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var backgroundData = new ControllerTestResult();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                backgroundData = TestOpenedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);
            return backgroundData;
        }

        #endregion
        #region ISecureDevice Members

        /// <summary>
        /// Securing the device means turning every output off through standby.
        /// </summary>
        public void SecureDevice()
        {
            SetAllPowerSupplyOutputsOff();
        }
        #endregion
    }
}
