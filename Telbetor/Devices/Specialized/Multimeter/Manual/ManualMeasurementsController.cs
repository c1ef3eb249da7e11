/*
 * Stands in for a multimeter by asking the operator. Each measurement opens a number-input prompt
 * naming the quantity and its unit, and each mode or rate change shows a message telling the
 * operator what to set. The last requested mode and rate are kept in two fields, so a message
 * appears only when the request differs from them. A cancelled prompt ends the call with
 * OperationCanceledException. Range, auto-range and rate arguments of the measurement overloads do
 * not change the prompt.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Utilities;
using Telbetor.Enums;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Multimeter.Manual
{
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDemand)]
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualMultimeterController")]
    public class ManualMeasurementsController : ManualDeviceController<ManualSimpleControllerSettings>, IMultimeterFunctionality, ISecureDevice
    {
        /// <summary>
        /// Last mode the operator was told to set; it starts at the enum's zero value, so a first
        /// request for that mode shows no message.
        /// </summary>
        private Mode m_Mode;
        /// <summary>
        /// Last rate shown to the operator; it also starts at the zero value, with the same effect
        /// on the first rate request.
        /// </summary>
        private MeasurementRate m_Rate;


        public double ObtainValue()
        {
            return MessageExecute(Resources.M_Measurements_GetValue);
        }

        public double GetACVoltage(bool useAutoRange = true)
        {
            // The prompt is the resource text, a new line, then the volt unit in parentheses;
            // useAutoRange is not read.
            return MessageExecute(Resources.M_Measurements_GetACVoltage + Environment.NewLine + " (" + Units.Volt + ")");
        }

        public void SetReset()
        {
        }

        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            // Forwards with true and ignores rate, so no rate message is shown before the prompt.
            return GetACVoltage(true);
        }

        public double GetDCVoltage(bool useAutoRange = true)
        {
            return MessageExecute(Resources.M_Measurements_GetDCVoltage + Environment.NewLine + " (" + Units.Volt + ")");
        }

        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return GetDCVoltage(true);
        }

        public double GetFrequency(bool useAutoRange = true)
        {
            // Unlike the other prompts, the unit follows on the same line as the text.
            return MessageExecute(Resources.M_Measurements_GetFrequency + " (" + Units.Hz + ")");
        }

        public double GetACCurrent(CurrentRangeEnum range)
        {
            return MessageExecute(Resources.M_Measurements_GetAC + Environment.NewLine + " (" + Units.Ampere + ")");
        }

        public double GetDCCurrent(CurrentRangeEnum range)
        {
            return MessageExecute(Resources.M_Measurements_GetDC + Environment.NewLine + " (" + Units.Ampere + ")");
        }

        public double GetResistance()
        {
            return MessageExecute(Resources.M_Measurements_GetResistance + Environment.NewLine + " (" + Units.Ohm + ")");
        }

        public double GetResistance(MeasurementRate rate)
        {
            return GetResistance();
        }

        public void SetModeACVoltage()
        {
            if (m_Mode != Mode.VAC)
            {
                ShowInfo(Resources.M_SetModeACVoltage);
                m_Mode = Mode.VAC;
            }
        }

        public void SetModeDCVoltage()
        {
            if (m_Mode != Mode.VDC)
            {
                ShowInfo(Resources.M_SetModeDCVoltage);
                m_Mode = Mode.VDC;
            }
        }

        public void SetModeACCurrent()
        {
            if (m_Mode != Mode.IAC)
            {
                ShowInfo(Resources.M_SetModeACCurrent);
                m_Mode = Mode.IAC;
            }
        }

        public void SetModeDCCurrent()
        {
            if (m_Mode != Mode.IDC)
            {
                ShowInfo(Resources.M_SetModeDCCurrent);
                m_Mode = Mode.IDC;
            }
        }

        public void SetModeResistance()
        {
            if (m_Mode != Mode.OHMS)
            {
                ShowInfo(Resources.M_SetModeResistance);
                m_Mode = Mode.OHMS;
            }
        }

        /// <summary>
        /// The mode message comes first, then a rate message only if rate differs from the last one
        /// shown.
        /// </summary>
        public void SetModeACVoltage(MeasurementRate rate)
        {
            SetModeACVoltage();
            if (!rate.Equals(m_Rate))
            {
                SetRate(rate);
            }
        }

        public void SetModeDCVoltage(MeasurementRate rate)
        {
            SetModeDCVoltage();
            if (!rate.Equals(m_Rate))
            {
                SetRate(rate);
            }
        }


        public void SetModeACCurrent(MeasurementRate rate)
        {
            SetModeACCurrent();
            if (!rate.Equals(m_Rate))
            {
                SetRate(rate);
            }
        }


        public void SetModeDCCurrent(MeasurementRate rate)
        {
            SetModeDCCurrent();
            if (!rate.Equals(m_Rate))
            {
                SetRate(rate);
            }
        }

        public void SetModeResistance(MeasurementRate rate)
        {
            SetModeResistance();
            if (!rate.Equals(m_Rate))
            {
                SetRate(rate);
            }
        }       

        public void PrepareRemoteMode()
        {
        }

        public void PrepareLocalMode()
        {
        }

        public void SetTrigger(TriggerEnum settlingDelay)
        {
        }

        public double GetTriggerMeasurment(int delay)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// There are no settings to send, so applying them always succeeds.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }

        /// <summary>
        /// Shows the input prompt through GetDouble; only an OK result returns the entered number,
        /// and any other result throws OperationCanceledException, which passes out through every
        /// measurement method that uses this.
        /// </summary>
        private double MessageExecute(string message)
        {
            var inputResult = GetDouble(message);
            if (inputResult.DialogResult == DialogResultCross.OK)
            {
                return inputResult.DoubleValue;
            }
            else
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Each known rate is shown as the resource text plus the rate name, for example the text
        /// followed by " Medium", and then stored; any other value throws
        /// ArgumentOutOfRangeException with m_Rate unchanged.
        /// </summary>
        private void SetRate(MeasurementRate rate)
        {
            if (rate == MeasurementRate.Slow)
            {
                ShowInfo($"{Resources.M_SetRate} {MeasurementRate.Slow.ToString()}");
                m_Rate = MeasurementRate.Slow;
            }
            else if (rate == MeasurementRate.Medium)
            {
                ShowInfo($"{Resources.M_SetRate} {MeasurementRate.Medium.ToString()}");
                m_Rate = MeasurementRate.Medium;
            }
            else if (rate == MeasurementRate.Fast)
            {
                ShowInfo($"{Resources.M_SetRate} {MeasurementRate.Fast.ToString()}");
                m_Rate = MeasurementRate.Fast;
            }
            else throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Asks for AC voltage mode, which shows a message only if another mode was last requested.
        /// </summary>
        public void SecureDevice()
        {
            SetModeACVoltage();
        }

        /// <summary>
        /// The parameterless overload throws, while GetFrequency(bool) prompts the operator.
        /// </summary>
        public double GetFrequency()
        {
            throw new NotImplementedException();
        }
    }
}
