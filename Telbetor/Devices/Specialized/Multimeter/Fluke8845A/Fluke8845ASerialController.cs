/*
 * Drives a Fluke 8845A multimeter over a serial port through the SerialCommunication object from
 * the SerialPortDeviceController base. It configures the port, identifies and tests the meter,
 * scans ports to find it, and takes single or series readings. Most reading and mode methods run
 * inside BackgroundProcedureController.Run in one order: enter remote mode, read the active
 * function, switch only when it differs, set range or rate, read, then return to local. Results
 * leave the lambdas through captured locals that start as NaN or an empty result. SetRate maps the
 * reported function string to rate and filter commands.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    /// <summary>
    /// Fluke 8845A series multimeter serial communication controller
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlace("Fluke8845A")]
    [ComponentDescription("CID_Fluke8845ASerialController")]
    [DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.PermamentAccess)]
    public class Fluke8845ASerialController
        : SerialPortDeviceController<Fluke8845ASerialCommunication, Fluke8845AFrameBuilder, SerialPortDeviceControllerSettings>
            , IMultimeterFunctionality
            , ISettingsAutodetection
            , IControllerTestability
            , IDiscoverableDeviceController
            , ISeriesMeasurements
            , IUncertaintyOfMeasurement
            , IMeasurementRange, ISecureDevice
    {
        /// <summary>
        /// Only sets the schema picture for this controller, and port setup is left to
        /// ConfigureSerialPortInitialParameters.
        /// </summary>
        public Fluke8845ASerialController()
        {
            SchemaImage = Properties.Resources.I_AgilentSchemaImage;
        }

        /// <summary>
        /// Reads the current port properties, overwrites the line settings and timeouts, then
        /// writes them back. It returns false only when the import fails. A failed final write
        /// throws InvalidPortSettingsException instead of returning false, so callers must handle
        /// both outcomes.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts ct = SerialPort.Timeouts;

            // The line format is 9600 baud, 8 data bits, no parity and one stop bit, with DTR
            // enabled and RTS disabled.
            dcb.BaudRate = Telbetor.IO.SerialCommunication.Advanced.Baudrate.Bauds9600;
            dcb.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.NoParity;
            dcb.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.ONESTOPBIT;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Disabled;
            dcb.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Enabled;


            ct.ReadIntervalTimeout = 30; //timeout miedzy dwoma odebranymi bajtami
            ct.ReadTotalTimeoutConstant = 4500;
            ct.ReadTotalTimeoutMultiplier = 30;
            ct.WriteTotalTimeoutConstant = 100;
            ct.WriteTotalTimeoutMultiplier = 30;

            // The edited block and timeouts are handed back to the port, and the port is purged
            // with all four flags set, before SetPortProperties commits the configuration.
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(ct, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        #region IControllerTestability Members

        /// <summary>
        /// Tests a port that is already open by identifying the meter. It succeeds only when the
        /// reply contains FLUKE, compared upper-cased under the current culture. The listed
        /// communication and argument exceptions become a failed result that carries the exception
        /// message, rather than propagating.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();

            try
            {
                // Remote mode is entered before identification and left again after it, on the
                // normal path.
                SerialCommunication.SetRemoteMode();
                string identificationString = SerialCommunication.CheckIdentification();

                if (identificationString.Length > 0)
                {
                    // Firmware is never parsed here, so the third placeholder in the message below
                    // is always empty. The model is the first 11 characters of the identification
                    // reply.
                    string firmwareVersion = string.Empty;
                    string model = identificationString.Substring(0, 11);
                    string serialNumber = GetSerialNumer(identificationString);

                    if (identificationString.ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
                    {
                        result.TestMessage = string.Format(
                            CultureInfo.InvariantCulture,
                            "{0} {1} {2} [{3}]",
                            Telbetor.Devices.Properties.Resources.M_ConnectionSetWith,
                            model,
                            firmwareVersion,
                            serialNumber);
                    }

                    // Success is derived from the message, which gets content only when the FLUKE
                    // branch built it.
                    result.TestResult = result.TestMessage.Length > 0;
                }
                SerialCommunication.SetLocalMode();
            }
            catch (Exception ex) when (ex is AnswerIncorrectException || ex is NoResponseException ||
                                      ex is PortOperationException || ex is System.ArgumentNullException ||
                                      ex is PortClosedException || ex is System.TimeoutException)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // Records the device name, port and outcome with the port's busy-port bookkeeping,
            // which AutoDetectSettings queries through GetBusyPortsName and GetBusyPortsNames.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        /// <summary>
        /// Tests the port named in ControllerSettings. It opens the port with InitializeSerialPort,
        /// identifies the meter, and requires both a FLUKE identification and a non-empty serial
        /// number. If the port is open afterwards it is closed. AutoDetectSettings calls this once
        /// per candidate port.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();


            try
            {
                // The port name is taken from settings, so testing another port means changing
                // ControllerSettings.PortName before the call.
                SerialPort.PortName = ControllerSettings.PortName;
                result.TestResult = InitializeSerialPort();

                if (result.TestResult)
                {
                    SerialCommunication.SetRemoteMode();
                    string identificationString = SerialCommunication.CheckIdentification();
                    if (identificationString.ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
                    {
                        string firmwareVersion = string.Empty;
                        string serialNumber = GetSerialNumer(identificationString);

                        // The serial number is non-empty only when the reply has exactly four
                        // comma-separated fields. Any other shape fails the test even when FLUKE
                        // is present.
                        if (serialNumber.Length > 0)
                        {
                            // Unlike TestOpenedController, the message shows the whole
                            // identification string rather than an 11-character model.
                            result.TestMessage = string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} {1} {2} [{3}]",
                                Telbetor.Devices.Properties.Resources.M_ConnectionSetWith,
                                identificationString,
                                firmwareVersion,
                                serialNumber);

                            result.TestResult = true;
                        }
                        else
                        {
                            result.TestResult = false;
                        }


                        SerialCommunication.SetRemoteMode();
                    }
                    else
                    {
                        result.TestResult = false;
                    }
                }
            }
            catch (Exception ex) when (ex is AnswerIncorrectException || ex is NoResponseException ||
                                      ex is PortOperationException || ex is System.ArgumentNullException ||
                                      ex is PortClosedException || ex is System.TimeoutException)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // Closing here means that even a passing test leaves the port closed, so the
            // controller must be opened again before use.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        #endregion

        #region IDiscoverableDeviceController Members

        /// <summary>
        /// Collects the identification string as the device name and derives the serial number from
        /// it. A caught exception from either group clears OperationResult and keeps the exception
        /// message in ErrorMessage.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // Set to true up front so that only the catch blocks can mark failure.
                result.OperationResult = true;
                SerialCommunication.SetRemoteMode();
                result.DeviceName = SerialCommunication.CheckIdentification();
                SerialCommunication.SetLocalMode();
            }
            catch (Exception ex) when (ex is NoResponseException || ex is PortOperationException ||
                                      ex is System.ArgumentNullException || ex is AnswerIncorrectException)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            // Serial number parsing runs only after identification succeeded. GetSerialNumer
            // returns an empty string rather than throwing on malformed input.
            if (result.OperationResult)
            {
                try
                {
                    result.SerialNumber = GetSerialNumer(result.DeviceName);
                }
                catch (Exception ex) when (ex is NoResponseException || ex is PortOperationException ||
                                          ex is System.ArgumentNullException)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <param name="identificationString">The identification string.</param>
        /// <returns></returns>
        private string GetSerialNumer(string identificationString)
        {
            try
            {
                // Takes index 2 only when the split gives exactly four fields. For example,
                // "A,B,C,D" returns "C", while "A,B,C" or five fields return an empty string. A
                // null input throws when Split is called on it, and the catch turns that into an
                // empty string too.
                var items = identificationString.Split(new char[] { ',' });
                return items.Length == 4 ? items[2] : string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Queries identification directly on the caller's thread, without the remote/local
        /// switching or the background run used by the other queries.
        /// </summary>
        public string ObtainDeviceName()
        {
            return SerialCommunication.CheckIdentification();
        }

        #endregion

        #region ISettingsAutodetection Members

        /// <summary>
        /// Searches every serial port for the meter, testing each one with TestClosedController
        /// until one passes or the worker is cancelled. On success the settings keep the found
        /// port; otherwise the previously configured port name is restored. If closing the open
        /// port fails, it returns false without scanning.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;
            // The port is closed first so that TestClosedController can open each candidate port
            // itself.
            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }

            int counter = 1;
            // When no ports exist the loop body never runs, so the progress division below never
            // divides by zero.
            int totalPorts = SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                string currentPortName = ControllerSettings.PortName;
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // Ports recorded as busy count as held by other devices, except this controller's
                // configured port and the port recorded for this device name.
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port =>
                    port != currentPortName &&
                    port != occupiedPortName).ToList();

                result = false;
                // Ports are scanned with the configured port first (key 0), then free ports (1),
                // then ports busy with other devices (2). OrderBy is stable, so ports with equal
                // keys keep their listed order. For example, with COM1, COM2 and COM3, COM3
                // configured and COM1 busy, the order is COM3, COM2, COM1.
                foreach (var portName in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                {
                    // Cancellation is checked before each port, and a cancelled scan counts as a
                    // failure, so the previous port name is restored.
                    if (worker.CancellationPending)
                    {
                        result = false;
                        break;
                    }

                    // The percentage uses integer division before the counter is incremented, so
                    // with 3 ports the reports are 33, 66 and 100.
                    worker.ReportProgress(
                        (counter * 100) / totalPorts,
                        portName + ", [" + counter.ToString() + "/" + totalPorts.ToString() + "]");

                    counter++;
                    try
                    {
                        // The candidate is written into settings because TestClosedController
                        // reads the port name from there.
                        ControllerSettings.PortName = portName;
                        // A failed test, or any of the listed exceptions, moves on to the next
                        // port, so one bad port does not end the search.
                        result = TestClosedController().TestResult;
                        if (result)
                        {
                            break;
                        }
                    }
                    catch (Exception ex) when (ex is AnswerIncorrectException || ex is NoResponseException ||
                                      ex is PortAlreadyOpenException || ex is PortClosedException ||
                                      ex is System.ArgumentNullException || ex is PortOperationException ||
                                      ex is CannotOpenSerialPortException || ex is System.TimeoutException)
                    {
                        result = false;
                    }
                }

                // On success SerialPort.PortName holds the passing port, because
                // TestClosedController copied it from settings and the loop broke right after.
                if (result)
                {
                    // Zapisz port z ustawien - tego ktory jest ustawiony na urzadzeniu (i jest wykryty)
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    // Przywraca poprzednio uzywany port szeregowy
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Runs TestClosedController through BackgroundProcedureController. The outcome reaches the
        /// caller only through the captured local, which stays an empty result if the lambda never
        /// assigns it.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(
                () =>
                {
                    result = TestClosedController();
                    return null;
                },
                Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// The same wrapper pattern, applied to TestOpenedController.
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(
                () =>
                {
                    result = TestOpenedController();
                    return null;
                },
                Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Wraps discovery in an outer remote/local pair. ObtainDeviceDiscoveryParameters also
        /// switches on its own, so this outer SetLocalMode still runs when the inner call caught an
        /// exception before reaching its own.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    result = ObtainDeviceDiscoveryParameters();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }

        #region ISeriesMeasurements Members

        /// <summary>
        /// The series members forward directly to SerialCommunication. Unlike the single readings,
        /// they neither enter remote mode nor run in the background.
        /// </summary>
        void ISeriesMeasurements.PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            SerialCommunication.PrepareForSeriesMeasurements(timeSpanMiliSeconds, samples);
        }

        void ISeriesMeasurements.TriggerMeasurementSeries()
        {
            SerialCommunication.TriggerSeriesMeasurement();
        }

        System.Collections.Generic.List<double> ISeriesMeasurements.GetWholeDataSeries()
        {
            return SerialCommunication.GetBufferSamples();
        }

        #endregion

        /// <summary>
        /// Reads one AC voltage value. The function command is sent only when the meter does not
        /// already report VOLT:AC, and the default-on autorange then applies to that function. The
        /// result is NaN if the lambda never assigns a value.
        /// </summary>
        public double GetACVoltage(bool useAutoRange = true)
        {
            var  result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected();
                    if (!function.Equals("VOLT:AC"))
                    {
                        SerialCommunication.SetVAC();
                    }

                    if (useAutoRange)
                    {
                        // Passes the AC voltage function name, which is the active function after
                        // any switch.
                        SerialCommunication.SetAutoRange("VOLT:AC");
                    }

                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Like GetACVoltage, but the rate is applied before autorange. For VOLT:AC, SetRate sends
        /// SetACFilter(rate) rather than a rate command.
        /// </summary>
        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected();
                    if (!function.Equals("VOLT:AC"))
                    {
                        SerialCommunication.SetVAC();
                    }

                    // The rate is set for the AC voltage function, which is active after any
                    // switch.
                    SetRate(rate, "VOLT:AC");

                    if (useAutoRange)
                    {
                        SerialCommunication.SetAutoRange("VOLT:AC");
                    }

                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// The DC counterpart, which checks for VOLT and switches with SetVDC.
        /// </summary>
        public double GetDCVoltage(bool useAutoRange = true)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected(); 
                    if (!function.Equals("VOLT"))
                    {
                        SerialCommunication.SetVDC();
                    }

                    if (useAutoRange)
                    {
                        SerialCommunication.SetAutoRange("VOLT");
                    }

                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Here autorange is set before the rate, and SetRate for VOLT also turns off the digital
        /// and analog DC filters.
        /// </summary>
        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected(); 
                    if (!function.Equals("VOLT"))
                    {
                        SerialCommunication.SetVDC();
                    }

                    if (useAutoRange)
                    {
                        SerialCommunication.SetAutoRange("VOLT");
                    }

                    // The function name is passed explicitly so that SetRate does not query the
                    // meter a second time.
                    SetRate(rate, "VOLT");
                    result = SerialCommunication.GetMeasurementValue();

                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Current readings use a caller-chosen range instead of autorange. The range command is
        /// sent on every call, even when no function switch was needed.
        /// </summary>
        public double GetACCurrent(CurrentRangeEnum range)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    if (!SerialCommunication.CheckFunctionSelected().Equals("CURR:AC"))
                    {
                        SerialCommunication.SetIAC();
                    }

                    SerialCommunication.SetIACRange(range);
                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// DC current follows the same steps, using CURR, SetIDC and SetIDCRange.
        /// </summary>
        public double GetDCCurrent(CurrentRangeEnum range)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    if (!SerialCommunication.CheckFunctionSelected().Equals("CURR"))
                    {
                        SerialCommunication.SetIDC();
                    }

                    SerialCommunication.SetIDCRange(range);
                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Frequency always uses autorange and has no rate overload, because SetRate would reject
        /// FREQ in its default case.
        /// </summary>
        public double GetFrequency()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected(); 
                    if (!function.Equals("FREQ"))
                    {
                        SerialCommunication.SetFrequency();
                    }

                    SerialCommunication.SetAutoRange("FREQ");

                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();

                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Resistance always autoranges before reading.
        /// </summary>
        public double GetResistance()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected(); 
                    if (!function.Equals("RES"))
                    {
                        SerialCommunication.SetResistance();
                    }

                    SerialCommunication.SetAutoRange("RES");

                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();

                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public double GetResistance(MeasurementRate rate)
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    string function = SerialCommunication.CheckFunctionSelected(); 
                    if (!function.Equals("RES"))
                    {
                        SerialCommunication.SetResistance();
                    }

                    SerialCommunication.SetAutoRange("RES");

                    // This SetRate overload asks the meter for its function again rather than
                    // being handed RES.
                    SetRate(rate);
                    result = SerialCommunication.GetMeasurementValue();
                    SerialCommunication.SetLocalMode();

                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Reads through CheckMeasurement without selecting a function, so the value is in whatever
        /// function the meter is already set to.
        /// </summary>
        public double ObtainValue()
        {
            var result = double.NaN;
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    result = SerialCommunication.CheckMeasurement();
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }

        /// <summary>
        /// Selects AC voltage without taking a reading. An empty function reply is treated as a
        /// missing response and raised as NoResponseException, which leaves the lambda before
        /// SetLocalMode.
        /// </summary>
        public void SetModeACVoltage()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("VOLT:AC"))
                        {
                            SerialCommunication.SetVAC();
                        }
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// The same pattern for DC voltage, with VOLT and SetVDC. The current and resistance
        /// variants below differ only in the function string and the switch command.
        /// </summary>
        public void SetModeDCVoltage()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("VOLT"))
                        {
                            SerialCommunication.SetVDC();
                        }
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetModeACCurrent()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("CURR:AC"))
                        {
                            SerialCommunication.SetIAC();
                        }
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetModeDCCurrent()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("CURR"))
                        {
                            SerialCommunication.SetIDC();
                        }
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetModeResistance()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("RES"))
                        {
                            SerialCommunication.SetResistance();
                        }
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Built from two steps. The mode is set inside its own background run, which ends in local
        /// mode. Then SetRate runs on the caller's thread and queries the function again, expecting
        /// VOLT:AC.
        /// </summary>
        public void SetModeACVoltage(MeasurementRate rate)
        {
            SetModeACVoltage();
            SetRate(rate);
        }

        /// <summary>
        /// Unlike the AC overload, this does the switch and the rate in one background run. It
        /// passes no function, so SetRate reads the function back from the meter.
        /// </summary>
        public void SetModeDCVoltage(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("VOLT"))
                        {
                            SerialCommunication.SetVDC();
                        }
                        SetRate(rate);
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// The same two-step composition as SetModeACVoltage(rate). For CURR:AC, SetRate sends
        /// SetACFilter.
        /// </summary>
        public void SetModeACCurrent(MeasurementRate rate)
        {
            SetModeACCurrent();
            SetRate(rate);
        }

        /// <summary>
        /// The DC current version of the single-run pattern. SetRate for CURR also disables both DC
        /// filters.
        /// </summary>
        public void SetModeDCCurrent(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("CURR"))
                        {
                            SerialCommunication.SetIDC();
                        }
                        SetRate(rate);
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// The resistance version. SetRate for RES sets the resistance rate and disables both
        /// filters.
        /// </summary>
        public void SetModeResistance(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetRemoteMode();
                    var function = SerialCommunication.CheckFunctionSelected();
                    if (function.Length > 0)
                    {
                        if (!function.Equals("RES"))
                        {
                            SerialCommunication.SetResistance();
                        }
                        SetRate(rate);
                    }
                    else
                    {
                        // Nie przyszla ramka potwierdzenia
                        throw new NoResponseException(Device);
                    }
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }


        /// <summary>
        /// Leaves the meter in remote mode for a following sequence of commands. It stays remote
        /// until PrepareLocalMode, or a method ending in SetLocalMode, runs.
        /// </summary>
        public void PrepareRemoteMode()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    // Najpierw czyścimy strtegi kontrolera z niedostarczonych odpowiedzi z urządzenia... bo są one bez sensu...
                    SerialCommunication.ClearAllErrorFrame();
                    SerialCommunication.SetRemoteMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Only returns the meter to local mode, inside a background run.
        /// </summary>
        public void PrepareLocalMode()
        {
            BackgroundProcedureController.Run(
                () =>
                {
                    SerialCommunication.SetLocalMode();
                    return null;
                },
                Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Runs on the caller's thread rather than through BackgroundProcedureController, and
        /// brackets the reset with remote and local mode.
        /// </summary>
        public void SetReset()
        {
            SerialCommunication.SetRemoteMode();
            SerialCommunication.SystemReset();
            SerialCommunication.SetLocalMode();
        }

        /// <summary>
        /// The meter stays in remote mode here, and GetTriggerMeasurment below does not enter
        /// remote mode itself.
        /// </summary>
        public void SetTrigger(TriggerEnum settlingDelay)
        {
            SerialCommunication.SetRemoteMode();
            SerialCommunication.SetTrigger(settlingDelay);
        }

        public double GetTriggerMeasurment(int delayms)
        {
            return SerialCommunication.GetTriggeredMeasurement(delayms);
        }

        /// <summary>
        /// The IMeasurementRange members are explicit implementations, reachable only through the
        /// interface. They forward to SerialCommunication without any remote-mode handling.
        /// </summary>
        void IMeasurementRange.SetManualRange(double MaxExpectedValue)
        {
            SerialCommunication.SetManualRange(MaxExpectedValue);
        }

        void IMeasurementRange.SetAutoRange()
        {
            SerialCommunication.SetAutoRange();
        }

        void IMeasurementRange.SetAutoRange(string function)
        {
            SerialCommunication.SetAutoRange(function);
        }

        double IMeasurementRange.GetMeasurementRange()
        {
            return SerialCommunication.GetRange();
        }


        /// <summary>
        /// Ustawia szybkośc pomiarów dla aktualnie ustawionej funkcji
        /// </summary>
        /// <param name="rate"></param>
        private void SetRate(MeasurementRate rate)
        {
            // Costs one extra round trip to learn the active function. The reply must be one of
            // the strings handled by the switch, or the call throws.
            var function = SerialCommunication.CheckFunctionSelected();
            SetRate(rate, function);
        }

        /// <summary>
        /// Ustawia szybkośc pomiarów dla wybraneg funkcji pomiarowej
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="function">Wzorzec pobrany z urządzenia</param>
        private void SetRate(MeasurementRate rate, string function)
        {
            // Dispatches on the function string exactly as the meter reports it, compared
            // case-sensitively. DC voltage, DC current and resistance get a rate command and both
            // DC filters turned off. AC voltage and AC current share SetACFilter(rate) instead of
            // a rate command.
            switch (function)
            {
                case "VOLT":
                    {
                        SerialCommunication.SetVDCRate(rate);

                        // wylacza filtry poniewaz nie dzialaja przy takiej funkcji pomiarow
                        SerialCommunication.SetEnableDigitalFilter(function, false);
                        SerialCommunication.SetEnableAnalogDCFilter(function, false);
                        break;
                    }

                case "VOLT:AC":
                    {
                        SerialCommunication.SetACFilter(rate);
                        break;
                    }

                case "CURR":
                    {
                        SerialCommunication.SetIDCRate(rate);
                        // wylacza filtry poniewaz nie dzialaja przy takiej funkcji pomiarow
                        SerialCommunication.SetEnableDigitalFilter(function, false);
                        SerialCommunication.SetEnableAnalogDCFilter(function, false);
                        break;
                    }

                case "CURR:AC":
                    {
                        SerialCommunication.SetACFilter(rate);
                        break;
                    }

                case "RES":
                    {
                        SerialCommunication.SetResistanceRate(rate);
                        // wylacza filtry poniewaz nie dzialaja przy takiej funkcji pomiarow
                        SerialCommunication.SetEnableDigitalFilter(function, false);
                        SerialCommunication.SetEnableAnalogDCFilter(function, false);
                        break;
                    }

                default:
                    {
                        // Any other function, such as FREQ, ends here. The rate overloads
                        // therefore only work while one of the five handled functions is active.
                        throw new AnswerIncorrectException(Device, "Incorect mode");
                    }
            }
        }
        /// <summary>
        /// Delegates to the static Fluke 8845 calculator with the value and function, with no
        /// device communication.
        /// </summary>
        public Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
             return UncertaintyOfMeasurement.UncertaintyFluke8845(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Securing the device switches it to AC voltage through SetModeACVoltage. It uses the same
        /// background run and raises NoResponseException on an empty function reply.
        /// </summary>
        public void SecureDevice()
        {
            SetModeACVoltage();
        }

        /// <summary>
        /// Maps the enum to the maximum expected value for SetManualRange. For example, Range3V_1V
        /// sends 1, Range300mV_100mV sends 0.1, and any unlisted value falls back to 1000, like
        /// Range1000V. No remote mode or function switch happens here.
        /// </summary>
        public void SetRange(VoltageRangeEnum voltageRange)
        {
            switch (voltageRange)
            {
                case VoltageRangeEnum.Range300mV_100mV:
                    SerialCommunication.SetManualRange(0.1);
                    break;
                case VoltageRangeEnum.Range3V_1V:
                    SerialCommunication.SetManualRange(1);
                    break;
                case VoltageRangeEnum.Range30V_10V:
                    SerialCommunication.SetManualRange(10);
                    break;
                case VoltageRangeEnum.Range300V_100V:
                    SerialCommunication.SetManualRange(100);
                    break;
                case VoltageRangeEnum.Range1000V:
                    SerialCommunication.SetManualRange(1000);
                    break;
                default:
                    SerialCommunication.SetManualRange(1000);
                    break;
            }
        }
    }
}
