/*
 * Computes, for one reading of the CMP-1010 multimeter and the measuring function in use, the
 * range-dependent resolution and intrinsic error, then turns them into two standard uncertainties.
 * The method switches on the function. In each case a table pairs upper-bound predicates with
 * actions; the first range the reading fits under wins, and its action writes the resolution and
 * error into local variables that the lambdas capture. A shared final block divides these by √3
 * and 2√3 and copies all four values into a new UncertaintyOfMeasurementResult. Functions without
 * a case, and readings past the last range of their table, end in an exception instead of a
 * result.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telbetor.Devices
{


    /// <summary>
    /// Перфиксы SI: https://neerc.ifmo.ru/wiki/index.php?title=%D0%9F%D1%80%D0%B5%D1%84%D0%B8%D0%BA%D1%81%D1%8B_SI
    /// G. Т. Гига Giga (109) 1000000000
    /// M. Мега Mega (106) 1000000
    /// k K кило kilo (103) 1000
    /// d Д деци deci (10-1) 0.1
    /// c С санти centi (10-2 ) 0.01
    /// m М милли milli (10-3) 0.001
    /// μ мк микро micro (10-6) 0.000001
    /// n Н нано nano (10-9) 0.000000001
    /// p П пико pico (10-12) 0.000000000001
    /// f Ф фемто femto (10-15) 0.000000000000001
    /// a А атто atto (10-18) 0.000000000000000001
    /// f . фемто femto (10-15) 0.000000000000001
    /// z З зепто zepto (10-21) 0.000000000000000000001
    /// y . иокто yocto (10-24) 0.000000000000000000000001
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Вычислить неопределённость измерения мультиметра CMP-1010 от производителя Telbetor
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP1010(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The result object is filled only after the switch completes, so any exception below
            // means nothing is returned.
            var result = new UncertaintyOfMeasurementResult();

            // Callers never see these NaN starting values. Each case either runs one range action,
            // which sets both ResolutionOnRange and IntrinsicError, or throws before the final
            // block is reached.
            var StandardUncertaintyOfIntrinsicError = double.NaN;
            var StandardUncertaintyResolutionSwitch = double.NaN;
            var ResolutionOnRange = double.NaN;
            var IntrinsicError = double.NaN;

            // Every error formula has the same shape: IntrinsicError = reading × percent / 100 +
            // digits × ResolutionOnRange. The percent and the digit count change per function and
            // per range.
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageAc:
                    // The dictionary is rebuilt on each call and serves only as a sequence of
                    // pairs. Where keeps the entries whose bound the reading satisfies, First
                    // takes the earliest of them, and its action runs. Every entry after a match
                    // also matches, so the ranges must stay listed from smallest to largest. A
                    // reading above 1000 matches nothing, and First throws
                    // InvalidOperationException.
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 6,
                           () =>
                           {
                               ResolutionOnRange = 0.001;
                               // Example: a reading of 5 falls under x < 6, giving 5 × 1.5 / 100 +
                               // 5 × 0.001 = 0.075 + 0.005 = 0.08.
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60,
                           () =>
                           {
                               ResolutionOnRange = 0.01;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 600,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x <= 1000,
                           () =>
                           {
                               // The last AC range is inclusive, so exactly 1000 is accepted with
                               // resolution 1.
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    // The parameter is overwritten before the table is built. The lambdas capture
                    // the variable itself, so both the range choice and the percent term use the
                    // magnitude. A negative DC reading therefore gets the same resolution and
                    // error as its positive counterpart.
                    measurmentValue = Math.Abs(measurmentValue);
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           // The lowest DC range uses 0.5 % plus 5 digits, unlike the 1.5 % plus 2
                           // digits of the ranges above it. For example, 0.5 gives 0.0025 + 0.0005
                           // = 0.003.
                           x => x < 0.6,
                           () =>
                           {
                               ResolutionOnRange = 0.0001;
                               IntrinsicError = measurmentValue * 0.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 6,
                           () =>
                           {
                               ResolutionOnRange = 0.001;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60,
                           () =>
                           {
                               ResolutionOnRange = 0.01;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 600,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x <= 1000,
                           () =>
                           {
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                    // Clamp DC readings are also reduced to their magnitude. Example: −700 becomes
                    // 700, fails x < 600 and matches x < 1000 with resolution 1, so the error is
                    // 700 × 2.8 / 100 + 5 = 24.6. Because this bound is strict, 1000 and above
                    // throw.
                    measurmentValue = Math.Abs(measurmentValue);
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 600,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 2.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 1000,
                           () =>
                           {
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 2.8 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                // The bounds and percentages match the DC clamp table. Only the digit count
                // differs, 8 instead of 5, and the reading is used exactly as passed in.
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 600,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 2.5 / 100.0 + 8 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 1000,
                           () =>
                           {
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 2.8 / 100.0 + 8 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                case MeasurementFunction.MeasureResistance:
                    // Six decade ranges, each with ten times the previous resolution. Example:
                    // 1000 fails x < 600 and matches x < 6000 with resolution 1, so the error is
                    // 15 + 2 = 17. Readings of 60,000,000 or more throw.
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 600,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 1.0 / 100.0 + 4 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 6000,
                           () =>
                           {
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60000,
                           () =>
                           {
                               ResolutionOnRange = 10;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 600000,
                           () =>
                           {
                               ResolutionOnRange = 100;
                               IntrinsicError = measurmentValue * 1.5 / 100.0 + 2 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 6000000,
                           () =>
                           {
                               ResolutionOnRange = 1000;
                               IntrinsicError = measurmentValue * 2.5 / 100.0 + 3 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60000000,
                           () =>
                           {
                               ResolutionOnRange = 10000;
                               IntrinsicError = measurmentValue * 3.5 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                case MeasurementFunction.MeasureCapacity:
                    // Bounds and resolutions are written as a decimal divided by 1000 several
                    // times, so one table covers eight ranges from 0.06/10^6 up to 100/1000.
                    // Example: 0.00001 fails x < 6/10^6 and matches x < 60/10^6 with resolution
                    // 10/10^9. The error is 0.00001 × 3 / 100 + 5 × 10^-8 = 3.5×10^-7.
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 0.06 / 1000 / 1000,
                           () =>
                           {
                               // The smallest range carries 4 % plus 20 digits, so the digit term
                               // dominates tiny readings. A reading near zero still gets 20 ×
                               // 10^-11 = 2×10^-10.
                               ResolutionOnRange = 0.01/1000/1000/1000;
                               IntrinsicError = measurmentValue * 4.0 / 100.0 + 20 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 0.6 / 1000 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 0.1/1000/1000/1000;
                               IntrinsicError = measurmentValue * 3.0 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 6.0 / 1000 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 1.0 /1000 /1000/1000;
                               IntrinsicError = measurmentValue * 3.0 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60.0 / 1000 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 10.0/1000/1000/1000;
                               IntrinsicError = measurmentValue * 3.0 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 600.0 / 1000 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 100.0 /1000 /1000/1000;
                               IntrinsicError = measurmentValue * 3.0 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 6.0 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 1000.0/1000/1000/1000;
                               IntrinsicError = measurmentValue * 5.0 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 60.0 / 1000,
                           () =>
                           {
                               // The expression takes a different form here, but the step is still
                               // one decade: 10/1000/1000 = 10^-5 follows the 1000/10^9 = 10^-6
                               // above.
                               ResolutionOnRange = 10.0/1000 /1000;
                               IntrinsicError = measurmentValue * 5.0 / 100.0 + 8 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 100.0 / 1000,
                           () =>
                           {
                               ResolutionOnRange = 100.0  / 1000 /1000;
                               IntrinsicError = measurmentValue * 5.0 / 100.0 + 15 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    // Bounds sit just below each decade (9.999, 99.99, …), so exactly 10 already
                    // moves to the second range. Example: 50 matches x < 99.99 with resolution
                    // 0.01, giving 50 × 1.2 / 100 + 5 × 0.01 = 0.65. Readings of 99990 or more
                    // throw.
                    new Dictionary<Func<double, bool>, Action>
                   {
                       {
                           x => x < 9.999,
                           () =>
                           {
                               ResolutionOnRange = 0.001;
                               IntrinsicError = measurmentValue * 1.2 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 99.99,
                           () =>
                           {
                               ResolutionOnRange = 0.01;
                               IntrinsicError = measurmentValue * 1.2 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 999.9,
                           () =>
                           {
                               ResolutionOnRange = 0.1;
                               IntrinsicError = measurmentValue * 1.2 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 9999,
                           () =>
                           {
                               ResolutionOnRange = 1;
                               IntrinsicError = measurmentValue * 1.2 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                       {
                           x => x < 99990,
                           () =>
                           {
                               ResolutionOnRange = 10;
                               IntrinsicError = measurmentValue * 1.2 / 100.0 + 5 * ResolutionOnRange;
                           }
                       },
                   }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    break;
                default:
                    // Functions not listed above have no table for this meter and stop here before
                    // any uncertainty is formed.
                    throw new NotImplementedException();
            }
            {
                // Both inputs are treated as rectangular distributions. The intrinsic error is a ±
                // limit, so its standard uncertainty is IntrinsicError/√3. The resolution is a
                // full step whose half-width is ResolutionOnRange/2, giving
                // ResolutionOnRange/(2√3). For the AC example: 0.08/√3 ≈ 0.0462 and 0.001/(2√3) ≈
                // 0.000289.
                StandardUncertaintyOfIntrinsicError = IntrinsicError / Math.Sqrt(3);
                StandardUncertaintyResolutionSwitch = ResolutionOnRange / (2 * Math.Sqrt(3));

                // The result carries both the derived standard uncertainties and the raw range
                // values they were computed from.
                result.SigmaWw = StandardUncertaintyOfIntrinsicError;
                result.SigmaWx = StandardUncertaintyResolutionSwitch;
                result.ResolutionOnRange = ResolutionOnRange;
                result.IntrinsicError = IntrinsicError;
            }

            return result;

        }
    }
}
