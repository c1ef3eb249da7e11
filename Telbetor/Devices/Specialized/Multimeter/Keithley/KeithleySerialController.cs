/*
 * Drives a Keithley digital multimeter over a serial port on top of the base serial controller. It
 * covers mode selection, single readings, ranges, rates, triggered and buffered series
 * measurements, connection tests and port auto-detection. Most device operations run inside
 * BackgroundProcedureController.Run with a status text, and pass values back by assigning a
 * captured local inside the delegate. Measurement and mode methods first query the active function
 * with CheckFunctionSelected and switch the instrument only when the reply lacks the wanted
 * function token; rate-aware overloads then call SetRate, which queries the function again and
 * dispatches on the exact reply. The test methods turn failures into a ControllerTestResult
 * instead of throwing, and AutoDetectSettings reuses TestClosedController on each port to find the
 * instrument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

using Telbetor.SF;
using Telbetor.Devices;
using Telbetor.IO;
using System.Xml.Linq;
using System.ComponentModel.Design;
using static Telbetor.Devices.Specialized.Properties.Resources;

using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    /// <summary>
    /// Klasa obsługi kontroler multimetru Cyfrowego Keithley.
    /// </summary>
    [ComponentDataStoragePlace("Keithley")]
    [ComponentDescription(nameof(CID_KeithleySerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OpenedIfConfigured)]
    public class KeithleySerialController : SerialPortDeviceController<KeithleySerialCommunication, KeithleyFrameBuilder, SerialPortDeviceControllerSettings>, IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISeriesMeasurements, IMeasurementRange, ISecureDevice
    {
        /// <summary>
        ///Inicjalizuje nową instancję klasy <see cref="KeithleySerialController"/>.
        /// </summary>
        public KeithleySerialController()
        {
            // The constructor only attaches the wiring-schema image from resources; serial line
            // parameters are set separately in ConfigureSerialPortInitialParameters.
            base.SchemaImage = Properties.Resources.I_KeithleySchemaImage;
        }

        /// <summary>
        /// Ustawia początkowe parametry portu szeregowego służącego do komunikacji z używanym urządzeniem. Metoda wywoływana jest zdefiniowana protokołem komunikacyjnym.
        /// </summary>
        /// <returns>
        /// Wartość <see langword="true" />, jeżeli operacja zakończyła się powodzeniem w przeciwnym wypadku <see langword="false" />.
        /// </returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // The port's current properties are imported first. If that fails, the method returns
            // false before any setting is touched, while a failure to write the settings back at
            // the end throws instead.
            if (!base.SerialPort.ImportPortProperties()) return false;

            // The control block and timeouts are read from the port and edited below; they are
            // applied through SetDeviceControlBlock and SetTimeouts further down.
            DeviceControlBlock devCtrl = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // Line format for the meter is 9600 baud, 8 data bits, no parity and two stop bits.
            // Each character therefore takes 1 start + 8 data + 2 stop = 11 bit times, about 1.15
            // ms at 9600 baud.
            devCtrl.BaudRate = Baudrate.Bauds9600;
            devCtrl.Parity = Parity.None;
            devCtrl.StopBits = StopBits.TwoStopBits;
            devCtrl.ByteSize = 8;
            devCtrl.EofCharacter = 200;
            // RTS is held disabled and DTR enabled for the whole session configured here.
            devCtrl.RtsControl = RtsControl.Disable;
            devCtrl.DtrControl = DtrControl.Enabled;


            // The read and write timeout values are only assigned to the local object here;
            // SetTimeouts below applies them together with the port's existing Delays.
            timeouts.ReadIntervalTimeout = 50;
            timeouts.ReadTotalTimeoutConstant = 500;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 30;

            // Order of steps: apply the control block, apply the timeouts, call Purge, and only
            // then commit everything with SetPortProperties.
            SerialPort.SetDeviceControlBlock(devCtrl);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            // A failed commit raises InvalidPortSettingsException rather than returning false.
            // Callers therefore see two failure styles: false for a failed import, an exception
            // for a failed write.
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }


        /// <summary>
        /// Uruchamia flagę resetu.
        /// </summary> 
        public void SetReset()
        {
            // SystemReset is queued through BackgroundProcedureController with the same status
            // text the other operations use; the delegate returns null because no value is passed
            // back.
            this.BackgroundProcedureController.Run(delegate ()
            {
                this.SerialCommunication.SystemReset();

                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Pobierz napięcie zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetACVoltage(bool useAutoRange = true)
        {
            // NaN marks "no reading" and is what the method returns if the delegate never assigns
            // result.
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                // The reply names the active function. An empty reply is treated as no response
                // and raises NoResponseException inside the background call.
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // Ordinal substring test: any reply containing VOLT:AC counts as already in AC
                    // voltage mode and is read directly with GetMeasurementValue. Any other
                    // non-empty reply goes through GetVAC. For example, a reply of VOLT:DC gives
                    // IndexOf -1, so GetVAC supplies the value.
                    if (funkcja.IndexOf("VOLT:AC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        result = this.SerialCommunication.GetVAC();
                    }
                    else
                    {
                        result = this.SerialCommunication.GetMeasurementValue();
                    }
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }


        /// <summary>
        /// Pobierz napięcie zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            // Forwards to GetACVoltage(bool), so this overload performs the same function check
            // and reading as that one.
            return GetACVoltage(useAutoRange);
        }

        /// <summary>
        /// Pobierz napięcie zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetDCVoltage(bool useAutoRange = true)
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // Same pattern as GetACVoltage with the VOLT:DC token. A non-empty reply
                    // without it goes through GetVDC, a reply with it is read directly, and an
                    // empty reply throws NoResponseException.
                    if (funkcja.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        result = this.SerialCommunication.GetVDC();
                    }
                    else
                    {
                        result = this.SerialCommunication.GetMeasurementValue();
                    }
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Pobierz napięcie zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // Unlike GetDCVoltage(bool), this overload only switches mode with SetVDC when
                    // needed. It then always applies the rate and reads with GetMeasurementValue,
                    // so switch, rate and read all happen in one background call.
                    if (funkcja.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetVDC();
                    }
                    // SetRate queries the function again and needs the exact reply VOLT:DC at this
                    // point. Any other reply raises AnswerIncorrectException, and no value is
                    // read.
                    SetRate(rate);
                    result = this.SerialCommunication.GetMeasurementValue();
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }


        /// <summary>
        /// Pobierz prąd AC zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetACCurrent(CurrentRangeEnum range)
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // AC current mode is selected only when CURR:AC is missing from the reply, but
                    // the range below is set on every call, before the reading.
                    if (funkcja.IndexOf("CURR:AC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetIAC();
                    }
                    // The range is applied each time, so the reading below is taken on the
                    // requested CurrentRangeEnum range whatever range was active before.
                    this.SerialCommunication.SetIACRange(range);
                    result = this.SerialCommunication.GetMeasurementValue();
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Pobierz prąd DC zmierzone
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetDCCurrent(CurrentRangeEnum range)
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                // An empty function reply skips the whole block without an exception here, so
                // result stays NaN; callers of this method must check for NaN rather than expect
                // NoResponseException.
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetIDC();
                    }
                    // Mode switch, range and read are sent in this order, so the range command
                    // always applies to DC current mode.
                    this.SerialCommunication.SetIDCRange(range);
                    result = this.SerialCommunication.GetMeasurementValue();
                }
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Pobierz częstotliwość zmierzoną
        /// </summary>
        public double GetFrequency()
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                // No function check or mode switch is made; the frequency comes directly from
                // GetFrequency in the communication layer.
                result = this.SerialCommunication.GetFrequency();
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Ustaw tryb pomiaru napięcia AC
        /// </summary>
        /// <exception cref="NoResponseException"></exception>
        public void SetModeACVoltage()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                // Mode setters send a switch command only when the reply lacks the wanted token,
                // so repeated calls cost one query each. An empty reply throws
                // NoResponseException.
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("VOLT:AC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetVAC();
                    }
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }
        /// <summary>
        /// Ustaw tryb pomiaru napięcia DC
        /// </summary>
        /// <exception cref="NoResponseException"></exception>
        public void SetModeDCVoltage()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetVDC();
                    }
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }
        /// <summary>
        /// Ustaw tryb pomiaru prądu AC
        /// </summary>
        /// <exception cref="NoResponseException"></exception>
        public void SetModeACCurrent()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                // An empty function reply is not turned into an exception here; the method returns
                // with the mode unchanged.
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("CURR:AC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetIAC();
                    }
                }
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }
        /// <summary>
        /// Ustaw tryb pomiaru prądu DC
        /// </summary>
        /// <exception cref="NoResponseException"></exception>
        public void SetModeDCCurrent()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                // As in SetModeACCurrent, an empty reply returns silently instead of throwing,
                // unlike the voltage and resistance setters.
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetIDC();
                    }
                }
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Testuje poprawność działania DeviceController pracującego przy otwartym połączeniu urządzenie - komputer (w ramach otwartego połączeia nie jest dokonywana konfiguracja urządzenia).
        /// </summary>
        /// <returns>
        /// Wynik przeprowadzonego testu. <see cref="ControllerTestResult"/>
        /// </returns>
        public ControllerTestResult TestOpenedController()
        {
            // Works on the already open port: it resets, reads identification, version and serial
            // number, runs the device test and returns to local mode. TestResult starts true and
            // is cleared only by one of the caught exception types; an exception of any other type
            // leaves the method before SetBusyPortName.
            var result = new ControllerTestResult();

            try
            {
                result.TestResult = true;

                this.SerialCommunication.Reset();
                string identyfication = this.SerialCommunication.CheckIdentification();
                string version = this.SerialCommunication.CheckVersion();
                string serialNumber = this.SerialCommunication.CheckSerialNumber();
                // The identification message is built only when both identification and serial
                // number are non-empty.
                if (identyfication.Length > 0 && serialNumber.Length > 0)
                {
                    // Formatted with the invariant culture, so the message does not depend on the
                    // machine's regional settings.
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{2}]", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identyfication, version, serialNumber);
                }
                this.SerialCommunication.Test();
                this.SerialCommunication.SetLocalMode();
                // This assignment replaces any message built above, so a passing test reports the
                // bracketed device name followed by the completion text.
                result.TestMessage = "[" + this.Device.Name + "]" + M_OperationComplete;
            }
            catch (AnswerIncorrectException anie)
            {
                // An incorrect answer reports only the exception message, without the bracketed
                // device name prefix used by the other handlers.
                result.TestMessage = anie.Message;
                result.TestResult = false;
            }
            catch (NoResponseException nrce)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + nrce.Message;
            }
            catch (PortOperationException poe)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + poe.Message;
            }
            catch (ArgumentNullException arge)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + arge.Message;
            }
            catch (PortClosedException pce)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + pce.Message;
            }
            catch (CommandRefusedException cmdr)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + cmdr.Message;
            }
            catch (ArgumentOutOfRangeException argore)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + argore.Message;
            }
            catch (DecoderFallbackException dece)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + dece.Message;
            }
            catch (ArgumentException arge)
            {
                // This handler must stay after the ArgumentNullException and
                // ArgumentOutOfRangeException handlers, because C# rejects a catch of a derived
                // type placed after a catch of its base type.
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + arge.Message;
            }
            catch (MeasurementOverloadException moe)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + moe.Message;
            }

            // Records device name, port name and test outcome in the busy-port data.
            // AutoDetectSettings reads that data through GetBusyPortsName and GetBusyPortsNames to
            // order its search.
            SerialPort.SetBusyPortName(this.Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        /// <summary>
        /// Testuje poprawność działania DeviceController pracującego przy zamkniętym połączeniu urządzenie - komputer (dla sprawdzenia stanu połączenia jest wymagana inicjalizacja połączenia pomiędzy komputerem a urządzeniem).
        /// </summary>
        /// <returns>
        /// Wynik przeprowadzonego testu<see cref="ControllerTestResult"/>.
        /// </returns>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();

            try
            {
                // The port name is taken from the settings, so AutoDetectSettings can probe a port
                // just by changing ControllerSettings.PortName before calling this method.
                SerialPort.PortName = ControllerSettings.PortName;
                // If InitializeSerialPort reports false, no command is sent and the result stays
                // false with no message.
                result.TestResult = InitializeSerialPort();

                if (result.TestResult)
                {
                    result.TestResult = true;
                    this.SerialCommunication.Reset();
                    string identyfication = SerialCommunication.CheckIdentification();
                    string version = SerialCommunication.CheckVersion();
                    string serialNumber = SerialCommunication.CheckSerialNumber();
                    // Acceptance needs the identification to contain KEITHLEY after upper-casing
                    // with the current culture, and a non-empty serial number. For example, a
                    // reply starting "Keithley Instruments" passes. Otherwise TestResult becomes
                    // false, yet Test and SetLocalMode are still sent.
                    if (identyfication.ToUpper(CultureInfo.CurrentCulture).Contains("KEITHLEY") && serialNumber.Length > 0)
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{2}]", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identyfication, version, serialNumber);
                    }
                    else
                    {
                        result.TestResult = false;
                    }
                    this.SerialCommunication.Test();
                    this.SerialCommunication.SetLocalMode();
                    // On the non-exception path the final message is the device name plus its
                    // ControllerUniqueName, replacing the identification text.
                    result.TestMessage = $"[{Device.Name}] {Device.DeviceSettings.ControllerUniqueName}";
                }
            }
            catch (AnswerIncorrectException anie)
            {
                result.TestMessage = anie.Message;
                result.TestResult = false;
            }
            catch (NoResponseException nrce)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + nrce.Message;
            }
            catch (PortOperationException poe)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + poe.Message;
            }
            catch (ArgumentNullException arge)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + arge.Message;
            }
            catch (PortClosedException pce)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + pce.Message;
            }
            catch (CommandRefusedException cmdr)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + cmdr.Message;
            }
            catch (ArgumentOutOfRangeException argore)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + argore.Message;
            }
            catch (DecoderFallbackException dece)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + dece.Message;
            }
            catch (ArgumentException arge)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + arge.Message;
            }
            catch (MeasurementOverloadException moe)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + moe.Message;
            }

            // The port is closed whether the test passed or not. Each call, including each probe
            // made by AutoDetectSettings, therefore ends with the port closed unless an uncaught
            // exception left the method early.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            // The busy-port record is written after closing, using the port name this method set
            // from the settings.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        /// <summary>
        /// Pobiera informację o identyfikatorze i numerze seryjnym identyfikowanego urządzenia - wykorzystywane dla potrzeb automatycznego wyszukiwania urządzeń.
        /// </summary>
        /// <returns>
        /// Dane identyfikujące urządzenie <see cref="DeviceDiscoveryResult"/>.
        /// </returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            // Works in two stages. Identification is read first, and only if that succeeded is the
            // serial number read and cut out of the device name. Each stage turns its listed
            // exception types into OperationResult false and an ErrorMessage.
            var result = new DeviceDiscoveryResult();
            try
            {
                result.OperationResult = true;
                result.DeviceName = this.SerialCommunication.CheckIdentification();
            }
            catch (AnswerIncorrectException anie)
            {
                result.OperationResult = false;
                result.ErrorMessage = anie.Message;
            }
            catch (NoResponseException nrce)
            {
                result.OperationResult = false;
                result.ErrorMessage = nrce.Message;
            }
            catch (PortOperationException poe)
            {
                result.OperationResult = false;
                result.ErrorMessage = poe.Message;
            }
            catch (ArgumentNullException arge)
            {
                result.OperationResult = false;
                result.ErrorMessage = arge.Message;
            }

            if (result.OperationResult)
            {
                try
                {
                    result.SerialNumber = this.SerialCommunication.CheckSerialNumber();
                    // Removes the serial number plus one following character from the
                    // identification. For example, identification ABC,1234,X with serial 1234
                    // gives index 4 and removes 5 characters, leaving ABC,X. If the serial is
                    // absent, IndexOf returns -1 and Remove throws ArgumentOutOfRangeException;
                    // the same happens if the serial ends the text. Both cases are caught below.
                    result.DeviceName = result.DeviceName.Remove(result.DeviceName.IndexOf(result.SerialNumber), result.SerialNumber.Length + 1);
                }
                catch (AnswerIncorrectException anie)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = anie.Message;
                }
                catch (NoResponseException nrce)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = nrce.Message;
                }
                catch (PortOperationException poe)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = poe.Message;
                }
                catch (ArgumentOutOfRangeException arge)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = arge.Message;
                }
                catch (ArgumentNullException arge)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = arge.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// Pobiera nazwę urządzenia.
        /// </summary>
        /// <returns>
        /// Nazwa urządzenia pobrana za pośrednictwem powstałego połączenia.
        /// </returns>
        public string ObtainDeviceName()
        {
            // Sends the identification query directly, without BackgroundProcedureController and
            // without catching exceptions.
            return SerialCommunication.CheckIdentification();
        }

        /// <summary>
        /// Automatycznie dobiera ustawienia obsługiwanego urządzenia - realizuje procedurę dostrojenia urządzenia do poprawnego powstania połączenia (tej procedury nie wymagają przyrządy wyposażone w złącze USB).
        /// </summary>
        /// <param name="worker">
        /// Obiekt <see cref="BackgroundWorker"/> implementujący procedurę automatycznego dobrania odpowiednich ustawień kontrolera.
        /// </param>
        /// <returns>
        /// Wartość <see langword="true" />, jeżeli procedura zakończyła się powodzeniem w przeciwnym wypadku <see langword="false" />.
        /// </returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Any open connection is closed first. If closing fails, result is false and the port
            // scan is skipped entirely.
            bool result = true;

            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }

            var progressCnt = 1;
            // The progress total is the number of port names. With zero ports the loop body never
            // runs, so the percentage division below is never reached and the original port name
            // is restored.
            var progressMax = SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                var currentPortName = ControllerSettings.PortName;
                // The port already recorded for this device and the configured port are dropped
                // from the busy list, so neither is pushed to the end of the search.
                var occupiedPortName = SerialPort.GetBusyPortsName(this.Device.Name);
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                result = false;
                // Search order key: configured port 0, ports not busy for other devices 1, ports
                // busy for other devices 2. OrderBy is stable, so ports with equal keys keep the
                // order from GetPortNames. Example: ports A, B, C with B configured and C busy
                // elsewhere are tried as B, A, C.
                foreach (var portName in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                {
                    if (!worker.CancellationPending)
                    {
                        // The percentage uses integer division: with 3 ports the reports are
                        // 1*100/3=33, 66 and 100, each with a text such as "COM3, [2/3]".
                        worker.ReportProgress(progressCnt * 100 / progressMax, portName + ", [" + progressCnt.ToString() + "/" + progressMax.ToString() + "]");
                        progressCnt++;
                        try
                        {
                            // The setting is changed before the test because TestClosedController
                            // reads the port name from ControllerSettings.
                            ControllerSettings.PortName = portName;
                            result = TestClosedController().TestResult;
                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception from a probe marks that port as failed, and the scan
                            // moves on to the next port.
                            result = false;
                            continue;
                        }
                    }
                    else
                    {
                        // Cancellation ends the scan as a failure, so the port name configured
                        // before the scan is restored below.
                        result = false;
                        break;
                    }
                }
                if (result)
                {
                    // On success the settings keep the port name that TestClosedController
                    // assigned to SerialPort; on failure or cancellation the previously configured
                    // name is put back.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return result;
        }

        /// <summary>
        /// Ustaw trigerowanie 
        /// </summary>
        public void SetTrigger(TriggerEnum settlingDelay)
        {
            // Called directly, not through BackgroundProcedureController, so it runs in the
            // caller's context and any exception reaches the caller.
            this.SerialCommunication.SetTrigger(settlingDelay);
        }

        /// <summary>
        /// Wyzwalanie bezpośrednie  GetTriggerMeasurment opóźnienia pomiaru delayms - daje warość wyzwalanego pomiaru
        /// </summary>
        public double GetTriggerMeasurment(int delayms)
        {
            // Also called directly; delayms is passed unchanged to GetTriggeredMeasurement, whose
            // reading is returned as is.
            return this.SerialCommunication.GetTriggeredMeasurement(delayms);
        }

        /// <summary>
        /// Testuje poprawność działania DeviceController pracującego przy zamkniętym połączeniu urządzenie - komputer w trybie fonowym.
        /// </summary>
        /// <returns>
        /// Wynik przeprowadzonego testu <see cref="ControllerTestResult"/>.
        /// </returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            // Result starts as an empty ControllerTestResult, so a non-null object is returned
            // even if the delegate does not assign one; otherwise it is the object returned by
            // TestClosedController.
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(delegate ()
            {
                result = this.TestClosedController();
                return null;
            }, M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Testuje poprawność działania kontrolera urządzenia pracującego przy otwartym połączeniu urządzenie-komputer w trybie fonowym.
        /// </summary>
        /// <returns>
        /// Wynik przeprowadzonego testu <see cref="ControllerTestResult"/>.
        /// </returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            // Same wrapping as TestClosedControllerInBackground, around TestOpenedController.
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(delegate ()
            {
                result = this.TestOpenedController();
                return null;
            }, M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Pobiera informacje o identyfikatorze i numerze seryjnym identyfikowanego urządzenia - wykorzystywane dla potrzeb automatycznego wyszukiwania urządzeń w trybi fonowym.
        /// </summary>
        /// <returns>
        /// Dane identyfikujące urządzenie <see cref="DeviceDiscoveryResult"/>.
        /// </returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            // Same wrapping around ObtainDeviceDiscoveryParameters, with its own status text.
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(delegate ()
            {
                result = this.ObtainDeviceDiscoveryParameters();
                return null;
            }, M_GettingDeviceAdditionalInformations);

            return result;
        }

        /// <summary>
        /// Pobierz wartość głównego pola pomiarowego
        /// </summary>
        /// <returns></returns>
        public double ObtainValue()
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                // Reads with CheckMeasurement without checking or changing the function, so the
                // value is in whatever mode the meter is currently set to.
                result = this.SerialCommunication.CheckMeasurement();
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }


        /// <summary>
        /// Pobierz rezystancję ustawienie funkcji pomiarowej na rezystancję 
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetResistance()
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // Matches any reply containing RES by ordinal substring; without it,
                    // GetResistance from the communication layer supplies the value. An empty
                    // reply leaves result NaN without an exception, unlike the voltage getters.
                    if (funkcja.IndexOf("RES", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        result = this.SerialCommunication.GetResistance();
                    }
                    else
                    {
                        result = this.SerialCommunication.GetMeasurementValue();
                    }
                }
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Pobierz rezystancję ustawienie funkcji pomiarowej na rezystancję 
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NoResponseException"></exception>
        public double GetResistance(MeasurementRate rate)
        {
            double result = double.NaN;

            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    // The check here looks for RES anywhere in the reply, while SetRate below
                    // compares the full reply with RES exactly and throws AnswerIncorrectException
                    // on any other text.
                    if (funkcja.IndexOf("RES", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetResistance();
                    }
                    SetRate(rate);
                    result = this.SerialCommunication.GetMeasurementValue();
                }
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Ustaw tryb pomiaru rezystancji
        /// </summary>
        /// <exception cref="NoResponseException"></exception>
        public void SetModeResistance()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("RES", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetResistance();
                    }
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }



        public void SetModeACVoltage(MeasurementRate rate)
        {
            // Forwards to SetModeACVoltage(), giving the same query-and-switch as the
            // parameterless version.
            SetModeACVoltage();
        }

        public void SetModeDCVoltage(MeasurementRate rate)
        {
            // Switch and rate are sent in one background call. SetRate re-reads the function after
            // SetVDC, so it dispatches on the mode now selected.
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetVDC();
                    }
                    SetRate(rate);
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }

        public void SetModeACCurrent(MeasurementRate rate)
        {
            SetModeACCurrent();
        }

        public void SetModeDCCurrent(MeasurementRate rate)
        {
            // Same pattern for DC current: switch if CURR:DC is missing, then apply the rate; an
            // empty reply throws NoResponseException.
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetIDC();
                    }
                    SetRate(rate);
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));
        }

        public void SetModeResistance(MeasurementRate rate)
        {
            // Same pattern for resistance, with the exact-match rule of SetRate applying to the
            // RES reply.
            this.BackgroundProcedureController.Run(delegate ()
            {
                var funkcja = this.SerialCommunication.CheckFunctionSelected();
                if (funkcja.Length > 0)
                {
                    if (funkcja.IndexOf("RES", StringComparison.Ordinal) < 0)
                    {  // nie zdefiniowano trybu pomiarowo
                        this.SerialCommunication.SetResistance();
                    }
                    SetRate(rate);
                }
                else throw new NoResponseException(base.Device);
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

        }

        public void PrepareRemoteMode()
        {
            // Reset, remote mode and disabled initiation are sent in this order inside one
            // background call.
            this.BackgroundProcedureController.Run(delegate ()
            {
                this.SerialCommunication.Reset();
                this.SerialCommunication.SetRemoteMode();
                this.SerialCommunication.SetDisableInit();
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

        }

        public void PrepareLocalMode()
        {
            this.BackgroundProcedureController.Run(delegate ()
            {
                // Returns the meter to local mode; TestOpenedController and TestClosedController
                // send the same command at the end of their checks.
                this.SerialCommunication.SetLocalMode();
                return null;
            }, M_Operating + " : " + this.Device.GetControllerName(GetType()));

        }


        /// <summary>
        /// Queries the function once more and picks the rate command by exact string match. The
        /// reply must be exactly VOLT:DC, VOLT:AC, CURR:DC, CURR:AC or RES; any other text,
        /// including an empty reply, raises AnswerIncorrectException. Every caller in this class
        /// runs it inside a background delegate, so the exception is raised within that delegate.
        /// </summary>
        private void SetRate(MeasurementRate rate)
        {
            var functionMode = this.SerialCommunication.CheckFunctionSelected();
            switch (functionMode)
            {
                case "VOLT:DC":
                    this.SerialCommunication.SetVDCRate(rate);
                    break;
                case "VOLT:AC":
                    this.SerialCommunication.SetVACRate(rate);
                    break;
                case "CURR:DC":
                    this.SerialCommunication.SetIDCRate(rate);
                    break;
                case "CURR:AC":
                    this.SerialCommunication.SetIACRate(rate);
                    break;
                case "RES":
                    this.SerialCommunication.SetResistanceRate(rate);
                    break;
                default: throw new AnswerIncorrectException(this.Device, "Incorrect mode");
            }
        }


        #region Series Measurements



        /// <summary>
        /// Argument order differs between the interface and the communication layer:
        /// timeSpanMiliSeconds and samples arrive in that order and are passed on as samples,
        /// timeSpanMiliSeconds.
        /// </summary>
        void ISeriesMeasurements.PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            this.SerialCommunication.PrepareForSeriesMeasurements(samples, timeSpanMiliSeconds);
        }

        void ISeriesMeasurements.TriggerMeasurementSeries()
        {
            // The series members are explicit interface implementations, reachable only through an
            // ISeriesMeasurements reference, and each forwards straight to the communication layer
            // without BackgroundProcedureController.
            this.SerialCommunication.TriggerSeriesMeasurement();
        }

        List<double> ISeriesMeasurements.GetWholeDataSeries()
        {
            // Returns the list produced by GetBufferSamples without further processing.
            return this.SerialCommunication.GetBufferSamples();
        }

        #endregion

        #region Range

        void IMeasurementRange.SetManualRange(double MaxExpectedValue)
        {
            // MaxExpectedValue is passed unchanged; SetRange below maps its enumeration values
            // onto this same call.
            this.SerialCommunication.SetManualRange(MaxExpectedValue);
        }

        void IMeasurementRange.SetAutoRange()
        {
            this.SerialCommunication.SetAutoRange();
        }

        void IMeasurementRange.SetAutoRange(string function)
        {
            // The function name is passed through as text, with no check against the function
            // tokens used in SetRate.
            this.SerialCommunication.SetAutoRange(function);
        }

        double IMeasurementRange.GetMeasurementRange()
        {
            // Returns the range value reported by GetRange in the communication layer.
            return this.SerialCommunication.GetRange();
        }

        void IMeasurementRange.SetRange(VoltageRangeEnum voltageRange)
        {
            // Each enumeration value maps to the smaller number in its name: Range300mV_100mV
            // gives 0.1, Range3V_1V gives 1, Range300V_100V gives 100. Range1000V and any unlisted
            // value give 1000.
            switch (voltageRange)
            {
                case VoltageRangeEnum.Range300mV_100mV:
                    this.SerialCommunication.SetManualRange(.1);
                    break;
                case VoltageRangeEnum.Range3V_1V:
                    this.SerialCommunication.SetManualRange(1);
                    break;
                case VoltageRangeEnum.Range30V_10V:
                    this.SerialCommunication.SetManualRange(10);
                    break;
                case VoltageRangeEnum.Range300V_100V:
                    this.SerialCommunication.SetManualRange(100);
                    break;
                case VoltageRangeEnum.Range1000V:
                    this.SerialCommunication.SetManualRange(1000);
                    break;
                default:
                    this.SerialCommunication.SetManualRange(1000);
                    break;
            }
        }

        #endregion

        public void SecureDevice()
        {
            // Securing the device means putting the meter into AC voltage mode through the same
            // query-and-switch path, so an empty function reply throws NoResponseException.
            this.SetModeACVoltage();
        }
    }
}
