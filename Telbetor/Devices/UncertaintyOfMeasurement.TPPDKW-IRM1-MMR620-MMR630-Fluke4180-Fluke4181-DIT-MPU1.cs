/*
 * Computes instrumental-uncertainty figures for a set of calibrators and meters, with one static
 * method per instrument, each returning an UncertaintyOfMeasurementResult. Each method switches on
 * the requested MeasurementFunction and throws NotImplementedException for any function it doesn't
 * handle. Otherwise it builds a throwaway Dictionary that maps range predicates to actions; LINQ
 * First picks a matching entry and invokes its action, which writes range, resolution and error
 * limit into locals captured by the closures, and an input that no predicate accepts makes First
 * throw InvalidOperationException. Those locals are then turned into standard deviations by
 * dividing the error limit by √3 and, where set, the resolution by 2√3, except in the two
 * GenerateTemperature methods, which combine interpolated and fixed components in quadrature and
 * double the total. No method keeps state between calls, so no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// Предельные значения инструментальной погрешности ТППД КЖЕЯ.301164.082, КЖЕЯ.301164.083, КЖЕЯ.301164.084
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Предельные значения иструментальной погрешности ТППД КЖЕЯ.301164.082
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyTPPDKW082(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The four locals start as NaN and are filled only by the band action chosen below.
            // The method either returns with all four set or throws, so NaN never reaches the
            // result through this path.
            var sigmaWn = double.NaN;
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            // Only GenerateResistance has a band table here; every other MeasurementFunction ends
            // in the default branch and throws NotImplementedException.
            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateResistance:
                    // Each key is a predicate and each value an action that writes into the
                    // captured locals. The predicates read measurmentValue from the closure and
                    // ignore their own argument, so what First passes to Key makes no difference.
                    // First stops at the first entry whose predicate is true, in the dictionary's
                    // enumeration order (in practice the order written, since nothing is removed).
                    // An absolute value above 300, or NaN (every comparison with NaN is false),
                    // matches no entry, so First throws InvalidOperationException.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= Math.Abs(0.1), () =>
                            {
                                // This lowest band also takes zero and negative inputs of small
                                // magnitude, because every predicate compares the absolute value.
                                // For example, 0 yields range 0.1, resolution 1e-5 and error 1e-5.
                                uncertaintyOfMeasurementRange = 0.1;
                                uncertaintyOfMeasurementResolution = 1e-5;
                                // t is the reading as a percentage of the range, and multiplying
                                // back by range·0.01 cancels it, so the error is resolution +
                                // 3e-4·|value|. For example, 0.05 gives t = 50 and error 1e-5 +
                                // 0.1·3e-4·50·0.01 = 2.5e-5.
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.1 && Math.Abs(measurmentValue) <= 0.3, () =>
                            {
                                uncertaintyOfMeasurementRange = 0.3;
                                uncertaintyOfMeasurementResolution = 1e-5;
                                // Same percentage form as the band above: 0.2 gives t ≈ 66.7 and
                                // error 1e-5 + 3e-4·0.2 = 7e-5.
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.3 && Math.Abs(measurmentValue) <= 1, () =>
                            {
                                uncertaintyOfMeasurementRange = 1;
                                // The resolution steps up tenfold from this band on. For example,
                                // 0.5 gives t = 50 and error 1e-4 + 1·3e-4·50·0.01 = 2.5e-4.
                                uncertaintyOfMeasurementResolution = 1e-4;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 1 && Math.Abs(measurmentValue) <= 3, () =>
                            {
                                uncertaintyOfMeasurementRange = 3;
                                // For example, 2 gives error 1e-4 + 3e-4·2 = 7e-4 on range 3.
                                uncertaintyOfMeasurementResolution = 1e-4;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 3 && Math.Abs(measurmentValue) <= 10, () =>
                            {
                                uncertaintyOfMeasurementRange = 10;
                                // For example, 5 gives error 1e-3 + 3e-4·5 = 2.5e-3 on range 10.
                                uncertaintyOfMeasurementResolution = 1e-3;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 10 && Math.Abs(measurmentValue) <= 20, () =>
                            {
                                uncertaintyOfMeasurementRange = 20;
                                // For example, 15 gives error 1e-3 + 3e-4·15 = 5.5e-3 on range 20.
                                uncertaintyOfMeasurementResolution = 1e-3;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 20 && Math.Abs(measurmentValue) <= 100, () =>
                            {
                                uncertaintyOfMeasurementRange = 100;
                                // For example, 50 gives error 0.01 + 3e-4·50 = 0.025 on range 100.
                                uncertaintyOfMeasurementResolution = 0.01;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 100 && Math.Abs(measurmentValue) <= 300, () =>
                            {
                                // This is the top band, and nothing above 300 in magnitude is
                                // accepted. For example, 200 gives resolution 0.1 and error 0.1 +
                                // 3e-4·200 = 0.16.
                                uncertaintyOfMeasurementRange = 300;
                                uncertaintyOfMeasurementResolution = 0.1;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                uncertaintyOfMeasurementResolution + uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        }
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    // The break is reached only after First has found a band and run its action,
                    // so the locals are set by the time control leaves the switch.
                    break;
                default:
                    // NotImplementedException here means the requested function has no band table
                    // in this method, not that the value is out of range; an out-of-range value
                    // throws from First instead.
                    throw new NotImplementedException();
            }

            // Dividing the error limit by √3 gives the standard deviation of a uniform
            // distribution of that half-width. For example, an error of 2.5e-4 gives 1.443e-4.
            sigmaWn = uncertaintyOfMeasurementError / Math.Sqrt(3);

            // The result carries the standard deviation, the raw error limit, the band's
            // resolution and the band's upper limit. SigmaWx is not assigned here.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = sigmaWn,
                IntrinsicError = uncertaintyOfMeasurementError,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,
            };
        }


        /// <summary>
        /// Предельные значения иструментальной погрешности ТППД КЖЕЯ.301164.083
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyTPPDKW083(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // The structure matches the method above, but the band table differs: the bottom band
            // starts at range 3, and the top band has no upper limit.
            var sigmaWn = double.NaN;
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                // As above, GenerateResistance is the only function handled; anything else throws
                // NotImplementedException from the default branch.
                case MeasurementFunction.GenerateResistance:
                    // First passes the signed value to Key here, where the other methods pass its
                    // absolute value. Because the predicates read the captured measurmentValue and
                    // take its absolute value themselves, the chosen band is the same either way.
                    // NaN still matches nothing and throws.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= 3, () =>
                            {
                                // Everything up to 3 in magnitude, including zero, lands in this
                                // first band. For example, 0.5 gives t ≈ 16.7 and error 1e-4 +
                                // 3e-4·0.5 = 2.5e-4.
                                uncertaintyOfMeasurementRange = 3;
                                uncertaintyOfMeasurementResolution = 1e-4;
                                // As before, t cancels against range·0.01, so the error is
                                // resolution + 3e-4·|value|. For example, 2 gives 7e-4.
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                    uncertaintyOfMeasurementResolution +
                                    uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 3 && Math.Abs(measurmentValue) <= 10, () =>
                            {
                                uncertaintyOfMeasurementRange = 10;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                // For example, 5 gives error 1e-3 + 3e-4·5 = 2.5e-3 on range 10.
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                    uncertaintyOfMeasurementResolution +
                                    uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 10 && Math.Abs(measurmentValue) <= 20, () =>
                            {
                                uncertaintyOfMeasurementRange = 20;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                // For example, 15 gives error 1e-3 + 3e-4·15 = 5.5e-3 on range 20.
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                    uncertaintyOfMeasurementResolution +
                                    uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 20 && Math.Abs(measurmentValue) <= 100, () =>
                            {
                                // From this band upward the error no longer depends on the
                                // reading: it is resolution plus 3e-4 of the full range. For
                                // example, both 25 and 100 give 0.01 + 100·3e-4 = 0.04.
                                uncertaintyOfMeasurementRange = 100;
                                uncertaintyOfMeasurementResolution = 0.01;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 100 && Math.Abs(measurmentValue) <= 300, () =>
                            {
                                // A constant error for the whole band: 0.1 + 300·3e-4 = 0.19,
                                // whatever the reading between 100 and 300.
                                uncertaintyOfMeasurementRange = 300;
                                uncertaintyOfMeasurementResolution = 0.1;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 300, () =>
                            {
                                // This band has no upper limit, so any magnitude above 300,
                                // including infinity, gets range 1000, resolution 1 and error 1 +
                                // 1000·3e-4 = 1.3.
                                uncertaintyOfMeasurementRange = 1000;
                                uncertaintyOfMeasurementResolution = 1;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        }
                    }.First(a => a.Key(measurmentValue)).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }

            // For example, an error of 0.04 gives a standard deviation of 0.04/√3 ≈ 0.0231.
            sigmaWn = uncertaintyOfMeasurementError / Math.Sqrt(3);

            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = sigmaWn,
                IntrinsicError = uncertaintyOfMeasurementError,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,
            };
        }


        /// <summary>
        /// Предельные значения иструментальной погрешности ТППД КЖЕЯ.301164.084
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyTPPDKW084(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // sigmaWn is left unassigned because it is written only after the switch, on the one
            // path that doesn't throw. The other three locals start as NaN and are filled by the
            // chosen band's action.
            double sigmaWn;
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                // GenerateResistance is the only function with a table; any other function throws
                // NotImplementedException.
                case MeasurementFunction.GenerateResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= 0.1, () =>
                            {
                                // This lowest band is the only one whose error grows with the
                                // reading: 0.05 gives t = 50 and error 1e-5 + 0.1·3e-4·50·0.01 =
                                // 2.5e-5, while 0 gives 1e-5.
                                uncertaintyOfMeasurementRange = 0.1;
                                uncertaintyOfMeasurementResolution = 1e-5;
                                var t = Math.Abs(measurmentValue) / uncertaintyOfMeasurementRange * 100;
                                uncertaintyOfMeasurementError =
                                    uncertaintyOfMeasurementResolution +
                                    uncertaintyOfMeasurementRange * 3 * 1e-4 * t * 0.01;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.1 && Math.Abs(measurmentValue) <= 0.3, () =>
                            {
                                // From here on, the error uses the full range instead of the
                                // reading. For example, any value from just above 0.1 to 0.3 gives
                                // 1e-5 + 0.3·3e-4 = 1e-4.
                                uncertaintyOfMeasurementRange = 0.3;
                                uncertaintyOfMeasurementResolution = 1e-5;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.3 && Math.Abs(measurmentValue) <= 1, () =>
                            {
                                // For example, any value above 0.3 up to 1 gives 1e-4 + 1·3e-4 =
                                // 4e-4.
                                uncertaintyOfMeasurementRange = 1;
                                uncertaintyOfMeasurementResolution = 1e-4;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 1 && Math.Abs(measurmentValue) <= 3, () =>
                            {
                                // For example, any value above 1 up to 3 gives 1e-4 + 3·3e-4 =
                                // 1e-3.
                                uncertaintyOfMeasurementRange = 3;
                                uncertaintyOfMeasurementResolution = 1e-4;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 3 && Math.Abs(measurmentValue) <= 10, () =>
                            {
                                // For example, 5 gives 1e-3 + 10·3e-4 = 4e-3 on range 10.
                                uncertaintyOfMeasurementRange = 10;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 10 && Math.Abs(measurmentValue) <= 20, () =>
                            {
                                uncertaintyOfMeasurementRange = 20;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                // For example, any value above 10 up to 20 gives 1e-3 + 20·3e-4 =
                                // 7e-3.
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 20 && Math.Abs(measurmentValue) <= 100, () =>
                            {
                                uncertaintyOfMeasurementRange = 100;
                                uncertaintyOfMeasurementResolution = 0.01;
                                // For example, any value above 20 up to 100 gives 0.01 + 100·3e-4
                                // = 0.04.
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 100 && Math.Abs(measurmentValue) <= 300, () =>
                            {
                                uncertaintyOfMeasurementRange = 300;
                                uncertaintyOfMeasurementResolution = 0.1;
                                // For example, any value above 100 up to 300 gives 0.1 + 300·3e-4
                                // = 0.19.
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 300 && Math.Abs(measurmentValue) <= 1000, () =>
                            {
                                // This top band stops at 1000, so a magnitude above 1000 matches
                                // no predicate and First throws InvalidOperationException. Inside
                                // the band, the error is 1 + 1000·3e-4 = 1.3.
                                uncertaintyOfMeasurementRange = 1000;
                                uncertaintyOfMeasurementResolution = 1;
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution +
                                                                uncertaintyOfMeasurementRange * 3 * 1e-4;
                            }
                        }
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }

            // For example, an error of 4e-3 gives a standard deviation of 4e-3/√3 ≈ 2.31e-3.
            sigmaWn = uncertaintyOfMeasurementError / Math.Sqrt(3);


            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = sigmaWn,
                IntrinsicError = uncertaintyOfMeasurementError,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,
            };
        }

        /// <summary>
        /// Handles only GenerateCapacity, with a single band for magnitudes up to 0.1. Any other
        /// function throws NotImplementedException, and any larger magnitude or NaN makes First
        /// throw InvalidOperationException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyTPPDKW089(double measurmentValue,
                   MeasurementFunction measurementFunction)
        {
            double sigmaWn;
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateCapacity:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= 0.1, () =>
                            {
                                uncertaintyOfMeasurementRange = 0.1;
                                uncertaintyOfMeasurementResolution = 1e-5;
                                // The error limit here is the resolution alone, so every accepted
                                // input gives error 1e-5 and a standard deviation of 1e-5/√3 ≈
                                // 5.77e-6.
                                uncertaintyOfMeasurementError = uncertaintyOfMeasurementResolution;
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            sigmaWn = uncertaintyOfMeasurementError / Math.Sqrt(3);
            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = sigmaWn,
                IntrinsicError = uncertaintyOfMeasurementError,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,
            };
        }
        //Приборы для измерения параметров окружающей среды иррадиометр ИРМ-1
        public static UncertaintyOfMeasurementResult UncertaintyIRM1(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Unlike the methods above, no sigma local is kept: SigmaWw is computed directly in
            // the result initializer from the same error/√3 relation.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                // Four functions are handled, each with a single-entry table; any other function
                // throws NotImplementedException.
                case MeasurementFunction.MeasureIrradiance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            //пределы допускаемой относительной погрешности ±8% при температуре окружающего воздуха 25 ± 10°С
                            value => Math.Abs(measurmentValue) >= (Math.Abs(0.4)), () =>
                            {
                                uncertaintyOfMeasurementRange = 0.8;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-4; //разрешающая способность
                                // The predicate accepts any magnitude of at least 0.4 with no
                                // upper cap, so values above the 0.8 range are accepted too, while
                                // anything below 0.4 makes First throw. The error is 8% of the
                                // magnitude: 0.5 gives 0.04, and SigmaWw ≈ 0.0231.
                                uncertaintyOfMeasurementError = Math.Abs(measurmentValue)*0.08; // погрешность вычисления доверительных интервалов
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                // The predicate |value| ≥ 0 holds for every number except NaN, so only NaN makes
                // First throw for temperature, angle and direction.
                case MeasurementFunction.MeasureTemperature:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) >= Math.Abs((double)0), () =>
                            {
                                uncertaintyOfMeasurementRange = 120;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 10% of the magnitude: 25 gives 2.5, and SigmaWw ≈
                                // 1.443.
                                uncertaintyOfMeasurementError = Math.Abs(measurmentValue )* 0.1;// погрешность вычисления доверительных интервалов
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                case MeasurementFunction.MeasureAngle:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) >= Math.Abs((double)0), () =>
                            {
                                uncertaintyOfMeasurementRange = 360;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 4.5% of the magnitude: 90 gives 4.05, and SigmaWw ≈
                                // 2.338.
                                uncertaintyOfMeasurementError = Math.Abs(measurmentValue )* 0.045;// погрешность вычисления доверительных интервалов
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                case MeasurementFunction.MeasureDirection:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) >= Math.Abs((double)0), () =>
                            {
                                uncertaintyOfMeasurementRange = 360;  // предел измерения
                                uncertaintyOfMeasurementResolution = 0.1; //разрешающая способность
                                // The direction error is a constant 2 whatever the reading, so
                                // SigmaWw is always 2/√3 ≈ 1.155 for this function.
                                uncertaintyOfMeasurementError = 2;
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }

            // SigmaWx is not assigned here, unlike in the methods that follow.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                IntrinsicError = uncertaintyOfMeasurementError,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,
            };
        }
        // Мегаомметр модели mmr-620
        public static UncertaintyOfMeasurementResult UncertaintyMMR620(double measurmentValue,
                            MeasurementFunction measurementFunction)
        {
            // Handles only MeasureResistance. Nine decade bands run up to 5,000,000, each with a
            // resolution one thousandth of its range limit; above that, First throws.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                // Any function other than MeasureResistance falls to the default branch and throws
                // NotImplementedException.
                case MeasurementFunction.MeasureResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= (Math.Abs(0.05)), () =>
                            {
                                uncertaintyOfMeasurementRange = 0.05;
                                uncertaintyOfMeasurementResolution = 1e-4;
                                // The error is the resolution times the reading, plus two fixed
                                // terms per band. For example, 0 gives 0 + 0.025 + 0.0008 = 0.0258
                                // on range 0.05.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (0.025) + (8e-4);
                            }
                        },
                        {

                            value => Math.Abs(measurmentValue) > 0.05 && Math.Abs(measurmentValue) <= (Math.Abs(0.5)), () =>
                            {
                                uncertaintyOfMeasurementRange = 0.5;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                // For example, 0.2 gives 1e-3·0.2 + 1e-3 + 1.5e-3 = 2.7e-3.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (1e-3) + (1.5e-3);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.5 && Math.Abs(measurmentValue) <=(Math.Abs((double)5)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5;
                                uncertaintyOfMeasurementResolution = 1e-2;
                                // For example, 3 gives 0.01·3 + 0.025 + 0.008 = 0.063, so SigmaWw
                                // ≈ 0.0364.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5e-2) + (8e-3);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 5 && Math.Abs(measurmentValue) <= (Math.Abs((double)50)), () =>
                            {
                                uncertaintyOfMeasurementRange = 50;
                                uncertaintyOfMeasurementResolution = 0.1;
                                // For example, 20 gives 0.1·20 + 0.25 + 0.04 = 2.29.
                                uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (0.25) + (0.04);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 50 && Math.Abs(measurmentValue) <= (Math.Abs((double)500)), () =>
                            {
                                uncertaintyOfMeasurementRange = 500;
                                uncertaintyOfMeasurementResolution = 1;
                                // For example, 100 gives 1·100 + 2.5 + 0.4 = 102.9. Because the
                                // proportional term uses the resolution rather than a percentage,
                                // it grows quickly in the upper bands.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5) + (0.4);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) >500 &&Math.Abs(measurmentValue) <= (Math.Abs((double)5000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5000;
                                uncertaintyOfMeasurementResolution = 10;
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (25) + (4);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 5000 && Math.Abs(measurmentValue) <= (Math.Abs((double)50000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 50000;
                                uncertaintyOfMeasurementResolution = 100;
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (250) + (40);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 50000 && Math.Abs(measurmentValue) <= (Math.Abs((double)500000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 500000;
                                uncertaintyOfMeasurementResolution = 1e3;
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5e3) + (400);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 500000 && Math.Abs(measurmentValue) <= (Math.Abs((double)5000000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5000000;
                                uncertaintyOfMeasurementResolution = 1e4;
                               // This is the top band; a magnitude above 5,000,000 matches no
                               // predicate and First throws InvalidOperationException.
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (25e3) + (4e3);
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // SigmaWx converts the band's resolution to a standard deviation by treating the
            // reading as uniform within ± half a digit, giving resolution/(2√3). For example,
            // resolution 0.01 gives about 0.002887.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWx= uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),       
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
                };
        }
        //Мегаомметр модели mmr-630
        public static UncertaintyOfMeasurementResult UncertaintyMMR630(double measurmentValue,
                    MeasurementFunction measurementFunction)
        {
            // The bands and resolutions are the same as in the preceding resistance method; only
            // the two fixed terms added to each band's error differ.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => Math.Abs(measurmentValue) <= (Math.Abs(0.05)), () =>
                            {
                                uncertaintyOfMeasurementRange = 0.05;
                                uncertaintyOfMeasurementResolution = 1e-4;
                                // For example, 0 gives 0 + 0.025 + 1.5e-3 = 0.0265 on range 0.05.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (0.025) + (1.5e-3);
                            }
                        },
                        {

                            value => Math.Abs(measurmentValue) > 0.05 && Math.Abs(measurmentValue) <= (Math.Abs(0.5)), () =>
                            {
                                uncertaintyOfMeasurementRange = 0.5;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                // For example, 0.2 gives 1e-3·0.2 + 0.01 + 0.003 = 0.0132.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (1e-2) + (3e-3);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 0.5 && Math.Abs(measurmentValue) <=(Math.Abs((double)5)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5;
                                uncertaintyOfMeasurementResolution = 1e-2;
                                // For example, 3 gives 0.01·3 + 0.025 + 0.005 = 0.06, so SigmaWw ≈
                                // 0.0346.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5e-2) + (5e-3);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 5 && Math.Abs(measurmentValue) <= (Math.Abs((double)50)), () =>
                            {
                                uncertaintyOfMeasurementRange = 50;
                                uncertaintyOfMeasurementResolution = 1e-1;
                                uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (0.25) + (0.05);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 50 && Math.Abs(measurmentValue) <= (Math.Abs((double)500)), () =>
                            {
                                uncertaintyOfMeasurementRange = 500;
                                uncertaintyOfMeasurementResolution = 1;
                                // For example, 100 gives 1·100 + 2.5 + 0.5 = 103.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5) + (0.5);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) >500 &&Math.Abs(measurmentValue) <= (Math.Abs((double)5000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5000;
                                uncertaintyOfMeasurementResolution = 10;
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (25) + (5);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 5000 && Math.Abs(measurmentValue) <= (Math.Abs((double)50000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 50000;
                                uncertaintyOfMeasurementResolution = 1e2;
                               uncertaintyOfMeasurementError =(uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (250) + (50);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 50000 && Math.Abs(measurmentValue) <= (Math.Abs((double)500000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 500000;
                                uncertaintyOfMeasurementResolution = 1e3;
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution * Math.Abs(measurmentValue)) + (2.5e3) + (500);
                            }
                        },
                        {
                            value => Math.Abs(measurmentValue) > 500000 && Math.Abs(measurmentValue) <= (Math.Abs((double)5000000)), () =>
                            {
                                uncertaintyOfMeasurementRange = 5000000;
                                uncertaintyOfMeasurementResolution = 1e4;
                                // This is the top band; magnitudes above 5,000,000 match nothing,
                                // so First throws InvalidOperationException.
                                uncertaintyOfMeasurementError = (uncertaintyOfMeasurementResolution *Math.Abs( measurmentValue)) + (25e3) + (5e3);
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            
            // As in the previous method, the resolution term is divided by 2√3 and the error limit
            // by √3.
            return new UncertaintyOfMeasurementResult
            {
                 SigmaWx = uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }
        // Термостат 4181
        public static UncertaintyOfMeasurementResult UncertaintyFluke4181(double measurmentValue,
                   MeasurementFunction measurementFunction)
        {
            // Besides the usual three outputs, this method needs two temperature intervals and the
            // endpoint values of three components. These feed the linear interpolations after the
            // switch, so they must be set by the band action before those lines run.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;
            // tempMIn..tempMax is the interval for interpolating the uncertainty component x.
            var tempMIn = double.NaN;
            var tempMax = double.NaN;
            // tempMIn2..tempMax2 is the interval for interpolating the stability component y and
            // the uniformity component z.
            var tempMIn2= double.NaN;
            var tempMax2 = double.NaN;
            var uncertaintyDown = double.NaN;
            var uncertaintyUp = double.NaN;
            var stabilityDown = double.NaN;
            var stabilityUp = double.NaN;
            var uniformityDown = double.NaN;
            var uniformityUp = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateTemperature:
                    // The first predicate accepts -25 ≤ value ≤ 125; the second widens acceptance
                    // to -125 ≤ value ≤ 150. Values outside both, or NaN, make First throw before
                    // any interpolation runs.
                    new Dictionary<Func<double, bool>, Action>
                    {

                        {
                            value => measurmentValue >= -25 && Math.Abs(measurmentValue) <= 125, () =>
                            {
                                // The range, resolution and error limit are reported as they
                                // stand; the SigmaWw returned below is built from the interpolated
                                // components, not from this error limit.
                                uncertaintyOfMeasurementRange = 125;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                uncertaintyOfMeasurementError = 1.2;
                                tempMIn=-25;  tempMax = 25;
                                tempMIn2=25; tempMax2= 125;
                                // The x endpoints are 1.8 at tempMIn and 1.4 at tempMax, a slope
                                // of -0.4/50 = -0.008 per degree.
                                uncertaintyDown = 1.8;
                                 uncertaintyUp=1.40; 
                                // The stability endpoints are equal, so y stays at 0.03 for every
                                // input.
                                stabilityDown= 0.03; stabilityUp=0.03;
                                // The uniformity runs from 0.30 at 25 to 0.24 at 125, a slope of
                                // -0.0006 per degree, and it isn't clamped.
                                uniformityDown=0.30; uniformityUp= 0.24;
                            }
                        },
                        {
                            value => measurmentValue >=-125 && Math.Abs(measurmentValue) <= 150, () =>
                            {
                                // This second band assigns exactly the same constants as the
                                // first, so it only widens the accepted input to -125..-25 and
                                // 125..150, with the same interpolation lines.
                                uncertaintyOfMeasurementRange = 125;
                                uncertaintyOfMeasurementResolution = 1e-3;
                                uncertaintyOfMeasurementError = 1.2;
                                tempMIn=-25;  tempMax = 25;
                                tempMIn2=25; tempMax2= 125;
                                uncertaintyDown = 1.8;
                                 uncertaintyUp=1.40; 
                                stabilityDown= 0.03; stabilityUp=0.03;
                                uniformityDown=0.30; uniformityUp= 0.24;
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                     throw new NotImplementedException();
            }
            
            // With equal stability endpoints, the slope term is zero and y = 0.03 at any
            // temperature.
            var y =  stabilityDown + ((stabilityDown-stabilityUp)/(tempMax2-tempMIn2)*(tempMIn2-measurmentValue));
            // z follows a straight line through (25, 0.30) and (125, 0.24) and keeps going outside
            // it. For example, 0 gives 0.315, and 150 gives 0.30 + 0.0006·(25 - 150) = 0.225.
            var z= uniformityDown + ((uniformityDown-uniformityUp)/(tempMax2-tempMIn2)*(tempMIn2-measurmentValue));
            // Math.Min clamps the input at tempMax, so x falls from 1.8 at -25 to 1.4 at 25 and
            // stays at 1.4 above. For example, 0 gives 1.8 + 0.008·(-25 - 0) = 1.6, while -125
            // gives 2.6.
            var x = uncertaintyDown + ((uncertaintyDown-uncertaintyUp)/(tempMax-tempMIn)*(tempMIn-Math.Min(measurmentValue, tempMax)));
            // These five fixed standard-deviation terms are added in quadrature as they are,
            // without the √3 division applied to x, y and z.
            var sigmaWwStandard = 0.03;
            var sigmaWnStandard = 0.12;
            var sigmaWwManual = 0.01;
         
            var sigmaWwTemperature= 0.24;
            var sigmaWwFrendSens =  0.03;

            // x, y and z are treated as uniform half-widths and divided by √3, then all eight
            // terms are root-sum-squared and doubled. For example, at 25: x = 1.4, y = 0.03, z =
            // 0.30, and the squares sum to 0.6533 + 0.0003 + 0.03 + 0.0739 ≈ 0.7575, giving
            // 2·0.8704 ≈ 1.741.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = 2*Math.Sqrt(Math.Pow(x / Math.Sqrt(3),2) + Math.Pow(y /Math.Sqrt(3),2) + Math.Pow(z /Math.Sqrt(3),2) + Math.Pow(sigmaWwStandard,2) +Math.Pow(sigmaWnStandard,2) +Math.Pow(sigmaWwManual,2) + Math.Pow(sigmaWwTemperature,2)+ Math.Pow(sigmaWwFrendSens,2)),
                SigmaWx = uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }
        //Температурный калибратор термост Fluke 4180
        public static UncertaintyOfMeasurementResult UncertaintyFluke4180(double measurmentValue,
                      MeasurementFunction measurementFunction)
        {
            // This method follows the same scheme as the 4181 method above, with its own
            // temperature intervals and a 0.116 fixed term in place of 0.12.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;
            var tempMIn = double.NaN;
            var tempMax = double.NaN;
            var tempMIn2 = double.NaN;
            var tempMax2 = double.NaN;
            var uncertaintyDown = double.NaN;
            var uncertaintyUp = double.NaN;
            var stabilityDown = double.NaN;
            var stabilityUp = double.NaN;
            var uniformityDown = double.NaN;
            var uniformityUp = double.NaN;
           

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateTemperature:
                    // The first predicate covers -25 ≤ value ≤ 100 and the second -100 ≤ value ≤
                    // 150. Unlike the previous method, the two bands set different x intervals, so
                    // which band is taken changes x.
                    new Dictionary<Func<double, bool>, Action>
                    {

                        {
                            value => measurmentValue >= -25 && Math.Abs(measurmentValue) <= 100, () =>
                            {
                                // Range 100 matches tempMax2 of this band.
                                uncertaintyOfMeasurementRange = 100;
                                uncertaintyOfMeasurementResolution = 0.001;
                                uncertaintyOfMeasurementError = 1.2;
                                tempMIn=-25;  tempMax = 25;
                                // The y/z interval is 25..100, but with equal endpoints for both
                                // stability and uniformity, y stays at 0.03 and z at 0.30 in this
                                // band.
                                tempMIn2=25; tempMax2= 100;
                                uncertaintyDown = 1.8;
                                 uncertaintyUp=1.40; 
                                stabilityDown= 0.03; stabilityUp=0.03;
                                // The equal uniformity endpoints make z constant at 0.30 here,
                                // unlike the 0.30-to-0.24 line in the 4181 method.
                                uniformityDown=0.30; uniformityUp= 0.30;
                            }
                        },
                        {
                            value => measurmentValue >=-100 && Math.Abs(measurmentValue) <= 150, () =>
                            {
                                // Range 250 equals the width of -100..150 covered by this band's
                                // two intervals.
                                uncertaintyOfMeasurementRange =250;
                                uncertaintyOfMeasurementResolution = 0.001;
                                uncertaintyOfMeasurementError = 1.2;
                                // The x interval widens to -100..25, so the slope becomes -0.4/125
                                // = -0.0032 per degree. For example, -50 gives x = 1.8 +
                                // 0.0032·(-100 + 50) = 1.64.
                                tempMIn= -100;  tempMax = 25;
                                tempMIn2=25; tempMax2= 150;
                                uncertaintyDown = 1.8;
                                 uncertaintyUp=1.40; 
                                 stabilityDown= 0.03; stabilityUp=0.03;
                                 uniformityDown=0.3; uniformityUp= 0.30;
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            
// отрицательный коэффициент наклона

            var y =  stabilityDown + ((stabilityDown-stabilityUp)/(tempMax2-tempMIn2)*(tempMIn2-measurmentValue));
            // Because the uniformity endpoints are equal in both bands, z is always 0.30 here.
            var z= uniformityDown + ((uniformityDown-uniformityUp)/(tempMax2-tempMIn2)*(tempMIn2-measurmentValue));
            // x is clamped above tempMax by Math.Min. For example, in the first band 0 gives 1.8 -
            // 0.008·25 = 1.6, and any value from 25 up gives 1.4.
            var x = uncertaintyDown + ((uncertaintyDown-uncertaintyUp)/(tempMax-tempMIn)*(tempMIn-Math.Min(measurmentValue, tempMax)));
            var sigmaWwStandard = 0.03;
            // This fixed term is 0.116 here; in the 4181 method it is 0.12.
            var sigmaWnStandard = 0.116;
            var sigmaWwManual = 0.01;
         
            var sigmaWwTemperature= 0.24;
            var sigmaWwFrendSens =  0.03;
            
            // For example, at 25 in the first band, the squares sum to 0.6533 + 0.0003 + 0.03 +
            // 0.0730 ≈ 0.7566, so SigmaWw = 2·0.8698 ≈ 1.740. At -50 in the second band it comes
            // to about 2.000.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWw = 2 * Math.Sqrt(Math.Pow(x / Math.Sqrt(3), 2) + Math.Pow(y / Math.Sqrt(3), 2) + Math.Pow(z / Math.Sqrt(3),2) + Math.Pow(sigmaWwStandard,2) +Math.Pow(sigmaWnStandard,2) +Math.Pow(sigmaWwManual,2) + Math.Pow(sigmaWwTemperature,2)+ Math.Pow(sigmaWwFrendSens,2))  ,
               SigmaWx = uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }
        //Калибратор температуры DIT 120
        public static UncertaintyOfMeasurementResult UncertaintyDIT120(double measurmentValue,
                          MeasurementFunction measurementFunction)
        {
            // Handles only MeasureTemperature, with two bands whose error limits are computed from
            // a fixed 600, not from the reading.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureTemperature:
                    // The first predicate covers -20 ≤ value ≤ 600 and the second 600 ≤ value ≤
                    // 1200. Exactly 600 satisfies both, so the entry enumerated first decides.
                    // Values below -20, above 1200 or NaN make First throw.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => measurmentValue >=-20 && Math.Abs(measurmentValue) <= 600, () =>
                            {
                                uncertaintyOfMeasurementRange = 600;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.22% of 600 plus 0.05 = 1.32 + 0.05 = 1.37 for
                                // every value in the band, so SigmaWw ≈ 0.791.
                                uncertaintyOfMeasurementError = (600 * 0.22/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >= 600 && Math.Abs(measurmentValue) <= 1200, () =>
                            {
                                uncertaintyOfMeasurementRange = 1200;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.59% of 600 plus 0.05 = 3.54 + 0.05 = 3.59,
                                // constant across 600..1200, so SigmaWw ≈ 2.073.
                                uncertaintyOfMeasurementError = (600 * 0.59/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            // SigmaWx = 0.1/(2√3) ≈ 0.0289 in both bands, since the resolution doesn't change.
            return new UncertaintyOfMeasurementResult
            {
                SigmaWx= uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }
        //Калибратор температуры DIT 130
        public static UncertaintyOfMeasurementResult UncertaintyDIT130(double measurmentValue,
                         MeasurementFunction measurementFunction)
        {
            // Handles only MeasureTemperature, with two bands whose error limits are percentages
            // of a fixed 660, with no added constant.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureTemperature:
                    // The first predicate covers -50..660 and the second 500..990, so 500..660
                    // satisfies both and the entry enumerated first decides. Values from above 660
                    // up to 990 go to the second band; anything else throws from First.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => measurmentValue >= -50 && Math.Abs(measurmentValue) <= 660, () =>
                            {
                                uncertaintyOfMeasurementRange = 660;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-2; //разрешающая способность
                                // The error is 0.12% of 660 = 0.792 for every value in the band,
                                // so SigmaWw ≈ 0.457.
                                uncertaintyOfMeasurementError = (660 * 0.12/100); // погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >= 500 && Math.Abs(measurmentValue) <= 990, () =>
                            {
                                // This band reports range 1200 while its predicate stops at 990.
                                uncertaintyOfMeasurementRange = 1200;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-2; //разрешающая способность
                                // The error is 0.34% of 660 = 2.244, constant across the band, so
                                // SigmaWw ≈ 1.296.
                                uncertaintyOfMeasurementError = (660 * 0.34/100);// погрешность вычисления доверительных интервалов,
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            return new UncertaintyOfMeasurementResult
            {
                SigmaWx = uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }

        // Калибратор температуры DIT 200
        public static UncertaintyOfMeasurementResult UncertaintyDIT200(double measurmentValue,
                         MeasurementFunction measurementFunction)
        {
            // Handles only MeasureTemperature, with three bands whose error limits are percentages
            // of a fixed 550 plus 0.05.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureTemperature:
                    // The predicates overlap: -55..550, 0..605 and 600..660. In practice the first
                    // covers up to 550, the second takes 550..605 and the third the rest up to
                    // 660. Values below -55 or above 660 throw from First.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => measurmentValue >= -55 && Math.Abs(measurmentValue) <= 550, () =>
                            {
                                uncertaintyOfMeasurementRange = 550;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.15% of 550 plus 0.05 = 0.825 + 0.05 = 0.875, so
                                // SigmaWw ≈ 0.505.
                                uncertaintyOfMeasurementError = (550 * 0.15/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >= 0 && Math.Abs(measurmentValue) <= 605, () =>
                            {
                                // This band is reached only by values its predicate shares with
                                // nothing enumerated earlier, effectively 550 < value ≤ 605.
                                uncertaintyOfMeasurementRange = 605;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.25% of 550 plus 0.05 = 1.375 + 0.05 = 1.425.
                                uncertaintyOfMeasurementError = (550 * 0.25/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >= 600 && Math.Abs(measurmentValue) <= 660, () =>
                            {
                                // Values from 600 to 605 also satisfy the previous predicate, so
                                // this band effectively gets 605 < value ≤ 660.
                                uncertaintyOfMeasurementRange = 660;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.35% of 550 plus 0.05 = 1.925 + 0.05 = 1.975, so
                                // SigmaWw ≈ 1.140.
                                uncertaintyOfMeasurementError = (550 * 0.35/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            return new UncertaintyOfMeasurementResult
            {
                SigmaWx= uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }

        //Калибратор температуры DIT 500
        public static UncertaintyOfMeasurementResult UncertaintyDIT500(double measurmentValue,
                        MeasurementFunction measurementFunction)
        {
            // Handles only MeasureTemperature, with three bands whose error limits are percentages
            // of a fixed 500 plus 0.05.
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureTemperature:
                    // The lowest accepted value is 38. Anything below it, above 1200 or NaN
                    // matches no predicate, so First throws. The boundary values 500 and 850 each
                    // satisfy two predicates, and the earlier entry decides.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => measurmentValue >=38 && Math.Abs(measurmentValue) <= 500, () =>
                            {
                                uncertaintyOfMeasurementRange = 500;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.1% of 500 plus 0.05 = 0.5 + 0.05 = 0.55, so
                                // SigmaWw ≈ 0.318.
                                uncertaintyOfMeasurementError = (500 * 0.1/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >=500&& Math.Abs(measurmentValue) <= 850, () =>
                            {
                                uncertaintyOfMeasurementRange = 850;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.26% of 500 plus 0.05 = 1.3 + 0.05 = 1.35.
                                uncertaintyOfMeasurementError = (500 * 0.26/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >= 850 && Math.Abs(measurmentValue) <= 1200, () =>
                            {
                                uncertaintyOfMeasurementRange = 1200;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.33% of 500 plus 0.05 = 1.65 + 0.05 = 1.7, so
                                // SigmaWw ≈ 0.981.
                                uncertaintyOfMeasurementError = (500 * 0.33/100)+0.05;// погрешность вычисления доверительных интервалов,
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            return new UncertaintyOfMeasurementResult
            {
                SigmaWx= uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
                Range = uncertaintyOfMeasurementRange,
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                IntrinsicError = uncertaintyOfMeasurementError,
            };
        }
        /// <summary>
        /// Handles only MeasureCurrentAc, with two bands that share the same error limit and differ
        /// only in range and resolution.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMPU1(double measurmentValue,
                            MeasurementFunction measurementFunction)
        {
            var uncertaintyOfMeasurementError = double.NaN;
            var uncertaintyOfMeasurementResolution = double.NaN;
            var uncertaintyOfMeasurementRange = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    // These predicates test the signed value, so zero and negative readings match
                    // neither and make First throw. A value from 0.099999 up to, but not
                    // including, 0.1 also matches neither.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {
                            value => measurmentValue >= 0.1 && Math.Abs(measurmentValue) <= 10, () =>
                            {
                                uncertaintyOfMeasurementRange = 10;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-1; //разрешающая способность
                                // The error is 0.12·3 + 0.012 = 0.372, independent of the reading,
                                // so SigmaWw ≈ 0.215.
                                uncertaintyOfMeasurementError = (0.12*3)+0.012;// погрешность вычисления доверительных интервалов,
                            }
                        },
                        {
                            value => measurmentValue >=0.01 && Math.Abs(measurmentValue) < 0.099999, () =>
                            {
                                // In this lower band the range is 0.1 and the resolution 1e-5,
                                // while the error stays at 0.372.
                                uncertaintyOfMeasurementRange = 0.1;  // предел измерения
                                uncertaintyOfMeasurementResolution = 1e-5; //разрешающая способность
                                uncertaintyOfMeasurementError = (0.12*3)+0.012;// погрешность вычисления доверительных интервалов,
                            }
                        },
                    }.First(a => a.Key(Math.Abs(measurmentValue))).Value();

                    break;
                default:
                    throw new NotImplementedException();
            }
            // SigmaWx is 0.1/(2√3) ≈ 0.0289 in the upper band and 1e-5/(2√3) ≈ 2.89e-6 in the
            // lower one. SigmaWw is identical for both bands.
            return new UncertaintyOfMeasurementResult
            {
              SigmaWw = uncertaintyOfMeasurementError / Math.Sqrt(3),
              IntrinsicError = uncertaintyOfMeasurementError,
              SigmaWx= uncertaintyOfMeasurementResolution / (2 * Math.Sqrt(3)),
                ResolutionOnRange = uncertaintyOfMeasurementResolution,
                Range = uncertaintyOfMeasurementRange,

            };
        }
    }
}
