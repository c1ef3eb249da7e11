/*
 * Drives the calibrator for the application. Each SetAC method runs a fixed command sequence
 * through SerialCommunication inside BackgroundProcedureController.Run: a reset first, the same
 * value on all three channels, the phase angles, and operate mode last. If any step throws,
 * SafeClearErrorReset resets the device twice and the error is rethrown; when the resets also
 * fail, DeviceUnsecuredException takes its place. The rest of the class tests the port link by
 * asking for the serial number, scans the available ports to find the calibrator, and sets the
 * serial line parameters the exchanges use. m_CalibratorConnectors records the connector chosen by
 * the last current or outputs-off call.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.SF;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Telbetor.Devices.Specialized.Calibrator.CalmetC300
{
    [ComponentDescription("CID_CalmetC300SerialController")]
    [ComponentDataStoragePlace("CalmetC300")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.NotIfOpenIsNotNeeded)]
    public class CalmetC300SerialController : SerialPortDeviceController<CalmetC300SerialCommunication, CalmetC300FrameBuilder, NetSynchronizationControllerSettings>, ICalibratorFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice, IVoltageAndCurrentCalibratorFunctionality
    {
        /// <summary>
        /// Reported by GetCalibratorConnectors. Every SetACCurrent overload sets it to ConnectorVA
        /// and SetAllCalibratorOutputsOff sets it to ConnectorNA; the voltage methods leave it
        /// unchanged.
        /// </summary>
        private CalibratorConnectors m_CalibratorConnectors;

        public CalmetC300SerialController()
        {
            SchemaImage = (Image)Resources.I_CalmetSchemaImage;
        }

        public CalibratorConnectors GetCalibratorConnectors => m_CalibratorConnectors;

        public void SetACCurrent(double current, CalibratorScope scope)
        {
            // The connector is recorded before the background run, so it changes even if the
            // device commands later fail.
            m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    // Frequency is fixed at 50 Hz through the explicit FR_ command, never internal
                    // synchronisation, and the scope argument does not reach the device.
                    SerialCommunication.SetFrequency(CalibratorFrequency.HZ50, false);
                    // The range is set from the same current before the value itself; SetCurrent
                    // accepts 0 to 100 only and throws otherwise, after Reset has already been
                    // sent.
                    SerialCommunication.SetCurrentRange(current, current, current);
                    SerialCommunication.SetCurrent(current, current, current);
                    // Zero angle between each voltage and its current, with phaseU1U2 at 120 and
                    // phaseU1U3 at -120; every output method here uses this same set.
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    // If SafeClearErrorReset itself throws DeviceUnsecuredException, that
                    // exception replaces the original one and the rethrow below is not reached.
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetACCurrent(double current, CalibratorFrequency frequency)
        {
            m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    // Unlike the scope overload, this one sets the phase before the frequency and
                    // lets the controller settings choose internal synchronisation.
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetFrequency(frequency, CheckInternalSynchronization());
                    SerialCommunication.SetCurrentRange(current, current, current);
                    SerialCommunication.SetCurrent(current, current, current);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetACCurrent(double current)
        {
            // Defaults to 50 Hz while still honouring the internal synchronisation setting.
            SetACCurrent(current, CalibratorFrequency.HZ50);
        }

        public void SetDCCurrent(double current)
        {
            throw new NotImplementedException();
        }

        public void SetACVoltage(double voltage)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    // SetVoltage accepts 0.5 to 560 only; a value outside that throws after the
                    // reset and frequency steps have run, which leads to SafeClearErrorReset.
                    SerialCommunication.SetFrequency(CalibratorFrequency.HZ50, CheckInternalSynchronization());
                    SerialCommunication.SetVoltageRange(voltage, voltage, voltage);
                    SerialCommunication.SetVoltage(voltage, voltage, voltage);
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        #region Metoda SetACVoltage dla kalibratora C3000 i M500A

        /// <summary>
        /// The scope argument is not sent; the call falls back to 50 Hz through the enum frequency
        /// overload.
        /// </summary>
        public void SetACVoltage(double voltage, CalibratorScope scope)
        {
            SetACVoltage(voltage, CalibratorFrequency.HZ50);
        }

        /// <summary>
        /// Scope is dropped and the call goes to the enum frequency overload.
        /// </summary>
        public void SetACVoltage(double voltage, CalibratorFrequency frequency, CalibratorScope scope)
        {
            SetACVoltage(voltage, frequency);
        }

        public void SetACVoltage(double voltage, double frequency, CalibratorScope scope)
        {
            // Scope is dropped; the numeric frequency path always sends FR_ and ignores the
            // internal synchronisation setting.
            SetACVoltage(voltage, frequency);
        }

        #endregion Metoda SetACVoltage dla kalibratora C3000 i M500A

        public void SetACVoltage(double voltage, CalibratorFrequency frequency)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    SerialCommunication.SetFrequency(frequency, CheckInternalSynchronization());
                    SerialCommunication.SetVoltageRange(voltage, voltage, voltage);
                    SerialCommunication.SetVoltage(voltage, voltage, voltage);
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetACVoltageAndCurrent(double voltage, double current, CalibratorFrequency frequency)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    SerialCommunication.SetFrequency(frequency, CheckInternalSynchronization());
                    SerialCommunication.SetVoltageRange(voltage, voltage, voltage);
                    SerialCommunication.SetVoltage(voltage, voltage, voltage);
                    // Voltage is programmed before current, so a current outside 0 to 100 fails
                    // after the voltage frames were accepted, and SafeClearErrorReset then resets
                    // the device.
                    SerialCommunication.SetCurrentRange(current, current, current);
                    SerialCommunication.SetCurrent(current, current, current);
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetACVoltage(double voltage, double frequency)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                    // The numeric overload has the builder check 45 to 400 Hz and pauses an extra
                    // second after the frequency frame.
                    SerialCommunication.SetFrequency(frequency);
                    SerialCommunication.SetVoltageRange(voltage, voltage, voltage);
                    SerialCommunication.SetVoltage(voltage, voltage, voltage);
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception e)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetDCVoltage(double voltage)
        {
            throw new NotImplementedException();
        }

        public void SetDCVoltage(double voltage, CalibratorScope scope)
        {
            throw new NotImplementedException();
        }

        public void SetAllCalibratorOutputsOff()
        {
            // Turning the outputs off is done by a reset alone; any failure is reported as
            // DeviceUnsecuredException and the original error is discarded.
            m_CalibratorConnectors = CalibratorConnectors.ConnectorNA;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    SerialCommunication.Reset();
                }
                catch (Exception e)
                {
                    throw new DeviceUnsecuredException((Device)Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetCalibratorStandby(bool state)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Only entering standby wraps failures in DeviceUnsecuredException; leaving
                // standby through SetOperateMode lets the original exception through.
                if (state)
                {
                    try
                    {
                        SerialCommunication.SetStandbyMode();
                    }
                    catch (Exception e)
                    {
                        throw new DeviceUnsecuredException((Device)Device);
                    }
                }
                else
                {
                    SerialCommunication.SetOperateMode();
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // OperationResult is set true before the query, so an empty serial number still
                // counts as success; only an exception sets it false and stores the message.
                result.OperationResult = true;
                result.DeviceName = Resources.C_CalmetC300;
                result.SerialNumber = SerialCommunication.GetSerialNumber();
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
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // The lambda replaces the captured result variable, and the method returns that
                // variable after Run returns.
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }), Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        public string ObtainDeviceName()
        {
            throw new NotImplementedException();
        }

        public ControllerTestResult TestOpenedController()
        {
            var buffer = new ControllerTestResult();

            // A non-empty serial number is taken as proof that the calibrator answers, and the
            // device is then reset; an empty one leaves TestResult unassigned here instead of
            // setting it false.
            try
            {
                // Napisanie zapytania, czy urządzenie znajduje się po druigej stronie portu

                if (SerialCommunication.GetSerialNumber().Length > 0)
                {
                    SerialCommunication.Reset();
                    buffer.TestResult = true;
                }
            }
            catch (Exception ex)
            {
                buffer.TestMessage = ex.Message;
                buffer.TestResult = false;
            }

            // The port is recorded as busy or free for this device according to the test result;
            // AutoDetectSettings reads these records to order the ports.
            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, buffer.TestResult);

            return buffer;
        }

        public ControllerTestResult TestClosedController()
        {
            var buffer = new ControllerTestResult();

            try
            {
                // The port name comes from the settings, so AutoDetectSettings can test a
                // candidate by writing it there first.
                SerialPort.PortName = ControllerSettings.PortName;
                buffer.TestResult = InitializeSerialPort();

                if (buffer.TestResult)
                {
                    // An empty serial number marks the test as failed even though the port opened.
                    if (SerialCommunication.GetSerialNumber().Length > 0)
                    {
                        SerialCommunication.Reset();
                        buffer.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, Resources.C_CalmetC300);
                    }
                    else
                    {
                        buffer.TestResult = false;
                    }
                }
            }
            catch (Exception e)
            {
                buffer.TestMessage = e.Message;
                buffer.TestResult = false;
            }

            // The port is closed whatever the outcome, so this test leaves no port open.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, buffer.TestResult);

            return buffer;
        }

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool retValue = true;

            // An open port is closed first; if closing fails, no scan is attempted and false is
            // returned.
            if (SerialPort.IsOpen)
            {
                retValue = SerialPort.Close();
            }

            int i = 1;
            int portCounter = SerialPortHelpers.GetPortNames().Count();

            if (retValue)
            {
                var oldPortName = ControllerSettings.PortName;
                retValue = false;
                var busyPortName = SerialPort.GetBusyPortsName(((Device)Device).Name);
                // Ports busy for other devices form the list that goes to the back of the scan;
                // the current setting and this device's own busy port are excluded from it.
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != oldPortName && port != busyPortName).ToList();
                // OrderBy keeps equal keys in their original order: the current port comes first
                // (key 0), free ports next (key 1), and ports busy elsewhere last (key 2). For
                // COM1..COM3 with setting COM2 and COM1 busy elsewhere, the order is COM2, COM3,
                // COM1.
                var sorted = SerialPortHelpers.GetPortNames().OrderBy(x => x == oldPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1);

                foreach (string portName in sorted)
                {
                    if (!worker.CancellationPending)
                    {
                        // Progress is i*100/portCounter in integer arithmetic, e.g. 33, 66 and 100
                        // for three ports; with no ports the loop body never runs, so portCounter
                        // 0 is never divided by.
                        worker.ReportProgress((i * 100) / portCounter, portName + ", [" + i + "/" + portCounter + "]");
                        i++;

                        try
                        {
                            ControllerSettings.PortName = portName;
                            // TestClosedController opens, queries and closes the port named in the
                            // settings; the first success stops the scan.
                            retValue = TestClosedController().TestResult;

                            if (retValue)
                            {
                                break;
                            }

                            continue;
                        }
                        catch (Exception ex)
                        {
                            retValue = false;
                            continue;
                        }
                    }
                    else
                    {
                        // Cancellation stops the scan and reports failure.
                        retValue = false;
                        break;
                    }
                }

                if (retValue)
                {
                    // On success the settings take the port TestClosedController last used; on
                    // failure or cancellation the previous name is restored.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = oldPortName;
                }
            }

            return retValue;
        }

        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;

            // Line settings are 57600 baud, 8 data bits, no parity and one stop bit, with RTS in
            // Toggle mode and DTR enabled; 26 is set as the end-of-file character.
            dcb.BaudRate = Advanced.Baudrate.Bauds57600;
            dcb.Parity = Advanced.Parity.NoParity;
            dcb.StopBits = Advanced.StopBits.One;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 26;
            dcb.RtsControl = Advanced.RtsControl.Toggle;
            dcb.DtrControl = Advanced.DtrControl.Enabled;
            SerialPort.SetDeviceControlBlock(dcb);

            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // The timeouts are set and the buffers purged, then everything is applied in one
            // SetPortProperties call, which throws InvalidPortSettingsException on failure; a
            // failed import returns false instead.
            timeouts.ReadIntervalTimeout = 30;
            timeouts.ReadTotalTimeoutConstant = 4000;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 30;
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyOfCalmetC300(measurmentValue, measurementFunction);
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = TestClosedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = TestOpenedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        private bool CheckInternalSynchronization()
        {
            // CompareTo is a culture-sensitive string comparison; 0 means the setting equals the
            // internal synchronisation resource text, which makes SetFrequency send the FN_
            // command.
            return ControllerSettings.NetSynchronization.CompareTo(Telbetor.Devices.Specialized.Properties.Resources.C_NetInternalSynchro) == 0;
        }

        private void SafeClearErrorReset()
        {
            // Each reset is tried separately, so a failure of the first does not skip the second;
            // because error is always true, exception becomes true if either reset throws.
            bool error = true;
            bool exception = false;

            try
            {
                SerialCommunication.Reset();
            }
            catch (Exception e1)
            {
                exception |= error;
            }

            try
            {
                SerialCommunication.Reset();
            }
            catch (Exception e2)
            {
                exception |= error;
            }

            if (exception)
            {
                // Thrown from inside the callers' catch blocks, this replaces the exception that
                // started the cleanup.
                throw new DeviceUnsecuredException((Device)Device);
            }
        }

        public void SecureDevice()
        {
            // Runs two background procedures in turn: a reset, then standby on all six channels.
            SetAllCalibratorOutputsOff();
            SetCalibratorStandby(true);
        }

        public void SetHarmonic(int number, double voltage1, double voltage2, double frequency, double phase, Fluke5502AHarmonicWaveTypeEnum waveType1, Fluke5502AHarmonicWaveTypeEnum waveType2, Fluke5502AHarmonicOutputTerminal output)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Only the frequency argument is sent, followed by the fixed phase set and
                    // operate mode, with no reset first.
                    SerialCommunication.SetFrequency(frequency);
                    SerialCommunication.SetPhase(0, 0, 0, 120, -120);
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetPhase(double phaseU1I1, double phaseU2I2, double phaseU3I3, double phaseU1U2, double phaseU1U3)
        {
            // Runs directly on the calling thread, outside BackgroundProcedureController and
            // without SafeClearErrorReset, so exceptions reach the caller unchanged.
            SerialCommunication.SetPhase(phaseU1I1, phaseU2I2, phaseU3I3, phaseU1U2, phaseU1U3);
        }
    }
}
