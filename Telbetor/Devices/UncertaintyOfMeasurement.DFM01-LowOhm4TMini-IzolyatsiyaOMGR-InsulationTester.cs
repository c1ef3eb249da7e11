/*
 * Maps a reading to a measuring range, a display resolution and an absolute error for four device
 * families. Each method picks a table by index, then picks a sub-range by testing a value against
 * ascending thresholds. Every table builds a fresh dictionary of predicate/action pairs, uses LINQ
 * First to find the first predicate that accepts the value, and invokes its action. The predicates
 * assign the captured range local as a side effect, so the threshold tested last when First stops
 * is the range returned. Outputs start as NaN, and a value above every threshold of the chosen
 * table makes First throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices;

public static partial class UncertaintyOfMeasurement {
    #region DFM01

    /// <summary>
    /// Selects one of tables 0 to 6 and returns range, resolution and error for measurmentValue,
    /// with error in the reading's unit. Entries are tested from the smallest threshold up with
    /// &lt;=, so zero and negative readings land in the first entry.
    /// </summary>
    public static (double range, double resolution, double error) CountInaccuracyForDFM01(int table, double measurmentValue) {
        // NaN marks any output that no branch set. The switch has no default, so a table index
        // outside 0 to 6 returns all three as NaN.
        double range = double.NaN;
        double resolution = double.NaN;
        double error = double.NaN;

        switch (table) {
            case 0: {
                // Each key overwrites the captured range with its threshold and then compares;
                // only the action paired with the first true key runs. The dictionary is filled
                // once and never modified, so enumeration follows the order the entries were
                // added. That order must stay ascending for the smallest fitting range to win.
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1400), () => {
                        resolution = 0.0001;
                        // The error is four percent of the reading, e.g. 1000 gives 40. Readings
                        // above 1400 match no entry, so First throws.
                        error = measurmentValue * 4 / 100 + measurmentValue * 0;
                    } }
                };
                // First stops at the first predicate that returns true and throws
                // InvalidOperationException when none does. That includes a NaN measurmentValue,
                // because every comparison with NaN is false.
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 1: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 0.1), () => {
                        resolution = 0.00000001;
                        // Adds a fixed 0.001 to the percentage, e.g. 0.05 selects range 0.1 and
                        // gives 0.0015 + 0.001 = 0.0025.
                        error = measurmentValue * 3 / 100 + 0.001 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 1), () => {
                        resolution = 0.0000001;
                        // A reading of exactly 0.1 stays in the previous entry because the tests
                        // use <=. A reading of 0.5 lands here with range 1 and error 0.0125.
                        error = measurmentValue * 2.5 / 100 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 12), () => {
                        resolution = 0.000001;
                        error = measurmentValue * 1 / 100 + measurmentValue * 0;
                    } }
                };
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 2: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 10), () => {
                        resolution = 0.0000001;
                        // All three sub-ranges share this formula; only range and resolution
                        // change. E.g. 20 selects range 50 and gives 0.1 + 0.02 = 0.12.
                        error = measurmentValue * 0.5 / 100 + 0.02 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 50), () => {
                        resolution = 0.000001;
                        error = measurmentValue * 0.5 / 100 + 0.02 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 100), () => {
                        resolution = 0.00001;
                        error = measurmentValue * 0.5 / 100 + 0.02 + measurmentValue * 0;
                    } }
                };
                // E.g. 75 fails the 10 and 50 tests and ends with range 100, resolution 0.00001
                // and error 0.375 + 0.02 = 0.395.
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 3: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 10), () => {
                        resolution = 0.000001;
                        // Every entry of this table yields an error of zero for any finite
                        // reading, so only range and resolution vary.
                        error = measurmentValue * 0;
                    } },
                    { x => x <= (range = 100), () => {
                        resolution = 0.00001;
                        error = measurmentValue * 0;
                    } },
                    { x => x <= (range = 1000), () => {
                        resolution = 0.0001;
                        error = measurmentValue * 0;
                    } },
                    { x => x <= (range = 3000), () => {
                        resolution = 0.001;
                        error = measurmentValue * 0;
                    } },
                    { x => x <= (range = 6000), () => {
                        resolution = 0.01;
                        error = measurmentValue * 0;
                    } }
                };
                // E.g. 2500 fails the 10, 100 and 1000 tests, so range ends at 3000 with
                // resolution 0.001.
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 4: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 10), () => {
                        resolution = 0.000001;
                        // Two percent at every sub-range, e.g. 250 gives range 1000, resolution
                        // 0.0001 and error 5.
                        error = measurmentValue * 2 / 100 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 100), () => {
                        resolution = 0.00001;
                        error = measurmentValue * 2 / 100 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 1000), () => {
                        resolution = 0.0001;
                        error = measurmentValue * 2 / 100 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 3000), () => {
                        resolution = 0.001;
                        error = measurmentValue * 2 / 100 + measurmentValue * 0;
                    } },
                    { x => x <= (range = 6000), () => {
                        resolution = 0.01;
                        error = measurmentValue * 2 / 100 + measurmentValue * 0;
                    } }
                };
                // Above 6000 no entry matches and First throws.
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 5: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 20), () => {
                        resolution = 0.01;
                        // Three percent plus a fixed 0.1, e.g. 10 gives 0.4. Anything above 20
                        // throws from First.
                        error = measurmentValue * 3 / 100 + 0.1;
                    } }
                };
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 6: {
                var swDFM01 = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 229.9), () => {
                        resolution = 0.1;
                        // The error reuses the resolution assigned on the line above: 100 gives 3
                        // + 5 × 0.1 = 3.5. Swapping these two lines would add NaN and make the
                        // error NaN.
                        error = measurmentValue * 3 / 100 + 5 * resolution;
                    } },
                    { x => x <= (range = 1000), () => {
                        resolution = 1;
                        // Above 229.9 the resolution becomes 1 and the multiplier 2, e.g. 500
                        // gives 15 + 2 = 17.
                        error = measurmentValue * 3 / 100 + 2 * resolution;
                    } }
                };
                swDFM01.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
        }

        // range holds the threshold of the matching entry, because the predicate that passed was
        // the last to write it.
        return (range, resolution, error);
    }

    #endregion // DFM01

    #region LowOhm4TMini

    /// <summary>
    /// Uses a single table for this device. Unlike the other methods it compares with strict &lt;,
    /// so a reading equal to a threshold falls into the next entry. A reading of 10 or more throws
    /// from First.
    /// </summary>
    public static (double range, double resolution, double error) CountInaccuracyForLowOhm4TMini(double measurmentValue) {
        double range = double.NaN;
        double error = double.NaN;
        double resolution = double.NaN;

        // Every entry computes the same 0.2 percent error, so only range and resolution differ
        // between sub-ranges. E.g. 0.004 gives range 0.005, resolution 0.0001 and error 0.000008.
        var swLowOhm = new Dictionary<Func<double, bool>, Action> {
            { x => x < (range = 0.005), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.0001;
            } },
            { x => x < (range = 0.01), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.001;
            } },
            { x => x < (range = 0.02), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.001;
            } },
            { x => x < (range = 0.03), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.001;
            } },
            { x => x < (range = 0.05), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.001;
            } },
            { x => x < (range = 0.1), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.18), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.2), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.3), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.5), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.8), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 0.9), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.01;
            } },
            { x => x < (range = 1), () => {
                // Resolution steps to 0.1 from this entry on, e.g. 0.95 gives range 1 and error
                // 0.0019.
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
            { x => x < (range = 1.8), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
            { x => x < (range = 2), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
            { x => x < (range = 3), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
            { x => x < (range = 5), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
            { x => x < (range = 10), () => {
                error = measurmentValue * 0.2 / 100;
                resolution = 0.1;
            } },
        };

        // Zero and negative readings match the first entry; NaN matches none and throws.
        swLowOhm.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();

        return (range, resolution, error);
    }

    #endregion // LowOhm4TMini

    #region IzolyatsiyaOMGR

    /// <summary>
    /// Chooses one of tables 0 to 22. Most tables test measurmentValue, but tables 4, 6, 7 and 8
    /// select the sub-range from calculatedResistance instead, and tables 4, 6 and 8 also compute
    /// their error from it. Tables 5, 7 and 9 set only range and resolution and leave error NaN.
    /// Tables 4 and 8 return only an error, resetting range and resolution to NaN.
    /// </summary>
    public static (double range, double resolution, double error) CountInaccuracyForIzolyatsiyaOMGR(int table, double measurmentValue, double calculatedResistance) {
        double range = double.NaN;
        double resolution = double.NaN;
        double error = double.NaN;

        // There is no default branch, so an index outside 0 to 22 returns all three values as NaN.
        switch (table) {
            case 0: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Two percent plus three resolution steps, e.g. 150 selects range 199.9
                        // and gives 3 + 0.3 = 3.3.
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 400), () => {
                        resolution = 1;
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 1: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        // E.g. 1000 skips 199.9 and ends at range 1999 with resolution 1, giving
                        // 30 + 3 = 33.
                        error = measurmentValue * 3 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = measurmentValue * 3 / 100 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 2: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Same three-step ladder as table 0, but with five percent and a top range
                        // of 1999. E.g. 10 gives 0.5 + 0.03 = 0.53.
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 3: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // This table has one entry only, so readings above 19.99 throw. E.g. 10
                        // gives 0.5 + 5 × 0.01 = 0.55.
                        error = measurmentValue * 5 / 100 + resolution * 5;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 4: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Divides 400 by the percentage-plus-steps value of calculatedResistance.
                        // E.g. 100 selects the 199.9 entry and gives 400 / (5 + 0.3) ≈ 75.47. A
                        // divisor of zero yields infinity rather than an exception, since this is
                        // double arithmetic.
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        // Both are cleared only after the error has used resolution, so this table
                        // gives the caller only the error. The range written by the predicate is
                        // overwritten here as well.
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        resolution = double.NaN;
                        range = double.NaN;
                    } }
                };
                // The key tests calculatedResistance, not measurmentValue. A reading of any size
                // passes as long as calculatedResistance is at most 1999.
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(calculatedResistance)).Value.Invoke();
                break;
            }
            case 5: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1.999), () => {
                        // Tables 5, 7 and 9 share these six sub-ranges and never assign error, so
                        // it comes back NaN. E.g. 150 stops at range 199.9 with resolution 0.1;
                        // values above 40000 throw.
                        resolution = 0.001;
                    } },
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                    } },
                    { x => x <= (range = 19990), () => {
                        resolution = 10;
                    } },
                    { x => x <= (range = 40000), () => {
                        resolution = 100;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 6: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Like table 4 but with 230 as the numerator, and range and resolution are
                        // kept. E.g. calculatedResistance 10 gives 230 / (0.5 + 0.03) ≈ 433.96,
                        // with range 19.99 and resolution 0.01.
                        error = 230 / (calculatedResistance * 5 / 100 + resolution * 3);
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = 230 / (calculatedResistance * 5 / 100 + resolution * 3);
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = 230 / (calculatedResistance * 5 / 100 + resolution * 3);
                    } }
                };
                // A calculatedResistance above 1999 throws here, whatever measurmentValue is.
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(calculatedResistance)).Value.Invoke();
                break;
            }
            case 7: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1.999), () => {
                        resolution = 0.001;
                    } },
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                    } },
                    { x => x <= (range = 19990), () => {
                        resolution = 10;
                    } },
                    { x => x <= (range = 40000), () => {
                        resolution = 100;
                    } }
                };
                // Same ladder as table 5 but keyed on calculatedResistance, so measurmentValue has
                // no effect on this table's result.
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(calculatedResistance)).Value.Invoke();
                break;
            }
            case 8: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // The step multiplier is 10 in the lowest sub-range and 5 above it. E.g.
                        // calculatedResistance 10 gives 0.6 + 0.1 = 0.7, and 100 gives 6 + 0.5 =
                        // 6.5. Range and resolution are then cleared as in table 4.
                        error = calculatedResistance * 6 / 100 + resolution * 10;
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = calculatedResistance * 6 / 100 + resolution * 5;
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = calculatedResistance * 6 / 100 + resolution * 5;
                        resolution = double.NaN;
                        range = double.NaN;
                    } }
                };
                // Keyed on calculatedResistance; this table never reads measurmentValue.
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(calculatedResistance)).Value.Invoke();
                break;
            }
            case 9: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1.999), () => {
                        resolution = 0.001;
                    } },
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                    } },
                    { x => x <= (range = 19990), () => {
                        resolution = 10;
                    } },
                    { x => x <= (range = 40000), () => {
                        resolution = 100;
                    } }
                };
                // Identical to table 5, including testing measurmentValue.
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 10: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Applies table 8's formula to measurmentValue and keeps range and
                        // resolution. E.g. 500 gives range 1999, resolution 1 and error 30 + 5 =
                        // 35.
                        error = measurmentValue * 6 / 100 + resolution * 10;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 6 / 100 + resolution * 5;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = measurmentValue * 6 / 100 + resolution * 5;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 11: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1999), () => {
                        resolution = 0.01;
                        // A single entry up to 1999 with a fixed resolution of 0.01, e.g. 100
                        // gives 6 + 0.1 = 6.1.
                        error = measurmentValue * 6 / 100 + resolution * 10;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 12: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 9.99), () => {
                        resolution = 0.01;
                        error = measurmentValue * 2 / 100 + resolution * 4;
                    } },
                    { x => x <= (range = 99.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 2 / 100 + resolution * 4;
                    } },
                    { x => x <= (range = 999), () => {
                        resolution = 1;
                        // The step multiplier drops from 4 to 3 at this entry. E.g. 50 gives 1 +
                        // 0.4 = 1.4, while 500 gives 10 + 3 = 13.
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 1990), () => {
                        resolution = 10;
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 13: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 5000), () => {
                        resolution = 10;
                        // Dividing by 100 and then by 2 takes half of ten percent, e.g. 1000 gives
                        // 50 + 80 = 130.
                        error = measurmentValue * 10 / 100 / 2 + resolution * 8;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 14: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 4.66), () => {
                        resolution = 10;
                        // The only range is 4.66 but the resolution is 10, so the step term alone
                        // contributes 50. E.g. 4 gives 0.2 + 50 = 50.2.
                        error = measurmentValue * 10 / 100 / 2 + resolution * 5;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 15: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 500), () => {
                        resolution = 1;
                        // Half of five percent plus five steps, e.g. 200 gives 5 + 5 = 10.
                        error = measurmentValue * 5 / 100 / 2 + resolution * 5;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 16: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 1.999e6), () => {
                        resolution = 1000;
                        // The ranges rise by decades from 1.999e6, each with a tenfold resolution.
                        // E.g. 5e6 fails the first entry and gives 150000 + 80000 = 230000 at
                        // resolution 10000.
                        error = measurmentValue * 3 / 100 + resolution * 8;
                    } },
                    { x => x <= (range = 1.999e7), () => {
                        resolution = 10000;
                        error = measurmentValue * 3 / 100 + resolution * 8;
                    } },
                    { x => x <= (range = 1.999e8), () => {
                        resolution = 100000;
                        error = measurmentValue * 3 / 100 + resolution * 8;
                    } },
                    { x => x <= (range = 9.99e8), () => {
                        resolution = 1000000;
                        error = measurmentValue * 3 / 100 + resolution * 8;
                    } },
                    { x => x <= (range = 9.99e9), () => {
                        resolution = 10000000;
                        // The top entry switches to four percent and six steps, e.g. 1e9 gives 4e7
                        // + 6e7 = 1e8. Values above 9.99e9 throw.
                        error = measurmentValue * 4 / 100 + resolution * 6;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 17: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 9.9), () => {
                        resolution = 0.1;
                        // E.g. 5 gives 0.25 + 0.5 = 0.75.
                        error = measurmentValue * 10 / 100 / 2 + resolution * 5;
                    } },
                    { x => x <= (range = 99.9), () => {
                        resolution = 0.1;
                        // The second entry keeps resolution 0.1 but drops the step term, using
                        // half of fifteen percent alone. E.g. 50 gives 3.75.
                        error = measurmentValue * 15 / 100 / 2;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 18: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 999), () => {
                        resolution = 1;
                        // The error does not depend on the reading and grows only with resolution:
                        // 503, 530 or 800 across the three entries.
                        error = 500 + resolution * 3;
                    } },
                    { x => x <= (range = 9990), () => {
                        resolution = 10;
                        error = 500 + resolution * 3;
                    } },
                    { x => x <= (range = 50000), () => {
                        resolution = 100;
                        error = 500 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 19: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 999), () => {
                        resolution = 1;
                        // Same ladder as table 18 with a base of 25, so the errors are 28, 55 or
                        // 325.
                        error = 25 + resolution * 3;
                    } },
                    { x => x <= (range = 9990), () => {
                        resolution = 10;
                        error = 25 + resolution * 3;
                    } },
                    { x => x <= (range = 50000), () => {
                        resolution = 100;
                        error = 25 + resolution * 3;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 20: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 0.5), () => {
                        resolution = 0.001;
                        // E.g. 0.3 gives 0.006 + 0.002 = 0.008. Anything above 0.5 throws.
                        error = measurmentValue * 2 / 100 + resolution * 2;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 21: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 65), () => {
                        resolution = 0.1;
                        // A tenth of a percent plus one step, e.g. 50 gives 0.05 + 0.1 = 0.15.
                        error = measurmentValue * 0.1 / 100 + resolution * 1;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 22: {
                var swIzolyatsiyaOMGR = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 299.9), () => {
                        resolution = 0.1;
                        // Six steps at or below 299.9 and two above it. E.g. 200 gives 4 + 0.6 =
                        // 4.6, and 400 gives 8 + 2 = 10.
                        error = measurmentValue * 2 / 100 + resolution * 6;
                    } },
                    { x => x <= (range = 500), () => {
                        resolution = 1;
                        error = measurmentValue * 2 / 100 + resolution * 2;
                    } }
                };
                swIzolyatsiyaOMGR.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
        }

        // Tables 4 and 8 return only error as a number, while tables 5, 7 and 9 return only range
        // and resolution.
        return (range, resolution, error);
    }

    #endregion // IzolyatsiyaOMGR

    #region InsulationTester

    /// <summary>
    /// Chooses one of tables 0 to 6. Tables 2 to 6 repeat the formulas of IzolyatsiyaOMGR tables 0
    /// to 4 entry for entry, including the NaN reset in table 6. Tables 0 and 1 are specific to
    /// this method, and only table 6 reads calculatedResistance.
    /// </summary>
    public static (double range, double resolution, double error) CountInaccuracyForInsulationTester(int table, double measurmentValue, double calculatedResistance) {
        double range = double.NaN;
        double resolution = double.NaN;
        double error = double.NaN;

        // An index outside 0 to 6 matches no case and returns all three values as NaN.
        switch (table) {
            case 0: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 0.0999), () => {
                        resolution = 0.0001;
                        // Sums two percentage terms, three steps and a small constant. E.g. 0.05
                        // gives 0.0025 + 0.0003 + 0.0015 + 0.000005 = 0.004305.
                        error = measurmentValue * 5 / 100 + resolution * 3 + measurmentValue * 3 / 100 + 0.000005;
                    } },
                    { x => x <= (range = 0.999), () => {
                        resolution = 0.001;
                        // E.g. 0.5 gives 0.025 + 0.003 + 0.01 + 0.000003 = 0.038003.
                        error = measurmentValue * 5 / 100 + resolution * 3 + measurmentValue * 2 / 100 + 0.000003;
                    } },
                    { x => x <= (range = 9.99), () => {
                        resolution = 0.01;
                        // From this entry on the constant term is dropped, and the second
                        // percentage shrinks to 1, 0.5 and then 0.3 percent. E.g. 5 gives 0.25 +
                        // 0.05 + 0.05 = 0.35.
                        error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 1 / 100;
                    } },
                    { x => x <= (range = 99.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 0.5 / 100;
                    } },
                    { x => x <= (range = 999), () => {
                        resolution = 1;
                        error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 0.3 / 100;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 1: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 99.9), () => {
                        resolution = 0.1;
                        // Seven percent throughout, e.g. 50 gives 3.5 + 0.3 = 3.8.
                        error = measurmentValue * 7 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 999), () => {
                        resolution = 1;
                        error = measurmentValue * 7 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 9990), () => {
                        resolution = 10;
                        error = measurmentValue * 7 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 99900), () => {
                        resolution = 100;
                        // The step multiplier rises to 5 from range 99900, e.g. 50000 gives 3500 +
                        // 500 = 4000. Values above 200000 throw.
                        error = measurmentValue * 7 / 100 + resolution * 5;
                    } },
                    { x => x <= (range = 200000), () => {
                        resolution = 1000;
                        error = measurmentValue * 7 / 100 + resolution * 5;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 2: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Same as IzolyatsiyaOMGR table 0, e.g. 300 selects range 400 and gives 6
                        // + 3 = 9.
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 400), () => {
                        resolution = 1;
                        error = measurmentValue * 2 / 100 + resolution * 3;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 3: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 3 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = measurmentValue * 3 / 100 + resolution * 3;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 4: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = measurmentValue * 5 / 100 + resolution * 3;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 5: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        error = measurmentValue * 5 / 100 + resolution * 5;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                break;
            }
            case 6: {
                var swInsulationTester = new Dictionary<Func<double, bool>, Action> {
                    { x => x <= (range = 19.99), () => {
                        resolution = 0.01;
                        // Keyed on calculatedResistance like IzolyatsiyaOMGR table 4. E.g. 1000
                        // gives 400 / (50 + 3) ≈ 7.55, after which range and resolution are
                        // cleared to NaN.
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 199.9), () => {
                        resolution = 0.1;
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        resolution = double.NaN;
                        range = double.NaN;
                    } },
                    { x => x <= (range = 1999), () => {
                        resolution = 1;
                        error = 400 / (calculatedResistance * 5 / 100 + resolution * 3);
                        resolution = double.NaN;
                        range = double.NaN;
                    } }
                };
                swInsulationTester.First(sw => sw.Key.Invoke(calculatedResistance)).Value.Invoke();
                break;
            }
        }

        // range comes from the last predicate evaluated, except in table 6, where it is reset to
        // NaN.
        return (range, resolution, error);
    }

    #endregion // InsulationTester
}
