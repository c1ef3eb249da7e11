/*
 * Works out, for one reading from one of six tester models, two standard uncertainty components:
 * one from the display resolution and one from the stated intrinsic error. Each public method
 * switches on the measuring function and registers range entries. Each entry pairs a bool test,
 * already evaluated against the reading, with an action that sets error, resolution and range. The
 * method then runs the first entry whose test held, and a shared tail turns those three values
 * into the fields of a new UncertaintyOfMeasurementResult. The methods keep no state between
 * calls, because each call builds its own dictionary and locals.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// Each method picks one range entry for a measuring function and reading of one tester model.
    /// From that entry's intrinsic error and resolution it derives two standard uncertainty
    /// components, using rectangular-distribution divisors.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Throws NotImplementedException for a function this model has no table for. Throws
        /// InvalidOperationException from First when no registered test matches the reading.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC5(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // NaN marks "not yet set". The chosen case overwrites all three values before the
            // result is built.
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            // Nothing is written to the result until the chosen entry has run, so every field
            // comes from the tail of this method.
            var result = new UncertaintyOfMeasurementResult();

            // Each key is a separate lambda instance, so Add never sees a duplicate key even when
            // two tests are identical. Lookup goes through First over the entries, never by key.
            var cases = new Dictionary<Func<double, bool>, Action>();

            // The test is evaluated once, here, against the reading. The stored key ignores its
            // argument and returns that fixed bool, so the value passed to Key later has no
            // effect.
            void func5(bool test, Action action) => cases.Add(x => test, action);

            // Only the functions listed here have a table for this model. Each case registers its
            // entries in order and then breaks out to the shared selection step below.
            switch (measurementFunction)
            {
                // AC and DC fall through to one table, so both kinds of voltage reading get the
                // same error formula, resolution and range.
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    // A constant true test makes this the only entry, so every reading, including
                    // zero and negatives, lands on this range.
                    func5(true, () =>
                    {
                        // The error is a percentage of the reading plus a count of digits times a
                        // unit. For a reading of 100: 0.1 * 100 / 100 + 2 * 0.00001 = 0.10002.
                        error = (0.1 * measurmentValue / 100f) + (2 * 0.00001f);

                        // As a double, 0.001f is slightly above 0.001. SigmaWx therefore comes out
                        // at about 0.001 / 3.4641 ≈ 0.0002887.
                        resolution = 0.001f;
                        // The range is copied to the result unchanged and plays no part in either
                        // sigma.
                        range = 200f;
                    });

                    break;
                // A single constant-true entry again, so every continuity reading uses this range.
                case MeasurementFunction.MeasureContinousResistance:
                    func5(true, () =>
                    {
                        // For a reading of 10: 0.5 * 10 / 100 + 10 * 0.00001 = 0.0501.
                        error = (0.5f * measurmentValue / 100) + (10 * 0.00001f);

                        // A resolution of 0.01 gives SigmaWx ≈ 0.01 / 3.4641 ≈ 0.002887.
                        resolution = 0.01f;
                        range = 2000f;
                    });

                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    // These tests overlap and are checked in registration order. A reading of 150
                    // satisfies both this test and the 0.1..199.99 one below, and this earlier
                    // entry wins.
                    func5(measurmentValue <= 2000, () =>
                    {
                        // This error has no percentage term. Every reading up to 2000 therefore
                        // gets the same SigmaWw, about 0.00001 / 1.7321 ≈ 0.0000058.
                        error = 0.00001f;

                        resolution = 0.01f;
                        range = 2000f;
                    });

                    // A reading strictly between 2000 and 2001 fails this test, the one above and
                    // every later one, so First throws for it.
                    func5(measurmentValue >= 2001 && measurmentValue <= 20000, () =>
                    {
                        // For a reading of 5000: 1.5 * 5000 / 100 + 5 * 0.00001 = 75.00005.
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        resolution = 0.01f;
                        range = 20000f;
                    });

                    // Readings above 20000 and below 20010, and readings above 99900, also match
                    // no insulation entry here and throw.
                    func5(measurmentValue >= 20010 && measurmentValue <= 99900, () =>
                    {
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        // The coefficient stays at 1.5 % as in the entry above, but the resolution
                        // is ten times coarser, so SigmaWx rises from about 0.002887 to about
                        // 0.02887.
                        resolution = 0.1f;
                        range = 200000f;
                    });

                    func5(measurmentValue >= 0.1f && measurmentValue <= 199.99f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.00001f);

                        resolution = 0.1f;
                        range = 2;
                    });

                    func5(measurmentValue >= 200f && measurmentValue <= 999.9f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.01f);

                        resolution = 0.1f;
                        range = 2;
                    });

                    break;
                // An unlisted function throws before any entry is registered or run, so no partly
                // filled result ever reaches the caller.
                default: throw new NotImplementedException();
            }

            // Runs the first entry whose fixed test was true. Registration order decides between
            // overlapping tests, so reordering the func5 calls changes results. If no test
            // matched, First throws.
            cases.First(x => x.Key(measurmentValue)).Value();

            // The float literals widen to double, so a resolution such as 0.01f carries float
            // rounding into everything derived from it.
            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // The intrinsic error is treated as a rectangular half-width: 0.10002 / sqrt(3) ≈
            // 0.05775.
            result.SigmaWw = error / Math.Sqrt(3f);
            // Range, resolution and error are the selected table row itself, so a caller can show
            // which range was used next to the two sigmas.
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same selection scheme as UncertaintyMIC5, with this model's ranges. An unlisted function
        /// throws NotImplementedException, and a reading that matches no test throws from First.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC10(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // These are the same NaN placeholders as in UncertaintyMIC5. Every entry in this
            // method sets all three values.
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            var result = new UncertaintyOfMeasurementResult();

            var cases = new Dictionary<Func<double, bool>, Action>();

            void func5(bool test, Action action) => cases.Add(x => test, action);

            switch (measurementFunction)
            {
                // The splits are <= 20, > 20 up to 200, and > 200. Zero and negative readings
                // therefore land here, and only a NaN reading fails all three tests.
                case MeasurementFunction.MeasureContinousResistance:
                    // A reading of exactly 20 matches this test only, because the next test
                    // requires more than 20.
                    func5(measurmentValue <= 20, () =>
                    {
                        // For a reading of 10: 2 * 10 / 100 + 5 * 0.01 = 0.25.
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.01f;
                        range = 20;
                    });

                    func5(measurmentValue > 20 && measurmentValue <= 200, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        // A reading just above 20 moves from resolution 0.01 to 0.001, so SigmaWx
                        // drops by a factor of ten across that boundary.
                        resolution = 0.001f;
                        range = 200;
                    });

                    // This entry is open-ended, so large continuity readings never throw in this
                    // method.
                    func5(measurmentValue > 200, () =>
                    {
                        // For a reading of 500: 5 * 500 / 100 + 10 * 0.01 = 25.1.
                        error = (5 * measurmentValue / 100f) + (10 * 0.01f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    break;
                // The two entries split at 2000 with <= and >, so every non-NaN reading matches
                // exactly one of them.
                case MeasurementFunction.MeasureResistance:
                    func5(measurmentValue <= 2000, () =>
                    {
                        // 1.0 is a double literal, so the percentage term is computed in double.
                        // For a reading of 1000: 1.0 * 1000 / 100 + 5 * 0.00001 = 10.00005.
                        error = (1.0 * measurmentValue / 100f) + (5 * 0.00001f);

                        resolution = 0.01f;
                        range = 2000;
                    });

                    func5(measurmentValue > 2000, () =>
                    {
                        // For a reading of 3000: 5 * 3000 / 100 + 10 * 0.00001 = 150.0001.
                        error = (5 * measurmentValue / 100f) + (10 * 0.00001f);

                        resolution = 0.01f;
                        range = 20000;
                    });

                    break;
                // The leading <= 2000 test and the trailing >= 1000 test together give every
                // non-NaN reading an entry here. The same function in UncertaintyMIC5 throws for
                // some readings.
                case MeasurementFunction.MeasureIsulationResistance:
                    func5(measurmentValue <= 2000, () =>
                    {
                        error = 0.00001f;

                        resolution = 0.01f;
                        range = 2000;
                    });

                    func5(measurmentValue >= 2001 && measurmentValue <= 20000, () =>
                    {
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        resolution = 0.01f;
                        range = 20000f;
                    });

                    func5(measurmentValue >= 20010 && measurmentValue <= 99900, () =>
                    {
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        resolution = 0.1f;
                        range = 200000f;
                    });

                    func5(measurmentValue >= 0.1f && measurmentValue <= 199.99f, () =>
                    {
                        error = (3f * measurmentValue / 100) + (10 * 0.00001f);

                        resolution = 0.01f;
                        range = 2;
                    });

                    func5(measurmentValue >= 200f && measurmentValue <= 999.9f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.00001f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    // A reading such as 2000.5 fails the five earlier tests and ends here, getting
                    // range 2000 and resolution 0.1.
                    func5(measurmentValue >= 1000f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.00001f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    break;
                case MeasurementFunction.MeasureCapacity:
                    // Capacity readings are compared on a much larger numeric scale than the
                    // ranges they map to, so the reading's unit must match these bounds.
                    func5(measurmentValue <= 20000000f, () =>
                    {
                        // For a reading of 1000000: 3 * 1000000 / 100 + 2 * 0.1 = 30000.2.
                        error = (3f * measurmentValue / 100) + (2 * 0.1f);

                        // A resolution of 10 gives SigmaWx ≈ 10 / 3.4641 ≈ 2.887.
                        resolution = 10f;
                        range = 20000f;
                    });

                    // A reading strictly between 20000000 and 20000010 matches no test here, and
                    // First throws for it.
                    func5(measurmentValue >= 20000010f && measurmentValue <= 199999999.9f, () =>
                    {
                        // As a float, 199999999.9f rounds to 200000000, so that is the upper bound
                        // actually compared, and readings above it throw. For a reading of
                        // 50000000: 10 * 50000000 / 100 + 1 * 10 = 5000010.
                        error = (10f * measurmentValue / 100) + (1 * 10f);

                        resolution = 10000f;
                        range = 200000f;
                    });

                    break;
                // The split is <= 600 and > 600, so every non-NaN voltage has an entry, and 600
                // itself stays on the finer 0.01 resolution.
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    func5(measurmentValue <= 600, () =>
                    {
                        // For a reading of 230: 0.5 * 230 / 100 + 2 * 0.01 = 1.17.
                        error = (0.5f * measurmentValue / 100f) + (2 * 0.01f);

                        resolution = 0.01f;
                        range = 1000f;
                    });

                    func5(measurmentValue > 600, () =>
                    {
                        // For a reading of 1000: 0.5 * 1000 / 100 + 3 * 0.1 = 5.3.
                        error = (0.5f * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 2427f;
                    });

                    break;
                default: throw new NotImplementedException();
            }

            // First match in registration order wins, as in UncertaintyMIC5.
            cases.First(x => x.Key(measurmentValue)).Value();

            // 2 * sqrt(3) ≈ 3.4641, so SigmaWx is one resolution step divided by about 3.46. A NaN
            // resolution is passed through as NaN.
            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // For the 230 voltage example, an error of 1.17 gives SigmaWw ≈ 1.17 / 1.7321 ≈
            // 0.6755.
            result.SigmaWw = error / Math.Sqrt(3f);
            // Range is the table's figure for the selected entry, not the reading itself.
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same selection scheme with this model's tables. It adds MeasureISCCurrent, which has a
        /// single catch-all range.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC30(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            var result = new UncertaintyOfMeasurementResult();

            var cases = new Dictionary<Func<double, bool>, Action>();

            void func5(bool test, Action action) => cases.Add(x => test, action);

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureContinousResistance:
                    // A reading of exactly 20 takes this entry. The next test starts above 20.
                    func5(measurmentValue <= 20, () =>
                    {
                        // For a reading of 5: 2 * 5 / 100 + 5 * 0.01 = 0.15.
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.01f;
                        range = 20;
                    });

                    func5(measurmentValue > 20 && measurmentValue <= 200, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.001f;
                        range = 200;
                    });

                    func5(measurmentValue > 200, () =>
                    {
                        error = (5 * measurmentValue / 100f) + (10 * 0.01f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    break;
                // Readings strictly between 2000 and 2010, and readings above 99900, match neither
                // resistance entry, so First throws.
                case MeasurementFunction.MeasureResistance:
                    func5(measurmentValue <= 2000, () =>
                    {
                        error = (1.0 * measurmentValue / 100f) + (5 * 0.00001f);

                        // This model gives 0.1 resolution on the 2000 range, where
                        // UncertaintyMIC10 and UncertaintyMIC5001 give 0.01, so SigmaWx here is
                        // about 0.02887.
                        resolution = 0.1f;
                        range = 2000;
                    });

                    func5(measurmentValue >= 2010 && measurmentValue <= 99900, () =>
                    {
                        // For a reading of 10000: 1.5 * 10000 / 100 + 5 * 0.00001 = 150.00005.
                        error = (1.5 * measurmentValue / 100f) + (5 * 0.00001f);

                        resolution = 0.1f;
                        range = 200000;
                    });

                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    // The tests below are checked in this order. A reading such as 50 satisfies
                    // the 0.1..199.9 test first, so the later entries that would also match it are
                    // never reached for that value.
                    func5(measurmentValue >= 0.1 && measurmentValue <= 199.9f, () =>
                    {
                        // For a reading of 50: 3 * 50 / 100 + 5 * 0.01 = 1.55.
                        error = (3f * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.1f;
                        // Readings below 0.1, including zero and negatives, fail every insulation
                        // test in this method, so First throws for them.
                        range = 200;
                    });

                    func5(measurmentValue >= 200 && measurmentValue <= 1999.9f, () =>
                    {
                        // For a reading of 1000: 5 * 1000 / 100 + 10 * 0.1 = 51.
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    func5(measurmentValue >= 2000f && measurmentValue <= 9.999f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.001f);

                        resolution = 0.001f;
                        range = 10;
                    });

                    func5(measurmentValue >= 1.000f && measurmentValue <= 99.999f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.001f);

                        resolution = 0.001f;
                        range = 100;
                    });

                    // A reading such as 199.95 misses the first two tests and lands here, with
                    // range 1000 and resolution 0.001.
                    func5(measurmentValue >= 100f && measurmentValue <= 999.99f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.01f);

                        resolution = 0.001f;
                        range = 1000;
                    });

                    func5(measurmentValue >= 1000f && measurmentValue <= 99f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 10000;
                    });

                    // This open-ended test catches any reading of 10 or more that no earlier entry
                    // took.
                    func5(measurmentValue >= 10f, () =>
                    {
                        // For a reading of 5000: 5 * 5000 / 100 + 10 * 0.1 = 251, with range
                        // 100000.
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 100000;
                    });

                    break;
                case MeasurementFunction.MeasureCapacity:
                    // A reading of exactly 200 matches both capacity tests, and this earlier one
                    // wins. Readings below 0.01 match neither, and First throws.
                    func5(measurmentValue >= 0.01f && measurmentValue <= 200, () =>
                    {
                        // For a reading of 100: 3 * 100 / 100 + 2 * 0.01 = 3.02.
                        error = (3f * measurmentValue / 100f) + (2 * 0.01f);

                        resolution = 0.01f;
                        range = 200;
                    });

                    func5(measurmentValue >= 200 && measurmentValue <= 99900, () =>
                    {
                        // 1 / 10f is a float division giving 0.1. For a reading of 1000: 10 * 1000
                        // / 100 + 0.1 = 100.1.
                        error = (10 * measurmentValue / 100f) + (1 / 10f);

                        // Capacity readings above 99900 match no entry here either, so First
                        // throws.
                        resolution = 0.1f;
                        range = 100000;
                    });

                    break;
                // This table is the same as the voltage table in UncertaintyMIC10, so the two
                // models return identical figures for any voltage reading.
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    func5(measurmentValue <= 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (2 * 0.01f);

                        resolution = 0.01f;
                        range = 1000f;
                    });

                    func5(measurmentValue > 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 2427f;
                    });

                    break;
                case MeasurementFunction.MeasureISCCurrent:
                    // A constant true test, so every short-circuit current reading uses this
                    // range.
                    func5(true, () =>
                    {
                        // For a reading of 10: 3 * 10 / 100 + 3 * 0.1 = 0.6.
                        error = (3f * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 1500f;
                    });

                    break;
                default: throw new NotImplementedException();
            }

            // First match in registration order wins. No match throws.
            cases.First(x => x.Key(measurmentValue)).Value();

            // In the short-circuit example, a resolution of 0.1 gives SigmaWx ≈ 0.1 / 3.4641 ≈
            // 0.02887.
            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // An error of 0.6 gives SigmaWw ≈ 0.6 / 1.7321 ≈ 0.3464.
            result.SigmaWw = error / Math.Sqrt(3f);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same selection scheme with this model's tables. An unlisted function throws
        /// NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC2501(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            var result = new UncertaintyOfMeasurementResult();

            var cases = new Dictionary<Func<double, bool>, Action>();

            void func5(bool test, Action action) => cases.Add(x => test, action);

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureContinousResistance:
                    // Zero, negatives and everything up to 20 land here. With the open-ended >=
                    // 200 entry last, only a NaN reading has no match.
                    func5(measurmentValue <= 20f, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.01f;
                        range = 20;

                    });

                    // At exactly 20 both this test and the previous one hold, and the previous one
                    // wins because it was registered first. The same applies at 200 with the next
                    // entry.
                    func5(measurmentValue >= 20f && measurmentValue <= 200f, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.001f;
                        range = 200;
                    });

                    func5(measurmentValue >= 200f, () =>
                    {
                        error = (5 * measurmentValue / 100f) + (10 * 0.01f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    break;
                case MeasurementFunction.MeasureResistance:
                    // For a reading of 100: 2 * 100 / 100 + 3 * 0.1 = 2.3.
                    func5(measurmentValue <= 200, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 200;
                    });

                    // A reading strictly between 200 and 201, or above 2000, matches no resistance
                    // test, and First throws.
                    func5(measurmentValue >= 201 && measurmentValue <= 2000, () =>
                    {
                        // For a reading of 1000: 1 * 1000 / 100 + 3 * 0.1 = 10.3.
                        error = (1 * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    break;
                // Entry for entry, this is the insulation table of UncertaintyMIC30, so both
                // methods pick the same entry and return the same figures for any reading.
                case MeasurementFunction.MeasureIsulationResistance:
                    func5(measurmentValue >= 0.1 && measurmentValue <= 199.9f, () =>
                    {
                        error = (3f * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.1f;
                        range = 200;
                    });

                    func5(measurmentValue >= 200 && measurmentValue <= 1999.9f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 2000;
                    });

                    func5(measurmentValue >= 2000f && measurmentValue <= 9.999f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.001f);

                        resolution = 0.001f;
                        range = 10;
                    });

                    func5(measurmentValue >= 1.000f && measurmentValue <= 99.999f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.001f);

                        resolution = 0.001f;
                        range = 100;
                    });

                    func5(measurmentValue >= 100f && measurmentValue <= 999.99f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.01f);

                        resolution = 0.001f;
                        range = 1000;
                    });

                    func5(measurmentValue >= 1000f && measurmentValue <= 99f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 10000;
                    });

                    func5(measurmentValue >= 10f, () =>
                    {
                        error = (5f * measurmentValue / 100f) + (10 * 0.1f);

                        resolution = 0.1f;
                        range = 100000;
                    });

                    break;
                // This is the same voltage table as in UncertaintyMIC10 and UncertaintyMIC30.
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    func5(measurmentValue <= 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (2 * 0.01f);

                        resolution = 0.01f;
                        range = 1000f;
                    });

                    func5(measurmentValue > 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 2427f;
                    });

                    break;
                default: throw new NotImplementedException();
            }

            // First match in registration order wins. No match throws.
            cases.First(x => x.Key(measurmentValue)).Value();

            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // For a resistance reading of 100, the error of 2.3 gives SigmaWw ≈ 2.3 / 1.7321 ≈
            // 1.328.
            result.SigmaWw = error / Math.Sqrt(3f);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same selection scheme with this model's tables. An unlisted function throws
        /// NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMIC5001(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            var result = new UncertaintyOfMeasurementResult();

            var cases = new Dictionary<Func<double, bool>, Action>();

            void func5(bool test, Action action) => cases.Add(x => test, action);

            switch (measurementFunction)
            {
                // The voltage entries repeat those of UncertaintyMIC10 exactly.
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    func5(measurmentValue <= 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (2 * 0.01f);

                        resolution = 0.01f;
                        range = 1000f;
                    });

                    func5(measurmentValue > 600, () =>
                    {
                        error = (0.5f * measurmentValue / 100f) + (3 * 0.1f);

                        resolution = 0.1f;
                        range = 2427f;
                    });

                    break;
                // The resistance entries repeat those of UncertaintyMIC10, split at 2000 with <=
                // and >.
                case MeasurementFunction.MeasureResistance:
                    func5(measurmentValue <= 2000, () =>
                    {
                        error = (1.0 * measurmentValue / 100f) + (5 * 0.00001f);

                        resolution = 0.01f;
                        range = 2000;
                    });

                    func5(measurmentValue > 2000, () =>
                    {
                        error = (5 * measurmentValue / 100f) + (10 * 0.00001f);

                        resolution = 0.01f;
                        range = 20000;
                    });

                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    // Registered before the low-range entries, so any reading up to 2000 takes
                    // this constant error and the 2000 range.
                    func5(measurmentValue <= 2000, () =>
                    {
                        error = 0.00001f;

                        resolution = 0.01f;
                        range = 2000;
                    });

                    // This table matches the insulation table of UncertaintyMIC5 entry for entry.
                    // That includes the readings between 2000 and 2001, between 20000 and 20010,
                    // and above 99900, all of which throw.
                    func5(measurmentValue >= 2001 && measurmentValue <= 20000, () =>
                    {
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        resolution = 0.01f;
                        range = 20000f;
                    });

                    func5(measurmentValue >= 20010 && measurmentValue <= 99900, () =>
                    {
                        error = (1.5f * measurmentValue / 100) + (5 * 0.00001f);

                        resolution = 0.1f;
                        range = 200000f;
                    });

                    func5(measurmentValue >= 0.1f && measurmentValue <= 199.99f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.00001f);

                        resolution = 0.1f;
                        range = 2;
                    });

                    func5(measurmentValue >= 200f && measurmentValue <= 999.9f, () =>
                    {
                        error = (5f * measurmentValue / 100) + (10 * 0.01f);

                        resolution = 0.1f;
                        range = 2;
                    });

                    break;
                default: throw new NotImplementedException();
            }

            // First match in registration order wins. No match throws.
            cases.First(x => x.Key(measurmentValue)).Value();

            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // For an insulation reading of 5000, the error of 75.00005 gives SigmaWw ≈ 43.30, and
            // the resolution of 0.01 gives SigmaWx ≈ 0.002887.
            result.SigmaWw = error / Math.Sqrt(3f);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same selection scheme for the earth and soil functions of this model. Unlisted
        /// functions, including MeasureVoltageDc, throw NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMRU120(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var (error, resolution, range) = (double.NaN, double.NaN, double.NaN);

            var result = new UncertaintyOfMeasurementResult();

            var cases = new Dictionary<Func<double, bool>, Action>();

            void func5(bool test, Action action) => cases.Add(x => test, action);

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageAc:
                    // A constant true test: every AC voltage reading uses this single range.
                    func5(true, () =>
                    {
                        // 2.5 is a double literal. For a reading of 230: 2.5 * 230 / 100 + 5 *
                        // 0.01 = 5.8.
                        error = (2.5 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.01f;
                        range = 450f;
                    });

                    break;
                case MeasurementFunction.MeasureRe2p:
                    // Readings up to 200 take this entry before the later, overlapping low-value
                    // tests are considered.
                    func5(measurmentValue <= 200, () =>
                    {
                        // For a reading of 100: 2 * 100 / 100 + 350 * 0.0001 = 2.035.
                        error = (2 * measurmentValue / 100f) + (350 * 0.0001f);

                        resolution = 0.0001f;
                        range = 200f;
                    });

                    // For a reading of 1000: 1 * 1000 / 100 + 15 * 0.0001 = 10.0015.
                    func5(measurmentValue >= 201 && measurmentValue <= 2000, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (15 * 0.0001f);

                        resolution = 0.0001f;
                        // MeasureRe2p readings above 2000 match no entry in this table, so First
                        // throws.
                        range = 2000f;
                    });

                    func5(measurmentValue >= 2001 && measurmentValue <= 2000, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 699.9f;
                    });

                    func5(measurmentValue >= 201 && measurmentValue <= 2000, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (15 * 0.0001f);

                        resolution = 0.0001f;
                        range = 2000f;
                    });

                    // Only readings strictly between 200 and 201 reach this entry, because lower
                    // readings stop at the <= 200 test and readings of 201 and up stop at the
                    // 201..2000 test. For 200.5: 1 * 200.5 / 100 + 30 * 0.0001 = 2.008, with range
                    // 699.9.
                    func5(measurmentValue >= 0.270f && measurmentValue <= 699.99f, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 699.9f;
                    });

                    break;
                case MeasurementFunction.MeasureRe4p:
                case MeasurementFunction.MeasureRe3p:
                    // The 4-pole and 3-pole methods share one table.
                    func5(measurmentValue <= 200, () =>
                    {
                        // For a reading of 100: 3 * 100 / 100 + 350 * 0.0001 = 3.035.
                        error = (3 * measurmentValue / 100f) + (350 * 0.0001f);

                        resolution = 0.0001f;
                        range = 200f;
                    });

                    func5(measurmentValue >= 201 && measurmentValue <= 2000, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (15 * 0.0001f);

                        resolution = 0.0001f;
                        // Readings above 2000 match no 3-pole or 4-pole entry, so First throws.
                        range = 2000f;
                    });

                    func5(measurmentValue >= 0.200f && measurmentValue <= 6.999f, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 6.999f;
                    });

                    func5(measurmentValue >= 201 && measurmentValue <= 2000, () =>
                    {
                        error = (3 * measurmentValue / 100f) + (15 * 0.0001f);

                        resolution = 0.0001f;
                        range = 2000f;
                    });

                    // As in the MeasureRe2p table, only readings strictly between 200 and 201
                    // reach this entry. For 200.5: 3 * 200.5 / 100 + 30 * 0.0001 = 6.018.
                    func5(measurmentValue >= 0.270f && measurmentValue <= 699.99f, () =>
                    {
                        error = (3 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 699.9f;
                    });

                    break;
                case MeasurementFunction.MeasureRe3pWithClamps:
                    // Readings up to 200 take this entry, 201..2000 take the next, and readings
                    // strictly between 200 and 201 fall to the last one. Readings above 2000
                    // throw.
                    func5(measurmentValue <= 200f, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (350 * 0.0001f);

                        resolution = 0.0001f;
                        range = 200f;
                    });

                    func5(measurmentValue >= 201f && measurmentValue <= 2000f, () =>
                    {
                        // For a reading of 1000: 2 * 1000 / 100 + 15 * 0.0001 = 20.0015.
                        error = (2 * measurmentValue / 100f) + (15 * 0.0001f);

                        resolution = 0.0001f;
                        range = 2000f;
                    });

                    func5(measurmentValue >= 0.270f && measurmentValue <= 699.99f, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 699.9f;
                    });

                    break;
                case MeasurementFunction.MeasureRe2Clamps:
                    // Readings up to 200 take this entry, readings above 200 up to 699.99 take the
                    // next, and anything larger throws.
                    func5(measurmentValue <= 200f, () =>
                    {
                        error = (2 * measurmentValue / 100f) + (350 * 0.0001f);

                        resolution = 0.0001f;
                        range = 200f;
                    });

                    func5(measurmentValue >= 0.270f && measurmentValue <= 699.99f, () =>
                    {
                        error = (1 * measurmentValue / 100f) + (30 * 0.0001f);

                        resolution = 0.0001f;
                        range = 699.9f;
                    });

                    break;
                case MeasurementFunction.MeasureEarthResistanceElectrode:
                    // The splits are <= 200, 200 up to below 500, and >= 500, so every non-NaN
                    // reading finds an entry.
                    func5(measurmentValue <= 200, () =>
                    {
                        // For a reading of 100: 1 * 100 / 100 + 40 * 0.0001 = 1.004.
                        error = (1 * measurmentValue / 100f) + (40 * 0.0001f);

                        resolution = 0.0001f;
                        range = 499.9f;
                    });

                    // At exactly 200 the earlier test wins. Readings of 500 and above are left to
                    // the >= 500 entry.
                    func5(measurmentValue >= 200 && measurmentValue < 500, () =>
                    {
                        // For a reading of 300: 3 * 300 / 100 + 40 * 0.0001 = 9.004.
                        error = (3 * measurmentValue / 100f) + (40 * 0.0001f);

                        resolution = 0.0001f;
                        range = 499.9f;
                    });

                    func5(measurmentValue >= 500, () =>
                    {
                        error = (3 * measurmentValue / 100f) + (40 * 0.0001f);

                        resolution = 0.0001f;
                        // Readings of 500 and above all report range 1999, however large they are.
                        range = 1999;
                    });

                    break;
                case MeasurementFunction.MeasureSoilResistivity:
                    // The decade ranges are contiguous. Each boundary value belongs to the lower
                    // range because every later test uses a strict "greater than".
                    func5(measurmentValue <= 10, () =>
                    {
                        // For a reading of 5: 5 * 5 / 100 + 5 * 0.01 = 0.3.
                        error = (5 * measurmentValue / 100f) + (5 * 0.01f);

                        resolution = 0.01f;
                        range = 10f;
                    });

                    func5(measurmentValue > 10 && measurmentValue <= 100, () =>
                    {
                        // For a reading of 50: 3 * 50 / 100 + 2 * 0.1 = 1.7.
                        error = (3 * measurmentValue / 100f) + (2 * 0.1f);

                        resolution = 0.1f;
                        range = 100f;
                    });

                    func5(measurmentValue > 100 && measurmentValue <= 1000, () =>
                    {
                        // For a reading of 500: 3 * 500 / 100 + 2 * 1 = 17.
                        error = (3 * measurmentValue / 100f) + (2 * 1f);

                        resolution = 1f;
                        range = 1000f;
                    });

                    func5(measurmentValue > 1000 && measurmentValue <= 10000, () =>
                    {
                        // For a reading of 5000: 3 * 5000 / 100 + 2 * 10 = 170.
                        error = (3 * measurmentValue / 100f) + (2 * 10f);

                        resolution = 10f;
                        range = 10000;
                    });

                    func5(measurmentValue > 10000, () =>
                    {
                        // For a reading of 20000: 3 * 20000 / 100 + 2 * 100 = 800.
                        error = (3 * measurmentValue / 100f) + (2 * 100f);

                        // A resolution of 100 gives SigmaWx ≈ 100 / 3.4641 ≈ 28.87.
                        resolution = 100;
                        range = 100000;
                    });

                    break;
                default: throw new NotImplementedException();
            }

            // First match in registration order wins. A reading that matches no test throws from
            // First.
            cases.First(x => x.Key(measurmentValue)).Value();

            if (double.IsNaN(resolution))
                result.SigmaWx = double.NaN;
            else
                result.SigmaWx = resolution / (2f * Math.Sqrt(3f));

            // For the soil reading of 20000, the error of 800 gives SigmaWw ≈ 800 / 1.7321 ≈
            // 461.9.
            result.SigmaWw = error / Math.Sqrt(3f);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }
    }
}
