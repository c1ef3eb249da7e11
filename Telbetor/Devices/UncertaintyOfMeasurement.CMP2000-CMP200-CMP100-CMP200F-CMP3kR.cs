/*
 * Five methods, one for each device named in its method name, work out the range resolution and
 * the intrinsic error bound for a single reading. Each then converts both into standard
 * uncertainties. Every method switches on the measurement function and builds a table that pairs
 * range predicates with actions. It runs the action of the first predicate the reading satisfies,
 * and that action writes resolution and error into locals captured by the lambdas. A shared tail
 * copies the two values and their derived uncertainties into a new UncertaintyOfMeasurementResult.
 * The methods keep no state between calls, so callers can use them in any order.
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
        /// Supports AC and DC current, AC and DC voltage, resistance, frequency and capacity, and
        /// every other function throws NotImplementedException. In every range the error has the
        /// form reading × percent / 100 + count × resolution, where percent, count and resolution
        /// belong to the chosen range. A reading at or above a function's top threshold matches no
        /// predicate, and First then throws InvalidOperationException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP2000(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
            // The compiler does not count assignments inside lambdas as definite assignment, so
            // both locals need an initial value. In every path that reaches the tail, one range
            // action has replaced both NaNs.
            double error = double.NaN;
            double resolution = double.NaN;

            // Each case block declares its own local table, so the repeated name pairs does not
            // clash between cases.
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        // Each key is a separate lambda instance, so the keys never collide even
                        // when two thresholds look alike. Each value is an action that writes the
                        // outer resolution and error locals through closure. The thresholds are
                        // written in rising order, so the first range whose limit is above the
                        // reading is also the narrowest one that holds it.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                             {
                                x => x < 660,
                                () =>{
                                    resolution = 0.1;
                                    // Example: reading 500 matches x < 660, so resolution is 0.1
                                    // and error is 500 × 2 / 100 + 10 × 0.1 = 10 + 1 = 11.
                                    error = measurmentValue * 2 / 100 + 10 * resolution;
                                } 
                             },
                             {
                                x => x < 1000,
                                () =>{
                                    resolution = 1;
                                    // Example: reading 700 fails x < 660 and matches x < 1000, so
                                    // resolution is 1 and error is 700 × 0.025 + 10 = 27.5.
                                    error = measurmentValue * 2.5 / 100 + 10 * resolution;
                                }
                             },
                             {
                                x => x < 1500,
                                () =>{
                                    resolution = 1;
                                    // This is the top AC current range, and a reading of 1500 or
                                    // more matches nothing, so the lookup below throws.
                                    error = measurmentValue * 5 / 100 + 10 * resolution;
                                }
                            }
                        };

                        // First evaluates each predicate against the reading and stops at the
                        // first that returns true, and the trailing call runs that range's action.
                        // A negative reading satisfies the first predicate, and its percentage
                        // term is negative too. A NaN reading satisfies none, because every
                        // comparison with NaN is false.
                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                // The DC current ranges share the AC thresholds up to 1000, with a count of 5
                // instead of 10, and reach up to 2000.
                case MeasurementFunction.MeasureCurrentDc:
                    {
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 660,
                                () =>
                                {
                                    resolution = 0.1;
                                    // Example: reading 200 gives resolution 0.1 and error 200 ×
                                    // 0.02 + 5 × 0.1 = 4.5.
                                    error = measurmentValue * 2 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 1000,
                                () =>
                                {
                                    resolution = 1;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 2000,
                                () =>
                                {
                                    resolution = 1;
                                    // Example: reading 1500 fails the first two limits, so
                                    // resolution is 1 and error is 1500 × 0.05 + 5 = 80.
                                    error = measurmentValue * 5 / 100 + 5 * resolution;
                                } }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // The AC voltage ranges all use 1.5 percent plus 8 counts, and only the
                        // resolution changes between ranges. The comparisons are strict, so a
                        // reading of exactly 6.599 goes to the second range. There resolution is
                        // 0.01 and error is 6.599 × 0.015 + 0.08 ≈ 0.179.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 6.599,
                                () =>
                                {
                                    resolution = 0.001;
                                    // Example: reading 5 gives resolution 0.001 and error 5 ×
                                    // 0.015 + 8 × 0.001 = 0.075 + 0.008 = 0.083.
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                } },
                            {
                                x => x < 65.99,
                                () =>
                                {
                                    resolution = 0.01;
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                } },
                            {
                                x => x < 659.9,
                                () =>
                                {
                                    resolution = 0.1;
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                }
                            },
                            {
                                x => x < 750,
                                () =>
                                {
                                    resolution = 1;
                                    // The top AC voltage range stops below 750, and higher
                                    // readings throw from First.
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // DC voltage uses the same range limits as AC voltage below 659.9, with
                        // 0.5 percent plus 2 counts, and its top range reaches up to 1000.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 6.599,
                                () =>
                                {
                                    resolution = 0.001;
                                    error = measurmentValue * 0.5 / 100 + 2 * resolution;
                                } },
                            {
                                x => x < 65.99,
                                () =>
                                {
                                    resolution = 0.01;
                                    // Example: reading 12 fails x < 6.599 and matches x < 65.99,
                                    // so resolution is 0.01 and error is 12 × 0.005 + 2 × 0.01 =
                                    // 0.08.
                                    error = measurmentValue * 0.5 / 100 + 2 * resolution;
                                } },
                            {
                                x => x < 659.9,
                                () =>
                                {
                                    resolution = 0.1;
                                    error = measurmentValue * 0.5 / 100 + 2 * resolution;
                                } },
                            {
                                x => x < 1000,
                                () =>
                                {
                                    resolution = 1;
                                    error = measurmentValue * 0.5 / 100 + 2 * resolution;
                                } }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureResistance:
                    {
                        // The resistance ranges step by factors of ten from below 660 to below
                        // 66000000, with the resolution growing by ten at each step. The count
                        // stays at 5 throughout.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                             {x => x < 660,
                                () =>
                                {
                                    resolution = 0.1;
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 6600,
                                () =>
                                {
                                    resolution = 1;
                                    // Example: reading 1000 gives resolution 1 and error 1000 ×
                                    // 0.01 + 5 × 1 = 15.
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 66000,
                                () =>
                                {
                                    resolution = 10;
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 660000,
                                () =>
                                {
                                    resolution = 100;
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                } },
                             {
                                x => x < 6600000,
                                () =>
                                {
                                    resolution = 1000;
                                    // From this range upward the percentage rises to 2 and then
                                    // 3.5. Example: reading 1000000 gives resolution 1000 and
                                    // error 1000000 × 0.02 + 5000 = 25000.
                                    error = measurmentValue * 2 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 66000000,
                                () =>
                                {
                                    resolution = 10000;
                                    error = measurmentValue * 3.5 / 100 + 5 * resolution;
                                } }
 
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureFrequency:
                    {
                        // Every frequency range uses 0.1 percent plus 5 counts. The limits rise
                        // tenfold from below 66, and the last range stops below 1000000.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                             {
                                x => x < 66,
                                () =>
                                {
                                    resolution = 0.01;
                                    // Example: reading 50 gives resolution 0.01 and error 50 ×
                                    // 0.001 + 5 × 0.01 = 0.05 + 0.05 = 0.1.
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 660,
                                () =>
                                {
                                    resolution = 0.1;
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 6600,
                                () =>
                                {
                                    resolution = 1;
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 66000,
                                () =>
                                {
                                    resolution = 10;
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 660000,
                                () =>
                                {
                                    resolution = 100;
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } },
                            {
                                x => x < 1000000,
                                () =>
                                {
                                    resolution = 1000;
                                    // A reading of 1000000 or more matches no frequency range and
                                    // throws.
                                    error = measurmentValue * 0.1 / 100 + 5 * resolution;
                                } }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureCapacity:
                    {
                        // Capacity limits and resolutions are very small decimals, and they rise
                        // tenfold per range. The count multiplier is set separately for each range
                        // as 30 or 10, and the last range uses 5 percent.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 0.0000000066,
                                () =>
                                {
                                    resolution = 0.000000000001;
                                    error = measurmentValue * 3 / 100 + 30 * resolution;
                                } },
                            {
                                x => x < 0.000000066,
                                () =>
                                {
                                    resolution = 0.00000000001;
                                    error = measurmentValue * 3 / 100 + 10 * resolution;
                                } },
                            {
                                x => x < 0.00000066,
                                () =>
                                {
                                    resolution = 0.0000000001;
                                    // Example: reading 0.0000001 fails the first two limits and
                                    // matches x < 0.00000066, so resolution is 0.0000000001. Error
                                    // is 0.0000001 × 0.03 + 30 × 0.0000000001 = 0.000000003 +
                                    // 0.000000003 = 0.000000006.
                                    error = measurmentValue * 3 / 100 + 30 * resolution;
                                } },
                            {
                                x => x < 0.0000066,
                                () =>
                                {
                                    resolution = 0.000000001;
                                    error = measurmentValue * 3 / 100 + 10 * resolution;
                                } },
                            {
                                x => x < 0.000066,
                                () =>
                                {
                                    resolution =  0.00000001;
                                    error = measurmentValue * 3 / 100 + 10 * resolution;
                                } },
                            {
                                x => x < 0.00066,
                                () =>
                                {
                                    resolution = 0.0000001;
                                    error = measurmentValue * 3 / 100 + 10 * resolution;
                                } },
                            {
                                x => x < 0.0066,
                                () =>
                                {
                                    resolution = 0.000001;
                                    error = measurmentValue * 5 / 100 + 10 * resolution;
                                } }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                // Any measurement function without a case, including the clamp current function
                // handled by other methods here, stops before the tail runs.
                default:
                    throw new NotImplementedException();
            }
            // SigmaWw treats the error as the half-width of a uniform distribution and divides it
            // by √3. Example: error 11 gives 11 / 1.732 ≈ 6.35.
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            // SigmaWx treats half the resolution as a uniform half-width, so it divides the
            // resolution by 2√3. Example: resolution 0.1 gives 0.1 / 3.464 ≈ 0.0289.
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // The raw resolution and error are stored next to the two sigmas, so callers can see
            // the values they came from.
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;
            return uncertaintyOfMeasurementResult;
        }

        /// <summary>
        /// Handles only AC current through three ranges and throws NotImplementedException for
        /// every other function. It uses the same table lookup and the same tail as the other
        /// methods.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP200(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        // The first two ranges are narrow and use 5 percent. The third covers
                        // everything from 1.999 up to 199.9 with resolution 0.1 and 2.5 percent.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                             { x => x < 0.1999,
                                () =>{
                                    resolution =  0.0001;
                                    // Example: reading 0.15 gives resolution 0.0001 and error 0.15
                                    // × 0.05 + 8 × 0.0001 = 0.0075 + 0.0008 = 0.0083.
                                    error = measurmentValue * 5 / 100 + 8 * resolution;
                                }
                             },
                             {
                                x => x < 1.999,
                                () =>{
                                    resolution = 0.001;
                                    // Example: reading 1.5 gives resolution 0.001 and error 1.5 ×
                                    // 0.05 + 10 × 0.001 = 0.085.
                                    error = measurmentValue * 5 / 100 + 10 * resolution;
                                }
                             },
                             {
                                x => x < 199.9,
                                () =>{
                                    resolution = 0.1;
                                    // Example: reading 100 gives resolution 0.1 and error 100 ×
                                    // 0.025 + 10 × 0.1 = 3.5. A reading of 199.9 or more matches
                                    // nothing.
                                    error = measurmentValue * 2.5 / 100 + 10 * resolution;
                                }}
                        };

                        // An unmatched reading, including NaN, makes First throw
                        // InvalidOperationException, so the tail is reached only with assigned
                        // values.
                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;
            return uncertaintyOfMeasurementResult;
        }
        /// <summary>
        /// Handles only AC current, through six ranges from below 0.006 up to below 100, and throws
        /// NotImplementedException for every other function.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP100(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        // The two lowest ranges use 1.5 percent plus 8 counts, the middle three
                        // use 1 percent plus 5 counts, and the top uses 1 percent plus 8 counts.
                        // The resolution grows tenfold at each step.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 0.006,
                                () =>{
                                    resolution =  0.000001;
                                    // Example: reading 0.005 gives resolution 0.000001 and error
                                    // 0.005 × 0.015 + 8 × 0.000001 = 0.000075 + 0.000008 =
                                    // 0.000083.
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                }
                            },                        
                            {
                                x => x < 0.06,
                                () =>{
                                    resolution =  0.00001;
                                    error = measurmentValue * 1.5 / 100 + 8 * resolution;
                                }
                            },   
                            {
                                x => x < 0.6,
                                () =>{
                                    resolution =  0.0001;
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 6,
                                () =>{
                                    resolution =  0.001;
                                    error = measurmentValue *1 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 60,
                                () =>{
                                    resolution =  0.01;
                                    // Example: reading 50 gives resolution 0.01 and error 50 ×
                                    // 0.01 + 5 × 0.01 = 0.55.
                                    error = measurmentValue * 1 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 100,
                                () =>{
                                    resolution =  0.1;
                                    // Example: reading 99 gives resolution 0.1 and error 0.99 +
                                    // 0.8 = 1.79. A reading of 100 or more throws from the lookup
                                    // below.
                                    error = measurmentValue * 1 / 100 + 8 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;
            return uncertaintyOfMeasurementResult;
        }
        /// <summary>
        /// Supports clamp AC current, AC and DC voltage, resistance and capacity, each with its own
        /// range table. Any other function, including plain AC current, throws
        /// NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP200F(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                    {
                        // The table holds a single range, so every reading below 200 gets the same
                        // resolution, and anything at 200 or above throws from First.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 200,
                                () => {
                                    resolution =  0.1;
                                    // Example: reading 150 gives error 150 × 0.03 + 5 × 0.1 = 4.5
                                    // + 0.5 = 5.
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // The AC voltage ranges are 6, 60, 600 and 1000. The lowest range uses 5
                        // counts and the rest use 2, and the top range raises the percentage to
                        // 1.5.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 6.0,
                                () =>{
                                    resolution = 0.001;
                                    error = measurmentValue * 1.2 / 100 + 5 * resolution;
                                } 
                            },
                            {
                                x => x < 60,
                                () =>{
                                    resolution =  0.01;
                                    error = measurmentValue * 1.2 / 100 + 2 * resolution;
                                } 
                            },
                            {
                                x => x < 600,
                                () =>{
                                    resolution =  0.1;
                                    // Example: reading 230 gives resolution 0.1 and error 230 ×
                                    // 0.012 + 2 × 0.1 = 2.76 + 0.2 = 2.96.
                                    error = measurmentValue * 1.2 / 100 + 2 * resolution;
                                }
                            },
                            {
                                x => x < 1000,
                                () =>{
                                    resolution =  1;
                                    error = measurmentValue * 1.5 / 100 + 2 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // DC voltage shares the AC limits, but each range has its own percentage:
                        // 0.9, then 1, 1, and 1.2 at the top.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 6.0,
                                () =>{
                                    resolution = 0.001;
                                    // Example: reading 5 gives resolution 0.001 and error 5 ×
                                    // 0.009 + 5 × 0.001 = 0.045 + 0.005 = 0.05.
                                    error = measurmentValue * 0.9 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 60,
                                () =>{
                                    resolution = 0.01;
                                    error = measurmentValue * 1 / 100 + 2 * resolution;
                                }
                            },
                            {
                                x => x < 600,
                                () =>{
                                    resolution = 0.1;
                                    error = measurmentValue * 1 / 100 + 2 * resolution;
                                }
                            },
                            {
                                x => x < 1000,
                                () =>{
                                    resolution = 1;
                                    // Example: reading 800 gives resolution 1 and error 800 ×
                                    // 0.012 + 2 = 11.6.
                                    error = measurmentValue * 1.2 / 100 + 2 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureResistance:
                    {
                        // The resistance limits rise tenfold from 600 to 60000000, with 4 counts
                        // in every range. The percentage goes from 1 in the lowest range to 1.5,
                        // 2.5 and finally 3.5.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 600,
                                () =>{
                                    resolution = 0.1;
                                    // Example: reading 300 gives resolution 0.1 and error 300 ×
                                    // 0.01 + 4 × 0.1 = 3.4.
                                    error = measurmentValue * 1 / 100 + 4 * resolution;
                                }
                            },
                            {
                                x => x < 6000,
                                () =>{
                                    resolution = 1;
                                    error = measurmentValue * 1.5 / 100 + 4 * resolution;
                                }
                            },
                            {
                                x => x < 60000,
                                () =>{
                                    resolution = 10;
                                    error = measurmentValue * 1.5 / 100 + 4 * resolution;
                                }
                            },
                            {
                                x => x < 600000,
                                () =>{
                                    resolution = 100;
                                    error = measurmentValue * 1.5 / 100 + 4 * resolution;
                                }
                            },
                            {
                                x => x < 6000000,
                                () =>{
                                    resolution = 1000;
                                    error = measurmentValue * 2.5 / 100 + 4 * resolution;
                                }
                            },
                            {
                                x => x < 60000000,
                                () =>{
                                    resolution = 10000;
                                    error = measurmentValue * 3.5 / 100 + 4 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureCapacity:
                    {
                        // The capacity ranges rise tenfold from below 0.00000006 to below 0.0006.
                        // A last, much wider range then reaches up to 4.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 0.00000006,
                                () => {
                                    resolution = 0.00000000001;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 0.0000006,
                                () =>{
                                    resolution = 0.0000000001;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 0.000006,
                                () =>{
                                    resolution = 0.000000001;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 0.00006,
                                () =>{
                                    resolution =  0.00000001;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 0.0006,
                                () =>{
                                    resolution = 0.0000001;
                                    // From this range on, both the percentage and the count rise,
                                    // to 3.5 percent and 10 counts.
                                    error = measurmentValue * 3.5 / 100 + 10 * resolution;
                                }
                            },
                            {
                                x => x < 4,
                                () =>
                                {
                                    // This range covers everything from 0.0006 up to 4 with one
                                    // resolution. Example: reading 0.001 gives error 0.001 × 0.05
                                    // + 10 × 0.000001 = 0.00006.
                                    resolution = 0.000001;
                                    error = measurmentValue * 5 / 100 + 10 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
            // The tail is the same as in the other methods: the uniform-distribution sigmas, then
            // the raw values.
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;
            return uncertaintyOfMeasurementResult;
        }
        /// <summary>
        /// Supports clamp AC current in three ranges and frequency in one, and throws
        /// NotImplementedException for every other function.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP3kR(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                    {
                        // The clamp current limits are 30, 300 and 3000, and each step up raises
                        // the resolution tenfold. Every range uses 3 percent, with 8 counts in the
                        // lowest range and 5 counts above it.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 30,
                                () => {
                                    resolution =  0.01;
                                    // Example: reading 25 gives resolution 0.01 and error 25 ×
                                    // 0.03 + 8 × 0.01 = 0.75 + 0.08 = 0.83.
                                    error = measurmentValue * 3 / 100 + 8 * resolution;
                                }
                            },
                            {
                                x => x < 300,
                                () =>{
                                    resolution =  0.1;
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            },
                            {
                                x => x < 3000,
                                () =>{
                                    resolution = 1;
                                    // Example: reading 1000 gives resolution 1 and error 1000 ×
                                    // 0.03 + 5 = 35. A reading of 3000 or more throws.
                                    error = measurmentValue * 3 / 100 + 5 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                case MeasurementFunction.MeasureFrequency:
                    {
                        // There is a single frequency range below 400, so higher readings throw
                        // from First.
                        Dictionary<Func<double, bool>, Action> pairs = new Dictionary<Func<double, bool>, Action>()
                        {
                            {
                                x => x < 400,
                                () => {
                                    resolution = 0.1;
                                    // Example: reading 50 gives error 50 × 0.005 + 5 × 0.1 = 0.25
                                    // + 0.5 = 0.75.
                                    error = measurmentValue * 0.5 / 100 + 5 * resolution;
                                }
                            }
                        };

                        pairs.First(sw => sw.Key(measurmentValue)).Value();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
            // The same conversion as in every other method, so a change to how the sigmas are
            // derived must be repeated in each method.
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;
            return uncertaintyOfMeasurementResult;
        }
    }
}
