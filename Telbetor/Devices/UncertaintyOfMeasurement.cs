/*
 * Looks up, for one numeric value and a MeasurementFunction, an intrinsic error, resolution and
 * range from fixed per-function tables, then turns them into uncertainty components on a new
 * UncertaintyOfMeasurementResult. Every method follows the same path: a switch picks the table,
 * and a Dictionary of predicate-to-action pairs is built on each call. First runs the action of
 * the first entry whose predicate accepts the value, and that action writes three locals that the
 * lambdas capture. The methods share no state. A selector outside a switch throws
 * NotImplementedException, and a value no predicate accepts, including NaN, makes First throw
 * InvalidOperationException.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        #region MMR640
        /// <summary>
        /// Handles only MeasureResistance. Resolution is divided by 2√3, the standard deviation of
        /// a rectangular distribution one resolution step wide, and error by √3, the same for a
        /// half-width of error. Trace for 0.3: the first entry accepts it, so error = 0.03·0.3 +
        /// 2e-4·0.4 = 0.00908, resolution 0.0001 and range 0.4, giving SigmaWw ≈ 0.005242 and
        /// SigmaWx ≈ 2.887e-5.
        /// </summary>
        public static Measurements.UncertaintyOfMeasurementResult UncertaintyMMR640(double measurmentValue,
                MeasurementFunction measurementFunction)
        {
            // The actions read value while the predicates are handed measurmentValue; both hold
            // the same number.
            double value = measurmentValue;
            Measurements.UncertaintyOfMeasurementResult result = new Measurements.UncertaintyOfMeasurementResult();
            // These NaN starting values are always overwritten by the selected action, because
            // every action in this method sets all three. If nothing matches, First throws before
            // any result field is written.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            // Only one case is handled, and every other MeasurementFunction reaches the default
            // and throws.
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureResistance:
                    // First walks the entries in the Dictionary's enumeration order, which for a
                    // dictionary filled only by its initializer follows the order written here,
                    // and stops at the first true predicate. Later entries that start at 0
                    // therefore only see values above every earlier bound. Traces: 1.5 passes the
                    // 0.4 and 0.8 bounds to the 0–2 entry (error 0.0604), 2.5 lands in the 0.04–4
                    // entry, 10 reaches 0–20 (error 0.908) and 1000 reaches 0–2000 (error 112.2).
                    // Anything above 2000 or below 0 matches nothing.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0 <= x     && x     <= 400.0 * 0.001,
                                ()    => { error = 3.0000E-02 * value + 2.0000E-04 * 400 * 0.001; resolution = 0.0001; range = 0.4; }
                            },
                            {
                                x     => 0.4 <= x     && x     <= 2 * 0.4,
                                ()    => { error = 3.0000E-02 * value + 2.0000E-04 * 2 * 0.4; resolution = 0.0001; range = 2 * 0.4; }
                            },
                            {
                                x     => 0.0 <= x &&     x     <= 2.0,
                                ()    => { error = 4.0000E-02 * value + 2.0000E-04 * 2; resolution = 0.0002; range = 2; }
                            },
                            {
                                x     => 2 <= x & x <= 500 * 0.002,
                                ()    => { error = 4.0000E-02 * value + 2.0000E-04 * 500 * 0.002; resolution = 0.0002; range = 500 * 0.002; }
                            },
                            {
                                x     => 0.0 <= x &&   x     <= 20 * 0.002,
                                ()    => {error = 7.0000E-02 * value + 4.0000E-04 * 20 * 0.002; resolution = 0.0004 ; range = 20 * 0.002; }
                            },
                            {
                                x     => 20 * 0.002 <= x && x   <= 2000 * 0.002,
                                ()    => {error = 7.0000E-02 * value + 4.0000E-04 * 2000 * 0.002; resolution = 0.0002 ; range = 2000 * 0.002; }
                            },
                            {
                                x     => 0.0 <= x &&   x     <= 20,
                                ()    => { error = 9.0000E-02 * value + 4.0000E-04 * 20; resolution = 0.0004; range = 20; }
                            },
                            {
                                x     => 20 <= x && x     <= 200,
                                ()    => { error = 9.0000E-02 * value + 4.0000E-04 * 200; resolution = 0.0002; range = 200; }
                            },
                            {
                                x     => 0 <= x && x     <= 2000,
                                ()    => { error = 1.1000E-01 * value + 1.1000E-03 * 2000; resolution = 0.001; range = 2000; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    // After break, control goes to the shared result assignment below.
                    break;
                // Also reached for any enum value added later without its own case here.
                default:
                    throw new NotImplementedException();
            }

            // Same as resolution / 2 / √3 used elsewhere in this class. For a resolution of 0.0002
            // it gives 0.0002 / 3.464 ≈ 5.77e-5.
            result.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            // This method divides error by √3. The methods for the last two tables in this class
            // divide it by 2 instead.
            result.SigmaWw = error / Math.Sqrt(3.0);
            // The raw row values are stored next to the derived sigmas, so the chosen row can be
            // read back from the result.
            result.IntrinsicError = error;
            result.ResolutionOnRange = resolution;
            result.Range = range;
            return result;
        }
        #endregion
        #region R-N1PS
        /// <summary>
        /// Handles only GenerateResistance. The first six entries together cover every value from 0
        /// to 20000, so First stops within them for each such value. Anything below 0, above 20000
        /// or NaN matches no entry and First throws InvalidOperationException. Only SigmaWw is set
        /// among the sigmas here, so SigmaWx keeps whatever value the result object has after
        /// construction.
        /// </summary>
        public static Measurements.UncertaintyOfMeasurementResult UncertaintyOfRN1PS(double measurmentValue,
                MeasurementFunction measurementFunction)
        {
            double value = measurmentValue;
            Measurements.UncertaintyOfMeasurementResult result = new Measurements.UncertaintyOfMeasurementResult();
            // Each action below assigns all three of these, so none stays NaN once First has run
            // an action.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            // Any selector other than GenerateResistance throws NotImplementedException.
            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateResistance:
                    // Traces: 10 goes to the 0–20 entry, error = 0.04·10 + 1.3e-4·20 = 0.4026. 150
                    // goes to 20–200, error = 0.04·150 + 0.026 = 6.026. 1000 fails the 0–20,
                    // 20–200 and 0–200 tests and takes 200–2000, error = 0.09·1000 + 0.26 = 90.26.
                    // 5000 reaches 2000–20000, error = 0.05·5000 + 1.5e-3·20000 = 280, resolution
                    // 0.01.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0 <= x && x     <= 20,
                                ()    => { error = 4.0000E-02 * value + 1.3000E-04 * 20; resolution = 0.0001; range = 20; }
                            },
                            {
                                x     => 20 <= x && x     <= 200,
                                ()    => { error = 4.0000E-02 * value + 1.3000E-04 * 200; resolution = 0.0001; range = 200; }
                            },
                            {
                                x     => 0 <= x && x     <= 200,
                                ()    => { error = 9.0000E-02 * value + 1.3000E-04 * 200; resolution = 0.001; range = 200; }
                            },
                            {
                                x     => 200 <= x && x     <= 2000,
                                ()    => { error = 9.0000E-02 * value + 1.3000E-04 * 2000; resolution = 0.001; range = 2000; }
                            },
                            {
                                x     => 0 <= x && x     <= 2000,
                                ()    => { error = 5.0000E-02 * value + 1.5000E-03 * 2000; resolution = 0.001; range = 2000; }
                            },
                            {
                                x     => 2000 <= x && x     <= 20000,
                                ()    => { error = 5.0000E-02 * value + 1.5000E-03 * 20000; resolution = 0.01; range = 20000; }
                            },
                            {
                                x     => 0 <= x && x     <= 8.0000E-2,
                                ()    => { error = 2.5000E-01 * value + 6.0000E-04 * 8.0000E-2; resolution = 0.0001; range = 8.0000E-2; }
                            },
                            {
                                x     => 8.0000E-2 <= x && x     <= 1.2800E-1,
                                ()    => { error = 2.5000E-01 * value + 6.0000E-04 * 1.2800E-1; resolution = 0.0001; range = 1.2800E-1; }
                            },
                            {
                                x     => 1.2800E-1 <= x && x     <= 2,
                                ()    => { error = 5.0000E-01 * value + 6.0000E-04 * 2; resolution = 0.001; range = 2; }
                            },
                            {
                                x     => 2 <= x && x     <= 20,
                                ()    => {  error = 5.0000E-02 * value + 1.6000E-03 * 20; resolution = 0.001; range = 2; }
                            },
                            {
                                x     => 20 <= x && x     <= 200,
                                ()    => { error = 5.1000E-02 * value + 1.6000E-03 * 200; resolution = 0.01; range = 200; }
                            },
                            {
                                x     => 200 <= x && x     <= 2000,
                                ()    => { error = 5.1000E-02 * value + 1.6000E-03 * 2000; resolution = 0.1; range = 2000; }
                            },
                            {
                                x     => 0 <= x && x     <= 2000,
                                ()    => { error = 1.0000E-01 * value + 1.0000E-02 * 2000; resolution = 0.01; range = 2000; }
                            },
                            {
                                x     => 2000 <= x && x     <= 20000,
                                ()    => { error = 1.0000E-01 * value + 1.0000E-03 * 20000; resolution = 0.1; range = 20000; }
                            },
                            {
                                x     => 0 <= x && x     <= 0.25,
                                ()    => { error =7.0000E-01 * value + 4.0000E-04 * 0.25 ; resolution = 0.0001; range = 0.25 ; }
                            },
                            {
                                x     => 0.25 <= x && x     <= 0.4,
                                ()    => { error = 7.1000E-01 * value + 4.0000E-04 * 0.4 ; resolution = 0.0001; range = 0.4; }
                            },
                            {
                                x     => 0.4 <= x && x     <= 2,
                                ()    => { error = 2.0000E-01 * value + 1.0000E-03 * 2; resolution = 0.001; range = 2; }
                            },
                            {
                                x     => 2 <= x && x     <= 20,
                                ()    => { error = 2.0000E-01 * value + 1.0000E-03 * 20; resolution = 0.01; range = 20; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // error / √3. For the 280 traced above this gives SigmaWw ≈ 161.66.
            result.SigmaWw = error / Math.Sqrt(3.0);
            result.IntrinsicError = error;
            result.ResolutionOnRange = resolution;
            result.Range = range;
            return result;
        }

        #endregion
        #region Calmet C300
        /// <summary>
        /// Handles four selectors, each with its own table. Most tables have a lower bound above
        /// zero or small gaps between entries, and an input below the first bound or inside a gap
        /// makes First throw InvalidOperationException. An example is 0.59995 for
        /// GenerateVoltageAc, which lies between 0.5999 and 0.6. Unlike the first two methods,
        /// SigmaWw here is error / 2.
        /// </summary>
        public static Measurements.UncertaintyOfMeasurementResult UncertaintyOfCalmetC300(double measurmentValue,
                MeasurementFunction measurementFunction)
        {
            double value = measurmentValue;
            Measurements.UncertaintyOfMeasurementResult result = new Measurements.UncertaintyOfMeasurementResult();
            // Every action in each table below sets all three locals, so they are never NaN once
            // an entry is chosen.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                // Accepts 0.05 to 500 in four pieces. Values below 0.05 throw, as do values in the
                // gaps just under 0.6, 6 and 120.
                case MeasurementFunction.GenerateVoltageAc:
                    // Trace: 1.0 skips the 0.05–0.5999 entry and takes 0.6–5.999. This gives error
                    // = 3e-4·1 + 5e-4 = 8e-4, resolution 0.001 and range 6, which become SigmaWw =
                    // 4e-4 and SigmaWx ≈ 2.887e-4.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.05 <= x     && x     <= 0.5999,
                                ()    => { error = 3.0000E-04 * value + 2.0000E-04; resolution = 0.0001; range = 0.6; }
                            },
                            {
                                x     => 0.6 <= x     && x     <= 5.999,
                                ()    => { error = 3.0000E-04 * value + 5.0000E-04; resolution = 0.001; range = 6; }
                            },
                            {
                                x     => 6 <= x     && x     <= 119.99,
                                ()    => { error = 3.0000E-04 * value + 3.0000E-03; resolution = 0.01; range = 120; }
                            },
                            {
                                x     => 120 <= x     && x     <= 500,
                                ()    => { error = 3.0000E-04 * value + 3.0000E-02; resolution = 0.1; range = 500; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateCurrentAc:
                     // The first entry reaches up to 0.0000119, so it takes every value from 0 to
                     // 0.0000119 before the second entry is tried. For an input of 0.012, the second
                     // entry's upper bound of 0.01199 is below the value, so the third entry, which
                     // starts where the second one's range ends, takes it.
                     new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0 <= x     && x     <= 0.0000119,
                                ()    => { error = 3.0000E-04 * value + 4.0000E-07; resolution = 0.0000001; range = 0.000012; }
                            },
                            {
                                x     => 0.0012 <= x     && x     <= 0.01199,
                                ()    => { error = 3.0000E-04 * value + 1.0000E-07; resolution = 0.001; range = 0.01200; }
                            },
                            {
                                x     => 0.012 <= x     && x     <= 0.799,
                                ()    => { error = 3.0000E-04 * value + 1.0000E-06; resolution = 0.000001; range = 0.8; }
                            },
                            {
                                x     => 0.8 <= x     && x     <= 12,
                                ()    => { error = 3.0000E-04 * value + 1.0000E-04; resolution = 0.00001; range = 12; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    // Values between 0.0000119 and 0.0012 pass no predicate in the table above, so
                    // First throws for them.
                    break;
                case MeasurementFunction.GenerateFrequency:
                    // 639 is the lowest value the second entry accepts, so values strictly between
                    // 638.9 and 639 match neither entry and throw. Trace: 50 goes to the first
                    // entry, error = 5e-5·50 + 5e-4 = 0.003, resolution 0.0001, range 639.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.010 <= x     && x     <= 638.9,
                                ()    => { error = 5.0000E-05 * value  + 5.0000E-04; resolution = 0.0001; range = 639; }
                            },
                            {
                                x     => 639 <= x     && x     <= 500000,
                                ()    => { error = 1.2000E-04 * value  + 5.0000E-04; resolution = 0.01; range = 500000; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GeneratePower:
                    // A single entry whose error is the constant 0.005 whatever the value. The
                    // predicate still rejects zero, negatives and anything above 6000, and any of
                    // those makes First throw.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0000000001 <= x     && x     <= 6000,
                                ()    => {  error = 0.005; resolution = 0.0001; range = 6000; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The resolution divisor matches the first method's. For a resolution of 0.01 it gives
            // about 2.887e-3.
            result.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
            // Halves the error rather than dividing by √3. For the 0.003 frequency trace, SigmaWw
            // = 0.0015.
            result.SigmaWw = error / 2;
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }
        #endregion
        #region Fluke 5520
        /// <summary>
        /// GenerateVoltageAc is forwarded to GenerateVoltageAcNormalOutput by a recursive call. The
        /// recursion ends after one level because that case has its own table. Every other handled
        /// selector has its own table, and the sigmas use resolution / 2 / √3 and error / √3.
        /// Selectors not listed in the switch throw NotImplementedException.
        /// </summary>
        public static Measurements.UncertaintyOfMeasurementResult UncertaintyOfFluke5520A(double measurmentValue,
                MeasurementFunction measurementFunction)
        {
            double value = measurmentValue;
            Measurements.UncertaintyOfMeasurementResult result = new Measurements.UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateVoltageAc:
                    // The recursive call's result is returned directly, so this call's locals and
                    // final assignments are never used. The inner call fills and returns its own
                    // result.
                    return UncertaintyOfFluke5520A(value, MeasurementFunction.GenerateVoltageAcNormalOutput);
                case MeasurementFunction.GenerateVoltageAcNormalOutput:
                    // Entries overlap at their edges, and First gives the earlier entry priority.
                    // So 0.00032 goes to the first entry, and 0.012 to 0.019999 goes to the
                    // second, not the third. The fifth entry uses x < 7, so 7 itself goes to the
                    // sixth. Trace: 10 goes to the sixth entry, error = 3.1e-4·10 + 7e-3 = 0.0101,
                    // giving SigmaWw ≈ 0.005831 and SigmaWx ≈ 2.887e-6.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0000032 <= x     && x     <= 0.000320 ,
                                ()    => { error = 7.5000E-03 * value + 1.2000E-05 ; resolution = 0.000000000000001; range = 0.000320; }
                            },
                            {
                                x     => 0.000320 <= x && x   <= 0.019999,
                                ()    => { error = 5.1000E-03 * value + 5.0000E-09; resolution = 0.000000000000001; range = 0.019999; }
                            },
                            {
                                x     => 0.01199 <= x && x     <= 0.5999,
                                ()    => { error = 1.8000E-04 * value + 5.0000E-09; resolution = 0.000000000000001; range = 0.5999; }
                            },
                            {
                                x     => 0.6 <= x     && x     <= 0.6999,
                                ()    => {  error = 1.6000E-04 * value + 2.0000E-09; resolution = 0.000000000000001; range = 0.6999; }
                            },
                            {
                                x     => 0.7 <= x     && x     < 7,
                                ()    => {  error = 1.8000E-04 * value + 2.0000E-03; resolution = 1.0000E-09; range = 7; }
                            },
                            {
                                x     => 7 <= x     && x     <= 1020.0,
                                ()    => {  error = 3.1000E-04 * value + 7.0000E-03; resolution = 0.00001; range = 1020; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GeneratorVotlageAcAuxOutput:
                    // Trace: 5 goes to the second entry, error = 1.3e-4·5 + 2e-9 ≈ 6.50002e-4.
                    // Values below 2.2e-6, above 110, or strictly between 0.5999 and 0.6 or
                    // between 10.999 and 11 match nothing and throw.
                    new Dictionary<Func<double, bool>, Action>()
                    { 
                            {
                                x     => 2.2000E-06 <= x     && x     <= 0.5999,
                                ()    => { error = 1.3000E-04 * value + 5.0000E-09; resolution = 0.000000000000000001; range = 0.6; }
                            },
                            {
                                x     => 0.6 <= x     && x     <= 10.999,
                                ()    => { error = 1.3000E-04 * value + 2.0000E-09; resolution = 0.000000000000001; range = 11; }
                            },
                            {
                                x     => 11 <= x     && x     <= 110,
                                ()    => { error = 6.0000E-04 * value + 5.0000E-07; resolution = 0.000000000000001; range = 110; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateVoltageAcNormalOutputNoise:
                    // The second entry accepts 0.012 to 10.99999, so values from 0.32 to 10 stop
                    // there before the third and fourth entries are tested. 11 passes none of the
                    // predicates and throws. Trace: 1.0 goes to the second entry, error = 3.5e-4·1
                    // + 0.012 = 0.01235, range 1100.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.011 <= x     && x     <= 0.1199 ,
                                ()    => { error = 3.5000E-04 * value + 7.0000E-03 ; resolution = 0.00001; range = 120; }
                            },
                            {
                                x     => 0.012 <= x && x   <= 10.99999,
                                ()    => { error = 3.5000E-04 * value + 1.2000E-02; resolution = 0.0001; range = 1100; }
                            },
                            {
                                x     => 0.32 <= x && x     <= 3.999,
                                ()    => { error = 3.5000E-04 * value + 3.0000E-04; resolution = 0.0000001; range = 4; }
                            },
                            {
                                x     => 4 <= x     && x     <= 10,
                                ()    => {  error = 3.5000E-04 * value + 1.5000E-02; resolution = 0.00001 ; range = 12; }
                            },
                            {
                                x     => 12 <= x     && x     <= 39,
                                ()    => {  error = 3.5000E-04 * value + 1.5000E-02; resolution = 0.00001; range = 40; }
                            },
                            {
                                x     => 40 <= x     && x     <= 400,
                                ()    => { error = 3.5000E-04 * value + 1.5000E-02; resolution = 0.1; range = 400; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GeneratorVotlageAcAuxOutputNoise:
                    // Entries are tried in order, so values from 10.999998 to 10.9999999 take the
                    // first entry even though the third also accepts them. Trace: 8 goes to the
                    // third entry, error = 1.9e-4·8 + 8.9e-4 = 0.00241. Values below 5, or between
                    // 10.9999999 and 110, throw.
                    new Dictionary<Func<double, bool>, Action>()
                    { 
                            {
                                x     => 10.999998 <= x     && x     <= 10.9999999,
                                ()    => { error = 1.9000E-04 * value + 1.7000E-04; resolution = 0.000000000000000001; range = 110; }
                            },
                            {
                                x     => 110 <= x     && x     <= 550,
                                ()    => { error = 1.9000E-04 * value + 0.11; resolution = 0.000000000000001; range = 550; }
                            },
                            {
                                x     => 5 <= x     && x     <= 10.9999999,
                                ()    => { error = 1.9000E-04 * value + 8.9000E-04; resolution = 0.000000000000000001; range = 11; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateVoltageDc:
                    // Trace: 100 goes to the fourth entry, error = 1.6e-4·100 + 2e-3 = 0.018,
                    // resolution 1e-6, range 1100. The fifth entry accepts up to 1020000, while
                    // its range expression evaluates to 1220000.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0000032 <= x     && x     <= 0.000320 ,
                                ()    => {error = 8.5000E-04 * value + 6.0000E-07 ; resolution = 0.0000000000000001; range = 0.000320; }
                            },
                            {
                                x     => 0.000320 <= x && x   <= 0.5999,
                                ()    => { error = 1.0200E-04 * value + 1.0000E-08; resolution = 0.000000000000001; range = 0.6; }
                            },
                            {
                                x     => 0.6 <= x && x     <= 10.999,
                                ()    => { error = 1.4000E-04* value + 1.4000E-05; resolution = 0.000000000000001; range = 11; }
                            },
                            {
                                x     => 11 <= x     && x     <= 1100,
                                ()    => {  error = 1.6000E-04 * value + 2.0000E-03; resolution = 0.000001; range = 1100; }
                            },
                            {
                                x     => 1100 <= x     && x     <= 1020000,
                                ()    => {  error = 2.8000E-04 * value + 0.02; resolution =  0.00001; range = 12200 * 100; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateCurrentAc:
                    // Values between 1.2e-7 and 1e-6 match no entry. Because the second entry is
                    // tested first, the third only receives values from 1e-6 to just under
                    // 1.0999999e-6, and the seventh only values above 0.011999. Trace: 1 goes to
                    // the eighth entry, error = 5.1e-3·1 + 2.5e-4 = 0.00535, range 21.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0000000001 <= x     && x     <= 0.0000001200 ,
                                ()    => { error = 9.0000E-03 * value + 1.2000E-07; resolution = 0.0000000000000001; range = 0.000012; }
                            },
                            {
                                x     => 0.0000010999999 <= x     && x     <= 0.000011999,
                                ()    => { error = 7.5000E-03 * value + 5.9000E-08; resolution = 0.0000000000000001; range = 0.000012; }
                            },
                            {
                                x     => 0.000001 <= x && x   <= 0.0000080,
                                ()    => { error = 7.5000E-03 * value + 3.5000E-08; resolution = 0.0000000000000001; range = 0.000008; }
                            },
                            {
                                x     => 0.000010 <= x &&  x <= 0.0003199,
                                ()    => { error = 4.5000E-03 * value + 2.9000E-07; resolution = 0.0000000000007; range = 0.00032; }
                            },
                            {
                                x     => 0.000320 <= x     && x     <= 0.000799,
                                ()    => {  error = 6.1000E-03 * value + 8.0000E-08; resolution = 0.0000000000000001; range = 0.0008; }
                            },
                            {
                                x     => 0.0008 <= x     && x     <= 0.011999,
                                ()    => {  error = 4.5000E-03 * value + 1.9000E-06; resolution = 0.000000000001; range = 0.012; }
                            },
                            {
                                x     => 0.004 <= x     && x     <= 0.2,
                                ()    => { error = 5.1000E-03 * value + 8.9000E-05; resolution = 0.0000000001; range = 0.2; }
                            },
                            {
                                x     => 0.2 <= x  &&    x    <= 20.999,
                                ()    => { error = 5.1000E-03 * value  + 2.5000E-04; resolution = 0.0000001; range = 21; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateCurrentDc:
                    // Values from 1e-13 up to just under 2.3e-8 pass only the fifth entry. Trace:
                    // 1e-8 fails the first four lower bounds and gives error = 0.022·1e-8 + 8e-8 =
                    // 8.022e-8, range 0.0000011999. Values above 0.019999 match nothing and throw.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.0000000230 <= x     && x     <= 0.0000011999 ,
                                ()    => { error = 3.3000E-03 * value + 2.3000E-07; resolution = 0.0000000000000001; range = 0.0000012; }
                            },
                            {
                                x     => 0.0000010999999 <= x     && x     <= 0.000031999,
                                ()    => { error = 1.4000E-03 * value + 5.9000E-08; resolution = 0.0000000000000001; range = 0.000032; }
                            },
                            {
                                x     => 0.000032 <= x && x   <= 0.000079,
                                ()    => { error = 1.4000E-03 * value + 3.5000E-08; resolution = 0.0000000000000001; range = 0.000079; }
                            },
                            {
                                x     => 0.000079 <= x &&  x <= 0.000299,
                                ()    => { error = 1.4000E-03 * value + 2.9000E-06; resolution = 0.00000000001; range = 2.9800E-04; }
                            },
                            {
                                x     => 0.0000000000001 <= x     && x     <= 0.0000011999,
                                ()    => {  error = 2.2000E-02 * value + 8.0000E-08; resolution = 0.00000000000000001; range = 0.0000011999; }
                            },
                            {
                                x     => 0.0000011999 <= x     && x     <= 0.0000080,
                                ()    => {  error = 1.4000E-03 * value + 1.9000E-06; resolution = 0.000000000001; range = 0.0012; }
                            },
                            {
                                x     => 0.0000080 <= x     && x     <= 0.000299,
                                ()    => { error = 4.5000E-03 * value + 8.9000E-05; resolution = 0.0000000001; range = 0.0032; }
                            },
                            {
                                x     => 0.000299 <= x  &&    x    <= 0.019999,
                                ()    => { error = 2.1000E-03 * value  + 2.5000E-04; resolution = 0.0000001; range = 22; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateFrequency:
                    // Trace: 50 goes to the third entry, error = 3.4e-5·50 + 2.5e-5 = 0.001725.
                    // The second entry ends at 10.99 and the third starts at 11, so values between
                    // them throw, as do values below 0.19.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.19 <= x     && x     <= 0.2100 ,
                                ()    => { error = 2.9000E-05 * value + 3.3000E-01; resolution = 0.0000000000000001; range = 0.2100; }
                            },
                            {
                                x     => 0.2100 <= x     && x     <= 10.99,
                                ()    => { error = 1.5000E-05 * value + 3.3000E-05; resolution = 0.0000000000000001; range = 10.99; }
                            },
                            {
                                x     => 11 <= x && x   <= 109.99,
                                ()    => { error = 3.4000E-05 * value + 2.5000E-05; resolution = 0.000000000000001; range = 109.99; }
                            },
                            {
                                x     => 110 <= x &&  x <= 1099.9,
                                ()    => { error = 3.4000E-05 * value + 2.6000E-05; resolution = 0.0000000000001; range = 1099.9; }
                            },
                            {
                                x     => 1100 <= x     && x     <= 10999,
                                ()    => {  error = 3.4000E-05 * value + 2.6000E-03; resolution = 0.1; range = 109999; }
                            },
                            {
                                x     => 11000 <= x     && x     <= 109999,
                                ()    => {  error = 6.9000E-05 * value + 2.6000E-01; resolution = 0.1; range = 109999; }
                            },
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Written as two divisions, but equal to resolution / (2√3). For a resolution of
            // 0.00001 it gives ≈ 2.887e-6.
            result.SigmaWx = resolution / 2 / Math.Sqrt(3.0);
            // error / √3, as in the first method. For 0.001725 this gives ≈ 9.96e-4.
            result.SigmaWw = error / Math.Sqrt(3.0);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        #endregion
        #region Fluke 5502
        /// <summary>
        /// Follows the same shape as the previous method, including forwarding GenerateVoltageAc by
        /// recursion, but halves the error for SigmaWw. Literals written as 10e-n equal 1e-(n-1),
        /// so 10e-9 is 1e-8 and 120 * 10e-9 is 1.2e-6.
        /// </summary>
        public static Measurements.UncertaintyOfMeasurementResult UncertaintyOfFluke5502A(double measurmentValue,
                MeasurementFunction measurementFunction)
        {
            double value = measurmentValue;
            Measurements.UncertaintyOfMeasurementResult result = new Measurements.UncertaintyOfMeasurementResult();
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateVoltageAc:
                    // One level of recursion only: the inner call lands on the
                    // GenerateVoltageAcNormalOutput case and returns its own filled result.
                    return UncertaintyOfFluke5502A(value, MeasurementFunction.GenerateVoltageAcNormalOutput);
                case MeasurementFunction.GenerateVoltageAcNormalOutput:
                    // Values between 0.2 and 0.32 match nothing. Because First checks entries in
                    // order, values from 0.35 to 1.19 are taken by the second entry and values
                    // from 3.19 to 32 by the sixth. Traces: 10 goes to the sixth entry, error =
                    // 3.5e-3·10 + 3.1e-6 = 0.0350031, resolution 1e-7, range 1000. 0.15 goes to
                    // the first entry, error = 3.4e-3·0.15 + 6.6e-6 = 0.0005166.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.11 <= x     && x     <= 0.2 ,
                                ()    => { error = 3.4e-3 * value + 6.6e-6; resolution = 10e-9; range = 0.2; }
                            },
                            {
                                x     => 0.32 <= x && x   <= 3.19,
                                ()    => { error = 1.8e-3 * value + 3.1e-7; resolution = 0.1; range = 3.2; }
                            },
                            {
                                x     => 32 <= x     && x     <= 319,
                                ()    => {  error = 5.6e-4 * value + 5.1e-6; resolution = 10e-9; range = 320; }
                            },
                            {
                                x     => 320 <= x     && x     <= 905,
                                ()    => { error = 4.9e-4 * value + 4.1e-5; resolution = 10e-6; range = 905; }
                            },
                            {
                                x     => 0.35 <= x     && x     <= 1.19,
                                ()    => {  error = 6.8e-3 * value + 3.1e-7; resolution = 10e-9; range = 1.2; }
                            },
                            {
                                x     => 1.2 <= x     && x     <= 1002,
                                ()    => {  error = 3.5e-3 * value + 3.1e-6; resolution = 100e-9; range = 1000; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GeneratorVotlageAcAuxOutput:
                    // Bounds meet at 0.2 and 2, and the lower entry wins there because it is
                    // tested first. Trace: 1 goes to the second entry, error = 5.6e-5·1 + 1e-9.
                    // Negative values and values above 11 throw.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0 <= x     && x     <= 0.2,
                                ()    => { error = 8.5e-5 * value + 3e-8; resolution = 1e-9; range = 0.2; }
                            },
                            {
                                x     => 0.2 <= x     && x     <= 2,
                                ()    => { error = 5.6e-5 * value + 1e-9; resolution = 1e-9; range = 2; }
                            },
                            {
                                x     => 2 <= x     && x     <= 11,
                                ()    => { error = 1.3e-4 * value + 3e-8; resolution = 10e-9; range = 11; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateVoltageAcNormalOutputNoise:
                    // The first two entries both start at 0.01, so 0.01 to 0.020 take the first
                    // and values above 0.020 up to 0.11 take the second. Values between 0.11 and
                    // 0.35 throw. Trace: 5 goes to the fourth entry, error = 2.9e-4·5 + 2.1e-6 =
                    // 0.0014521.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.01 <= x     && x     <= 0.020,
                                ()    => { error = 5.1e-4 * value + 4.3e-6; resolution = 100e-9; range = 20; }
                            },
                            {
                                x     => 0.01 <= x && x   <= 0.11,
                                ()    => { error = 2.5e-4 * value + 2.0e-6; resolution = 10e-9; range = 1.1; }
                            },
                            {
                                x     => 0.35 <= x     && x     <= 3.2,
                                ()    => {  error = 3.1e-4 * value + 3.1e-6; resolution = 10e-9; range = 3.2; }
                            },
                            {
                                x     => 3.2 <= x     && x     <= 11,
                                ()    => {  error = 2.9e-4 * value + 2.1e-6; resolution = 100e-9; range = 11; }
                            },
                            {
                                x     => 11 <= x     && x     <= 39,
                                ()    => {  error = 4.2e-4 * value + 9.4e-6; resolution = 10e-9; range = 40; }
                            },
                            {
                                x     => 39 <= x     && x     <= 210,
                                ()    => { error = 4.9e-4 * value + 8.9e-6; resolution = 10e-9; range = 210; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GeneratorVotlageAcAuxOutputNoise:
                    // Accepts 1 to 13.2 in three pieces that meet end to end; values below 1 or
                    // above 13.2 throw. Trace: 12 goes to the third entry, error = 7.5e-4·12 +
                    // 4.6e-6 = 0.0090046.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 1 <= x     && x     <= 2,
                                ()    => { error = 1.9e-4 * value + 7.2e-9; resolution = 1e-9; range = 2; }
                            },
                            {
                                x     => 2 <= x     && x     <= 10.5,
                                ()    => { error = 2.9e-4 * value + 2.1e-8; resolution = 10e-9; range = 11; }
                            },
                            {
                                x     => 10.5 <= x     && x     <= 13.2,
                                ()    => { error = 7.5e-4 * value + 4.6e-6; resolution = 1e-9; range = 13.2; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateVoltageDc:
                    // Values between 0.2 and 0.32, and between 3.19 and 32, match no entry. Trace:
                    // 100 goes to the third entry, error = 4.3e-4·100 + 1.8e-6 = 0.0430018,
                    // resolution 1e-8, range 320.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0.11 <= x     && x     <= 0.2 ,
                                ()    => { error = 2.7e-3 * value + 5.4e-6; resolution = 10e-9; range = 0.2; }
                            },
                            {
                                x     => 0.32 <= x && x   <= 3.19,
                                ()    => { error = 8.4e-4 * value + 3.4e-7; resolution = 100e-9; range = 3.2; }
                            },
                            {
                                x     => 32 <= x     && x     <= 319,
                                ()    => {  error = 4.3e-4 * value + 1.8e-6; resolution = 10e-9; range = 320; }
                            },
                            {
                                x     => 320 <= x     && x     <= 1020,
                                ()    => {  error = 5.4e-4 * value + 1.7e-5; resolution = 100e-6; range = 1020; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateCurrentAc:
                    // Reading 10e-n as 1e-(n-1), the bounds are 0–1.2e-6, 1.1e-5–1.199e-4,
                    // 1e-5–8e-5, 8e-4–3.199e-3, 3.2e-3–7.99e-3, 8e-3–0.1199, 0.04–0.2, and 2 up to
                    // just below 2.1. Values between 1.2e-6 and 1e-5 throw. Trace: 1e-5 goes to
                    // the third entry, error = 5.7e-3·1e-5 + 3.7e-8 = 9.4e-8.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 0 <= x     && x     <= 120 * 10e-9 ,
                                ()    => { error = 9.1e-3 * value + 2.5e-7; resolution = 10e-15; range = 120 * 10e-9; }
                            },
                            {
                                x     => 1.1 * 10e-6 <= x &&  x <= 11.99 * 10e-6,
                                ()    => { error = 5.1e-3 * value + 6.4e-8; resolution = 10e-15; range = 12 * 10e-6; }
                            },
                            {
                                x     => 1 * 10e-6 <= x     && x     <= 8 * 10e-6,
                                ()    => { error = 5.7e-3 * value + 3.7e-8; resolution = 10e-15; range = 8 * 10e-6; }
                            },
                            {
                                x     => 80 * 10e-6 <= x     && x     <= 319.9 * 10e-6,
                                ()    => { error = 4.5e-3 * value + 3.2e-7; resolution = 10e-15; range = 320 * 10e-6; }
                            },
                            {
                                x     => 320 * 10e-6 <= x && x   <= 799 * 10e-6,
                                ()    => { error = 4.9e-3 * value + 8.9e-8; resolution = 10e-15; range = 800 * 10e-6; }
                            },
                            {
                                x     => 0.8 * 10e-3 <= x     && x     <= 11.99 * 10e-3,
                                ()    => {  error = 4.5e-3 * value + 3.2e-7; resolution = 100e-12; range = 12 * 10e-3; }
                            },
                            {
                                x     => 4 * 10e-3 <= x     && x     <= 20 * 10e-3,
                                ()    => { error = 5.5e-3 * value + 9.3e-5; resolution = 10e-12; range = 200 * 10e-3; }
                            },
                            {
                                x     => 200 * 10e-3 <= x &&  x    <= 2.1 - 0.00000000001,
                                ()    => { error = 4.5e-3 * value + 1.8e-4; resolution = 100e-9; range = 20 * 10e-1; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.GenerateCurrentDc:
                    // The first predicate requires x >= 2.3e-8 and x <= 1.2e-6, because each 10e-n
                    // literal is ten times 1e-n. Larger values are decided by the entries after it.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 2.3 * 10e-9 <= x     && x     <= 120 * 10e-9 ,
                                ()    => { error = 4.0e-3 * value + 3.7e-9; resolution = 10e-15; range = 120 * 10e-9; }
                            },
                            {
                                x     => 1.1 * 10e-6 <= x &&  x <= 3.19 * 10e-3,
                                ()    => { error = 2.0e-3 * value + 6.4e-8; resolution = 100e-15; range = 3.2 * 10e-3; }
                            },
                            {
                                x     => 32 + 10e-6 <= x     && x     <= 79 * 10e-6,
                                ()    => { error = 2.0e-3 * value + 3.7e-8; resolution = 10e-15; range = 79 * 10e-6; }
                            },
                            {
                                x     => 80 * 10e-6 <= x     && x     <= 160 * 10e-3 - 0.00000000001,
                                ()    => { error = 1.0e-3 * value + 2.5e-4; resolution = 100e-9; range = 160 * 10e-3; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    // Traces for the table above: 0.01 goes to the second entry (1.1e-5 to
                    // 0.0319), error = 2e-3·0.01 + 6.4e-8 = 2.0064e-5. 0.5 goes to the fourth
                    // entry, error = 1e-3·0.5 + 2.5e-4 = 7.5e-4, range 1.6. Values between 1.2e-6
                    // and 1.1e-5 match nothing.
                    break;
                case MeasurementFunction.GenerateFrequency:
                    // The bounds read as 0.019–0.02, 0.02–0.099, 0.01–0.09, 0.1–1.099, 1.1–10.99
                    // and 11–109.99, so values from 0.01 to just under 0.019 reach the third
                    // entry. Trace: 50 goes to the sixth entry, error = 3.7e-5·50 + 1.3e-5 =
                    // 0.001863.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                            {
                                x     => 1.9 * 10e-3 <= x     && x     <= 2 * 10e-3 ,
                                ()    => { error = 1.8e-4 * value + 8.8e-4; resolution = 10e-15; range = 2 * 10e-3; }
                            },
                            {
                                x     => 2 * 10e-3 <= x &&  x <= 9.9 * 10e-3,
                                ()    => { error = 2.9e-5 * value + 3.2e-7; resolution = 10e-15; range = 10 * 10e-3; }
                            },
                            {
                                x     => 0.01 <= x     && x     <= 0.09,
                                ()    => { error = 2.1e-5 * value + 6.8e-6; resolution = 10e-12; range = 0.1; }
                            },
                            {
                                x     => 0.1 <= x     && x     <= 1.099,
                                ()    => { error = 1.9e-4 * value + 1.9e-8; resolution = 10e-9; range = 1.1; }
                            },
                            {
                                x     => 1.1 <= x     && x     <= 10.99,
                                ()    => {  error = 2.0e-5 * value + 6.4e-8; resolution = 100e-15; range = 11; }
                            },
                            {
                                x     => 11 <= x     && x     <= 109.99,
                                ()    => {  error = 3.7e-5 * value + 1.3e-5; resolution = 10e-12; range = 110; }
                            }
                    }.First(d => d.Key(measurmentValue)).Value();
                    break;
                default:
                    // Any selector outside the cases above throws here.
                    throw new NotImplementedException();
            }

            // Same form as the previous method. For a resolution of 1e-7 it gives ≈ 2.887e-8.
            result.SigmaWx = resolution / 2 / Math.Sqrt(3.0);
            // error / 2. For the 0.001863 traced above, SigmaWw = 9.315e-4.
            result.SigmaWw = error / 2;
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        #endregion
    }
}
