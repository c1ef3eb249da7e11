/*
 * Turns each ammeter request into a prompt to the operator. Every reading opens an input box
 * through GetDouble, and any answer other than OK ends the call with OperationCanceledException.
 * The table methods prompt once per buffer slot and ignore the range, filter, rate and averaging
 * arguments. Zero correction and securing only pass instruction texts to ShowForcingInfo.
 * ApplySettings has nothing to send, so it reports success.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.Localization;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Devices.Specialized.Ammeter.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualAmmeterController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnConnect)]
    public class ManualAmmeterController : ManualDeviceController<ManualSimpleControllerSettings>, IAmmeterFunctionality, ISecureDevice
    {
        #region IAmmeterFunctionality members
        /// <summary>
        /// Returns the number the operator typed. A cancelled box throws instead, so a skipped
        /// reading never comes back as a default value.
        /// </summary>
        public double GetCurrentAC()
        {
            InputBoxResult res = GetDouble(Resources.M_Ammeter_GetACCurrent + " (" + Units.Ampere + ")");
            if (res.DialogResult == DialogResultCross.OK)
            {
                return res.DoubleValue;
            }
            else
            {
                throw new OperationCanceledException();
            }
        }

        public double GetCurrentDC()
        {
            InputBoxResult res = GetDouble(Resources.M_Ammeter_GetDCCurrent + " (" + Units.Ampere + ")");
            if (res.DialogResult == DialogResultCross.OK)
            {
                return res.DoubleValue;
            }
            else
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Prompts bufferSize times, and the [i/n] prefix shows progress. Each pair holds the typed
        /// current in MeasurementValue1 and the zero-based sample index in MeasurementValue2. For
        /// example, the prompt shown as [3/5] stores index 2. With bufferSize 0 there is no prompt
        /// and the result holds no pairs. A cancel at any prompt throws, and the entries typed
        /// before it are lost.
        /// </summary>
        public MeasurmentDataResult GetTableCurrentAC(AmmeterCurrentRangeDecoder range, AmmeterMedianFilterDecoder medianFilter, AmmeterControlDigitalFilterDecoder digitalFilter, byte rate, byte averCount, ushort bufferSize)
        {
            MeasurmentDataResult result = new MeasurmentDataResult();

            for (ushort i = 1; i <= bufferSize; i++)
            {
                InputBoxResult res = GetDouble("[" + i.ToString() + "/" + bufferSize.ToString() + "]" + Resources.M_Ammeter_GetACCurrent + " (" + Units.Ampere + ")");
                MeasurmentPair measurmentDataPair = new MeasurmentPair();
                if (res.DialogResult == DialogResultCross.OK)
                {
                    measurmentDataPair.MeasurementValue1 = res.DoubleValue;
                    measurmentDataPair.MeasurementValue2 = (double)i - 1;
                    result.MeasurmentDataValue.Add(measurmentDataPair);
                }
                else
                {
                    throw new OperationCanceledException();
                }
            }
            return result;
        }

        /// <summary>
        /// Prompts in the same way as the AC table, but with the DC prompt text.
        /// </summary>
        public MeasurmentDataResult GetTableCurrentDC(AmmeterCurrentRangeDecoder range, AmmeterMedianFilterDecoder medianFilter, AmmeterControlDigitalFilterDecoder digitalFilter, byte rate, byte averCount, ushort bufferSize)
        {
            MeasurmentDataResult result = new MeasurmentDataResult();

            for (ushort i = 1; i <= bufferSize; i++)
            {
                InputBoxResult res = GetDouble("[" + i.ToString() + "/" + bufferSize.ToString() + "]" + Resources.M_Ammeter_GetDCCurrent + " (" + Units.Ampere + ")");
                MeasurmentPair measurmentDataPair = new MeasurmentPair();
                if (res.DialogResult == DialogResultCross.OK)
                {
                    measurmentDataPair.MeasurementValue1 = res.DoubleValue;
                    measurmentDataPair.MeasurementValue2 = (double)i - 1;
                    result.MeasurmentDataValue.Add(measurmentDataPair);
                }
                else
                {
                    throw new OperationCanceledException();
                }
            }
            return result;
        }

        /// <summary>
        /// Only tells the operator to switch to DC mode and acquire the zero correction. The range
        /// argument is not used.
        /// </summary>
        public void SetZerroCorrection(AmmeterCurrentRangeDecoder range)
        {
            ShowForcingInfo(Resources.M_Ammeter_SetDCCurrentMode + "\n" + Resources.M_Ammeter_SetZeroCorrect);
        }
        #endregion IAmmeterFunctionality members

        /// <summary>
        /// A manual instrument receives no settings, so this always reports success.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }


        public void SecureDevice()
        {
            ShowForcingInfo(Resources.M_SecureDevice);
        }
    }
}
