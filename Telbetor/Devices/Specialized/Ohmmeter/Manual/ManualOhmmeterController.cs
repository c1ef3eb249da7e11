/*
 * Stands in for an ohmmeter by asking the operator, through GetDouble input boxes, to type in
 * measured values. A confirmed entry is copied into the result. Any other dialog result throws
 * OperationCanceledException, so the calling sequence stops. GetResistance and GetResistance4W
 * prompt the same way, and GetResistance4W does not use twoDirection. GetTableResistance prompts
 * once per reading and does not use the range, resolution or filter arguments.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.Ohmmeter.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription(nameof(Resources.CID_ManualOhmmeterController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeCommunicationWithDevice)]
    public class ManualOhmmeterController : ManualDeviceController<ManualSimpleControllerSettings>, IOhmmeterFunctionality, ISecureDevice
    {
        public MeasurmentPair GetResistance()
        {
            InputBoxResult inputboxResult = GetDouble(Resources.M_Measurements_GetResistance + $" ({Units.Ohm})");
            var result = new MeasurmentPair();
            if (inputboxResult.DialogResult == DialogResultCross.OK)
            {
                result.MeasurementValue1 = inputboxResult.DoubleValue;
                // One typed number gives no spread, so the entry is repeated in the second value
                // as well.
                result.MeasurementValue2 = inputboxResult.DoubleValue;
            }
            else
                throw new OperationCanceledException();

            return result;
        }

        public MeasurmentPair GetResistance4W(bool twoDirection)
        {
            InputBoxResult inputboxResult = GetDouble(Resources.M_Measurements_GetResistance + $" ({Units.Ohm})");
            var result = new MeasurmentPair();
            if (inputboxResult.DialogResult == DialogResultCross.OK)
            {
                result.MeasurementValue1 = inputboxResult.DoubleValue;
                result.MeasurementValue2 = inputboxResult.DoubleValue;
            }
            else
                throw new OperationCanceledException();

            return result;
        }

        public MeasurmentDataResult GetTableResistance(OhmmeterResistanceRangeDecoder range, OhmmeterDisplayResolutionDecoder resolution, OhmmeterAnalogFilterDecoder analogFilter, byte numbersOfReadings)
        {
            var result = new MeasurmentDataResult();
            // The ushort counter cannot overflow against a byte count of at most 255. A count of 0
            // shows no prompt and returns an empty result. A count of 3 prompts "[1/3]", "[2/3]"
            // and "[3/3]".
            for (ushort i = 1; i <= numbersOfReadings; i++)
            {
                InputBoxResult inputboxResult = GetDouble($"[{i}/{numbersOfReadings}]{Resources.M_Measurements_GetResistance} ({Units.Ohm})");
                var measurement = new MeasurmentPair();
                if (inputboxResult.DialogResult == DialogResultCross.OK)
                {
                    measurement.MeasurementValue1 = inputboxResult.DoubleValue;
                    // The second value holds the zero-based reading index: 0, 1, 2 and so on.
                    measurement.MeasurementValue2 = i - 1;
                    result.MeasurmentDataValue.Add(measurement);
                }
                else
                    throw new OperationCanceledException();
            }

            return result;
        }

        public void SetZerroCorrection()
        {
            // Zero correction becomes two lines of instructions for the operator: set resistance
            // mode, then zero the meter.
            ShowForcingInfo($"{Resources.M_SetModeResistance}\n{Resources.M_Ohmmeter_SetZeroCorrect}");
        }

        public void Reset()
        {
        }

        /// <summary>
        /// There is nothing to configure, so applying settings always succeeds.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }

        public void SecureDevice()
        {
            Reset();
        }
    }
}
