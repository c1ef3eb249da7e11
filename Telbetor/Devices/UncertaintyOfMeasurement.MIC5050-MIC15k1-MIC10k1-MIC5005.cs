/*
 * Computes measurement-uncertainty figures for four instrument variants from one reading and the
 * function it was taken with. Each method switches on the function, then picks a range band by
 * testing the reading against a table of predicate–action pairs; the first predicate that matches
 * runs its action, which sets the intrinsic error, resolution and range ceiling in shared locals.
 * A common tail turns resolution and error into two standard uncertainties and copies all five
 * values into a new result object. A reading outside every band, or a function that a variant does
 * not list, ends in an exception instead of a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices;
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Handles the unknown, insulation-resistance and continuity-resistance functions; the band
        /// is chosen from the reading itself, so the same function can yield different resolutions
        /// and ranges for different readings.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC5050(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
            // The NaN starting values satisfy definite assignment, because the bands assign these
            // locals only inside lambdas; every path that leaves them unset throws before they are
            // read.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            switch (measurementFunction)
            {

                // Error is 2% of the reading plus a fixed term scaled by the band, with resolution
                // fixed at 0.05; for example, a reading of 50 falls in the second band, giving
                // error 50 * 0.02 + 0.05 = 1.05 and range 100.
                case MeasurementFunction.UnknowFunction:
                    // First enumerates the pairs, calls each key with the reading and invokes the
                    // action of the first key that returns true; if no key matches, as for a
                    // reading of 200 or more here, First throws InvalidOperationException and
                    // nothing is returned.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { x => x < 20, () => { error = measurmentValue * 0.02 + 0.05 * 0.2; resolution = 0.05; range = 20; } },
                        { x => 20 <= x && x < 100, () => { error = measurmentValue * 0.02 + 0.05 * 1.0; resolution = 0.05; range = 100; }},
                        { x => 100 <= x && measurmentValue < 200, () => { error = measurmentValue * 0.02 + 0.05 * 2.0; resolution = 0.05; range = 200; }}
                    }.First(x => x.Key(measurmentValue)).Value();
                    break;

                // Bands cover readings strictly above 0 up to just below 20000, so a reading of 0,
                // a negative reading or one of 20000 or more matches nothing; for example, a
                // reading of 10 gives error 10 * 0.30 + 0.010 = 3.01, resolution 0.01 and range
                // 20.
                case MeasurementFunction.MeasureIsulationResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { x =>  0 < x && x < 2, () => { error = measurmentValue * 0.30 + 0.001; resolution = 0.001; range = 2; }},
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; } },
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }}
                    }.First(x => x.Key(measurmentValue)).Value();
                    break;

                // Error is 5% of the reading plus one resolution step; for example, a reading of
                // 150 gives error 150 * 0.05 + 1.0 = 8.5, resolution 1 and range 200, and readings
                // of 2000 or more match no band.
                case MeasurementFunction.MeasureContinousResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { x => x < 20, () => { error = measurmentValue * 0.05 + 0.1; resolution = 0.1; range = 20; } },
                        { x => 20 <= x && x < 200, () => { error = measurmentValue * 0.05 + 1.0; resolution = 1; range = 200; } },
                        { x => 200 <= x && x < 2000, () => { error = measurmentValue * 0.05 + 10; resolution = 10; range = 2000; } }
                    }.First(x => x.Key(measurmentValue)).Value();
                    break;

                // Any function without its own case lands here, so callers must only pass
                // functions this variant handles.
                default: throw new NotImplementedException();
            }

            // Dividing by 2√3 gives the standard deviation of a uniform spread of width equal to
            // one resolution step; with resolution 0.05 this is about 0.0144.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // Dividing by √3 gives the standard deviation of a uniform spread of half-width equal
            // to the intrinsic error; an error of 1.05 gives about 0.606.
            result.SigmaWw = error / Math.Sqrt(3);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        /// <summary>
        /// Handles only the unknown and insulation-resistance functions, using the same bands and
        /// formulas as UncertaintyMIC5050 for those two.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC15k1(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            // MeasureContinousResistance has no case in this switch and therefore reaches the
            // default and throws.
            switch (measurementFunction)
            {
                case MeasurementFunction.UnknowFunction:
                    new Dictionary<Func<double, bool>, Action>
                       {
                        { x => x < 20, () => { error = measurmentValue * 0.02 + 0.05 * 0.2; resolution = 0.05; range = 20; } },
                        { x => 20 <= x && x < 100, () => { error = measurmentValue * 0.02 + 0.05 * 1.0; resolution = 0.05; range = 100; }},
                        { x => 100 <= x && measurmentValue < 200, () => { error = measurmentValue * 0.02 + 0.05 * 2.0; resolution = 0.05; range = 200; }}
                        }.First(x => x.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureIsulationResistance:
                    new Dictionary<Func<double, bool>, Action>
                      {
                        { x =>  0 < x && x < 2, () => { error = measurmentValue * 0.30 + 0.001; resolution = 0.001; range = 2; }},
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; } },
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }}
                      }.First(x => x.Key(measurmentValue)).Value();
                    break;

                default: throw new NotImplementedException();
            }
            // With a reading of 10 on insulation resistance, SigmaWx is 0.01 / 3.464 ≈ 0.00289 and
            // SigmaWw is 3.01 / 1.732 ≈ 1.738.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            result.SigmaWw = error / Math.Sqrt(3);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        /// <summary>
        /// Handles the same three functions with the same bands and formulas as UncertaintyMIC5050,
        /// so equal inputs give equal results from both methods.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC10k1(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {

                case MeasurementFunction.UnknowFunction:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { x => x < 20, () => { error = measurmentValue * 0.02 + 0.05 * 0.2; resolution = 0.05; range = 20; } },
                        { x => 20 <= x && x < 100, () => { error = measurmentValue * 0.02 + 0.05 * 1.0; resolution = 0.05; range = 100; }},
                        { x => 100 <= x && measurmentValue < 200, () => { error = measurmentValue * 0.02 + 0.05 * 2.0; resolution = 0.05; range = 200; }}
                    }.First(x => x.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureIsulationResistance:
                    new Dictionary<Func<double, bool>, Action>
                      {
                        { x =>  0 < x && x < 2, () => { error = measurmentValue * 0.30 + 0.001; resolution = 0.001; range = 2; }},
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; } },
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }}
                      }.First(x => x.Key(measurmentValue)).Value();
                    break;

                // For a reading of 5, the first band gives error 5 * 0.05 + 0.1 = 0.35, resolution
                // 0.1 and range 20.
                case MeasurementFunction.MeasureContinousResistance:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { x => x < 20, () => { error = measurmentValue * 0.05 + 0.1; resolution = 0.1; range = 20; } },
                        { x => 20 <= x && x < 200, () => { error = measurmentValue * 0.05 + 1.0; resolution = 1; range = 200; } },
                        { x => 200 <= x && x < 2000, () => { error = measurmentValue * 0.05 + 10; resolution = 10; range = 2000; } }
                    }.First(x => x.Key(measurmentValue)).Value();
                    break;

                default: throw new NotImplementedException();
            }
            // With the continuity reading of 150, SigmaWx is 1 / 3.464 ≈ 0.289 and SigmaWw is 8.5
            // / 1.732 ≈ 4.907.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            result.SigmaWw = error / Math.Sqrt(3);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        /// <summary>
        /// Like UncertaintyMIC15k1, this variant handles only the unknown and insulation-resistance
        /// functions with the bands shared by the other methods.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC5005(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                // A reading below 20 falls in the first band; for example, 10 gives error 10 *
                // 0.02 + 0.05 * 0.2 = 0.21 and range 20.
                case MeasurementFunction.UnknowFunction:
                    new Dictionary<Func<double, bool>, Action>
                     {
                        { x => x < 20, () => { error = measurmentValue * 0.02 + 0.05 * 0.2; resolution = 0.05; range = 20; } },
                        { x => 20 <= x && x < 100, () => { error = measurmentValue * 0.02 + 0.05 * 1.0; resolution = 0.05; range = 100; }},
                        { x => 100 <= x && measurmentValue < 200, () => { error = measurmentValue * 0.02 + 0.05 * 2.0; resolution = 0.05; range = 200; }}
                     }.First(x => x.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureIsulationResistance:
                    new Dictionary<Func<double, bool>, Action>
                      {
                        { x =>  0 < x && x < 2, () => { error = measurmentValue * 0.30 + 0.001; resolution = 0.001; range = 2; }},
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; } },
                        { x =>  2 <= x && x < 20, () => { error = measurmentValue * 0.30 + 0.010; resolution = 0.01; range = 20; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  20 <= x && x < 200, () => { error = measurmentValue * 0.50 + 0.10; resolution = 0.1; range = 200; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  200 <= x && x < 2000, () => { error = measurmentValue * 0.10 + 1; resolution = 1; range = 2000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }},
                        { x =>  2000 <= x && x < 20000, () => { error = measurmentValue * 0.10 + 10; resolution = 10; range = 20000; }}
                      }.First(x => x.Key(measurmentValue)).Value();
                    break;


                // Continuity resistance and every other unlisted function throw
                // NotImplementedException here.
                default: throw new NotImplementedException();
            }

            // The result carries both raw inputs (range, resolution, intrinsic error) and the
            // derived standard uncertainties, so callers can combine the sigmas themselves.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            result.SigmaWw = error / Math.Sqrt(3);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }


    }
