/*
 * Computes the resolution, intrinsic error and two derived standard uncertainties for one reading
 * of the MIC-2 meter, covering resistance, insulation resistance and capacity. The function
 * selects a table of upper-bound predicates. The first satisfied entry sets ResolutionOnRange and
 * IntrinsicError through captured locals. A shared block then converts them with √3 and 2√3
 * divisors into an UncertaintyOfMeasurementResult. Unlisted functions throw
 * NotImplementedException, and readings beyond a table's last bound make First throw.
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
        /// Вычислить неопределённость измерения мультиметра MIC-2 от производителя ObvoLix
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC2ObvoLix(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();

            var StandardUncertaintyOfIntrinsicError = double.NaN;
            var StandardUncertaintyResolutionSwitch = double.NaN;
            var ResolutionOnRange = double.NaN;
            var IntrinsicError = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureResistance:
                    {
                        // There are only two ranges: the first adds 10 digits, the second 4.
                        // Example: 50 fails x < 9.9 and matches x < 999 with resolution 1, so the
                        // error is 1.5 + 4 = 5.5. Readings of 999 or more have no entry and throw.
                        new Dictionary<Func<double, bool>, Action>
                           {
                            {
                                x => x < 9.9,
                                () =>
                                {
                                    ResolutionOnRange = 0.1;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 10 * ResolutionOnRange;
                                }
                            },
                            {
                                x => x < 999,
                                () =>
                                {
                                    ResolutionOnRange = 1;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 4 * ResolutionOnRange;
                                }
                            },
                           }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    }
                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    {
                        // All four ranges use 3 % plus 8 digits, so only the resolution changes.
                        // Example: 5,000,000 fails 999,000 and matches 9,990,000 with resolution
                        // 10,000, giving 150,000 + 80,000 = 230,000.
                        new Dictionary<Func<double, bool>, Action>
                           {
                            {
                                x => x < 999*1000,
                                () =>
                                {
                                    ResolutionOnRange = 1 * 1000;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 8 * ResolutionOnRange;
                                }
                            },
                            {
                                x => x < 9.99 *1000 *1000,
                                () =>
                                {
                                    ResolutionOnRange = 10 * 1000;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 8 * ResolutionOnRange;
                                }
                            },
                            {
                                // 9.99 × 1000 × 1000 × 10 evaluates to 99,900,000, the upper bound
                                // of the third range.
                                x => x < 9.99 *1000 *1000*10,
                                () =>
                                {
                                    ResolutionOnRange = 100 * 1000;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 8 * ResolutionOnRange;
                                }
                            },
                            {
                                // This bound is computed in int arithmetic and equals
                                // 2,000,000,000, which fits in an int. Readings at or above it
                                // throw.
                                x => x < 2000 *1000 *1000,
                                () =>
                                {
                                    ResolutionOnRange = 1000 * 1000;
                                    IntrinsicError = measurmentValue * 3.0 / 100.0 + 8 * ResolutionOnRange;
                                }
                            },
                           }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    }


                    break;
                case MeasurementFunction.MeasureCapacity:
                    {
                        // Capacity has a single range, so readings at or above 19.9/10^6 throw.
                        // Example: 10^-5 gives 10^-5 × 5 / 100 + 6 × 10^-7 = 5×10^-7 + 6×10^-7 =
                        // 1.1×10^-6.
                        new Dictionary<Func<double, bool>, Action>
                           {
                            {
                                x => x < 19.9 /1000/1000,
                                () =>
                                {
                                    ResolutionOnRange = 0.1/1000/1000;
                                    IntrinsicError = measurmentValue * 5.0 / 100.0 + 6 * ResolutionOnRange;
                                }
                            },
                           }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();
                    }
                    break;
                default:
                    // Any other function has no table for this meter.
                    throw new NotImplementedException();
            }
            {
                // The error limit is divided by √3 and the resolution step by 2√3. For the
                // resistance example, 5.5/√3 ≈ 3.18 and 1/(2√3) ≈ 0.289.
                StandardUncertaintyOfIntrinsicError = IntrinsicError / Math.Sqrt(3);
                StandardUncertaintyResolutionSwitch = ResolutionOnRange / (2 * Math.Sqrt(3));

                result.SigmaWw = StandardUncertaintyOfIntrinsicError;
                result.SigmaWx = StandardUncertaintyResolutionSwitch;
                result.ResolutionOnRange = ResolutionOnRange;
                result.IntrinsicError = IntrinsicError;
            }

            return result;

        }
    }
}
