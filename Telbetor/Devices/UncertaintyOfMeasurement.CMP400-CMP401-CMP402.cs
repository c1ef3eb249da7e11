/*
 * Computes the intrinsic error and resolution for a single reading on three meter models, then
 * turns them into two standard uncertainties. Each method switches on the measurement function and
 * builds an ordered table that pairs upper-bound predicates with actions. It runs the action of
 * the first predicate the reading satisfies, and that action writes resolution and error into
 * locals the lambdas capture. The error is a percentage of the reading plus a whole number of
 * resolution steps for the chosen range. The methods share no state and rebuild their tables on
 * every call. An unhandled function throws NotImplementedException, and a reading beyond the top
 * range makes First throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Handles AC current, AC and DC voltage, resistance and frequency. Any other function, DC
        /// current included, reaches the default branch and throws. The reading must already be in
        /// the same unit the range thresholds are written in, because no conversion takes place.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP400(double measurmentValue,
                                                                    MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();
            // The NaN starting values are needed for C# definite assignment, since these locals
            // are only assigned inside lambdas the compiler cannot track. A path that skipped the
            // selected action would leave NaN in the result.
            double error = double.NaN;
            double resolution = double.NaN;


            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        // Ranges are tried in ascending order of their upper bound. For a reading
                        // of 10: 10 < 4 fails and 10 < 40 holds, so resolution = 0.01 and error =
                        // 10 × 2.5 / 100 + 8 × 0.01 = 0.25 + 0.08 = 0.33.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 2.5 / 100 + 12 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 2.5 / 100 + 8 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 2.8 / 100 + 8 * resolution; } },
                        };
                        // First walks the entries in enumeration order and stops at the first
                        // predicate that returns true, so the listing order is what picks the
                        // lowest fitting range. Only upper bounds are tested, so zero or negative
                        // readings land in the first range. A reading of 400 or more, or NaN,
                        // matches nothing, and First throws InvalidOperationException.
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        // Invoking the action is what assigns the captured resolution and error.
                        // Without this call both would stay NaN.
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // Five ranges up to 600. The lowest range, below 0.4, adds 30 resolution
                        // steps, while every higher range adds 8.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.4, () => { resolution = 0.0001; error = measurmentValue * 1.5 / 100 + 30 * resolution; } },
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1.8 / 100 + 8 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1.8 / 100 + 8 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.8 / 100 + 8 * resolution; } },
                            { x => x < 600, () => { resolution = 1; error = measurmentValue * 2.5 / 100 + 8 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // Example with 0.2: it falls under 0.4, so resolution = 0.0001 and error =
                        // 0.2 × 0.8 / 100 + 2 × 0.0001 = 0.0016 + 0.0002 = 0.0018.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.4, () => { resolution = 0.0001; error = measurmentValue * 0.8 / 100 + 2 * resolution; } },
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 600, () => { resolution = 1; error = measurmentValue * 2.0 / 100 + 2 * resolution; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));

                        selectedCondition.Value();

                        break;
                    }
                case MeasurementFunction.MeasureResistance:
                    {
                        // Six decade ranges, each with a resolution ten times the previous one.
                        // Example with 1500: 1500 < 400 fails and 1500 < 4000 holds, so resolution
                        // = 1 and error = 1500 × 1.5 / 100 + 2 × 1 = 22.5 + 2 = 24.5.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.0 / 100 + 4 * resolution; } },
                            { x => x < 4000, () => { resolution = 1; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 40000, () => { resolution = 10; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 400000, () => { resolution = 100; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 4000000, () => { resolution = 1000; error = measurmentValue * 2.5 / 100 + 3 * resolution; } },
                            { x => x < 40000000, () => { resolution = 10000; error = measurmentValue * 3.5 / 100 + 5 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureFrequency:
                    {
                        // There is only one range, so any reading of 10000 or more throws from
                        // First. Example with 50: error = 50 × 1.5 / 100 + 0.1 × 2 = 0.75 + 0.2 =
                        // 0.95.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 10000, () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + resolution * 2 ; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }


                default:
                    // Reached for every function without a case above, before result is filled.
                    throw new NotImplementedException();
            }

            // Treats error as the half-width of a uniform distribution, whose standard deviation
            // is half-width / √3. With error 0.33 this gives about 0.1905.
            result.SigmaWw = error / Math.Sqrt(3);
            // The resolution is treated as the full width of a uniform distribution, so its half
            // (resolution / 2) is divided by √3. With resolution 0.01 this gives about 0.00289.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // The raw range values are stored next to the derived sigmas so callers can see which
            // range was chosen.
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }
        /// <summary>
        /// Compared with the first method, this adds DC current. Its current tables start at a 40
        /// bound, so small currents get a coarser resolution. The remaining functions and the
        /// failure cases behave the same way.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP401(double measurmentValue,
                                                                    MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {

                case MeasurementFunction.MeasureCurrentAc:
                    {
                        // With no range below 40, a reading of 2 uses resolution 0.01: error = 2 ×
                        // 2.5 / 100 + 8 × 0.01 = 0.05 + 0.08 = 0.13. The first method would use
                        // 0.001 and get 0.05 + 0.012 = 0.062.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 2.5 / 100 + 8 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 2.8 / 100 + 5 * resolution; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }
                case MeasurementFunction.MeasureCurrentDc:
                    {
                        // This matches the AC table above except that the lowest range adds 5
                        // resolution steps instead of 8.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 2.5 / 100 + 5 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 2.8 / 100 + 5 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // Example with 230: it first fits under 400, so resolution = 0.1 and error
                        // = 230 × 1.5 / 100 + 5 × 0.1 = 3.45 + 0.5 = 3.95.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.4, () => { resolution = 0.0001; error = measurmentValue * 1.5 / 100 + 30 * resolution; } },
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1.5 / 100 + 5 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1.5 / 100 + 5 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + 5 * resolution; } },
                            { x => x < 600, () => { resolution = 1; error = measurmentValue * 2.0 / 100 + 5 * resolution; } },

                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // The ranges, percentages and step counts are the same as in the DC
                        // voltage table of the first method.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.4, () => { resolution = 0.0001; error = measurmentValue * 0.8 / 100 + 2 * resolution; } },
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 600, () => { resolution = 1; error = measurmentValue * 2.0 / 100 + 2 * resolution; } },
                        };
                        // A reading of 600 or more matches no entry and throws here.
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));

                        selectedCondition.Value();

                        break;
                    }
                case MeasurementFunction.MeasureResistance:
                    {
                        // This resistance table has the same bounds and coefficients as the first
                        // method's, so a given reading yields the same error on both.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.0 / 100 + 4 * resolution; } },
                            { x => x < 4000, () => { resolution = 1; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 40000, () => { resolution = 10; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 400000, () => { resolution = 100; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 4000000, () => { resolution = 1000; error = measurmentValue * 2.5 / 100 + 3 * resolution; } },
                            { x => x < 40000000, () => { resolution = 10000; error = measurmentValue * 3.5 / 100 + 5 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureFrequency:
                    {
                        // Single range with the same formula as the first method's frequency case;
                        // readings of 10000 or more throw.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 10000, () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + resolution * 2 ; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                default:
                    throw new NotImplementedException();
            }


            // Same conversion as in the first method: error / √3 and resolution / (2√3).
            result.SigmaWw = error / Math.Sqrt(3);
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Compared with the other two methods, this adds the hard-clamp current functions and
        /// capacity. Its voltage ranges extend to 1000, and frequency is split into four ranges.
        /// Any other function throws NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP402(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;


            switch (measurementFunction)
            {
                // The stacked case labels make both AC current functions share one table.
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 2 / 100 + 8 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 2.5 / 100 + 8 * resolution; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }
                case MeasurementFunction.MeasureCurrentDc:
                // DC current and its hard-clamp variant share this table, which is identical to
                // the AC current table above.
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                    {
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 2 / 100 + 8 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 2.5 / 100 + 8 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // There is no range below 0.4, so a reading of 0.2 already uses resolution
                        // 0.001: error = 0.2 × 1.2 / 100 + 5 × 0.001 = 0.0024 + 0.005 = 0.0074.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1.2 / 100 + 5 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1.2 / 100 + 5 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.2 / 100 + 5 * resolution; } },
                            { x => x < 1000, () => { resolution = 1; error = measurmentValue * 1.5 / 100 + 5 * resolution; } },

                        };


                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // Example with 12: resolution = 0.01 and error = 12 × 1 / 100 + 3 × 0.01 =
                        // 0.12 + 0.03 = 0.15. From the 400 range upward the terms rise to 1.2
                        // percent plus 5 steps.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 4, () => { resolution = 0.001; error = measurmentValue * 1 / 100 + 3 * resolution; } },
                            { x => x < 40, () => { resolution = 0.01; error = measurmentValue * 1 / 100 + 3 * resolution; } },
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.2 / 100 + 5 * resolution; } },
                            { x => x < 1000, () => { resolution = 1; error = measurmentValue * 1.2 / 100 + 5 * resolution; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));

                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureResistance:
                    {
                        // The four lower ranges match the other methods. The two top ranges use
                        // 2.0 percent plus 5 steps and 3 percent plus 8 steps.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 400, () => { resolution = 0.1; error = measurmentValue * 1.0 / 100 + 4 * resolution; } },
                            { x => x < 4000, () => { resolution = 1; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 40000, () => { resolution = 10; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 400000, () => { resolution = 100; error = measurmentValue * 1.5 / 100 + 2 * resolution; } },
                            { x => x < 4000000, () => { resolution = 1000; error = measurmentValue * 2.0 / 100 + 5 * resolution; } },
                            { x => x < 40000000, () => { resolution = 10000; error = measurmentValue * 3 / 100 + 8 * resolution; } },
                        };

                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureCapacity:
                    {
                        // The bounds are very small values, so the reading must be in the same
                        // base unit as these thresholds. Example with 50e-9: resolution = 0.01e-9
                        // and error = 50e-9 × 4.5 / 100 + 20 × 0.01e-9 = 2.25e-9 + 0.2e-9 =
                        // 2.45e-9. A reading of 99.99e-3 or more throws.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 99.99e-9, () => { resolution = 0.01e-9; error = measurmentValue * 4.5 / 100 + 20 * resolution; } },
                            { x => x < 0.9999e-6, () => { resolution = 0.1e-9; error = measurmentValue * 3.0 / 100 + 5 * resolution; } },
                            { x => x < 9.999e-6, () => { resolution = 1e-9; error = measurmentValue * 3.0 / 100 + 5 * resolution; } },
                            { x => x < 99.99e-6, () => { resolution = 1e-8; error = measurmentValue * 3.0 / 100 + 5 * resolution; } },
                            { x => x < 999.9e-6, () => { resolution = 1e-7; error = measurmentValue * 3.0 / 100 + 5 * resolution; } },
                            { x => x < 9999e-6, () => { resolution = 1e-6; error = measurmentValue * 3.0 / 100 + 5 * resolution; } },
                            { x => x < 99.99e-3, () => { resolution = 1e-5; error = measurmentValue * 5.0 / 100 + 5 * resolution; } },
                        };

                        // Because each bound is strict, a reading exactly on a bound such as
                        // 99.99e-9 moves to the next, coarser range.
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                case MeasurementFunction.MeasureFrequency:
                    {
                        // Example with 50: resolution = 0.01 and error = 0.5 + 0.05 = 0.55. A
                        // reading of exactly 99.99 skips to the second range: resolution = 0.1 and
                        // error = 0.9999 + 0.5 = 1.4999. Readings of 99990 or more throw.
                        var conditions = new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 99.99, () => { resolution = 0.01; error = measurmentValue * 1 / 100 + 5 * resolution; } },
                            { x => x < 999.9, () => { resolution = 0.1; error = measurmentValue * 1 / 100 + 5 * resolution; } },
                            { x => x < 9999 , () => { resolution = 1; error = measurmentValue * 1 / 100 + 5 * resolution; } },
                            { x => x < 99990, () => { resolution = 10; error = measurmentValue * 1 / 100 + 5 * resolution; } },
                        };
                        var selectedCondition = conditions.First(sw => sw.Key(measurmentValue));
                        selectedCondition.Value();

                        break;
                    }

                default:
                    // Reached for every function without a case above, such as an unlisted enum
                    // value.
                    throw new NotImplementedException();
            }


            // Same conversion as the other methods. For the capacity example, error 2.45e-9 gives
            // SigmaWw ≈ 1.41e-9, and resolution 0.01e-9 gives SigmaWx ≈ 2.89e-12.
            result.SigmaWw = error / Math.Sqrt(3);
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }
    }
}
