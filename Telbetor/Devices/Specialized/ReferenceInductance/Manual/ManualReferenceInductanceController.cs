/*
 * Manual reference-inductance controllers that use messages to ask the operator to connect or
 * disconnect an inductor. RangeDecoder scales a value in henries to a metric prefix and mantissa
 * for display. The last connected value is remembered, so a repeated connect request stays silent.
 * The ZelapLN1 class reuses all of this and differs only in its storage place and description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;
using Action = System.Action;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ReferenceInductance.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualReferenceInductanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDeviceUse)]
    public class ManualReferenceInductanceController : ManualDeviceController<ManualSimpleControllerSettings>, IReferenceInductanceFunctionality
    {
        /// <summary>
        /// Last value shown in a connect prompt; it is set to NaN after a disconnect.
        /// </summary>
        private double _lastCoilValue;

        public override bool ApplySettings() { return true; }

        /// <summary>
        /// A connect request for the same value as the last one shows no prompt. Since the field
        /// starts at 0, connecting 0 before any disconnect never prompts.
        /// </summary>
        public virtual void SetValueConnectCoil(double value, bool connect)
        {
            // A value of 1000 or more, or NaN, makes RangeDecoder throw before either branch runs,
            // even when disconnecting.
            var units = RangeDecoder(value, out var showValue);
            var reqUnits = new UnitsPrefixMetric(units);

            if (connect)
            {
                if (value != _lastCoilValue)
                {
                    ShowInfo(String.Format(Resources.M_ConnectInductor, showValue, reqUnits.Prefix + Units.Henry));
                    _lastCoilValue = value;
                }
            }
            else
            {
                ShowInfo(Resources.M_DisconnectInductor);
                // NaN never equals any number, so the next connect always shows its prompt, even
                // for the value that was just disconnected.
                _lastCoilValue = double.NaN;
            }
        }

        public virtual UnitPrefixEnum RangeDecoder(double inputValue, out double outputValue)
        {
            outputValue = double.NaN;
            double multiplier = double.NaN;
            UnitPrefixEnum siPrefix = UnitPrefixEnum.pico;

            // Thresholds are tested in order and the first one the input falls below wins. For
            // 0.0025 the mili entry matches, so the multiplier is 1E-3 and the shown value is 2.5.
            var action = new[]
            {
                new KeyValuePair<Func<double, bool>, Action>(x => x < 0.000001, () =>
                {
                    siPrefix = UnitPrefixEnum.nano;
                    multiplier = 1E-9;
                }),
                new KeyValuePair<Func<double, bool>, Action>(x => x < 0.001, () =>
                {
                    siPrefix = UnitPrefixEnum.micro;
                    multiplier = 1E-6;
                }),
                new KeyValuePair<Func<double, bool>, Action>(x => x < 1, () =>
                {
                    siPrefix = UnitPrefixEnum.mili;
                    multiplier = 1E-3;
                }),
                new KeyValuePair<Func<double, bool>, Action>(x => x < 1000, () =>
                {
                    siPrefix = UnitPrefixEnum.none;
                    multiplier = 1;
                }),
            }
                .First(sw => sw.Key(inputValue)).Value;

            action();

            outputValue = inputValue / multiplier;
            return siPrefix;
        }
    }

    [ComponentDataStoragePlace(@"Manual\ZelapLN1")]
    [ComponentDescription("CID_ZelapLN1ReferenceInductancelController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDeviceUse)]
    public class ZelapLN1ReferenceCoilController : ManualReferenceInductanceController
    {

    }
}
