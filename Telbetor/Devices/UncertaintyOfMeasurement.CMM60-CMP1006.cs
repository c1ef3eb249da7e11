/*
 * Computes, for two instruments, the limit of intrinsic error and the display resolution of a
 * single reading, and turns both into standard uncertainties. Each public method switches on the
 * measurement function. In each case it builds an ordered table that pairs an upper range bound
 * with an action, runs the first action whose bound the reading is below, and that action fills
 * two local variables. After the switch, the shared tail divides the error by √3 and the
 * resolution by 2√3, as for rectangular distributions. Functions a method does not handle throw,
 * and so do readings at or beyond the top bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// Расчет неопределённости измерений
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {

        /// <summary>
        /// Расчет по типу измерений для прибора CMM60
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMM60(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // A fresh result object is filled only after the switch, so a throw inside a case
            // leaves no partly filled result.
            UncertaintyOfMeasurementResult result = new();

            // Both locals start as NaN. Every case that does not throw overwrites both through the
            // captured lambdas, so NaN never reaches the result fields.
            double intrinsicError = double.NaN;
            double resolutionOnRange = double.NaN;

            // по типу переключения диапазона
            switch (measurementFunction)
            {
                // The table below is tried top to bottom. First walks the entries in enumeration
                // order, which for a dictionary filled only by additions follows the order they
                // are listed. So each bound means "below this and not caught by an earlier row",
                // and a reading exactly on a bound falls to the next row: 0.5 lands on the "< 10"
                // row.
                case MeasurementFunction.MeasureCurrentAc:
                    // The do ... while(false) runs its body exactly once and only wraps the table
                    // lookup as one statement. A new dictionary and new closures are built on
                    // every call.
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.0005, () =>
                                {
                                    // The actions write to the method's locals through closure
                                    // capture, not through a return value. That is why the shared
                                    // tail after the switch can read them.
                                    resolutionOnRange = 0.00000001;
                                    // AC current uses 0.6 % of reading plus 25 resolution steps on
                                    // every row. Example: 0.002 hits "< 0.005", so the error is
                                    // 0.002·0.006 + 25·1e-7 = 1.2e-5 + 2.5e-6 = 1.45e-5.
                                    intrinsicError = (measurmentValue * 0.6 / 100.0) + 25 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.005, () =>
                                {
                                    resolutionOnRange = 0.0000001;
                                    intrinsicError = (measurmentValue * 0.6 / 100.0) + 25 * resolutionOnRange;
                                }
                            },
                            { x => x < 0.05, () =>
                                {
                                    resolutionOnRange = 0.000001;
                                    intrinsicError = (measurmentValue * 0.6 / 100.0) + 25 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.5, () =>
                                {
                                    resolutionOnRange = 0.00001;
                                    intrinsicError = (measurmentValue * 0.6 / 100.0) + 25 * resolutionOnRange;
                                }
                            },
                            {x => x < 10, () =>
                                {
                                    // This is the last row, so readings of 10 or more match no
                                    // predicate and First throws InvalidOperationException. A NaN
                                    // reading fails every "<" test and throws the same way. A
                                    // negative reading passes the first test and is costed on the
                                    // lowest range.
                                    resolutionOnRange = 0.001;
                                    intrinsicError = (measurmentValue * 0.6 / 100.0) + 25 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // DC current keeps 20 resolution steps on every row, but the percentage grows on
                // the upper two ranges.
                case MeasurementFunction.MeasureCurrentDc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.0005, () =>
                                {
                                    resolutionOnRange = 0.00000001;
                                    // Example: 0.0001 is below 0.0005, giving 0.0001·0.001 +
                                    // 20·1e-8 = 1e-7 + 2e-7 = 3e-7.
                                    intrinsicError = (measurmentValue * 0.1 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.005, () =>
                                {
                                    resolutionOnRange = 0.0000001;
                                    intrinsicError = (measurmentValue * 0.1 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            { x => x < 0.05, () =>
                                {
                                    resolutionOnRange = 0.000001;
                                    intrinsicError = (measurmentValue * 0.1 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.5, () =>
                                {
                                    resolutionOnRange = 0.00001;
                                    // Example: 0.2 gives 0.2·0.0015 + 20·1e-5 = 0.0003 + 0.0002 =
                                    // 0.0005.
                                    intrinsicError = (measurmentValue * 0.15 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            {x => x < 10, () =>
                                {
                                    resolutionOnRange = 0.001;
                                    // Example: 5 gives 5·0.003 + 20·0.001 = 0.015 + 0.02 = 0.035.
                                    // Readings from 10 up throw in First.
                                    intrinsicError = (measurmentValue * 0.30 / 100.0) + 20 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // AC voltage uses six decade ranges from 0.05 to 1000, with a flat 0.3 % plus 25
                // steps. Only the resolution changes from row to row.
                case MeasurementFunction.MeasureVoltageAc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.05, () =>
                            {
                                resolutionOnRange = 0.000001;
                                // Example: 230 skips every row up to "< 500", so resolution is
                                // 0.01 and the error is 230·0.003 + 25·0.01 = 0.69 + 0.25 = 0.94.
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        },
                        {x => x < 0.5, () =>
                            {
                                resolutionOnRange = 0.00001;
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        },
                        { x => x < 5, () =>
                            {
                                resolutionOnRange = 0.0001;
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        },
                        {x => x < 50, () =>
                            {
                                resolutionOnRange = 0.001;
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        },
                        {x => x < 500, () =>
                            {
                                resolutionOnRange = 0.01;
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        },
                        {x => x < 1000, () =>
                            {
                                resolutionOnRange = 0.1;
                                intrinsicError = (measurmentValue * 0.3 / 100.0) + 25 * resolutionOnRange;
                            }
                        }
                    }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // DC voltage has different coefficients per row. The lowest range uses 0.05 % plus
                // 20 steps, the middle ranges 0.025 % plus 5 steps, and the upper two rise back to
                // 0.05 % and 0.1 %.
                case MeasurementFunction.MeasureVoltageDc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.05, () =>
                            {
                                resolutionOnRange = 0.000001;
                                // Example: 0.01 gives 0.01·0.0005 + 20·1e-6 = 5e-6 + 2e-5 =
                                // 2.5e-5.
                                intrinsicError = (measurmentValue * 0.05 / 100.0) + 20 * resolutionOnRange;
                            }
                        },
                        {x => x < 0.5, () =>
                            {
                                resolutionOnRange = 0.00001;
                                // Example: 1.0 falls through this row to "< 5", so resolution is
                                // 0.0001 and the error is 1.0·0.00025 + 5·0.0001 = 0.00075. The
                                // tail then gives SigmaWw ≈ 0.000433 and SigmaWx ≈ 0.0000289.
                                intrinsicError = (measurmentValue * 0.025 / 100.0) + 5 * resolutionOnRange;
                            }
                        },
                        { x => x < 5, () =>
                            {
                                resolutionOnRange = 0.0001;
                                intrinsicError = (measurmentValue * 0.025 / 100.0) + 5 * resolutionOnRange;
                            }
                        },
                        {x => x < 50, () =>
                            {
                                resolutionOnRange = 0.001;
                                intrinsicError = (measurmentValue * 0.025 / 100.0) + 5 * resolutionOnRange;
                            }
                        },
                        {x => x < 500, () =>
                            {
                                resolutionOnRange = 0.01;
                                // The rows from 500 up change the percentage while keeping 5
                                // steps. Readings of 1000 or more throw in First.
                                intrinsicError = (measurmentValue * 0.05 / 100.0) + 5 * resolutionOnRange;
                            }
                        },
                        {x => x < 1000, () =>
                            {
                                resolutionOnRange = 0.1;
                                intrinsicError = (measurmentValue * 0.1 / 100.0) + 5 * resolutionOnRange;
                            }
                        }
                    }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // Resistance spans seven decade ranges, each with its own coefficients. The lowest
                // row uses 0.5 % plus 20 steps, and the rows above start at 0.05 % plus 10.
                case MeasurementFunction.MeasureResistance:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 50, () =>
                                {
                                    resolutionOnRange = 0.001;
                                    // Example: 10 gives 10·0.005 + 20·0.001 = 0.05 + 0.02 = 0.07.
                                    intrinsicError = (measurmentValue * 0.5 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            {x => x < 500, () =>
                                {
                                    resolutionOnRange = 0.01;
                                    // Example: 100 gives 100·0.0005 + 10·0.01 = 0.05 + 0.1 = 0.15.
                                    intrinsicError = (measurmentValue * 0.05 / 100.0) + 10 * resolutionOnRange;
                                }
                            },
                            { x => x < 5000, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    intrinsicError = (measurmentValue * 0.05 / 100.0) + 10 * resolutionOnRange;
                                }
                            },
                            {x => x < 50_000, () =>
                                {
                                    resolutionOnRange = 1;
                                    intrinsicError = (measurmentValue * 0.05 / 100.0) + 10 * resolutionOnRange;
                                }
                            },
                            {x => x < 500_000, () =>
                                {
                                    resolutionOnRange = 10;
                                    intrinsicError = (measurmentValue * 0.1 / 100.0) + 10 * resolutionOnRange;
                                }
                            },
                            {x => x < 5_000_000, () =>
                                {
                                    resolutionOnRange = 100;
                                    intrinsicError = (measurmentValue * 0.2 / 100.0) + 20 * resolutionOnRange;
                                }
                            },
                            {x => x < 50_000_000, () =>
                                {
                                    resolutionOnRange = 1_000;
                                    // Example: 10 000 000 gives 10 000 000·0.02 + 20·1000 = 200
                                    // 000 + 20 000 = 220 000. Readings of 50 000 000 or more
                                    // throw.
                                    intrinsicError = (measurmentValue * 2 / 100.0) + 20 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // Capacity bounds step by factors of ten from 5e-9 up to 5e-4, then jump to 0.01
                // for the last row.
                case MeasurementFunction.MeasureCapacity:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 0.000000005, () =>
                                {
                                    resolutionOnRange = 0.000000000001;
                                    // Example: 1e-6 first satisfies "< 0.000005", so resolution is
                                    // 1e-9 and the error is 1e-6·0.02 + 40·1e-9 = 2e-8 + 4e-8 =
                                    // 6e-8.
                                    intrinsicError = (measurmentValue * 2.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.00000005, () =>
                                {
                                    resolutionOnRange = 0.000000000010;
                                    intrinsicError = (measurmentValue * 2.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            { x => x < 0.0000005, () =>
                                {
                                    resolutionOnRange = 0.0000000001;
                                    intrinsicError = (measurmentValue * 2.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.000005, () =>
                                {
                                    resolutionOnRange = 0.000000001;
                                    intrinsicError = (measurmentValue * 2.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.00005, () =>
                                {
                                    resolutionOnRange = 0.00000001;
                                    intrinsicError = (measurmentValue * 2.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.0005, () =>
                                {
                                    resolutionOnRange = 0.0000001;
                                    // From this row up the percentage rises from 2 % to 5 %, while
                                    // the step multiplier stays 40.
                                    intrinsicError = (measurmentValue * 5.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            },
                            {x => x < 0.01, () =>
                                {
                                    // The last row's resolution is 1e-5, a factor of 100 above the
                                    // row before, not 10. Readings of 0.01 or more throw.
                                    resolutionOnRange = 0.00001;
                                    intrinsicError = (measurmentValue * 5.0 / 100.0) + 40 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // The frequency rows add no resolution term to the error. The resolution still
                // feeds SigmaWx after the switch, and the order of the two assignments inside each
                // action does not matter.
                case MeasurementFunction.MeasureFrequency:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 50, () =>
                                {                                    
                                    // Example: 1000 reaches "< 5000", giving error 1000·0.005 = 5
                                    // and resolution 0.1. Readings of 10 000 or more throw.
                                    intrinsicError = (measurmentValue * 0.5 / 100.0);
                                    resolutionOnRange = 0.001;
                                }
                            },
                            {x => x < 500, () =>
                                {
                                    intrinsicError = (measurmentValue * 0.5 / 100.0);
                                    resolutionOnRange = 0.01;
                                }
                            },
                            { x => x < 5000, () =>
                                {
                                    intrinsicError = (measurmentValue * 0.5 / 100.0);
                                    resolutionOnRange = 0.1;
                                }
                            },
                            {x => x < 10_000, () =>
                                {
                                    intrinsicError = (measurmentValue * 0.5 / 100.0);
                                    resolutionOnRange = 1;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // Any measurement function without a case here, for this instrument, throws before
                // the result is touched.
                default:
                    throw new NotImplementedException();
            }

            // The intrinsic error is treated as the half-width of a rectangular distribution, so
            // its standard uncertainty is error/√3. Example: 0.94 gives about 0.543.
            result.SigmaWw = intrinsicError / Math.Sqrt(3);
            // The resolution is the full width of a rectangular distribution with half-width
            // resolution/2, so the standard uncertainty is resolution/(2√3). Example: 0.01 gives
            // about 0.00289.
            result.SigmaWx = resolutionOnRange / (2 * Math.Sqrt(3));
            // The raw resolution and error are stored alongside the two sigmas so callers can
            // display or combine them.
            result.ResolutionOnRange = resolutionOnRange;
            result.IntrinsicError = intrinsicError;
            return result;
        }

        /// <summary>
        /// Расчет по типу измерений для прибора CMP1006
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP1006(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // This method follows the same scheme as the one above, with a different table per
            // function. It also throws for any function not listed and for readings at or past the
            // top bound.
            UncertaintyOfMeasurementResult result = new();

            // As above, these NaN starts are always overwritten by the selected action or left
            // behind by a throw.
            double intrinsicError = double.NaN;
            double resolutionOnRange = double.NaN;

            // по типу переключения диапазона
            switch (measurementFunction)
            {
                // AC current has two ranges. A reading exactly 660 goes to the 1-step row, and
                // readings of 1000 or more throw.
                case MeasurementFunction.MeasureCurrentAc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 660, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    // Example: 100 gives 100·0.025 + 8·0.1 = 2.5 + 0.8 = 3.3.
                                    intrinsicError = (measurmentValue * 2.5 / 100.0) + 8 * resolutionOnRange;
                                }
                            },
                            {x => x < 1000, () =>
                                {
                                    resolutionOnRange = 1;
                                    // Example: 700 gives 700·0.028 + 8·1 = 19.6 + 8 = 27.6.
                                    intrinsicError = (measurmentValue * 2.8 / 100.0) + 8 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // DC current has the same bounds and percentages as AC current, but the lower row
                // adds 5 steps instead of 8.
                case MeasurementFunction.MeasureCurrentDc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 660, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    // Example: 100 gives 2.5 + 5·0.1 = 3.0.
                                    intrinsicError = (measurmentValue * 2.5 / 100.0) + 5 * resolutionOnRange;
                                }
                            },
                            {x => x < 1000, () =>
                                {
                                    resolutionOnRange = 1;
                                    intrinsicError = (measurmentValue * 2.8 / 100.0) + 8 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // AC voltage bounds go 6.6, 66, then 600 rather than 660. Readings of 600 or more
                // throw in First.
                case MeasurementFunction.MeasureVoltageAc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 6.6, () =>
                                {
                                    resolutionOnRange = 0.001;
                                    // Example: 5 gives 5·0.018 + 5·0.001 = 0.09 + 0.005 = 0.095.
                                    intrinsicError = (measurmentValue * 1.8 / 100.0) + 5 * resolutionOnRange;
                                }
                            },
                            {x => x < 66, () =>
                                {
                                    resolutionOnRange = 0.01;
                                    intrinsicError = (measurmentValue * 1.8 / 100.0) + 5 * resolutionOnRange;
                                }
                            },
                            {x => x < 600, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    intrinsicError = (measurmentValue * 1.8 / 100.0) + 5 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // DC voltage has the same three bounds as AC voltage, with 1.5 % plus 3 steps on
                // every row.
                case MeasurementFunction.MeasureVoltageDc:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 6.6, () =>
                                {
                                    resolutionOnRange = 0.001;
                                    // Example: 12 falls through to "< 66", so resolution is 0.01
                                    // and the error is 12·0.015 + 3·0.01 = 0.18 + 0.03 = 0.21.
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 3 * resolutionOnRange;
                                }
                            },
                            {x => x < 66, () =>
                                {
                                    resolutionOnRange = 0.01;
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 3 * resolutionOnRange;
                                }
                            },
                            {x => x < 600, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 3 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // Resistance runs through six ranges with bounds 660 to 66 000 000, each ten times
                // the one before. Readings at 66 000 000 or above throw.
                case MeasurementFunction.MeasureResistance:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 660, () =>
                                {
                                    resolutionOnRange = 0.1;
                                    // Example: 100 gives 100·0.01 + 4·0.1 = 1 + 0.4 = 1.4.
                                    intrinsicError = (measurmentValue * 1.0 / 100.0) + 4 * resolutionOnRange;
                                }
                            },
                            {x => x < 6_600, () =>
                                {
                                    resolutionOnRange = 1;
                                    // Example: 1000 gives 1000·0.015 + 2·1 = 15 + 2 = 17.
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 2 * resolutionOnRange;
                                }
                            },
                            {x => x < 66_000, () =>
                                {
                                    resolutionOnRange = 10;
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 2 * resolutionOnRange;
                                }
                            },
                            {x => x < 660_000, () =>
                                {
                                    resolutionOnRange = 100;
                                    intrinsicError = (measurmentValue * 1.5 / 100.0) + 2 * resolutionOnRange;
                                }
                            },
                            {x => x < 6_600_000, () =>
                                {
                                    resolutionOnRange = 1_000;
                                    // Example: 1 000 000 gives 1 000 000·0.025 + 3·1000 = 25 000 +
                                    // 3000 = 28 000.
                                    intrinsicError = (measurmentValue * 2.5 / 100.0) + 3 * resolutionOnRange;
                                }
                            },
                            {x => x < 66_000_000, () =>
                                {
                                    resolutionOnRange = 10_000;
                                    // At 10 000 000 this is 350 000 + 50 000 = 400 000, so the
                                    // percentage term is larger than the step term.
                                    intrinsicError = (measurmentValue * 3.5 / 100.0) + 5 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // Frequency bounds are 659.9, 6599 and 15000. So a reading of 659.95 already uses
                // resolution 1, and readings of 15000 or more throw.
                case MeasurementFunction.MeasureFrequency:
                    do
                        new Dictionary<Func<double, bool>, Action>
                        {
                            { x => x < 659.9, () =>
                                {
                                    // Example: 50 gives 50·0.012 + 2·0.1 = 0.6 + 0.2 = 0.8.
                                    resolutionOnRange = 0.1;
                                    intrinsicError = (measurmentValue * 1.2 / 100.0) + 2 * resolutionOnRange;
                                }
                            },
                            {x => x < 6599, () =>
                                {
                                    resolutionOnRange = 1;
                                    intrinsicError = (measurmentValue * 1.2 / 100.0) + 2 * resolutionOnRange;
                                }
                            },
                            {x => x < 15000, () =>
                                {
                                    // Example: 10 000 gives 10 000·0.012 + 2·10 = 120 + 20 = 140.
                                    resolutionOnRange = 10;
                                    intrinsicError = (measurmentValue * 1.2 / 100.0) + 2 * resolutionOnRange;
                                }
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();
                        while (false);
                    break;
                // This instrument has no capacity case, so that function lands here and throws, as
                // does any other unlisted function.
                default:
                    throw new NotImplementedException();
            }

            // Example: the 0.21 DC voltage error above gives SigmaWw = 0.21/√3 ≈ 0.121.
            result.SigmaWw = intrinsicError / Math.Sqrt(3);
            // Example: resolution 0.01 gives SigmaWx = 0.01/(2√3) ≈ 0.00289.
            result.SigmaWx = resolutionOnRange / (2 * Math.Sqrt(3));
            result.ResolutionOnRange = resolutionOnRange;
            result.IntrinsicError = intrinsicError;
            return result;
        }
    }
}
