/*
 * Turns an instrument reading into an expanded uncertainty by looking it up in a table of range
 * tiers kept for each instrument. Each table is a Dictionary built fresh on every call. Its keys
 * test the reading and write their bound into the local range, and its values write the tier's
 * resolution and error into captured locals. First picks the earliest listed entry whose bound the
 * reading fits and runs only that entry's action, and the method returns (range / resolution) ×
 * error / 2. Pqm chooses among such tables by clamp meter type and measurement function, taking
 * the error term from PqMboxUncertaintyAcDcVoltage or MK5UncertaintyForNominalCurrentForClamps,
 * and answers some other combinations with a fixed 0.1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices;

 public static partial class UncertaintyOfMeasurement
{
    /// <summary>
    /// Returns the expanded uncertainty for a multimeter reading. The highest bound is 5.999e8, and
    /// larger readings throw.
    /// </summary>
    public static double Multimeter(double measurmentValue)
    {
        // The lambdas below capture these locals and the matching entry fills them in. Each call
        // builds its own table, so nothing carries over between calls.
        double range = 0;
        // Only the matched entry's action writes this. First calls the keys while it scans, but
        // Value() runs for the single entry it returns, so resolution never holds a value from a
        // skipped tier.
        double resolution = 0;
        // Also set only by the matched action. It grows with the reading, so a negative reading
        // can make it negative: -1e6 matches the first entry with error -50000 + 8000 = -42000,
        // giving 1999 × -42000 / 2 = -41,979,000.
        double error = 0;

        // Each key tests the reading and also writes its bound into range. Every predicate tried
        // before the match writes range too, but the matching one writes last. So after First
        // stops, range holds the bound of the entry that matched.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 1.999e+6),
                () =>
                {
                    // In this tier range / resolution is 1.999e6 / 1000 = 1999 steps, the factor
                    // that multiplies half the error in the return.
                    resolution = 1000;
                    // The error is 5% of the reading plus 8 resolution steps.
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 1.999e+7),
                () =>
                {
                    // Readings above 1.999e6 fail the first test and land here. Example: 5e6 gives
                    // error 250000 + 80000 = 330000, and with range / resolution = 1999 the result
                    // is 1999 × 330000 / 2 = 329,835,000.
                    resolution = 10000;
                    // A reading of exactly 1.999e7 still matches this entry, because each key
                    // tests with <= rather than <.
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 5.999e+8),
                () =>
                {
                    // Here range / resolution is 5.999e8 / 1e5 = 5999. Example: 1e8 gives error
                    // 5e6 + 8e5 = 5.8e6 and a result of 5999 × 5.8e6 / 2 = 1.73971e10.
                    resolution = 100000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }
        };

        // First relies on the freshly built dictionary enumerating in the order the entries were
        // added. It stops at the first key whose bound is at least the reading, so a reading takes
        // the earliest listed bound it fits under, not the tightest one. Zero and negative
        // readings match the first entry. A reading above every bound, or NaN, makes First throw
        // InvalidOperationException, and nothing is returned.
        sw.First(item => item.Key(measurmentValue)).Value();

        // The result is the number of resolution steps in the range times half the error. Example:
        // 1e6 matches the 1.999e6 entry with resolution 1000, and error = 1e6 × 5/100 + 1000 × 8 =
        // 58000. The result is 1999 × 58000 / 2 = 57,971,000.
        return range == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Returns the expanded uncertainty for a calibrator reading. The highest bound is 265, and
    /// larger readings throw.
    /// </summary>
    public static double Calibrator(double measurmentValue)
    {
        // These locals start at 0 on every call and are filled as in Multimeter: the keys assign
        // range, and the matched action assigns resolution and error.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // Two tiers, tested in listing order. A reading of exactly 0.3 stays in the first tier
        // because the test is <=, while 0.3001 falls through to the 265 tier, whose resolution is
        // a hundred times coarser.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 0.3),
                () =>
                {
                    // range / resolution is 0.3 / 0.001 = 300 steps here, against 2650 in the 265
                    // tier.
                    resolution = 0.001;
                    // The error is 2% of the reading plus 2 resolution steps. Example: 0.2 gives
                    // 0.004 + 0.002 = 0.006. The result is (0.3 / 0.001) × 0.006 / 2 = 0.9, up to
                    // rounding in the division.
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 265),
                () =>
                {
                    // This tier covers readings above 0.3 and up to 265.
                    resolution = 0.1;
                    // Example: 100 gives 2 + 0.2 = 2.2, and the result is 2650 × 2.2 / 2 = 2915.
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }
        };


        // Negative readings match the 0.3 tier and give a negative error. For example, -10 yields
        // -0.2 + 0.002 = -0.198 and a result of 300 × -0.198 / 2 = -29.7. Readings above 265, or
        // NaN, make First throw before either return line is reached.
        sw.First(item => item.Key(measurmentValue)).Value();


        // Once First has returned, range and resolution both hold the matched entry's nonzero
        // values, so this evaluates (range / resolution) × error / 2.
        double expandedUncertainty = range == 0 || resolution == 0 ? 0 : (range / resolution) * error / 2;

        // The condition repeats the one above, so the value returned is expandedUncertainty as
        // computed.
        return range == 0 || resolution == 0 ? 0 : expandedUncertainty;
    }

    /// <summary>
    /// Returns the expanded uncertainty for an energy meter reading. The highest bound is 265, and
    /// larger readings throw.
    /// </summary>
    public static double Energymeter(double measurmentValue)
    {
        // These are captured by the table's lambdas as in the methods above, and each call starts
        // them at 0.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // Bounds are tested in listing order, so a reading takes the first bound it fits under. Up
        // to 9.99 it falls in one of the four decade tiers, above 9.99 up to 24.9 in the 24.9
        // tier, above 24.9 up to 100 in the 100 tier, and above 100 up to 265 in the last.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 0.00999),
                () =>
                {
                    // range / resolution is 999 here and in the next three tiers. Example: 0.005
                    // gives error 0.00025 + 0.00005 = 0.0003 and a result of 999 × 0.0003 / 2 =
                    // 0.14985.
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.0999),
                () =>
                {
                    // Example: 0.05 gives error 0.0025 + 0.0005 = 0.003 and a result of 999 ×
                    // 0.003 / 2 = 1.4985.
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.999),
                () =>
                {
                    // Example: 0.5 gives error 0.025 + 0.005 = 0.03 and a result of 14.985. Each
                    // decade up scales both the reading term and the step term by ten.
                    resolution = 0.001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 9.99),
                () =>
                {
                    // Example: 5 gives error 0.25 + 0.05 = 0.3 and a result of 999 × 0.3 / 2 =
                    // 149.85.
                    resolution = 0.01;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 24.9),
                () =>
                {
                    // This tier keeps the resolution of the 9.99 tier but has a wider range, so
                    // range / resolution rises to 2490. Example: 20 gives error 1 + 0.05 = 1.05
                    // and a result of 2490 × 1.05 / 2 = 1307.25.
                    resolution = 0.01;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 15.99),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 100),
                () =>
                {
                    // Readings above 24.9 and up to 100 reach this entry, and here range /
                    // resolution is 1000.
                    resolution = 0.1;
                    // Example: 50 matches this entry. The error is 1 + 0.2 = 1.2, and the
                    // result is (100 / 0.1) × 1.2 / 2 = 600.
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 265),
                () =>
                {
                    resolution = 0.1;
                    // Example: 200 is above every earlier bound, so it lands here. The error is 4
                    // + 0.2 = 4.2, and the result is 2650 × 4.2 / 2 = 5565.
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }
        };

        // Readings above 265, and NaN, make First throw InvalidOperationException. Zero and
        // negative readings take the 0.00999 tier.
        sw.First(item => item.Key(measurmentValue)).Value();

        // After First has returned, range holds the matched bound, which is nonzero in every
        // entry, so the tier formula is what gets returned.
        return range == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Returns the expanded uncertainty for a correlation reading. The highest bound is 1999, and
    /// larger readings throw.
    /// </summary>
    public static double Correlation(double measurmentValue)
    {
        // These start at 0 on each call and are filled by the lambdas below, as in the methods
        // above.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // The four bounds ascend, so each reading lands in the smallest tier it fits. The three
        // upper tiers all give range / resolution = 1999, and only the first tier, with resolution
        // 0.99, gives about 1.009.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 0.999),
                () =>
                {
                    resolution = 0.99;
                    // The resolution is close to the range, so range / resolution is about 1.009
                    // and the result is roughly half the error. Example: 0.5 gives 0.0025 + 1.98 =
                    // 1.9825 and a result of about 1.0003.
                    error = measurmentValue * 0.5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 19.99),
                () =>
                {
                    // Example: 10 gives error 0.1 + 0.02 = 0.12 and a result of 1999 × 0.12 / 2 =
                    // 119.94.
                    resolution = 0.01;
                    error = measurmentValue * 1 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 199.9),
                () =>
                {
                    resolution = 0.1;
                    // The error is 1% of the reading plus 2 steps. Example: 100 gives 1 + 0.2 =
                    // 1.2, and the result is 1999 × 1.2 / 2 = 1199.4.
                    error = measurmentValue * 1 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 1999),
                () =>
                {
                    // Example: 1000 gives error 10 + 2 = 12 and a result of 1999 × 12 / 2 =
                    // 11,994.
                    resolution = 1;
                    error = measurmentValue * 1 / 100 + resolution * 2;
                }
            }

        };

        // A reading above 1999, or NaN, throws here. Zero and negative readings take the 0.999
        // tier.
        sw.First(item => item.Key(measurmentValue)).Value();

        // For a reading of 0 the first tier still gives a nonzero result from the step term alone:
        // error is 1.98, and (0.999 / 0.99) × 1.98 / 2 = 0.999.
        return range == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Returns the expanded uncertainty for an impedance reading. The highest bound is 5.999e8, and
    /// larger readings throw.
    /// </summary>
    public static double Impedence(double measurmentValue)
    {
        // Each call starts these at 0. The keys below write range, and the matched action writes
        // resolution and error.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // Entries are tried in listing order and the first bound that fits wins. A reading up to
        // 0.99 takes the first entry, above 0.99 up to 19.99 the second, and larger readings the
        // 1.999e6, 1.999e7 and 5.999e8 entries in turn. Each key is a separate lambda, so entries
        // that repeat a bound are still distinct dictionary keys and the initializer accepts them.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 0.99),
                () =>
                {
                    // range / resolution is 0.99 / 0.01 = 99 in this tier.
                    resolution = 0.01;
                    // The error is 4% of the reading plus 2 steps. Example: 0.5 gives 0.02 + 0.02
                    // = 0.04, and the result is 99 × 0.04 / 2 = 1.98.
                    error = measurmentValue * 4 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 19.99),
                () =>
                {
                    // This tier has the same resolution as the first, a range / resolution of
                    // 1999, and one more step in the error. Example: 10 gives 0.4 + 0.03 = 0.43
                    // and a result of 1999 × 0.43 / 2 = 429.785.
                    resolution = 0.01;
                    error = measurmentValue * 4 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 0.999),
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            }, {
                (x)=> x <= (range = 1.99),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            }, {
                (x)=> x <= (range = 0.999),
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            }, {
                (x)=> x <= (range = 0.00199),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            }, {
                (x)=> x <= (range = 0.00399),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.0199),
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.00399),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.0199),
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.00399),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.0199),
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.00999),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.0199),
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.004999),
                () =>
                {
                    resolution = 0.000001;
                    error = measurmentValue * 5 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 1.999e+6),
                () =>
                {
                    // range / resolution is 1999 here and in the 1.999e7 entry, and 5999 in the
                    // 5.999e8 entry.
                    resolution = 1000;
                    // Readings above 19.99 and up to 1.999e6 land here, because every bound listed
                    // before this one is 19.99 or less. Example: 1000 gives 50 + 8000 = 8050, and
                    // the result is 1999 × 8050 / 2 = 8,045,975.
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 1.999e+7),
                () =>
                {
                    // Example: 5e6 gives error 250000 + 80000 = 330000 and a result of 1999 ×
                    // 330000 / 2 = 329,835,000, the same figures Multimeter gives for that
                    // reading.
                    resolution = 10000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 5.999e+8),
                () =>
                {
                    // 5.999e8 is the largest bound in this table, so a reading above it finds no
                    // entry.
                    resolution = 100000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 0.3),
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 265),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 100),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.00999),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.0199),
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 0.999),
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 9.99),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 24.9),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            }, {
                (x)=> x <= (range = 15.99),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 265),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 0.01599),
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            }
        };

        // Readings above 5.999e8, and NaN, make First throw. Zero and negative readings take the
        // first entry.
        sw.First(item => item.Key(measurmentValue)).Value();

        // The smallest non-negative case: a reading of 0 gives error 0.02 and a result of 99 ×
        // 0.02 / 2 = 0.99.
        return range == 0 || resolution == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Returns the expanded uncertainty for a PVATester reading. The highest bound is 9.999e9, and
    /// larger readings throw.
    /// </summary>
    public static double PVATester(double measurmentValue)
    {
        // Each call starts these at 0. The keys below write range, and the matched action writes
        // resolution and error.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // Tried in listing order. Readings up to 19.99, 199.9 and 1999 take the first three
        // entries. Above 1999 they take the 999900, 9.999e6, 9.999e7, 9.999e8 and 9.999e9 entries
        // in turn.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 19.99),
                () =>
                {
                    // range / resolution is 1999 in this tier and in the next two.
                    resolution = 0.01;
                    // Example: 10 gives 0.2 + 0.03 = 0.23, and the result is 1999 × 0.23 / 2 =
                    // 229.885.
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 199.9),
                () =>
                {
                    // Example: 100 gives error 2 + 0.3 = 2.3 and a result of 1999 × 2.3 / 2 =
                    // 2298.85.
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 1999),
                () =>
                {
                    // The rate rises to 4% in this tier. Example: 1000 gives 40 + 3 = 43 and a
                    // result of 1999 × 43 / 2 = 42,978.5.
                    resolution = 1;
                    error = measurmentValue * 4 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 199.9),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 1999),
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 999900),
                () =>
                {
                    // Readings above 1999 and up to 999900 land here, with range / resolution =
                    // 9999. Example: 1e5 gives 3000 + 800 = 3800 and a result of 9999 × 3800 / 2 =
                    // 18,998,100.
                    resolution = 100;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+6),
                () =>
                {
                    // Each decade tier from here up to 9.999e9 keeps range / resolution at 9999
                    // while the resolution grows tenfold.
                    resolution = 1000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+7),
                () =>
                {
                    resolution = 10000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+8),
                () =>
                {
                    // Readings above 9.999e7 and up to 9.999e8 use this tier, still with 3% of the
                    // reading plus 8 steps.
                    resolution = 100000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+9),
                () =>
                {
                    resolution = 1e+6;
                    // The error is 4% of the reading plus 6 steps of 1e6. Example: 5e9 gives 2e8 +
                    // 6e6 = 2.06e8, and the result is 9999 × 2.06e8 / 2 = 1.029897e12.
                    error = measurmentValue * 4 / 100 + resolution * 6;
                }
            }, {
                (x)=> x <= (range = 1000),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 0.5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 600),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 6;
                }
            }, {
                (x)=> x <= (range = 65),
                () =>
                {
                    resolution = 0.1;
                    // In this entry the error is a fixed 0.2 that does not depend on the reading.
                    error = 0.2;
                }
            }, {
                (x)=> x <= (range = 400),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 0.5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 20),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 1 / 100 + resolution * 2;
                }
            }
        };

        // Readings above 9.999e9, and NaN, make First throw. Zero and negative readings take the
        // 19.99 tier.
        sw.First(item => item.Key(measurmentValue)).Value();

        // Example at zero: the 19.99 tier gives error 0.03 and a result of 1999 × 0.03 / 2 =
        // 29.985.
        return range == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Returns the expanded uncertainty for a PVA reading. The highest bound is 1e9, and larger
    /// readings throw.
    /// </summary>
    public static double PVA(double measurmentValue)
    {
        // Each call starts these at 0. The keys below write range, and the matched action writes
        // resolution and error.
        double range = 0;
        double resolution = 0;
        double error = 0;

        // Tried in listing order. Readings up to 19.99, 199.9 and 1999 take the first three
        // entries. Above 1999 they take the 999900, 9.999e6, 9.999e7 and 1e9 entries in turn.
        var sw = new Dictionary<Func<double, bool>, Action>
        {
            {
                (x)=> x <= (range = 19.99),
                () =>
                {
                    // Example: 5 gives error 0.1 + 0.03 = 0.13 and a result of 1999 × 0.13 / 2 =
                    // 129.935.
                    resolution = 0.01;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 199.9),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 1999),
                () =>
                {
                    // A reading of 1500 lands in this entry, the first listed bound it fits under.
                    // It gives 60 + 3 = 63 and a result of 1999 × 63 / 2 = 62,968.5.
                    resolution = 1;
                    error = measurmentValue * 4 / 100 + resolution * 3;
                }
            }, {
                (x)=> x <= (range = 1500),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 0.5 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 1000),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 6;
                }
            }, {
                (x)=> x <= (range = 100),
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue   * 1/ 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 40),
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 1 / 100 + resolution * 2;
                }
            }, {
                (x)=> x <= (range = 999900),
                () =>
                {
                    // range / resolution is 9999 here and in the 9.999e6 and 9.999e7 entries.
                    resolution = 100;
                    // Readings above 1999 and up to 999900 land here, because every bound listed
                    // before this one is 1999 or less. Example: 5000 gives 150 + 800 = 950, and
                    // the result is 9999 × 950 / 2 = 4,749,525.
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+6),
                () =>
                {
                    // Example: 5e6 gives 150000 + 8000 = 158000 and a result of 9999 × 158000 / 2
                    // = 789,921,000.
                    resolution = 1000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+7),
                () =>
                {
                    resolution = 10000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 1e+9),
                () =>
                {
                    // The top bound 1e9 with resolution 1e5 makes range / resolution exactly
                    // 10000. Example: 5e8 gives 1.5e7 + 8e5 = 1.58e7 and a result of 10000 ×
                    // 1.58e7 / 2 = 7.9e10.
                    resolution = 100000;
                    error = measurmentValue * 3 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 999900),
                () =>
                {
                    resolution = 100;
                    error = measurmentValue * 8 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+6),
                () =>
                {
                    resolution = 1000;
                    error = measurmentValue * 8 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 9.999e+7),
                () =>
                {
                    resolution = 10000;
                    error = measurmentValue * 8 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 5e+8),
                () =>
                {
                    resolution = 100000;
                    error = measurmentValue * 8 / 100 + resolution * 8;
                }
            }, {
                (x)=> x <= (range = 999),
                () =>
                {
                    resolution = 10;
                    error = measurmentValue * 6 / 100 + resolution * 5;
                }
            }
        };

        // Readings above 1e9, and NaN, make First throw. Zero and negative readings take the 19.99
        // tier.
        sw.First(item => item.Key(measurmentValue)).Value();

        // Once First has returned, range holds the matched bound, which is never 0 in this table.
        return range == 0 ? 0 : (range / resolution) * error / 2;
    }

    /// <summary>
    /// Picks a table by typeOfMeasurement and, for current, also by measurementFunction. A reading
    /// above the chosen table's highest bound throws. A combination with no branch returns 0.
    /// </summary>
    public static double Pqm(double measurmentValue, Telbetor.Devices.ClampMeter.Measure.Type typeOfMeasurement, Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
    {
        // VOLTAGE
        if (typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_V)
        {
            // These locals belong to the voltage branch. The keys below write range, and the
            // matched action writes resolution and error.
            double range = 0;
            double resolution = 0;
            double error = 0;

            // The four bounds ascend, so a reading takes the smallest tier that holds it. range /
            // resolution is 1.5e7, 3.45e6, 6e6 and 1.5e6 in listing order, so the 150 tier
            // multiplies the error the most.
            var sw = new Dictionary<Func<double, bool>, Action>
            {
                {
                    (x)=> x <= (range = 150),
                    () =>
                    {
                        resolution = 1e-5;
                        // The error is the result of PqMboxUncertaintyAcDcVoltage for the reading,
                        // scaled by 5. The resolution is fine, so range / resolution is large.
                        // Calling that result u, a reading up to 150 gives (150 / 1e-5) × 5u / 2 =
                        // 3.75e7 × u. measurementFunction plays no part in this voltage branch.
                        error = 5 * UncertaintyOfMeasurement.PqMboxUncertaintyAcDcVoltage(measurmentValue);
                    }
                }, {
                    (x)=> x <= (range = 345),
                    () =>
                    {
                        // Calling the voltage helper's result u, a reading above 150 up to 345
                        // gives (345 / 1e-4) × 5u / 2 = 8.625e6 × u.
                        resolution = 1e-4;
                        error = 5 * UncertaintyOfMeasurement.PqMboxUncertaintyAcDcVoltage(measurmentValue);
                    }
                }, {
                    (x)=> x <= (range = 600),
                    () =>
                    {
                        // This tier has the same resolution as the 345 tier. A reading above 345
                        // up to 600 gives 6e6 × 5u / 2 = 1.5e7 × u.
                        resolution = 1e-4;
                        error = 5 * UncertaintyOfMeasurement.PqMboxUncertaintyAcDcVoltage(measurmentValue);
                    }
                }, {
                    (x)=> x <= (range = 1500),
                    () =>
                    {
                        // Readings above 600 up to 1500 give 1.5e6 × 5u / 2 = 3.75e6 × u.
                        resolution = 1e-3;
                        error = 5 * UncertaintyOfMeasurement.PqMboxUncertaintyAcDcVoltage(measurmentValue);
                    }
                }
            };

            // The voltage table ends at 1500, and higher readings throw.
            sw.First(item => item.Key(measurmentValue)).Value();

            // PqMboxUncertaintyAcDcVoltage is called once per call, from the matched action only,
            // since First runs no other action.
            return range == 0 ? 0 : (range / resolution) * error / 2;
        }
        // CURRENT
        if (typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A)
        {
            // A measurementFunction with no case here leaves the switch and goes on to the checks
            // below. Each case returns from inside its own block, so no case falls into the next.
            switch (measurementFunction)
            {
                // Inside every case measurementFunction equals the case label, so the clamp helper
                // receives that label together with the reading.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_AC:
                    {
                        // The braces around each case give it its own scope, which lets every case
                        // declare range, resolution, error and sw again.
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        // range / resolution is 1e7, 5e7, 2e7 and 1.2e7 for the 10, 50, 200 and
                        // 1200 tiers.
                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 10),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, - 6);
                                    // Here the error is only the clamp term, which the reading
                                    // places in its own rows. Calling the clamp result c, a
                                    // reading of 5 gives (10 / 1e-6) × 2c / 2 = 1e7 × c.
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 50),
                                () =>
                                {
                                    // Readings above 10 up to 50 land here with factor 5e7, so the
                                    // result is 5e7 × c.
                                    resolution = 1 * Math.Pow(10, - 6);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 200),
                                () =>
                                {
                                    // The factor is 200 / 1e-5 = 2e7, so readings above 50 up to
                                    // 200 give 2e7 × c.
                                    resolution = 1 * Math.Pow(10, - 5);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1200),
                                () =>
                                {
                                    // The factor is 1200 / 1e-4 = 1.2e7, and this is the top A_AC
                                    // tier.
                                    resolution = 1 * Math.Pow(10, - 4);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1200, and NaN, throw from First. The clamp term c is
                        // computed only for the matched tier.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_ACDC adds a percentage of the reading to the clamp term. The rate is 3% in the
                // two lowest tiers and falls to 1.5%, 0.75% and 0.5% in the tiers above.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_ACDC:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 10),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, -6);
                                    // Only this lowest tier adds the fixed 0.1. Example: 5 gives
                                    // error = 0.15 + 0.1 + 2c, and the result is 1e7 × (0.25 + 2c)
                                    // / 2 = 1.25e6 + 1e7 × c.
                                    error = measurmentValue * 3 / 100 + 0.1 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 50),
                                () =>
                                {
                                    // Example: 20 gives error 0.6 + 2c, and with factor 5e7 the
                                    // result is 1.5e7 + 5e7 × c.
                                    resolution = 1 * Math.Pow(10, -6);
                                    error = measurmentValue * 3 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 200),
                                () =>
                                {
                                    // Example: 100 gives error 1.5 + 2c, and with factor 2e7 the
                                    // result is 1.5e7 + 2e7 × c.
                                    resolution = 1 * Math.Pow(10, -5);
                                    error = measurmentValue * 1.5 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1000),
                                () =>
                                {
                                    // Example: 500 gives error 3.75 + 2c, and with factor 1e7 the
                                    // result is 1.875e7 + 1e7 × c.
                                    resolution = 1 * Math.Pow(10, -4);
                                    error = measurmentValue * 0.75 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1200),
                                () =>
                                {
                                    // Example: 1100 gives error 5.5 + 2c, and with factor 1.2e7
                                    // the result is 3.3e7 + 1.2e7 × c.
                                    resolution = 1 * Math.Pow(10, -4);
                                    error = measurmentValue * 0.5 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1200 throw here, the same top bound as A_AC.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_DC has three tiers with factors 1e8, 8e7 and 1e7, and its error is the clamp
                // term alone.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_DC:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 100),
                                () =>
                                {
                                    // Example: 50 gives (100 / 1e-6) × 2c / 2 = 1e8 × c.
                                    resolution = 1 * Math.Pow(10, - 6);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 800),
                                () =>
                                {
                                    // Readings above 100 up to 800 give 8e7 × c.
                                    resolution = 1 * Math.Pow(10, - 5);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1000),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, - 4);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1000 throw.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_ACDC1400A uses tiers at 100, 800 and 1000 with rates of 1.5%, 2.5% and 4%.
                // Unlike A_ACDC, its rate rises with the tier.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_ACDC1400A:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 100),
                                () =>
                                {
                                    // Example: 50 gives error 0.75 + 1 + 2c, and with factor 1e8
                                    // the result is 8.75e7 + 1e8 × c.
                                    resolution = 1 * Math.Pow(10, - 6);
                                    // Only this lowest tier adds the fixed 1 to the percentage of
                                    // the reading.
                                    error = measurmentValue * 1.5 / 100 + 1 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 800),
                                () =>
                                {
                                    // Example: 400 gives error 10 + 2c, and with factor 8e7 the
                                    // result is 4e8 + 8e7 × c.
                                    resolution = 1 * Math.Pow(10, -5);
                                    error = measurmentValue * 2.5 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1000),
                                () =>
                                {
                                    // Example: 900 gives error 36 + 2c, and with factor 1e7 the
                                    // result is 1.8e8 + 1e7 × c.
                                    resolution = 1 * Math.Pow(10, -4);
                                    error = measurmentValue * 4 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1000 throw.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_AC1400A has the A_DC resolutions and an error made of the clamp term alone,
                // but its top tier reaches 1400, which gives a factor of 1.4e7 there.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_AC1400A:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 100),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, - 6);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 800),
                                () =>
                                {
                                    // Readings above 100 up to 800 give 8e7 × c.
                                    resolution = 1 * Math.Pow(10, - 5);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1400),
                                () =>
                                {
                                    // Example: 1200 gives (1400 / 1e-4) × 2c / 2 = 1.4e7 × c.
                                    resolution = 1 * Math.Pow(10, - 4);
                                    error = 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1400 throw.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // Same tiers, rates and offset as A_ACDC1400A, except the top bound is 1400
                // instead of 1000.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_ACDC1400Amp:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 100),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, - 6);
                                    error = measurmentValue * 1.5 / 100 + 1 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 800),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, -5);
                                    error = measurmentValue * 2.5 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1400),
                                () =>
                                {
                                    // Example: 1200 gives error 48 + 2c, and with factor 1.4e7 the
                                    // result is 3.36e8 + 1.4e7 × c.
                                    resolution = 1 * Math.Pow(10, -4);
                                    error = measurmentValue * 4 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 1400 throw.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_AC100mAmp uses the smallest bounds in this method, 0.1, 1 and 12, with rates
                // falling from 3% to 2.5% and 1%.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_AC100mAmp:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 0.1),
                                () =>
                                {
                                    // Example: 0.05 gives error 0.0015 + 0.001 + 2c = 0.0025 + 2c,
                                    // and with factor 1e7 the result is 12,500 + 1e7 × c.
                                    resolution = 1 * Math.Pow(10, -8);
                                    // Only the 0.1 tier adds the fixed 1e-3. range / resolution is
                                    // 1e7 for the first two tiers (0.1 / 1e-8 and 1 / 1e-7) and
                                    // 1.2e7 for the 12 tier.
                                    error = measurmentValue * 3 / 100 + 1 * Math.Pow(10, -3) + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 1),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, -7);
                                    // Example: 0.5 gives error 0.0125 + 2c, and with factor 1e7
                                    // the result is 62,500 + 1e7 × c.
                                    error = measurmentValue * 2.5 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 12),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, -6);
                                    // Example: 10 gives error 0.1 + 2c, and with factor 1.2e7 the
                                    // result is 6e5 + 1.2e7 × c.
                                    error = measurmentValue * 1 / 100 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        // Readings above 12 throw.
                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
                // A_AC10mAmp has two tiers, 10 and 50, and both take 0.5% of the reading plus
                // 0.02.
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_AC10mAmp:
                    {
                        double range = 0;
                        double resolution = 0;
                        double error = 0;

                        var sw = new Dictionary<Func<double, bool>, Action>
                        {
                            {
                                (x)=> x <= (range = 10),
                                () =>
                                {
                                    resolution = 1 * Math.Pow(10, -7);
                                    // Both tiers add the fixed 0.02. range / resolution is 1e8
                                    // here and 5e7 in the 50 tier, and readings above 50 throw.
                                    error = measurmentValue * 0.5 / 100 + 0.02 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }, {
                                (x)=> x <= (range = 50),
                                () =>
                                {
                                    // Example: 20 gives error 0.1 + 0.02 + 2c = 0.12 + 2c, and
                                    // with factor 5e7 the result is 3e6 + 5e7 × c.
                                    resolution = 1 * Math.Pow(10, -6);
                                    error = measurmentValue  * 0.5 / 100 + 0.02 + 2 * UncertaintyOfMeasurement.MK5UncertaintyForNominalCurrentForClamps(measurementFunction, measurmentValue);
                                }
                            }
                        };

                        sw.First(item => item.Key(measurmentValue)).Value();

                        return range == 0 ? 0 : (range / resolution) * error / 2;
                    }
            }
        }

        // A TrueRms_AcDc_A call whose function had no case in the switch above also arrives here.
        // Its type matches none of these three, so it ends at the final return 0.
        if (typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_200A ||
            typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_20A ||
            typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_2000A)
        {
            // Only A_F has a case. Any other function leaves the switch and goes on to the Clamp_S
            // check, which these types do not pass.
            switch (measurementFunction)
            {
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.A_F:
                    // For A_F on these three clamp types the result is a fixed 0.1 whatever the
                    // reading. Other functions reach the final return and give 0.
                    return 0.1;
            }
        }

        // These are the Clamp_S forms of the same three types, and they answer HZ rather than A_F.
        if (typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_200A_Clamp_S ||
            typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_20A_Clamp_S ||
            typeOfMeasurement == ClampMeter.Measure.Type.TrueRms_AcDc_A_2000A_Clamp_S)
        {
            // Any function other than HZ leaves the switch and reaches the final return 0.
            switch (measurementFunction)
            {
                case Telbetor.Devices.Measurments.Enums.MeasurementFunction.HZ:
                    // For HZ on these three Clamp_S types the result is a fixed 0.1 whatever the
                    // reading.
                    return 0.1;
            }
        }


        // Any type and function combination not handled above gives 0 instead of throwing, unlike
        // a reading beyond a table's highest bound.
        return 0;
    }
}
