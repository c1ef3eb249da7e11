/*
 * Turns one meter reading into an error limit and two standard uncertainties, with one method for
 * each of two meter families. Each method switches on the measurement function and builds a table
 * that pairs range tests with actions. It runs the action of the first range the reading passes,
 * and that action writes the resolution and error limit into local variables it captures. After
 * the switch, both values are scaled to standard uncertainties and stored, along with the raw
 * values, in a new UncertaintyOfMeasurementResult. The methods keep no shared state and rebuild
 * their tables on every call, so call order does not matter.
 */
using System;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// Represents claculating unncertainties of measurement. If we need claculate value uncertainty of measurement we will add method to 
    /// meter specific types i.e to Pv.cs
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Calculate values of uncertainty of measurement CMP1015 PV(Q1015)
        /// </summary>
        /// <param name="measurmentValue">value of measurment</param>
        /// <param name="measurementFunction">Measurement function</param>
        /// <returns>Result of calculation containing values of uncertainty of measurement</returns>
        public static UncertaintyOfMeasurementResult UncertaintyCMP1015PV(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // One result is filled per call; every switch branch that does not throw overwrites
            // both NaN starters below before they are read.
            var uncertaintyOfMeasurement = new UncertaintyOfMeasurementResult();
            // Holds the error limit in the reading's own units. It is made of a percent of the
            // reading plus a number of display digits, and each digit is worth the range's
            // resolution.
            var intrinsicError = double.NaN;
            // Holds the size of one last display digit on the matched range. It sets the digit
            // term of intrinsicError and is also the input to SigmaWx after the switch.
            var resolution = double.NaN;
            // Each measurement function has its own table of ranges. A reading picks the first
            // range whose test it passes, and that range fixes the resolution (one display digit)
            // and the intrinsic error as percent of reading plus a count of digits.
            switch (measurementFunction)
            {
                // AC voltage uses 1.2 percent on all four ranges, so stepping up a range only
                // changes the digit term. Example: a 59.99 reading gives 0.71988 + 5 * 0.01 =
                // 0.76988.
                case MeasurementFunction.MeasureVoltageAc:
                    // The range tests only give upper bounds, so a range is chosen by the order in
                    // which the entries are listed. The smallest range must stay first, or a
                    // larger range would also claim small readings. Zero and negative readings
                    // fall into the first range. A reading above the last bound matches nothing,
                    // and First() then throws InvalidOperationException. NaN fails every
                    // comparison and throws the same way.
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 6.0, () =>
                            {
                                // The actions take no arguments and return nothing. The only way
                                // their result reaches the code after the switch is through the
                                // captured resolution and intrinsicError locals.
                                resolution = 0.001;
                                // Worked example: a 3.000 reading gives 3.000 * 1.2 / 100 + 5 *
                                // 0.001 = 0.036 + 0.005 = 0.041.
                                intrinsicError = measurmentValue * 1.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 60.0, () =>
                            {
                                // A reading of exactly 6.0 fails x < 6.0 and is taken here, so
                                // each boundary value belongs to the range above it.
                                resolution = 0.01;
                                intrinsicError = measurmentValue * 1.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 600.0, () =>
                            {
                                resolution = 0.1;
                                // Worked example: a 230 reading gives 2.76 + 5 * 0.1 = 3.26.
                                intrinsicError = measurmentValue * 1.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x <= 1000.0, () =>
                            {
                                // This is the only AC entry with an inclusive bound. A reading of
                                // exactly 1000 gives 12 + 5 = 17, while anything above 1000
                                // matches no entry.
                                resolution = 1.0;
                                intrinsicError = measurmentValue * 1.2 / 100 + 5.0 * resolution;
                            }
                        },
                        
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    // The chosen action has already run inside the expression above, so the case
                    // only has to leave the switch here.
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    // The dictionary is used only as a list of pairs. Its lambda keys are never
                    // looked up, because Where calls each one on the reading in enumeration order
                    // and First stops at the first that returns true.
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 0.6, () =>
                            {
                                // The lowest DC range is the only one with 8 digits. Example: a
                                // 0.5 reading gives 0.004 + 8 * 0.0001 = 0.0048.
                                resolution = 0.0001;
                                intrinsicError = measurmentValue * 0.8 / 100 + 8.0 * resolution;
                            }
                        },
                        { x => x < 6.0, () =>
                            {
                                resolution = 0.001;
                                // The two middle DC ranges drop to 0.5 percent. Example: a 5.0
                                // reading gives 0.025 + 0.005 = 0.030.
                                intrinsicError = measurmentValue * 0.5 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 60.0, () =>
                            {
                                resolution = 0.01;
                                intrinsicError = measurmentValue * 0.5 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 600.0, () =>
                            {
                                resolution = 0.1;
                                // From 60 upward the percent goes back to 0.8. Example: a 100
                                // reading gives 0.8 + 0.5 = 1.3.
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x <= 1500.0, () =>
                            {
                                // The upper bound of 1500 is inclusive, so 1500 gives 12 + 5 = 17,
                                // and readings above it throw.
                                resolution = 1.0;
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // The DC clamp current table has three ranges, all at 2 percent plus 5 digits. Its
                // last bound is exclusive, so a reading of exactly 1000 matches nothing and
                // throws.
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 60.0, () =>
                            {
                                resolution = 0.01;
                                // Example: a 10.0 reading gives 0.2 + 5 * 0.01 = 0.25.
                                intrinsicError = measurmentValue * 2.0 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 600.0, () =>
                            {
                                resolution = 0.1;
                                intrinsicError = measurmentValue * 2.0 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 1000.0, () =>
                            {
                                resolution = 1.0;
                                // Example: a 900 reading gives 18 + 5 = 23.
                                intrinsicError = measurmentValue * 2.0 / 100 + 5.0 * resolution;
                            }
                        },
                        
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // High DC voltage has a single range. Any reading below 3000, including zero and
                // negative readings, uses resolution 1, and 3000 or more throws.
                case MeasurementFunction.MeasureHighVoltageDC:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 3000.0, () =>
                            {
                                resolution = 1.0;
                                // Example: a 2500 reading gives 12.5 + 5 = 17.5.
                                intrinsicError = measurmentValue * 0.5 / 100 + 5.0 * resolution;
                            }
                        },
                        
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // The AC clamp table has the same bounds and resolutions as the DC clamp table,
                // but uses 2.5 percent instead of 2.
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 60.0, () =>
                            {
                                resolution = 0.01;
                                intrinsicError = measurmentValue * 2.5 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 600.0, () =>
                            {
                                resolution = 0.1;
                                // Example: a 100 reading gives 2.5 + 0.5 = 3.0.
                                intrinsicError = measurmentValue * 2.5 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 1000.0, () =>
                            {
                                resolution = 1.0;
                                intrinsicError = measurmentValue * 2.5 / 100 + 5.0 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // The resistance ranges step up tenfold from 600 to 60e6. The bounds are written
                // as products of 1000, and each step raises the resolution tenfold.
                case MeasurementFunction.MeasureResistance:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 600.0, () =>
                            {
                                resolution = 0.1;
                                // Only the lowest resistance range uses 1 percent plus 10 digits.
                                // Example: a 500 reading gives 5 + 10 * 0.1 = 6.
                                intrinsicError = measurmentValue * 1.0 / 100 + 10.0 * resolution;
                            }
                        },
                        { x => x < 6.0 * 1000.0, () =>
                            {
                                resolution = 1.0;
                                // Example: a 1000 reading gives 8 + 5 * 1 = 13.
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 60.0 * 1000.0, () =>
                            {
                                resolution = 10.0;
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 600.0 * 1000.0, () =>
                            {
                                resolution = 100.0;
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0 * 1000.0 * 1000.0, () =>
                            {
                                resolution = 1000.0;
                                // Example: a 1e6 reading gives 8000 + 5 * 1000 = 13000, so the
                                // digit term is a large share on this range.
                                intrinsicError = measurmentValue * 0.8 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 60.0 * 1000.0 * 1000.0, () =>
                            {
                                // The top resistance range switches to 2.5 % plus 10 digits. With
                                // resolution 10000, a 10e6 reading gives 250000 + 100000 = 350000.
                                resolution = 10000;
                                intrinsicError = measurmentValue * 2.5/ 100 + 10.0 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    // Resistance readings of 60e6 or more match no entry and throw.
                    break;
                // The capacity bounds are compared directly as small doubles, such as 0.06e-6. A
                // reading passed on a different scale would select a different range or throw.
                case MeasurementFunction.MeasureCapacity:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 0.06e-6, () =>
                            {
                                resolution = 0.01e-9;
                                // Worked example: a 0.05e-6 reading gives 1.5e-9 + 20 * 0.01e-9 =
                                // 1.7e-9.
                                intrinsicError = measurmentValue * 3.0 / 100 + 20.0 * resolution;
                            }
                        },
                        { x => x < 0.6e-6, () =>
                            {
                                resolution = 0.1e-9;
                                // Example: a 0.5e-6 reading gives 15e-9 + 8 * 0.1e-9 = 15.8e-9.
                                intrinsicError = measurmentValue * 3.0 / 100 + 8.0 * resolution;
                            }
                        },
                        { x => x < 6.0e-6, () =>
                            {
                                resolution = 1.0e-9;
                                intrinsicError = measurmentValue * 3.0 / 100 + 8.0 * resolution;
                            }
                        },
                        { x => x < 0.06e-3, () =>
                            {
                                resolution = 0.01e-6;
                                // The bound 0.06e-3 equals 60e-6, so this entry follows on from
                                // 6.0e-6 in ascending order. Example: a 30e-6 reading gives 0.9e-6
                                // + 0.08e-6 = 0.98e-6.
                                intrinsicError = measurmentValue * 3.0 / 100 + 8.0 * resolution;
                            }
                        },
                        { x => x < 0.6e-3, () =>
                            {
                                resolution = 0.1e-6;
                                intrinsicError = measurmentValue * 3.0 / 100 + 8.0 * resolution;
                            }
                        },
                        { x => x < 6.0e-3, () =>
                            {
                                resolution = 1.0e-6;
                                // The top capacity range uses 3.5 percent plus 20 digits. Example:
                                // a 5e-3 reading gives 0.175e-3 + 0.02e-3 = 0.195e-3.
                                intrinsicError = measurmentValue * 3.5 / 100 + 20.0 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    // Capacity readings of 6e-3 or more throw.
                    break;
                // Frequency has seven ranges, all at 0.2 percent plus 5 digits. The bounds go 6e1
                // through 6e6, and then 1e7.
                case MeasurementFunction.MeasureFrequency:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        { x => x < 6.0e1, () =>
                            {
                                resolution = 0.01;
                                // Example: a 50 reading gives 0.1 + 5 * 0.01 = 0.15.
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0e2, () =>
                            {
                                resolution = 0.1;
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0e3, () =>
                            {
                                resolution = 1.0;
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0e4, () =>
                            {
                                resolution = 10.0;
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0e5, () =>
                            {
                                resolution = 100.0;
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 6.0e6, () =>
                            {
                                resolution = 1000.0;
                                // Example: a 1e6 reading gives 2000 + 5000 = 7000.
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                        { x => x < 1.0e7, () =>
                            {
                                resolution = 10000.0;
                                // Example: an 8e6 reading gives 16000 + 50000 = 66000, so the
                                // digit term dominates on this range.
                                intrinsicError = measurmentValue * 0.2 / 100 + 5.0 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    // Frequency readings of 1e7 or more throw.
                    break;
                default:
                    // Functions with no table here are rejected rather than returned as NaN
                    // results.
                    throw new NotImplementedException();
            }
            // Both values are rectangular-distribution standard uncertainties. The error limit is
            // divided by sqrt(3), and the resolution is treated as a ±half-digit interval, giving
            // resolution / (2 * sqrt(3)). Example for 230 V AC: 3.26 / 1.732 = 1.882, and 0.1 /
            // 3.464 = 0.0289.
            uncertaintyOfMeasurement.SigmaWw = intrinsicError / Math.Sqrt(3.0);
            // Example: a resolution of 0.001 gives 0.001 / 3.464 = 0.000289.
            uncertaintyOfMeasurement.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            // The raw resolution and error limit are kept next to the standard uncertainties, so
            // callers can see which range was applied.
            uncertaintyOfMeasurement.ResolutionOnRange = resolution;
            uncertaintyOfMeasurement.IntrinsicError = intrinsicError;
            return uncertaintyOfMeasurement;
        }

        /// <summary>
        /// Calculate values of uncertainty of measurement MIC2511 (Q1411)| MIC2511BT (Q1431)
        /// </summary>
        /// <param name="measurmentValue">value of measurment</param>
        /// <param name="measurementFunction">Measurement function</param>
        /// <returns>Result of calculation containing values of uncertainty of measurement</returns>
        public static UncertaintyOfMeasurementResult UncertaintyMIC2511(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // These start as NaN. The matched range action sets error and resolution, while range
            // is never assigned and is returned as NaN.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            // Each call creates and returns its own result object, and nothing else holds a
            // reference to it.
            var uncertaintyOfMeasurement = new UncertaintyOfMeasurementResult();
            switch (measurementFunction)
            {
                // Unlike the CMP1015 tables, each entry here has a lower bound as well. A reading
                // below the first lower bound therefore throws instead of falling into the lowest
                // range. For this function, values under 1 throw.
                case MeasurementFunction.MeasureEsdIsulationResistance:
                    // In this table each entry owns its lower bound and excludes its upper bound,
                    // so every reading from 1 to below 1.5e9 passes exactly one entry.
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        {x => x >= 1d && x < 50d, () =>
                            {
                                resolution = 0.001;
                                // Example: a 10 reading gives 0.2 + 5 * 0.001 = 0.205.
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 50d && x < 500d, () =>
                            {
                                resolution = 0.01;
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 500d && x < 999.9999, () =>
                            {
                                resolution = 0.1;
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 999.9999 && x < 9999.9999, () =>
                            {
                                resolution = 1;
                                // From 999.9999 upward the error grows to 5 percent plus 10
                                // digits. Example: a 5000 reading gives 250 + 10 = 260.
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 9999.9999 && x < 99999.9999, () =>
                            {
                                resolution = 10;
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 99999.9999 && x < 999999.999, () =>
                            {
                                resolution = 100;
                                // This range uses 10 percent plus 5 digits. Example: a 500000
                                // reading gives 50000 + 500 = 50500.
                                error = measurmentValue * 10 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 999999.999 && x < 500000000, () =>
                            {
                                resolution = 1000;
                                // Example: a 1e7 reading gives 2e6 + 10 * 1000 = 2010000.
                                error = measurmentValue * 20 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 500000000 && x < 1500000000, () =>
                            {
                                resolution = 1000;
                                // The last range keeps resolution 1000 but raises the percent to
                                // 30. Readings of 1.5e9 or above throw.
                                error = measurmentValue * 30 / 100 + 10 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // This table matches the ESD table except that the first lower bound is 0. Zero is
                // accepted here, giving an error of 5 * 0.001 = 0.005, while negative readings
                // still throw.
                case MeasurementFunction.MeasureIsulationResistance:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        {x => x >= 0d && x < 50d, () =>
                            {
                                resolution = 0.001;
                                // Example: a 0 reading gives 0 + 0.005 = 0.005, and a 20 reading
                                // gives 0.4 + 0.005 = 0.405.
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 50d && x < 500d, () =>
                            {
                                resolution = 0.01;
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 500d && x < 999.9999, () =>
                            {
                                resolution = 0.1;
                                error = measurmentValue * 2 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 999.9999 && x < 9999.9999, () =>
                            {
                                resolution = 1;
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 9999.9999 && x < 99999.9999, () =>
                            {
                                resolution = 10;
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 99999.9999 && x < 999999.999, () =>
                            {
                                resolution = 100;
                                error = measurmentValue * 10 / 100 + 5 * resolution;
                            }
                        },
                        {x => x >= 999999.999 && x < 500000000, () =>
                            {
                                resolution = 1000;
                                error = measurmentValue * 20 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 500000000 && x < 1500000000, () =>
                            {
                                resolution = 1000;
                                error = measurmentValue * 30 / 100 + 10 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // A reading of exactly 20 passes both the first entry (<= 20) and the second (>=
                // 20). Which action runs depends on which entry First() reaches first.
                case MeasurementFunction.MeasureResistance:
                    // A reading outside the 4 to 99.9999 span of the two entries matches no entry
                    // here and throws.
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        {x => x >= 4.0000 && x <= 20.0000, () =>
                            {
                                resolution = 0.0001;
                                // Example: a 10 reading gives 0.2 + 10 * 0.0001 = 0.201.
                                error = measurmentValue * 2 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 20d && x < 99.9999, () =>
                            {
                                resolution = 0.00001;
                                // Example: a 50 reading gives 1 + 10 * 0.00001 = 1.0001.
                                error = measurmentValue * 2 / 100 + 10 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                // The three continuity entries cover 4 up to below 99.99. The values 4.5999 and
                // 20.0 each pass two entries, so the earlier entry in the listed order takes them.
                case MeasurementFunction.MeasureContinousResistance:
                    new System.Collections.Generic.Dictionary<Func<double, bool>, System.Action>()
                    {
                        {x => x >= 4.0000 && x <= 4.5999, () =>
                            {
                                resolution = 0.0001;
                                // Example: a 4.2 reading gives 0.084 + 10 * 0.0001 = 0.085.
                                error = measurmentValue * 2 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 4.5999 && x <= 20.0000, () =>
                            {
                                resolution = 0.01;
                                // The middle continuity range uses 5 percent and resolution 0.01.
                                // Example: a 10 reading gives 0.5 + 0.1 = 0.6.
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                        {x => x >= 20.00 && x < 99.99, () =>
                            {
                                resolution = 0.0001;
                                // Example: a 50 reading gives 2.5 + 10 * 0.0001 = 2.501.
                                error = measurmentValue * 5 / 100 + 10 * resolution;
                            }
                        },
                    }.Where(sw => sw.Key(measurmentValue)).First().Value();
                    break;
                default:
                    // Of the functions the CMP1015 method handles, only MeasureResistance has a
                    // table here. Every other function, such as the voltage functions, ends here
                    // with an exception.
                    throw new NotImplementedException(); 
            }
            // The NaN case is checked explicitly so SigmaWx carries NaN forward rather than being
            // computed from it.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurement.SigmaWx = double.NaN;
            }
            else
            {
                // Example: a resolution of 0.001 gives 0.001 / 3.464 = 0.000289.
                uncertaintyOfMeasurement.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            }
            // The same sqrt(3) divisor as in the CMP1015 method. Example: error 0.5 gives 0.2887.
            uncertaintyOfMeasurement.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurement.Range = range;
            // The resolution and error limit are stored raw as well as scaled, so a caller can
            // show the matched range's digit size and error limit.
            uncertaintyOfMeasurement.ResolutionOnRange = resolution;
            uncertaintyOfMeasurement.IntrinsicError = error;
            
            return uncertaintyOfMeasurement;
        }
    }
}
