/*
 * Looks up a measurement's accuracy figures by device method, function and value, and turns them
 * into two standard uncertainty components. Each public method fills one MeasurementState with
 * NaN, uses a switch on the function to pick a table of value bands, and runs the setter of the
 * band that contains the value. It then derives SigmaWx from the band's resolution and SigmaWw
 * from its error, and copies the raw figures into the result. The 703 method returns the 702
 * result unchanged, and the 702 method covers every function the 701 method handles plus harmonics
 * and a few more functions that are left empty.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Класс вычисления неопределенности измерений
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Параметры диапазона измерения
        /// </summary>
        private class MeasurementState
        {
            /// <summary>
            /// Input value that the band predicates test; the switch never changes it, so each case
            /// tests the value the caller passed.
            /// </summary>
            public double measurmentValue;
            /// <summary>
            /// Selects which band table the switch uses; a function with no case, or with a case
            /// that only breaks, leaves the three figures below as NaN.
            /// </summary>
            public MeasurementFunction measurementFunction;
            /// <summary>
            /// Intrinsic error of the chosen band, stored as written in the tables and divided by
            /// √3 to give SigmaWw.
            /// </summary>
            public double error;
            /// <summary>
            /// Smallest step on the chosen band; half of it divided by √3 gives SigmaWx.
            /// </summary>
            public double resolution;
            /// <summary>
            /// Upper limit of the chosen band, returned as is; for frequency it is 100 even though
            /// the band only accepts 40 to 70.
            /// </summary>
            public double range;
        }

        /// <summary>
        /// Вычисление неопределенности измерения для ПКМ-701
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM701(
            double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // Starting every figure at NaN means any function the switch does not fill produces a
            // NaN result rather than a zero that could pass for a real uncertainty.
            var s = new MeasurementState
            {
                measurmentValue = measurmentValue,
                measurementFunction = measurementFunction,
                error = double.NaN,
                resolution = double.NaN,
                range = double.NaN
            };

            // Stays empty until after the switch; every field is filled from s in one place at the
            // end.
            var result = new UncertaintyOfMeasurementResult();

            // There is no default branch, so an unlisted function falls through with NaN figures
            // and no exception, while a listed function whose value fits no band throws.
            switch (s.measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                    // Each table maps a band predicate to a setter that writes into the captured
                    // s; First runs the predicates in turn and invokes the first match. The bands
                    // are half-open and never overlap, so at most one predicate can match. A value
                    // of 5 matches the second entry and gives error 0.15, resolution 0.0001 and
                    // range 10. A negative value, a value of 1000 or more, or NaN matches nothing,
                    // and First then throws InvalidOperationException.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 1d, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 0.15d; s.resolution = 0.01d; s.range = 1000; }},
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The lowest band, below 0.1, doubles the error to 1.2 and uses a resolution ten
                // times finer than the next band; 0.05 therefore gives error 1.2, resolution
                // 0.000001 and range 0.1.
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 0.1d, () => { s.error = 1.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => { s.error = 0.6d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.6d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.6d; s.resolution = 0.001d; s.range = 100; }},
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Five bands run from 0 to 100. Values under 0.01 get error 10 with resolution
                // 0.000000001, and every higher band shares error 2.2.
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1d; }},
                        {i => i >= 1d && i < 10, () => { s.error = 2.2d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100d, () => { s.error = 2.2d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The bands start at 0.1, not 0, so a value such as 0.05 finds no band and First
                // throws.
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.1d && i < 1, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The first boundary is 0.011, so 0.0105 still falls in the lowest band (error 11,
                // range 0.011). The table stops at 1, so a value of 1 or more throws.
                case MeasurementFunction.MeasureAcCurrentHardClampsC5:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.011d, () => { s.error = 11; s.resolution = 0.000000001d; s.range = 0.011; }},
                        {i => i >= 0.011d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Same bands and figures as the AC voltage case above, again starting at 0.1.
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.1d && i < 1, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The first boundary here is 0.01 instead of the 0.011 used in the AC case, and
                // the low band carries error 10; the table ends below 1.
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.0d && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Three bands from 0 to 10 that share error 2.5 and differ only in resolution and
                // range.
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.1d, () => {  s.error = 2.5d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => {  s.error = 2.5d; s.resolution = 0.00001d; s.range = 1d; }},
                        {i => i >= 1 && i < 10, () => {  s.error = 2.5d; s.resolution = 0.0001d; s.range = 10; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Three bands ending below 1; below 0.01 the error rises to 10, and above that it
                // is 2.5.
                case MeasurementFunction.MeasureCurrentHardClampsC7:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.5d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.5d; s.resolution = 0.00001d; s.range = 1d; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The three flex voltage functions share one table starting at 1, so a value under
                // 1 throws. The band from 1 to 10 has error 0.9 and the bands above it have 0.3,
                // with resolution growing tenfold each decade up to range 100000.
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 1 && i < 10, () => { s.error = 0.9d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.3d; s.resolution = 0.001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 0.3d; s.resolution = 0.01d; s.range = 1000; }},
                        {i => i >= 1000 && i < 10000, () => { s.error = 0.3d; s.resolution = 0.1d; s.range = 10000; }},
                        {i => i >= 10000 && i < 100000, () => { s.error = 0.3d; s.resolution = 1d; s.range = 100000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The second band spans 0.1 to 10 in a single step. Between 100 and 1000 the
                // resolution is 0.01, and from 1000 to just under 5000 the error rises to 5 with
                // range 5000.
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 0.1d, () => { s.error = 10; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 10, () => { s.error = 1.9d; s.resolution = 0.00001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 1.9d; s.resolution = 0.0001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 1.9d; s.resolution = 0.01d; s.range = 1000; }},
                        {i => i >= 1000 && i < 5000, () => { s.error = 5d; s.resolution = 0.1d; s.range = 5000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // One band covers 1 up to 100000, so any value in that span gets the same figures
                // and anything outside it throws.
                case MeasurementFunction.MeasureFlexClampsCurrentAc:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 1d && i < 100000, () => { s.error = 0.3d; s.resolution = 0.1d; s.range = 100000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The only inclusive upper bound in the tables: 70 is accepted and 70.1 throws.
                // The returned range is 100 whatever the value inside 40 to 70.
                case MeasurementFunction.MeasureFrequencyPq:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 40 && i <= 70, () => { s.error = 0.005d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Listed but left empty, so these two voltage functions return all-NaN figures
                // without throwing.
                case MeasurementFunction.MeasureHardClampsC6Voltage:
                    break;
                case MeasurementFunction.MeasureHardClampsC7Voltage:
                    break;
            }

            // For a NaN resolution this branch sets SigmaWx to NaN directly instead of dividing.
            if (double.IsNaN(s.resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {
                // Resolution divided by 2√3, i.e. half the step spread evenly across the step;
                // with resolution 0.0001 this is 0.0001 / 3.4641 ≈ 0.0000289.
                result.SigmaWx = s.resolution / (2 * Math.Sqrt(3));
            }

            // No NaN branch here because the division carries NaN through anyway; with error 0.15
            // this gives 0.15 / 1.7321 ≈ 0.0866.
            result.SigmaWw = s.error / Math.Sqrt(3);
            // Range, resolution and error are copied raw so callers can show the band as well as
            // the derived sigmas.
            result.Range = s.range;
            result.ResolutionOnRange = s.resolution;
            result.IntrinsicError = s.error;

            return result;
        }

        /// <summary>
        /// Вычисление неопределенности измерения для ПКМ-702
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM702(
            double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // Same NaN start as the 701 method, so functions this method does not fill return NaN
            // figures.
            var s = new MeasurementState
            {
                measurmentValue = measurmentValue,
                measurementFunction = measurementFunction,
                error = double.NaN,
                resolution = double.NaN,
                range = double.NaN
            };

            var result = new UncertaintyOfMeasurementResult();

            // From VoltageDcPq through FrequencyPq the cases and tables match the 701 method entry
            // for entry. Harmonics and the extra empty cases after them are handled only here.
            switch (s.measurementFunction)
            {
                // Bands are half-open and adjacent, so 1 goes to the range-10 band and 999.99 to
                // the range-1000 band; 1000 and above throws.
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 1d, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 0.15d; s.resolution = 0.01d; s.range = 1000; }},
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 0.1d, () => { s.error = 1.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => { s.error = 0.6d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.6d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.6d; s.resolution = 0.001d; s.range = 100; }},
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1d; }},
                        {i => i >= 1d && i < 10, () => { s.error = 2.2d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100d, () => { s.error = 2.2d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.1d && i < 1, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureAcCurrentHardClampsC5:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.011d, () => { s.error = 11; s.resolution = 0.000000001d; s.range = 0.011; }},
                        {i => i >= 0.011d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.1d && i < 1, () => { s.error = 0.15d; s.resolution = 0.00001d; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 0.15d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0.0d && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.2d; s.resolution = 0.000001d; s.range = 0.1; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.2d; s.resolution = 0.00001d; s.range = 1; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.1d, () => {  s.error = 2.5d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1d, () => {  s.error = 2.5d; s.resolution = 0.00001d; s.range = 1d; }},
                        {i => i >= 1 && i < 10, () => {  s.error = 2.5d; s.resolution = 0.0001d; s.range = 10; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentHardClampsC7:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0 && i < 0.01d, () => { s.error = 10; s.resolution = 0.000000001d; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 2.5d; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.5d; s.resolution = 0.00001d; s.range = 1d; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 1 && i < 10, () => { s.error = 0.9d; s.resolution = 0.0001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.3d; s.resolution = 0.001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 0.3d; s.resolution = 0.01d; s.range = 1000; }},
                        {i => i >= 1000 && i < 10000, () => { s.error = 0.3d; s.resolution = 0.1d; s.range = 10000; }},
                        {i => i >= 10000 && i < 100000, () => { s.error = 0.3d; s.resolution = 1d; s.range = 100000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 0.1d, () => { s.error = 10; s.resolution = 0.000001d; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 10, () => { s.error = 1.9d; s.resolution = 0.00001d; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 1.9d; s.resolution = 0.0001d; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 1.9d; s.resolution = 0.01d; s.range = 1000; }},
                        {i => i >= 1000 && i < 5000, () => { s.error = 5d; s.resolution = 0.1d; s.range = 5000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureFlexClampsCurrentAc:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 1d && i < 100000, () => { s.error = 0.3d; s.resolution = 0.1d; s.range = 100000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureFrequencyPq:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 40 && i <= 70, () => { s.error = 0.005d; s.resolution = 0.001d; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // Below 1 the error is 2.0, not 0.15, and the first two bands share resolution
                // 0.00001. From 10 upward the resolution is ten times coarser than in the plain
                // voltage table for the same band. So 0.5 gives error 2.0 and range 1, while 50
                // gives error 0.15, resolution 0.0001 and range 100.
                case MeasurementFunction.MeasureVoltageHarmonics:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 1d, () => { s.error = 2.0d; s.resolution = 0.00001; s.range = 1d; }},
                        {i => i >= 1d && i < 10d, () => { s.error = 0.15d; s.resolution = 0.00001; s.range = 10d; }},
                        {i => i >= 10 && i < 100, () => { s.error = 0.15d; s.resolution = 0.0001; s.range = 100; }},
                        {i => i >= 100 && i < 1000, () => { s.error = 0.15d; s.resolution = 0.001; s.range = 1000; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // The error runs 6.0, 6.2, then 2.2 as the value rises. For example 0.05 gives
                // error 6.2, resolution 0.000001 and range 0.1, so SigmaWw ≈ 3.58.
                case MeasurementFunction.MeasureCurrentHarmonics:
                    new Dictionary<Func<double, bool>, Action>
                    {
                        {i => i >= 0d && i < 0.01d, () => { s.error = 6.0d; s.resolution = 0.000000001; s.range = 0.01d; }},
                        {i => i >= 0.01d && i < 0.1d, () => { s.error = 6.2d; s.resolution = 0.000001; s.range = 0.1d; }},
                        {i => i >= 0.1d && i < 1, () => { s.error = 2.2d; s.resolution = 0.00001; s.range = 1; }},
                        {i => i >= 1 && i < 10, () => { s.error = 2.2d; s.resolution = 0.0001; s.range = 10; }},
                        {i => i >= 10 && i < 100, () => { s.error = 2.2d; s.resolution = 0.001; s.range = 100; }}
                    }.First(i => i.Key(s.measurmentValue)).Value();
                    break;
                // These cases only break and so return NaN for all figures. Unlike a function with
                // a table, they never throw, whatever the value.
                case MeasurementFunction.MeasureHardClampsC6Voltage:
                    break;
                case MeasurementFunction.MeasureHardClampsC7Voltage:
                    break;
                // The last five listed functions likewise fill nothing; the value passed with them
                // is never tested.
                case MeasurementFunction.MeasureHighVoltageDC:
                    break;
                case MeasurementFunction.MeasureIrradiance:
                    break;
                case MeasurementFunction.MeasureTemperature:
                    break;
                case MeasurementFunction.MeasureAngle:
                    break;
                case MeasurementFunction.MeasureDirection:
                    break;
                case MeasurementFunction.MeasureUstUt:
                    break;
            }

            // Same post-processing as the 701 method; a change to the formula has to be made in
            // both places to keep them in step.
            if (double.IsNaN(s.resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {
                // Same 2√3 divisor as above; with the harmonic resolution 0.0001 on the range-100
                // band this is about 0.0000289.
                result.SigmaWx = s.resolution / (2 * Math.Sqrt(3));
            }

            // The raw error is divided by √3 only, so SigmaWw is the error treated as the
            // half-width of a flat spread.
            result.SigmaWw = s.error / Math.Sqrt(3);
            result.Range = s.range;
            result.ResolutionOnRange = s.resolution;
            result.IntrinsicError = s.error;

            return result;
        }

        /// <summary>
        /// Вычисление неопределенности измерения для ПКМ-703
        /// </summary>
        /// <param name="measurmentValue"></param>
        /// <param name="measurementFunction"></param>
        /// <returns></returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM703(
            double measurmentValue,
            MeasurementFunction measurementFunction)
        //Спецификация совпадает с ПКМ-702
        {
            // Passes both arguments straight through, so this method covers the same functions,
            // bands, NaN results and exceptions as UncertaintyPQM702.
            return UncertaintyPQM702(measurmentValue, measurementFunction);
        }
    }
}
