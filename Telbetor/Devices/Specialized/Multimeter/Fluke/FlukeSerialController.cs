/*
 * Drives a bench multimeter over a serial line. The port is set to 9600 baud 8N1 with fixed
 * timeouts, and function, rate, range and trigger commands are then sent through the
 * SerialCommunication object, which reads numeric results back. Most measuring and mode methods
 * run inside BackgroundProcedureController.Run. Each asks which function is selected, treats an
 * empty reply as no response, and sends a change command only when the reply lacks the wanted
 * mnemonic. Connection tests, discovery and port auto-detection share the SerialPort object and
 * record their outcome with SetBusyPortName. Measurement uncertainty is computed locally from
 * range and rate tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke
{
    /// <summary>
    /// The attributes give the settings storage place and the description resource key, and mark
    /// the controller's open-access time as on demand.
    /// </summary>
    [ComponentDataStoragePlace("Fluke")]
    [ComponentDescription("CID_FlukeSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDemand)]
    public class FlukeSerialController : SerialPortDeviceController<FlukeSerialCommunication, FlukeFrameBuilder, SerialPortDeviceControllerSettings>, IMultimeterFunctionality,
        ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice
    {
        #region [.ctor.]

        public FlukeSerialController()
        {
            // Only the schema image is assigned here; the line format and timeouts are applied
            // later by ConfigureSerialPortInitialParameters.
            SchemaImage = Properties.Resources.I_FlukeSchemaImage;
        }

        #endregion

        #region [BasicSerialPortDeviceController implementation]

        /// <summary>
        /// Returns true only when serialNumber exactly equals one of nine fixed strings, compared
        /// ordinally and case-sensitively. A null serialNumber throws NullReferenceException,
        /// because Equals is called on it.
        /// </summary>
        public bool IsFluke45(string serialNumber)
        {
            if (serialNumber.Equals("8741015") || serialNumber.Equals("5680122") || serialNumber.Equals("6040041") || serialNumber.Equals("6020055") || serialNumber.Equals("4795066") || serialNumber.Equals("6653013") || serialNumber.Equals("5950128") || serialNumber.Equals("8528018") || serialNumber.Equals("7782017"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the current port properties first; if that read fails it returns false and changes
        /// nothing. Otherwise it edits the control block and timeouts obtained from the port,
        /// writes them back with the Set calls, purges, and commits. A failed commit throws
        /// InvalidPortSettingsException rather than returning false, so callers see two kinds of
        /// failure.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (SerialPort.ImportPortProperties() == false)
            {
                return false;
            }

            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
            CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;

            // The fixed line format is 9600 baud, no parity, one stop bit and 8 data bits; a meter
            // set to any other format will not be understood.
            deviceControlBlock.BaudRate = Baudrate.Bauds9600;
            deviceControlBlock.Parity = Telbetor.IO.SerialCommunication.Advanced.Parity.None;
            deviceControlBlock.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.OneStopBit;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;

            // RTS is held disabled and DTR enabled for the whole session; these two are not
            // switched per command.
            deviceControlBlock.RtsControl = Telbetor.IO.SerialCommunication.Advanced.RtsControl.Disable;
            deviceControlBlock.DtrControl = Telbetor.IO.SerialCommunication.Advanced.DtrControl.Enable;

            // These fields follow the Win32 COMMTIMEOUTS rule: up to 300 ms may pass between
            // bytes, and the total read limit is 30 ms per byte plus 2000 ms. A 20-byte read may
            // therefore wait up to 30×20+2000 = 2600 ms.
            communicationTimeouts.ReadIntervalTimeout = 300;
            communicationTimeouts.ReadTotalTimeoutConstant = 2000;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 30;

            // Writes are limited to 30 ms per byte plus 1000 ms, so a 10-byte command may take up
            // to 1300 ms before timing out.
            communicationTimeouts.WriteTotalTimeoutConstant = 1000;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 30;

            // The control block and timeouts are pushed to the port before Purge and
            // SetPortProperties, so the commit below includes them. Purge is called with all four
            // flags set.
            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            if (SerialPort.SetPortProperties() == false)
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        #endregion


        #region [IMultimeterFunctionality]

        /// <summary>
        /// Sends the reset directly on the calling thread, without the background wrapper and
        /// without the no-response check used by the Get and SetMode methods.
        /// </summary>
        public void SetReset()
        {
            SerialCommunication.Reset();
        }

        /// <summary>
        /// Maps each current range to its own range command; AutoRange sends the same command as
        /// SetAutoRange. Any other value throws ArgumentOutOfRangeException carrying the given text
        /// as the parameter name.
        /// </summary>
        public void SetRange(CurrentRangeEnum currentRange)
        {
            switch (currentRange)
            {
                case CurrentRangeEnum.HighCurrent:
                    SerialCommunication.SetRange10A();
                    break;
                case CurrentRangeEnum.LowCurrent:
                    SerialCommunication.SetRange100mA();
                    break;
                case CurrentRangeEnum.VeryLowCurrent:
                    SerialCommunication.SetRange10mA();
                    break;
                case CurrentRangeEnum.AutoRange:
                    SerialCommunication.SetAutoRange();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Fluke45CurrentRange");
            }
        }

        public void SetRange(VoltageRangeEnum voltageRange)
        {
            // The enum's underlying integer is sent as the range argument. The numeric values of
            // the VoltageRangeEnum members must therefore match what the communication object's
            // SetRange expects.
            SerialCommunication.SetRange((int)voltageRange);
        }

        public void SetAutoRange()
        {
            SerialCommunication.SetAutoRange();
        }

        /// <summary>
        /// Reads whatever the meter is currently measuring, with no function or rate check. The
        /// result starts as NaN and is returned unchanged if the procedure never assigns it.
        /// </summary>
        public double ObtainValue()
        {
            double result = double.NaN;

            // The lambda writes into the captured local, which is read after Run returns. The
            // second argument is the status label, built from the operating resource text and the
            // controller name.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = SerialCommunication.CheckMeasurement();

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// First asks for the selected function; an empty reply throws NoResponseException from
        /// inside the procedure. The medium rate is then forced unless the rate reply already
        /// contains M. If the rate reply is empty, no measurement is taken and NaN is returned
        /// without any error.
        /// </summary>
        public double GetACVoltage(bool useAutoRange = true)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    // This is an ordinal substring test, so a function reply containing VAC
                    // anywhere counts as already set, and the switch command is sent only when it
                    // is missing.
                    if (function.IndexOf("VAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVAC();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }


        /// <summary>
        /// The rate is handled by SetRate. Unlike the overload without a rate, this one takes the
        /// measurement even when the rate reply is empty, because SetRate then simply returns
        /// without sending anything.
        /// </summary>
        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVAC();
                    }

                    SetRate(rate);
                    result = SerialCommunication.CheckMeasurement();
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Follows the same steps as GetACVoltage, but tests for VDC and sends SetVDC, then forces
        /// the medium rate and reads. An empty rate reply gives NaN.
        /// </summary>
        public double GetDCVoltage(bool useAutoRange = true)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VDC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVDC();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// DC counterpart of the rate overload. The function is ensured, SetRate applies the
        /// requested rate, and the reading is taken even if the rate reply was empty.
        /// </summary>
        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VDC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVDC();
                    }

                    SetRate(rate);
                    result = SerialCommunication.CheckMeasurement();
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Ensures the AAC function, then picks the rate from the range: a fixed range forces
        /// Medium and AutoRange forces Slow. Both letter tests look at the rate reply read before
        /// any change. For example, LowCurrent with reply S sends SetRateMedium only, while
        /// AutoRange with reply M sends SetRateSlow only.
        /// </summary>
        public double GetACCurrent(CurrentRangeEnum range)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("AAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIAC();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0 && range != CurrentRangeEnum.AutoRange)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        if (rate.IndexOf("S", StringComparison.Ordinal) < 0 && range == CurrentRangeEnum.AutoRange)
                        {
                            SerialCommunication.SetRateSlow();
                        }

                        // The range command is sent on every call, even if the meter is already on
                        // that range. An unlisted value throws only after the function and rate
                        // may already have been changed.
                        switch (range)
                        {
                            case CurrentRangeEnum.HighCurrent:
                                SerialCommunication.SetRange10A();
                                break;
                            case CurrentRangeEnum.LowCurrent:
                                SerialCommunication.SetRange100mA();
                                break;
                            case CurrentRangeEnum.VeryLowCurrent:
                                SerialCommunication.SetRange10mA();
                                break;
                            case CurrentRangeEnum.AutoRange:
                                SerialCommunication.SetAutoRange();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("Fluke45:Incorrect current range");
                        }

                        // If the rate reply was empty, neither the range command nor the
                        // measurement is sent, and NaN is returned.
                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }

        /// <summary>
        /// Same sequence as GetACCurrent, but with the ADC mnemonic and SetIDC: function, then a
        /// rate chosen by range (Medium for fixed, Slow for auto), then the range command, then the
        /// reading.
        /// </summary>
        public double GetDCCurrent(CurrentRangeEnum range)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("ADC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIDC();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0 && range != CurrentRangeEnum.AutoRange)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        if (rate.IndexOf("S", StringComparison.Ordinal) < 0 && range == CurrentRangeEnum.AutoRange)
                        {
                            SerialCommunication.SetRateSlow();
                        }

                        switch (range)
                        {
                            case CurrentRangeEnum.HighCurrent:
                                SerialCommunication.SetRange10A();
                                break;
                            case CurrentRangeEnum.LowCurrent:
                                SerialCommunication.SetRange100mA();
                                break;
                            case CurrentRangeEnum.VeryLowCurrent:
                                SerialCommunication.SetRange10mA();
                                break;
                            case CurrentRangeEnum.AutoRange:
                                SerialCommunication.SetAutoRange();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("Fluke45:Incorrect current range");
                        }

                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Ensures the FREQ function, forces the medium rate when the rate reply lacks M, and
        /// reads. An empty rate reply leaves the result as NaN.
        /// </summary>
        public double GetFrequency()
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("FREQ", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetFrequency();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Ensures the OHMS function and the medium rate, then reads. As with the other
        /// rate-checking getters, an empty rate reply returns NaN silently.
        /// </summary>
        public double GetResistance()
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("OHMS", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetResistance();
                    }

                    string rate = SerialCommunication.CheckRate();
                    if (rate.Length > 0)
                    {
                        if (rate.IndexOf("M", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        result = SerialCommunication.CheckMeasurement();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Resistance with a caller-chosen rate. SetRate skips silently on an empty rate reply, and
        /// the measurement is still taken.
        /// </summary>
        public double GetResistance(MeasurementRate rate)
        {
            double result = double.NaN;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("OHMS", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetResistance();
                    }

                    SetRate(rate);
                    result = SerialCommunication.CheckMeasurement();
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;

            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// The SetMode methods only ensure the function; they take no reading and return nothing.
        /// An empty function reply still throws NoResponseException.
        /// </summary>
        public void SetModeACVoltage()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVAC();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Ensures the VDC function only; the rate and range are left as the meter has them.
        /// </summary>
        public void SetModeDCVoltage()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VDC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVDC();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Ensures the AAC function only; no range or rate command is sent, unlike GetACCurrent.
        /// </summary>
        public void SetModeACCurrent()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("AAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIAC();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Ensures the ADC function only; the range stays whatever the meter last used.
        /// </summary>
        public void SetModeDCCurrent()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("ADC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIDC();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Ensures the OHMS function only, using the same substring test as GetResistance.
        /// </summary>
        public void SetModeResistance()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("OHMS", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetResistance();
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// The rate overloads change the function first and then call SetRate. An invalid rate
        /// throws from SetRate only after the function command may already have been sent.
        /// </summary>
        public void SetModeACVoltage(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVAC();
                    }

                    SetRate(rate);
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Same as SetModeACVoltage(rate), but tests for VDC.
        /// </summary>
        public void SetModeDCVoltage(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("VDC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetVDC();
                    }
                    SetRate(rate);
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Same pattern for AC current: ensure AAC, then apply the requested rate; no range command
        /// is sent.
        /// </summary>
        public void SetModeACCurrent(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("AAC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIAC();
                    }
                    SetRate(rate);
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Same pattern for DC current: ensure ADC, then apply the requested rate.
        /// </summary>
        public void SetModeDCCurrent(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("ADC", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetIDC();
                    }
                    SetRate(rate);
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Same pattern for resistance: ensure OHMS, then apply the requested rate.
        /// </summary>
        public void SetModeResistance(MeasurementRate rate)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {

                string function = SerialCommunication.CheckFunctionSelected();
                if (function.Length > 0)
                {
                    if (function.IndexOf("OHMS", StringComparison.Ordinal) < 0)
                    {
                        SerialCommunication.SetResistance();
                    }

                    SetRate(rate);
                }
                else
                {
                    throw new NoResponseException(Device);
                }

                return null;
            }), Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void PrepareRemoteMode()
        {
            // Nie istnieje w tym urządzeniu
        }

        public void PrepareLocalMode()
        {
            // Nie istnieje w tym urządzeniu
        }

        /// <summary>
        /// Each supported TriggerEnum value is passed on as a fixed integer code to the
        /// communication object's SetTrigger. Any other value throws ArgumentOutOfRangeException
        /// before anything is sent.
        /// </summary>
        public void SetTrigger(TriggerEnum settings)
        {
            switch (settings)
            {
                case TriggerEnum.OFF:
                    SerialCommunication.SetTrigger(1);
                    break;
                case TriggerEnum.DELAY_SETTLING_ON:
                    SerialCommunication.SetTrigger(5);
                    break;
                case TriggerEnum.DELAY_SETTLING_OFF:
                    SerialCommunication.SetTrigger(4);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Fluke45:SetTrigger incorrect");
            }
        }

        /// <summary>
        /// Runs on the calling thread, outside the background wrapper: it sends the trigger frame,
        /// blocks for msDelay milliseconds, then reads. Thread.Sleep throws
        /// ArgumentOutOfRangeException for negative values other than −1, and −1 blocks forever.
        /// </summary>
        public double GetTriggerMeasurment(int msDelay)
        {
            SerialCommunication.TriggerMeasurmentFrame();
            Thread.Sleep(msDelay);
            SerialCommunication.GetValueFromLCD();   // Potrzebne do odczytania wartości triggerowanego pomiaru.
            return SerialCommunication.ReadMeasurement();
        }

        #endregion


        #region [ControllerTester]

        /// <summary>
        /// Tests a port that is already open by asking for identification. Any exception is turned
        /// into the test message with a false result. In every case the outcome is recorded with
        /// SetBusyPortName under the device name and the current port name.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                string identification = SerialCommunication.CheckIdentification();
                if (identification.Length > 0)
                {
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identification);
                }
                // When the identification reply is empty, TestMessage keeps the value
                // ControllerTestResult gave it, and the result depends on that value's length.
                result.TestResult = result.TestMessage.Length > 0;

            }
            catch (Exception exc)
            {
                result.TestMessage = exc.Message;
                result.TestResult = false;
            }

            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        /// <summary>
        /// Points SerialPort at the configured port name, initialises it, and asks for
        /// identification. The test passes only if initialisation succeeds and the reply contains
        /// the expected maker name. Exceptions are caught into the message.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                result.TestResult = InitializeSerialPort();

                if (result.TestResult)
                {
                    string identification = SerialCommunication.CheckIdentification();

                    // The reply is upper-cased with the current culture before a case-sensitive
                    // Contains, so any letter case in the reply matches. A reply without the name
                    // gives a false result and no message.
                    if (identification.ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identification);
                    }
                    else
                    {
                        result.TestResult = false;
                    }
                }

            }
            catch (Exception exc)
            {
                result.TestMessage = exc.Message;
                result.TestResult = false;
            }

            // The port is closed whether the test passed or failed, so repeated calls from
            // AutoDetectSettings do not leave earlier ports open.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            // The outcome is recorded for the port that was tried, which is what later calls to
            // GetBusyPortsNames report.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        /// <summary>
        /// Builds discovery data from two queries. The identification reply becomes DeviceName, and
        /// a failure there returns at once with the error. The serial number is then fetched and,
        /// when found inside the identification, used to split the name from the software version.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            #region [CheckIdentification]

            try
            {
                result.OperationResult = true;
                result.DeviceName = SerialCommunication.CheckIdentification();
            }
            catch (Exception exc)
            {
                result.OperationResult = false;
                result.ErrorMessage = exc.Message;
                return result;
            }

            #endregion

            #region [CheckSerialVersion]

            if (result.OperationResult)
            {
                try
                {
                    result.SerialNumber = SerialCommunication.CheckSerialNumber();

                    // IndexOf with a string argument compares culture-sensitively. A null
                    // SerialNumber throws ArgumentNullException, caught below. When the serial is
                    // not found (−1) or starts the reply (0), DeviceName is left whole and
                    // SoftwareVersion is not set.
                    int i = result.DeviceName.IndexOf(result.SerialNumber);

                    if (i > 0)
                    {
                        // Worked example: reply "ABC, 12345, 1.0" with serial "12345" gives i = 5.
                        // The version starts at 5+5+2 = 12, giving "1.0", and the name is
                        // Substring(0, 3) = "ABC". A serial at index 1, or one ending the reply,
                        // makes Substring throw ArgumentOutOfRangeException.
                        result.SoftwareVersion = result.DeviceName.Substring(i + result.SerialNumber.Length + 2);
                        result.DeviceName = result.DeviceName.Substring(0, i - 2).Replace(" ", string.Empty);
                    }
                }
                catch (ArgumentNullException exc)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = exc.Message;
                    return result;
                }
                catch (ArgumentOutOfRangeException exc)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = exc.Message;
                    return result;
                }
                catch (Exception exc)
                {
                    result.OperationResult = false;
                    result.ErrorMessage = exc.Message;
                    return result;
                }
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Returns the raw identification reply, unparsed and on the calling thread.
        /// </summary>
        public string ObtainDeviceName()
        {
            return SerialCommunication.CheckIdentification();
        }


        /// <summary>
        /// Closes the port first; if closing fails, it returns false without scanning. Otherwise it
        /// tries every listed port with TestClosedController and stops at the first that passes.
        /// Cancellation ends the scan with false. The configured port name is restored unless a
        /// port was found.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;

            // Zamknij port aby go nie blokował 
            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }

            int step = 1;
            // Progress is step×100/stepCount in integer arithmetic, so 3 ports report 33, 66 and
            // 100. With no ports the loop never runs, so no division happens and the original port
            // is restored.
            int stepCount = global::SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                string currentPortName = ControllerSettings.PortName;
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // These are ports recorded as busy, minus the configured port and the one this
                // device already holds, so neither of those two is pushed to the end.
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
                result = false;

                // OrderBy is stable, so the configured port comes first, free ports next and busy
                // ports last, each group in the order GetPortNames lists them.
                foreach (string portName in global::SerialPortHelpers.GetPortNames().OrderBy(x =>
                {
                    if (x == currentPortName)
                    {
                        return 0; // Ustaw obecny port na pierwszą pozycję
                    }
                    else if (busyPortNames.Contains(x))
                    {
                        return 2; // Ustaw zajęte porty na koniec
                    }
                    else
                    {
                        return 1; // Pozostałe porty
                    }
                }))
                {
                    if (!worker.CancellationPending)
                    {
                        worker.ReportProgress(step * 100 / stepCount, portName + ", [" + step + "/" + stepCount + "]");
                        step++;

                        try
                        {
                            ControllerSettings.PortName = portName;
                            // TestClosedController catches its own exceptions. This catch covers
                            // the settings assignment and anything else that escapes, and the scan
                            // goes on to the next port.
                            result = TestClosedController().TestResult;

                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        // Cancellation sets the result to false even if an earlier port was tried,
                        // and the original port is restored below.
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    // On success SerialPort.PortName is the port TestClosedController just took
                    // from ControllerSettings.PortName, that is, the port that answered.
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
        /// The three InBackground wrappers start from a fresh result object that the lambda
        /// replaces, and use a testing or information resource text as the status label instead of
        /// the controller name.
        /// </summary>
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

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }), Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        #endregion

        #region [IUncertaintyOfMeasurement]

        /// <summary>
        /// Passes only the value and the function to the static helper on UncertaintyOfMeasurement;
        /// range and rate are not taken into account here.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyFluke8845(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Metoda oblicza niepewności pomiary DC i ACRMS
        /// Jeżeli chcemy obliczyć ogólną niepewność pomiaru to należy pamiętać aby uwzględnić dwie części :
        /// 1. Niepewnosc wzorcowania (certyfikat wzorcowania)
        /// 2. Błąd wewnętrzny woltomieatra (obliczony niżej) (błąd wynikający z układu pomiarowego - można zmniejszyc poprzez wzorcowanie (AutoCal))
        /// </summary>
        public UncertaintyOfMeasurementResult UncertaintyFluke8845Voltmeter(
            double measurmentValue,
            MeasurementFunction measurementFunction,
            VoltageRangeEnum measurementRange,
            MeasurementRate measurementRate)
        {
            // The result combines two components. SigmaWx comes from the resolution as a
            // rectangular distribution of width equal to one resolution step, and SigmaWw comes
            // from the intrinsic error as a rectangular distribution of half-width equal to the
            // error.
            var uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            var measurementRangeType = measurementRange.GetType().Name;

            switch (measurementFunction)
            {
                case MeasurementFunction.DC:
                    {
                        if (measurementRangeType != typeof(VoltageRangeEnum).Name)
                        {
                            throw new NotImplementedException($"{nameof(MeasurementFunction.DC)} && {measurementRangeType}");
                        }

                        var voltageRange = measurementRange;
                        // The absolute value is taken so that a negative DC reading gives the same
                        // error as its positive value.
                        measurmentValue = Math.Abs(measurmentValue);

                        // The dictionary works as a switch: First runs the action of the one entry
                        // whose predicate matches, and an unlisted range makes First throw
                        // InvalidOperationException. The error is reading×a/100 + range×b/100. For
                        // 5 V on the 10 V range: 5×0.0006 + 10×0.0003 = 0.006, with a resolution
                        // of 0.00001.
                        new Dictionary<Func<VoltageRangeEnum, bool>, Action>
                        {
                            { x => x == VoltageRangeEnum.Range300mV_100mV, () => { range = 0.1;  error = measurmentValue * 0.06 / 100 + range * 0.04 / 100; resolution = 0.0000001; } },
                            { x => x == VoltageRangeEnum.Range3V_1V     , () => { range = 1;    error = measurmentValue * 0.06 / 100 + range * 0.03 / 100; resolution = 0.000001; } },
                            { x => x == VoltageRangeEnum.Range30V_10V   , () => { range = 10;   error = measurmentValue * 0.06 / 100 + range * 0.03 / 100; resolution = 0.00001; } },
                            { x => x == VoltageRangeEnum.Range300V_100V , () => { range = 100;  error = measurmentValue * 0.06 / 100 + range * 0.03 / 100; resolution = 0.0001; } },
                            { x => x == VoltageRangeEnum.Range1000V     , () => { range = 1000; error = measurmentValue * 0.06 / 100 + range * 0.03 / 100; resolution = 0.001; } },
                        }.First(sw => sw.Key.Invoke(voltageRange)).Value.Invoke();

                        // Podczepić dodatkowy błąd uzależniony od mierzonej wielkości dla poszczególnych szybkości pomiaru

                        double additionalErrorForMeasurementRate = 0.0055 * measurmentValue; // Dla Fast

                        // The rate term is added to the error: Fast adds 0.55 % of the reading,
                        // Medium 0.01 % and Slow nothing. An unlisted rate makes First throw
                        // InvalidOperationException. Continuing the example, Medium adds 0.0001×5
                        // = 0.0005.
                        new Dictionary<Func<MeasurementRate, bool>, Action>
                        {
                            { x => x == MeasurementRate.Fast, () => { additionalErrorForMeasurementRate = 0.0055 * measurmentValue; } },
                            { x => x == MeasurementRate.Medium, () => { additionalErrorForMeasurementRate = 0.0001 * measurmentValue; } },
                            { x => x == MeasurementRate.Slow, () => { additionalErrorForMeasurementRate = 0 * measurmentValue; } },
                        }.First(sw => sw.Key.Invoke(measurementRate)).Value.Invoke();

                        // The total DC error for the example becomes 0.006 + 0.0005 = 0.0065.
                        error += additionalErrorForMeasurementRate;
                    }
                    break;
                // For AC RMS the reading is used as given, with no absolute value and no rate
                // term.
                case MeasurementFunction.ACRMS:
                    {
                        if (measurementRangeType != typeof(VoltageRangeEnum).Name)
                        {
                            throw new NotImplementedException($"{measurementRangeType} && {nameof(MeasurementFunction.ACRMS)}");
                        }

                        var voltageRange = measurementRange;

                        // Same table form with AC coefficients. For example, 1 V on the 1 V range
                        // gives 1×0.00004 + 1×0.000007 = 0.000047, with a resolution of 0.000001.
                        new Dictionary<Func<VoltageRangeEnum, bool>, Action>
                        {
                            { x => x == VoltageRangeEnum.Range300mV_100mV, () => { range = 0.1;  error = measurmentValue * 0.005 / 100 + range * 0.0035 / 100; resolution = 0.0000001; } },
                            { x => x == VoltageRangeEnum.Range3V_1V     , () => { range = 1;    error = measurmentValue * 0.004 / 100 + range * 0.0007 / 100; resolution = 0.000001;} },
                            { x => x == VoltageRangeEnum.Range30V_10V   , () => { range = 10;   error = measurmentValue * 0.0035 / 100 + range * 0.0005 / 100; resolution = 0.00001;} },
                            { x => x == VoltageRangeEnum.Range300V_100V , () => { range = 100;  error = measurmentValue * 0.0045 / 100 + range * 0.0006 / 100; resolution = 0.0001;} },
                            { x => x == VoltageRangeEnum.Range1000V     , () => { range = 1000; error = measurmentValue * 0.0045 / 100 + range * 0.001 / 100; resolution = 0.001; }},
                        }.First(sw => sw.Key.Invoke(voltageRange)).Value.Invoke();
                    }
                    break;
                default:
                    // Any function other than DC and ACRMS throws NotImplementedException with the
                    // enum's name as the message.
                    throw new NotImplementedException(nameof(MeasurementFunction));
            }

            // For the DC example: SigmaWx = 0.00001/(2√3) ≈ 2.89e-6, and SigmaWw = 0.0065/√3 ≈
            // 0.00375.
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.Range = range;
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;

            return uncertaintyOfMeasurementResult;
        }

        #endregion

        #region [private]

        /// <summary>
        /// Reads the rate reply and sends a rate command only if the reply lacks the letter for the
        /// wanted rate (S, M or F). An empty reply makes it return silently, and an unlisted rate
        /// throws only when the reply is non-empty.
        /// </summary>
        private void SetRate(MeasurementRate rate)
        {
            string res = SerialCommunication.CheckRate();

            if (res.Length > 0)
            {
                switch (rate)
                {
                    case MeasurementRate.Slow:
                        if (res.IndexOf("S", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateSlow();
                        }

                        break;
                    case MeasurementRate.Medium:
                        if (res.IndexOf("M", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateMedium();
                        }

                        break;
                    case MeasurementRate.Fast:
                        if (res.IndexOf("F", StringComparison.Ordinal) < 0)
                        {
                            SerialCommunication.SetRateFast();
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Fluke45:Incorect rate");
                }
            }
        }
        #endregion

        /// <summary>
        /// Switches the meter to the AC voltage function through SetModeACVoltage, so the call runs
        /// in the background and throws NoResponseException when the function query gets no reply.
        /// </summary>
        public void SecureDevice()
        {
            SetModeACVoltage();
        }
    }
}
