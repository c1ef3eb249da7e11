/*
 * Computes a measurement's intrinsic error and two standard-uncertainty terms for a reading, using
 * one rule table per measurement function in UncertaintyCMM30 and UncertaintyCMM40. Each method
 * switches on the function and builds a dictionary of range predicates mapped to actions. It picks
 * the first entry whose upper bound exceeds the value and runs it. The action writes the range's
 * resolution and error into locals captured by the lambdas. Both methods then derive SigmaWw and
 * SigmaWx from those two numbers the same way. Neither method keeps state between calls.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        ///Расчет неопределенности по данным из инструкции
        /// </summary>
        /// <param name="measurmentValue">значение измеренной величины</param>
        public static UncertaintyOfMeasurementResult UncertaintyCMM30(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The result is filled only after the switch. Every reachable path either runs a range
            // action, which assigns both error and resolution, or throws first, so the NaN
            // starting values never reach the result.
            var result = new UncertaintyOfMeasurementResult();
            double error = Double.NaN;
            double resolution = Double.NaN;

            // Only the six functions with a case are supported. Any other MeasurementFunction
            // value falls to default and throws instead of returning a result.
            switch (measurementFunction)
            {
                //CMM30 - Тип ФВ:	Значение ФВ
                case MeasurementFunction.MeasureCurrentAc: //ACA
                    {
                        // Each key is a fresh lambda instance, so the dictionary never sees
                        // duplicate keys. Each predicate is an exclusive upper bound, and the
                        // table is written in ascending bound order. Each action assigns the
                        // captured resolution and error locals rather than returning values, which
                        // is why they are invoked for their side effect below.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 0.0006, () =>//0,6мА
                                {

                                    resolution = 0.1e-6;
                                    // The error is the reading times a percentage over 100, plus a
                                    // count of resolution steps. For example, 0.0003 gives
                                    // 0.0003*1/100 + 3*1e-7 = 3.3e-6.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) => x < 0.006, () =>//6мА
                                {

                                    resolution = 1.0e-6;
                                    // Worked case: 0.005 fails the 0.0006 bound and passes 0.006,
                                    // so resolution is 1e-6 and error = 5e-5 + 3e-6 = 5.3e-5.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) => x < 0.06, () =>//60мА
                                {

                                    resolution = 10.0e-6;

                                    // Worked case: 0.03 lands here, giving 3e-4 + 3*1e-5 = 3.3e-4.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);

                                }
                            },
                            {
                                (x) => x < (0.6), () =>//600мА
                                {

                                    resolution = 100.0e-6;

                                    // Worked case: 0.3 lands here, giving 3e-3 + 3*1e-4 = 3.3e-3.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) => x < 10, () =>//10А
                                {
                                    resolution = 10.0e-3;
                                    // The top band uses 2% and 8 counts instead of 1% and 3. For
                                    // example, 5 gives 5*2/100 + 8*0.01 = 0.1 + 0.08 = 0.18.
                                    error = ((((measurmentValue * 2) / 100)) + 8 * resolution);
                                }
                            }

                        };

                        // First returns the first pair whose predicate accepts the value, so with
                        // the ascending order the narrowest containing band wins. A value of 10 or
                        // more, or NaN (all comparisons false), matches nothing, and First throws
                        // InvalidOperationException. This case has no Math.Abs, so a negative
                        // reading passes the first bound and keeps its sign in the percentage
                        // term.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        // Running the selected action is what sets resolution and error. Without
                        // this call both would stay NaN.
                        v.Invoke();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentDc: //DCA
                                                           //CMM30 - Тип ФВ:	Форма сигнала:	Значение ФВ
                    {
                        // Taking the magnitude makes a negative DC reading pick its band by size
                        // and yield a positive percentage term. The lambdas capture the parameter
                        // itself, so they see this updated value.
                        measurmentValue = Math.Abs(measurmentValue);
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) =>  x < (0.6 * 1.0E-3), () =>//0,6мА
                                {

                                    resolution = 0.1e-6;
                                    // The bounds are written as multiples of 1.0E-3 but equal the
                                    // AC current bounds. Only the top band's formula differs
                                    // between the two cases.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) =>  x < (6 * 1.0E-3), () =>//6мА
                                {

                                    resolution = 1.0e-6;
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) =>  x < (60 * 1.0E-3), () =>//60мА
                                {

                                    resolution = 10.0e-6;

                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);

                                }
                            },
                            {
                                (x) => x < 600 * 1.0E-3, () =>//600мА
                                {

                                    resolution = 100.0e-6;

                                    // Worked case: -0.2 becomes 0.2, giving 0.002 + 3*1e-4 =
                                    // 0.0023.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            },
                            {
                                (x) =>       x < 10, () =>//10А
                                {
                                    resolution = 10.0e-3;
                                    // The top DC band uses 1.5% and 3 counts. For example, -5
                                    // becomes 5 and gives 0.075 + 0.03 = 0.105.
                                    error = ((((measurmentValue * 1.5) / 100)) + 3 * resolution);
                                }
                            }

                        };

                        // Same first-match lookup as above. A magnitude of 10 or more throws
                        // InvalidOperationException.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }

                case MeasurementFunction.MeasureVoltageAc: //ACV
                                                           //CMM30 - Тип ФВ:	Форма сигнала:	Значение ФВ
                    {
                        // AC voltage is not passed through Math.Abs, so the sign of the value
                        // reaches both the band test and the error.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) =>  x < 6, () =>//6V
                                {
                                    resolution = 1.0e-3;
                                    // Worked case: 3 gives 3*1/100 + 5*1e-3 = 0.035.
                                    error = ((((measurmentValue * 1) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 60, () =>//60V
                                {
                                    resolution = 10.0e-3;
                                    error = ((((measurmentValue * 1) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 600, () =>//600V
                                {
                                    resolution = 100.0e-3;
                                    // Worked case: 230 fails 6 and 60 and passes 600, giving 2.3 +
                                    // 5*0.1 = 2.8.
                                    error = ((((measurmentValue * 1) / 100)) + 5 * resolution);

                                }
                            },
                            {
                                (x) => x < 1000, () =>//1000V
                                {
                                    resolution = 1.0;
                                    // The last band raises the percentage to 1.2 with a resolution
                                    // of 1. For example, 800 gives 9.6 + 5 = 14.6.
                                    error = ((((measurmentValue * 1.2) / 100)) + 5 * resolution);
                                }
                            }
                        };

                        // Readings of 1000 or more match no predicate, so First throws.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }
                case MeasurementFunction.MeasureVoltageDc: //DCV                                                          
                    {
                        // The magnitude is used so that negative DC voltages select the same band
                        // as positive ones.
                        measurmentValue = Math.Abs(measurmentValue);
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) =>  x < 0.6, () =>//0,6V
                                {

                                    resolution = 0.1e-3;
                                    // The lowest band uses 0.5% and 8 counts. For example, 0.3
                                    // gives 0.0015 + 8*1e-4 = 0.0023.
                                    error = ((((measurmentValue * 0.5) / 100)) + 8 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 6, () =>//6V
                                {
                                    resolution = 1.0e-3;
                                    // From this band up the percentage is 0.8 with 5 counts. For
                                    // example, 3 gives 0.024 + 0.005 = 0.029.
                                    error = ((((measurmentValue * 0.8) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 60, () =>//60V
                                {
                                    resolution = 10.0e-3;
                                    // Worked case: 12 gives 0.096 + 5*0.01 = 0.146.
                                    error = ((((measurmentValue * 0.8) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 600, () =>//600V
                                {

                                    resolution = 100.0e-3;
                                    error = ((((measurmentValue * 0.8) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) => x < 1000, () =>//1000V
                                {
                                    resolution = 1.0;
                                    // The top band drops to 1% but with 3 counts of 1. For
                                    // example, 800 gives 8 + 3 = 11.
                                    error = ((((measurmentValue * 1) / 100)) + 3 * resolution);
                                }
                            }
                        };

                        // A magnitude of 1000 or more throws from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }

                case MeasurementFunction.MeasureResistance:
                    {
                        // Bounds are in ohms, and negative values are not made positive, so they
                        // fall into the first band.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 600, () =>//600 ом
                                {
                                    resolution = 100.0e-3;
                                    // Worked case: 300 gives 300*1.5/100 + 5*0.1 = 4.5 + 0.5 =
                                    // 5.0.
                                    error = (((measurmentValue * 1.5) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 6e3, () =>//6 кОм
                                {
                                    resolution = 1.0;
                                    // Worked case: 1000 gives 15 + 5*1 = 20.
                                    error = (((measurmentValue * 1.5) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 60e3, () =>//60 кОм
                                {
                                    resolution = 10.0;
                                    error = (((measurmentValue * 1.5) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 600e3, () =>//600 кОм
                                {
                                    resolution = 100.0;
                                    error = (((measurmentValue * 1.5) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 6e6, () =>//6 МОм
                                    {
                                    resolution = 1.0e3;
                                    error = (((measurmentValue * 1.5) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 60.0E6, () =>//60 МОм
                                {
                                    resolution = 10.0e3;
                                    // The top band uses 2% and 10 counts. For example, 20e6 gives
                                    // 4e5 + 1e5 = 5e5.
                                    error = (((measurmentValue * 2) / 100)) + 10 * resolution;
                                }
                            },
                        };

                        // Values of 60e6 or more match nothing and make First throw.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                case MeasurementFunction.MeasureCapacity:
                    {
                        // Bounds are in farads, from 60e-9 up to 6e-3.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 60e-9, () =>//60 нФ
                                {
                                    resolution = 0.01e-9;
                                    // The lowest band adds 35 counts instead of 5. For example,
                                    // 10e-9 gives 5e-10 + 35*1e-11 = 8.5e-10.
                                    error =  (((measurmentValue * 5) / 100)) + 35 * resolution;
                                }
                            },
                            {
                                (x) => x < 600e-9, () =>//600 нФ
                                {
                                    resolution = 0.1e-9;
                                    // Worked case: 100e-9 gives 3e-9 + 5*1e-10 = 3.5e-9.
                                    error = (((measurmentValue * 3) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 6e-6, () =>//6 мкФ
                                {
                                    resolution = 1.0e-9;
                                    error = (((measurmentValue * 3) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 60.0E-6, () =>//60 мкФ
                                {
                                    resolution = 10.0e-9;
                                    error = (((measurmentValue * 3) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 600e-6, () =>
                                {
                                    resolution = 0.1e-6;
                                    // Worked case: 300e-6 fails 60e-6 and passes 600e-6, giving
                                    // 9e-6 + 5*1e-7 = 9.5e-6.
                                    error = (((measurmentValue * 3) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 6.0E-3, () =>//6 мФ
                                    {
                                    resolution = 1.0e-6;
                                    // The largest band uses 5%. For example, 1e-3 gives 5e-5 +
                                    // 5e-6 = 5.5e-5.
                                    error = (((measurmentValue * 5) / 100)) + 5 * resolution;
                                }
                            }

                        };

                        // A value of 6e-3 or more throws from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                case MeasurementFunction.MeasureFrequency:
                    {
                        // The bounds are 9.999, 99.99, 999.9 and 9999 rather than powers of ten.
                        // So, for example, 9.9995 already moves to the second band, with its
                        // coarser resolution.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 9.999, () =>//  MODE1
                                {
                                    resolution = 1.0e-3;
                                    // Worked case: 5 gives 0.05 + 5*1e-3 = 0.055.
                                    error =  (((measurmentValue * 1) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 99.99, () =>//MODE2
                                {
                                    resolution = 10.0e-3;
                                    // Worked case: 50 gives 0.5 + 0.05 = 0.55.
                                    error = (((measurmentValue * 1) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 999.9, () =>//MODE3
                                {
                                    resolution = 100.0e-3;
                                    error = (((measurmentValue * 1) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 9999, () =>//MODE4
                                {
                                    resolution = 1.0;
                                    // Worked case: 5000 gives 50 + 5*1 = 55.
                                    error = (((measurmentValue * 1) / 100)) + 5 * resolution;
                                }
                            }

                        };

                        // A frequency of 9999 or more matches no band, and First throws.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                default:
                    // Reached for any function without a table, so callers get an exception
                    // instead of a result.
                    throw new NotImplementedException();

            }

            // The intrinsic error is treated as the half-width of a rectangular distribution, so
            // its standard uncertainty is error/√3. For example, 5.3e-5 gives about 3.06e-5.
            result.SigmaWw = error / Math.Sqrt(3.0);
            // Resolution is treated as a rectangular interval of half-width resolution/2, giving
            // resolution/(2√3). For example, 1e-6 gives about 2.89e-7.
            result.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            // The raw band values are also stored so callers can see which resolution and error
            // the sigmas came from.
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        /// <summary>
        /// Same structure as UncertaintyCMM30, with decade bounds of 4, 40 and 400. It uses its own
        /// percentages and counts, and the sigma formulas at the end are identical.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMM40(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();
            double error = Double.NaN;
            double resolution = Double.NaN;
            switch (measurementFunction)
            {
                //CMM40 - Тип ФВ:	Значение ФВ
                case MeasurementFunction.MeasureCurrentAc: //ACA
                    {
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 0.4*1.0E-3, () =>//0,4мА
                                {

                                    resolution = 0.01e-6;
                                    // Every AC current band uses 1.5% plus 30 counts. For example,
                                    // 0.0002 gives 3e-6 + 30*1e-8 = 3.3e-6.
                                    error = (((measurmentValue * 1.5) / 100)) + 30 * resolution;
                                }
                            },
                            {
                                (x) => x < 4*1.0E-3, () =>//4мА
                                {

                                    resolution = 0.1e-6;
                                    // Worked case: 0.002 gives 3e-5 + 30*1e-7 = 3.3e-5.
                                    error = (((measurmentValue * 1.5) / 100)) + 30 * resolution;
                                }
                            },
                            {
                                (x) => x < 40*1.0E-3, () =>//40мА
                                {

                                    resolution = 1.0E-6;

                                    error = (((measurmentValue * 1.5) / 100)) + 30 * resolution;

                                }
                            },
                            {
                                (x) => x < (0.4), () =>//400мА
                                {

                                    resolution = 10.0E-6;

                                    error = (((measurmentValue * 1.5) / 100)) + 30 * resolution;
                                }
                            },
                            {
                                (x) => x < 10, () =>//10А
                                {
                                    resolution = 1.0E-3;
                                    // Worked case: 5 gives 0.075 + 30*1e-3 = 0.105.
                                    error = (((measurmentValue * 1.5) / 100)) + 30 * resolution;
                                }
                            }

                        };

                        // First-match lookup. 10 or more, or NaN, throws, and negative AC currents
                        // are not made positive.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentDc: //DCA
                                                           //CMM40 - Тип ФВ:	Форма сигнала:	Значение ФВ
                    {
                        // The magnitude drives both the band choice and the percentage term for DC
                        // current.
                        measurmentValue = Math.Abs(measurmentValue);
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                             {
                                (x) => x < 0.4*1.0E-3, () =>//0,4мА
                                {
                                    resolution = 0.01e-6;
                                    // Same 1.5% as AC but only 3 counts. For example, 0.0002 gives
                                    // 3e-6 + 3e-8 = 3.03e-6.
                                    error = (((measurmentValue * 1.5) / 100)) + 3 * resolution;
                                }
                            },
                            {
                                (x) => x < 4*1.0E-3, () =>//4мА
                                {
                                    resolution = 0.1e-6;
                                    error = (((measurmentValue * 1.5) / 100)) + 3 * resolution;
                                }
                            },
                            {
                                (x) => x < 40*1.0E-3, () =>//40мА
                                {
                                    resolution = 1.0E-6;
                                    error = (((measurmentValue * 1.5) / 100)) + 3 * resolution;
                                }
                            },
                            {
                                (x) => x < 400*1.0e-3, () =>//400мА
                                {
                                    resolution = 10.0E-6;
                                    error = (((measurmentValue * 1.5) / 100)) + 3 * resolution;
                                }
                            },

                            {
                                (x) =>   x < 10, () =>//10А
                                {
                                    resolution = 1.0E-3;
                                    // Worked case: -5 becomes 5, giving 0.075 + 0.003 = 0.078.
                                    error = (((measurmentValue * 1.5) / 100)) + 3 * resolution;
                                }
                            }

                        };

                        // A magnitude of 10 or more throws from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }

                case MeasurementFunction.MeasureVoltageAc: //ACV
                                                           //CMM40 - Тип ФВ:	Форма сигнала:	Значение ФВ
                    {
                        // The sign of AC voltage is kept, so negative values take the 0.4 band.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) =>  x < 0.4, () =>//400mV
                                {
                                    resolution = 10.0e-6;
                                    // The lowest band adds 40 counts and the others 30. For
                                    // example, 0.1 gives 0.001 + 40*1e-5 = 0.0014.
                                    error =  (((measurmentValue * 1) / 100)) + 40 * resolution;
                                }
                            },
                            {
                                (x) =>  x < 4, () =>//4V
                                {
                                    resolution = 100.0e-6;
                                    error = (((measurmentValue * 1) / 100)) + 30 * resolution;
                                }
                            },
                            {
                                (x) =>  x < 40, () =>//40V
                                {
                                    resolution = 1.0e-3;
                                    error = (((measurmentValue * 1) / 100)) + 30 * resolution;
                                }
                            },
                            {
                                (x) =>  x < 400, () =>//400V
                                {
                                    resolution = 10.0e-3;
                                    // Worked case: 230 fails 40 and passes 400, giving 2.3 +
                                    // 30*0.01 = 2.6.
                                    error = ((((measurmentValue * 1) / 100)) + 30 * resolution);

                                }
                            },
                            {
                                (x) => x < 1000, () =>//1000V
                                {
                                    resolution = 100.0e-3;
                                    // Worked case: 800 gives 8 + 30*0.1 = 11.
                                    error = (((measurmentValue * 1) / 100)) + 30 * resolution;
                                }
                            }
                        };

                        // Values of 1000 or more throw from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }
                case MeasurementFunction.MeasureVoltageDc: //DCV                                                          
                    {
                        // Negative DC voltages are measured by magnitude for both band choice and
                        // error.
                        measurmentValue = Math.Abs(measurmentValue);
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) =>  x < 0.4, () =>//0,4V
                                {
                                    resolution = 10.0e-6;
                                    // Worked case: 0.1 gives 0.1*0.06/100 + 4*1e-5 = 6e-5 + 4e-5 =
                                    // 1e-4.
                                    error = ((((measurmentValue * 0.06) / 100)) + 4 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 4, () =>//4V
                                {
                                    resolution = 100.0e-6;
                                    error = ((((measurmentValue * 0.06) / 100)) + 5 * resolution);
                                }
                            },
                            {
                                (x) =>  x < 40, () =>//40V
                                {
                                    resolution = 1.0e-3;

                                    // Worked case: 12 gives 0.0072 + 5*1e-3 = 0.0122.
                                    error = (((measurmentValue * 0.06) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) =>  x < 400, () =>//400V
                                {

                                    resolution = 10.0e-3;
                                    error = (((measurmentValue * 0.06) / 100)) + 5 * resolution;
                                }
                            },
                            {
                                (x) => x < 1000, () =>//1000V
                                {
                                    resolution = 100.0e-3;
                                    // The top band raises the percentage to 0.1. For example, 800
                                    // gives 0.8 + 0.5 = 1.3.
                                    error = (((measurmentValue * 0.1) / 100)) + 5 * resolution;

                                }
                            }
                        };

                        // A magnitude of 1000 or more throws.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }

                case MeasurementFunction.MeasureResistance:
                    {
                        // Bounds in ohms, from 400 up to 40e6. Negative values stay negative and
                        // fall into the first band.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 400, () =>//400 ом
                                {
                                    resolution = 10.0e-3;
                                    // The lowest band adds 9 counts, the next four add 4. For
                                    // example, 100 gives 0.3 + 0.09 = 0.39.
                                    error = (((measurmentValue * 0.3) / 100)) + 9 * resolution;
                                }
                            },
                            {
                                (x) => x < 4e3, () =>//4 кОм
                                {
                                    resolution = 100.0e-3;
                                    // Worked case: 1000 gives 3 + 4*0.1 = 3.4.
                                    error = (((measurmentValue * 0.3) / 100)) + 4 * resolution;
                                }
                            },
                            {
                                (x) => x < 40e3, () =>//40 кОм
                                {
                                    resolution = 1.0;
                                    error = (((measurmentValue * 0.3) / 100)) + 4 * resolution;
                                }
                            },
                            {
                                (x) => x < 400e3, () =>//400 кОм
                                {
                                    resolution = 10.0;
                                    error =  (((measurmentValue * 0.3) / 100)) + 4 * resolution;
                                }
                            },
                            {
                                (x) => x < 4e6, () =>//4 МОм
                                    {
                                    resolution = 100.0;
                                    error =  (((measurmentValue * 0.3) / 100)) + 4 * resolution;
                                }
                            },
                            {
                                (x) => x < 40.0E6, () =>//40 МОм
                                {
                                    resolution = 1.0e3;
                                    // The top band jumps to 2% and 10 counts. For example, 20e6
                                    // gives 4e5 + 1e4 = 4.1e5.
                                    error = (((measurmentValue * 2) / 100)) + 10 * resolution;
                                }
                            },
                        };

                        // Values of 40e6 or more throw from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                case MeasurementFunction.MeasureCapacity:
                    {
                        // Seven capacitance bands in farads, from 40e-9 to 40e-3.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 40e-9, () =>//40 нФ
                                {
                                    resolution = 1.0e-12;
                                    // Only the lowest band adds 40 counts. For example, 10e-9
                                    // gives 3.5e-10 + 40*1e-12 = 3.9e-10.
                                    error = (((measurmentValue * 3.5) / 100)) + 40 * resolution;
                                }
                            },
                            {
                                (x) => x < 400e-9, () =>//400 нФ
                                {
                                    resolution = 10.0e-12;
                                    // Worked case: 100e-9 gives 3.5e-9 + 10*1e-11 = 3.6e-9.
                                    error = (((measurmentValue * 3.5) / 100)) + 10 * resolution;
                                }
                            },
                            {
                                (x) => x < 4.0e-6, () =>//4 мкФ
                                {
                                    resolution = 0.1e-9;
                                    error = (((measurmentValue * 3.5) / 100)) + 10 * resolution;
                                }
                            },
                            {
                                (x) => x < 40.0E-6, () =>//40 мкФ
                                {
                                    resolution = 1.0e-9;
                                    error = (((measurmentValue * 3.5) / 100)) + 10 * resolution;
                                }
                            },
                            {
                                (x) => x < 400.0e-6, () =>//400 мкФ
                                {
                                    resolution = 10.0e-9;
                                    error = (((measurmentValue * 3.5) / 100)) + 10 * resolution;
                                }
                            },
                            {
                                (x) => x < 4.0e-3, () =>//4 мФ
                                    {
                                    resolution = 100.0e-9;
                                     // From 4e-3 down to the 400e-6 bound the percentage rises to
                                     // 5. For example, 1e-3 gives 5e-5 + 10*1e-7 = 5.1e-5.
                                     error = (((measurmentValue * 5) / 100)) + 10 * resolution;
                                }
                            },
                            {
                                (x) => x < 40.0e-3, () =>//40 мФ
                                {
                                    resolution = 1.0e-6;
                                    // Worked case: 20e-3 gives 1e-3 + 10*1e-6 = 1.01e-3.
                                    error = (((measurmentValue *  5) / 100)) + 10 * resolution;
                                }
                            },

                        };

                        // A value of 40e-3 or more throws from First.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                case MeasurementFunction.MeasureFrequency:
                    {
                        // Seven bands with 0.1% plus one count each. The trailing labels repeat,
                        // so only the upper bounds tell the bands apart.
                        var switchAction = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x) => x < 40, () =>//  MODE1
                                {
                                    resolution = 1.0e-3;
                                    // Worked case: 10 gives 0.01 + 1e-3 = 0.011.
                                    error = (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                            {
                                (x) => x < 400, () =>//MODE2
                                {
                                    resolution = 10.0e-3;
                                    error =  (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                            {
                                (x) => x < 4.0E3, () =>//MODE3
                                {
                                    resolution = 0.1;
                                    // Worked case: 1000 fails 40 and 400 and passes 4000, giving 1
                                    // + 0.1 = 1.1.
                                    error = (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                            {
                                (x) => x < 40.0E3, () =>//MODE4
                                {
                                    resolution = 1.0;
                                    error =  (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                             {
                                (x) => x < 400.0E3, () =>//MODE3
                                {
                                    resolution = 10.0;
                                    error = (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                            {
                                (x) => x < 4.0E6, () =>//MODE4
                                {
                                    resolution = 1.0E2;
                                    // Worked case: 1e6 gives 1000 + 100 = 1100.
                                    error =  (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            },
                            {
                                (x) => x < 40.0E6, () =>//MODE4
                                {
                                    resolution = 1.0e3;
                                    error = (((measurmentValue * 0.1) / 100)) + 1 * resolution;
                                }
                            }


                        };

                        // Frequencies of 40e6 or more match nothing, and First throws.
                        var v = switchAction.First(sw => sw.Key.Invoke(measurmentValue)).Value;
                        v.Invoke();
                        break;
                    }


                default:
                    // Unsupported functions throw here, as in UncertaintyCMM30.
                    throw new NotImplementedException();

            }

            // Same rectangular-distribution derivation as the other method. For example, an error
            // of 1.1 gives SigmaWw of about 0.635, and a resolution of 0.1 gives SigmaWx of about
            // 0.0289.
            result.SigmaWw = error / Math.Sqrt(3.0);
            result.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }
    }
}
