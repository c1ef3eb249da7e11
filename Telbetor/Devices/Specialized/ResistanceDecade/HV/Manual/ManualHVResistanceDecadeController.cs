/*
 * Drives resistance decades through the operator: a base controller turns each resistance request
 * into an on-screen prompt and keeps the last value, so an unchanged request shows nothing.
 * SecureDevice calls SetMaximalResistance, so securing the device uses the same
 * prompt-and-remember path as an explicit unset. Subclasses add measurement uncertainty. Two build
 * a table of decade ranges and take the first bound the value falls under, which gives the range,
 * error, resolution and sigma. The other three pass the value and function to a per-model
 * UncertaintyOfMeasurement method.
 */
using System.Diagnostics.CodeAnalysis;
using Telbetor.ComponentModel;
using Telbetor.Devices.Attributes;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;
using Action = System.Action;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Manual {
    /// <summary>
    /// Operator-driven decade. Each change is shown as a prompt, and the last value is remembered
    /// so repeated requests do not prompt again.
    /// </summary>
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualHVResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class ManualHVResistanceDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, IHVResistanceDecadeFunctionality, ISecureDevice {
        /// <summary>
        /// Starts at double.MinValue, so the first request always prompts.
        /// </summary>
        private double m_ActuallResistance = double.MinValue;

        /// <summary>
        /// Does nothing and always returns true, so applying settings cannot fail for these manual
        /// controllers.
        /// </summary>
        public override bool ApplySettings() {
            return true;
        }

        public void ResetResistanceOnStart() {
            // -1 makes the next set request prompt, unless -1 itself is requested.
            m_ActuallResistance = -1;
        }

        [SuppressMessage("ReSharper", "PossibleIntendedRethrow")]
        [DoNotCheckExceptions]
        public void SetResistance(ref double resistance) // [Ohm]
        {
            // An exact match with the last set value shows no prompt.
            if (resistance == m_ActuallResistance) {
                return;
            }

            // The ref value is never changed, so the caller keeps exactly the resistance it asked
            // for.
            ShowInfo(Resources.M_HVResistanceDecadeSetResistance + " " + UnitsConverter.ConvertResistanceToString(resistance));
            // Stored only after ShowInfo returns. If the prompt throws, the old value stays and
            // the same request prompts again next time.
            m_ActuallResistance = resistance;
        }

        [DoNotCheckExceptions]
        public void SetMaximalResistance(out double maximalResistance) {
            // Assigned before the early return, so both paths give the caller double.MaxValue, as
            // an out parameter requires.
            maximalResistance = double.MaxValue;

            // Already at maximum, so the operator is not asked again.
            if (m_ActuallResistance == double.MaxValue) {
                return;
            }

            ShowInfo(Resources.M_HVResistanceDecadeUnsetResistance);
            // Remembering MaxValue here makes a second unset or SecureDevice call silent until
            // SetResistance stores another value.
            m_ActuallResistance = double.MaxValue;
        }

        #region Implementation of ISecureDevice

        public void SecureDevice() {
            // The initial value is overwritten by the out parameter. The call prompts unless the
            // decade is already at maximum.
            double r = double.MaxValue;
            SetMaximalResistance(out r);
        }

        #endregion
    }

    /// <summary>
    /// Keeps the base prompting behaviour and adds a fixed uncertainty table in which the error
    /// falls from 0.1 % to 0.01 % and rises to 0.05 % on the top decade.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\OD1D10a")]
    [ComponentDescription("CID_OD1D10aLVResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class OD1D10aDecadeController : ManualHVResistanceDecadeController, IUncertaintyOfMeasurement {
        #region Implementation of IUncertaintyOfMeasurement

        /// <summary>
        /// Uncertainty table for the OD1D10a. Only TestResistance1 is supported, and the other
        /// functions throw.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) {
            double range;
            double error;
            double resolution;

            // Each key assigns range as a side effect. The entries are evaluated in order until
            // the first match, so range keeps the bound of the matching entry. Values above 1e8
            // match nothing, and First throws.
            var swSconces = new Dictionary<Func<double, bool>, Action>() {
                { x => x < ( range = 0.1 ), () => { error = measurmentValue * 0.1 / 100.0; resolution  = 0.01; }},
                { x => x < ( range = 1 ), () => { error = measurmentValue * 0.05 / 100.0; resolution  = 0.1; }},
                { x => x < ( range = 10 ), () => { error = measurmentValue * 0.02 / 100.0; resolution    = 1; }},
                { x => x < ( range = 100 ), () => { error = measurmentValue * 0.01 / 100.0; resolution   = 10; }},
                { x => x < ( range = 1000 ), () => { error = measurmentValue * 0.01 / 100.0; resolution  = 100; }},
                { x => x < ( range = 10000 ), () => { error = measurmentValue * 0.01 / 100.0; resolution = 1000; }},
                { x => x < ( range = 100000 ), () => { error = measurmentValue * 0.01 / 100.0; resolution = 10000; }},
                { x => x < ( range = 1000000 ), () => { error = measurmentValue * 0.01 / 100.0; resolution = 100000; }},
                { x => x <= ( range = 10000000 ), () => { error = measurmentValue * 0.01 / 100.0; resolution = 1000000; }},
                { x => x <= ( range = 100000000 ), () => { error = measurmentValue * 0.05 / 100.0; resolution = 10000000; }}
            };

            // Created before the function check, so a NotImplementedException leaves it unused.
            var result = new UncertaintyOfMeasurementResult();

            // These assignments give the captured locals a definite value before they are read
            // below. The compiler does not count writes made inside lambdas. If no table entry
            // ran, the NaN would remain.
            error      = double.NaN;
            resolution = double.NaN;
            range      = double.NaN;

            if (measurementFunction == MeasurementFunction.TestResistance1) {
                // For example, 0.5 fails the 0.1 entry and matches the 1 entry, giving range 1,
                // error 0.00025 and resolution 0.1. Zero and negative values match the first
                // entry. NaN fails every comparison, so First throws.
                swSconces.First(sw => sw.Key(measurmentValue)).Value();
            }
            else {
                // Every other measurement function throws before any field of the result is set.
                throw new NotImplementedException();
            }

            // Treats the error as a rectangular distribution. For example, 1 000 000 gives error
            // 100 and sigma of about 57.7.
            result.SigmaWw          = error / Math.Sqrt(3);
            result.IntrinsicError   = error;
            result.ResolutionOnRange = resolution;
            result.Range            = range;

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Same prompting base, with a table spanning 1e5 to 1e11 and a coarser 1 % or 1.5 % error.
    /// </summary>
    [ComponentDataStoragePlace("Manual" + @"\OD-2W6af")]
    [ComponentDescription("CID_OD2W6afDecadeHVResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class OD2W6afDecadeController : ManualHVResistanceDecadeController, IUncertaintyOfMeasurement {
        #region Implementation of IUncertaintyOfMeasurement

        /// <summary>
        /// Same scheme as OD1D10a, with 1 % or 1.5 % error. For example, 5e8 gives error 7.5e6 on
        /// range 1e9.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) {
            double range;
            double error;
            double resolution;

            // Only the last bound is inclusive, so 1e11 is accepted and anything larger makes
            // First throw.
            var swSconces = new Dictionary<Func<double, bool>, Action>() {
                { x => x < ( range = 100_000 ), () => { error = measurmentValue * 1.0 / 100.0; resolution  = 10_000; }},
                { x => x < ( range = 1_000_000 ), () => { error = measurmentValue * 1.0 / 100.0; resolution  = 100_000; }},
                { x => x < ( range = 10_000_000 ), () => { error = measurmentValue * 1.0 / 100.0; resolution = 1_000_000; }},
                { x => x < ( range = 100_000_000 ), () => { error = measurmentValue * 1.0 / 100.0; resolution = 10_000_000; }},
                { x => x < ( range = 1_000_000_000 ), () => { error = measurmentValue * 1.5 / 100.0; resolution = 100_000_000; }},
                { x => x < ( range = 10_000_000_000 ), () => { error = measurmentValue * 1.5 / 100.0; resolution = 1_000_000_000; }},
                { x => x <= ( range = 100_000_000_000 ), () => { error = measurmentValue * 1.5 / 100.0; resolution = 10_000_000_000; }}
            };

            var result = new UncertaintyOfMeasurementResult();

            error      = double.NaN;
            range      = double.NaN;
            resolution = double.NaN;

            if (measurementFunction == MeasurementFunction.TestResistance1) {
                // For example, 50 000 matches the first entry, giving range 1e5, error 500 and
                // resolution 1e4. Anything below 1e5 lands there too.
                swSconces.First(sw => sw.Key(measurmentValue)).Value();
            }
            else {
                throw new NotImplementedException();
            }

            // Same rectangular conversion as OD1D10a. For example, error 7.5e6 gives sigma of
            // about 4.33e6.
            result.SigmaWw          = error / Math.Sqrt(3);
            result.IntrinsicError   = error;
            result.ResolutionOnRange = resolution;
            result.Range            = range;

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Only prompting comes from the base class. Ranges, supported functions and exceptions for
    /// this model all come from the shared helper.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\TPPDKW082")]
    [ComponentDescription("CID_TPPDKW082ResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class TPPDKW082DecadeController : ManualHVResistanceDecadeController, IUncertaintyOfMeasurement {
        #region Implementation of IUncertaintyOfMeasurement

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) {
            // The arguments are passed through unchanged, so an unsupported function behaves
            // however the helper handles it.
            return UncertaintyOfMeasurement.UncertaintyTPPDKW082(measurmentValue, measurementFunction);
        }

        #endregion
    }
 
    /// <summary>
    /// Same pattern as the TPPDKW082 controller, delegating to the helper method for this model.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\TPPDKW083")]
    [ComponentDescription("CID_TPPDKW083ResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class TPPDKW083DecadeController : ManualHVResistanceDecadeController, IUncertaintyOfMeasurement {
        #region Implementation of IUncertaintyOfMeasurement

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) {
            return UncertaintyOfMeasurement.UncertaintyTPPDKW083(measurmentValue, measurementFunction);
        }

        #endregion
    }  
    /// <summary>
    /// Same pattern again, with its own helper method for this model.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\TPPDKW084")]
    [ComponentDescription("CID_TPPDKW084ResistanceDecadeController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeApplication)]
    public class TPPDKW084DecadeController : ManualHVResistanceDecadeController, IUncertaintyOfMeasurement {
        #region Implementation of IUncertaintyOfMeasurement
        
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) {
            return UncertaintyOfMeasurement.UncertaintyTPPDKW084(measurmentValue, measurementFunction);
        }

        #endregion
    }
}
