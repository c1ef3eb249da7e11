/*
 * Looks up an intrinsic error, a resolution and a range for a reading under a given measurement
 * function, with one table set per method, and turns the error and resolution into two standard
 * uncertainties. Each method switches on the function and builds a small table of predicate/action
 * pairs. It runs the action of the first predicate the reading satisfies, and that action writes
 * error, resolution and range into locals the lambdas capture. After the switch, both methods
 * apply the same rectangular-distribution formulas and copy the raw values into an
 * UncertaintyOfMeasurementResult. A reading that fits no predicate, or a function without a case,
 * ends in an exception instead of a result.
 */
global using Telbetor.Devices.Measurements;
global using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Класс для расчета неопределенности измерений
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Неопределенность измерений для ПАТ 820
        /// </summary>
        /// <param name="measurmentValue">Измерямая величина</param>
        /// <param name="measurementFunction">Тип измерения</param>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyPAT820(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The three outputs start as NaN so a branch that never assigns one leaves it NaN
            // rather than zero. A NaN error or resolution carries through to the derived
            // uncertainties below.
            double error = double.NaN;
            double resolution = double.NaN;
            // Range takes no part in either formula after the switch. It is only copied into the
            // result, so a different range changes what callers see but not SigmaWx or SigmaWw.
            double range = double.NaN;
            // The result is filled only after the switch, so a throwing branch returns nothing
            // partial.
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            // Each case builds a table of predicate/action pairs. The first predicate that is true
            // picks the range, and its action sets error, resolution and range for that range.
            switch (measurementFunction)
            {
                // Readings fall into two bands here: nonzero values from -0.3 to 299, and values
                // of 323 or more. Anything else, such as 310 or -1, leaves First without a match.
                case MeasurementFunction.MeasureRe_200mA:
                    {
                        // The keys are separate lambda instances, so they never collide as
                        // dictionary keys even when two predicates have the same text. Lookup by
                        // key is never used; the table is only enumerated.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.29999999999999999999 && measurmentValue <= 299.00000000000000000),
                                        () => {
                                                   // A resolution of 600000000 divided by 2·√3 gives
                                                   // SigmaWx ≈ 173205081 for this band.
                                                   error = 0.2;
                                                   resolution = 600000000.00000000;
                                                   range = 299;
                                               }
                            },
                            { x => (measurmentValue >= 322) && !(measurmentValue >= 299 && measurmentValue < 323),
                                        () => {
                                                   // The second predicate needs at least 322 but then
                                                   // rejects 299 up to below 323, so in effect it takes
                                                   // only readings of 323 and above.
                                                   error = 0.2;
                                                   resolution = 6000000000.0000000;
                                                   // The resolution is ten times the first entry's, so
                                                   // SigmaWx becomes ≈ 1732050808. The reported range
                                                   // is 300 here and 299 in the first entry.
                                                   range = 300;
                                               }
                            }
                        };
                        // First runs the predicates in the dictionary's enumeration order and
                        // stops at the first true one, so earlier entries take precedence when
                        // predicates overlap. If no predicate is true for the value, First throws
                        // InvalidOperationException and no result is returned. For example, 100
                        // makes the first predicate true: it is nonzero and inside -0.3..299.
                        // That gives error 0.2, resolution 600000000 and range 299.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRe_10A:
                    {
                        // The bands are nonzero values from -0.0006 to 0.599, and values of 0.6 or
                        // more. A reading between 0.599 and 0.6, both exclusive, matches neither
                        // entry.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.00059999999999999999 && measurmentValue <= 0.59899999999999999),
                                        () => {
                                                   // An error of 0.0036 gives SigmaWw ≈ 0.00208, and a
                                                   // resolution of 535000 gives SigmaWx ≈ 154441.
                                                   error = 0.0035999999999999999;
                                                   resolution = 535000.00000000000;
                                                   range = 0.59899999999999999;
                                               }
                            },
                            { x => (measurmentValue >= 0.5990000000000001) && !(measurmentValue >= 0.5990000000000001 && measurmentValue < 0.59999999999999998),
                                        () => {
                                                   // The negated interval starts at this entry's own
                                                   // lower bound and ends below 0.6, so the entry takes
                                                   // only readings from 0.6 upward.
                                                   error = 0.009;
                                                   // This resolution is ten times the first entry's, so
                                                   // SigmaWx grows tenfold to ≈ 1544412, and an error
                                                   // of 0.009 gives SigmaWw ≈ 0.0052.
                                                   resolution = 5350000.0000000000;
                                                   range = 0.59999999999999998;
                                               }
                            }
                        };
                        // The same first-match rule applies here. A value of exactly 0 fails the
                        // first predicate through its "not zero" test, and it also fails the
                        // second because 0 is below its lower bound. That case throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRe_25A:
                    {
                        // The first entry has no lower bound, so it takes a negative reading of
                        // any size. The second takes readings of 0.601 and above, which leaves
                        // readings above 0.6 and below 0.601 unmatched.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue <= 0.59999999999999998),
                                        () => {
                                                   // An error of 0.013 gives SigmaWw ≈ 0.0075, and a
                                                   // resolution of 1250000 gives SigmaWx ≈ 360844.
                                                   error = 0.013;
                                                   resolution = 1250000.0000000000;
                                                   range = 0.59999999999999998;
                                               }
                            },
                            { x => (measurmentValue >= 0.60099999999999998) && !(measurmentValue >= 0.59999999999999998 && measurmentValue < 0.5999999999999980000),
                                        () => {
                                                   // The negated clause asks for a value of at least
                                                   // 0.6 that is also below 0.599999999999998, and no
                                                   // number meets both. So only the 0.601 lower bound
                                                   // filters here. An error of 0.02 gives SigmaWw ≈
                                                   // 0.0115.
                                                   error = 0.02;
                                                   resolution = 12500000.000000000;
                                                   range = 2.5984;
                                               }
                            }
                        };
                        // A value of exactly 0 fails both predicates here as well, so First throws
                        // for a zero reading.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentISub:
                    {
                        // Accepted readings are nonzero values from -2 to 19, and values of 20.2
                        // or more. A reading of 19.5 or 20, for example, matches neither entry.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -2.0000000000000000 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   // Both entries share the error 0.021, so SigmaWw is
                                                   // ≈ 0.0121 in either band. Only the resolution, and
                                                   // so SigmaWx, changes between them.
                                                   error = 0.021;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // The negated interval, from 20 up to below 20.2,
                                                   // lies entirely under the 20.2 lower bound. It
                                                   // removes nothing, so the entry reduces to readings
                                                   // of 20.2 and above.
                                                   error = 0.021;
                                                   // A resolution of 10000000 gives SigmaWx ≈ 2886751,
                                                   // ten times the first band's ≈ 288675.
                                                   resolution = 10000000.000000000;
                                                   range = 20;
                                               }
                            }
                        };
                        // With a NaN reading every comparison is false. Here the first entry needs
                        // the value inside its interval, so a NaN reading matches nothing and
                        // throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIpe:
                    {
                        // Nonzero readings from -0.11 to 0.155 go to the first entry, and readings
                        // of 0.55 or more go to the second. A reading of 0.3, for instance,
                        // matches neither.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.11000000000000000 && measurmentValue <= 0.15500000000000000),
                                        () => {
                                                   // An error of 0.21 gives SigmaWw ≈ 0.1212.
                                                   error = 0.21;
                                                   resolution = 10000000.000000000;
                                                   // The range value takes no part in matching. Only
                                                   // the predicate's 0.155 upper bound decides which
                                                   // readings reach this entry.
                                                   range = 0.1555;
                                               }
                            },
                            { x => (measurmentValue >= 0.55000000000000004) && !(measurmentValue >= 0.55000000000000004 && measurmentValue < 0.55000000000000004),
                                        () => {
                                                   // The negated interval asks for at least 0.55 and
                                                   // below 0.55, which is empty, so this entry accepts
                                                   // every reading from 0.55 up. An error of 0.1695
                                                   // gives SigmaWw ≈ 0.0979.
                                                   error = 0.1695;
                                                   // A resolution of 100000000 gives SigmaWx ≈
                                                   // 28867513.
                                                   resolution = 100000000.00000000;
                                                   range = 0.55000000000000004;
                                               }
                            }
                        };
                        // A reading of exactly 0 fails both entries and throws, as does any
                        // reading below -0.11.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDelta:
                    {
                        // The first entry has no lower bound, so nonzero readings up to 0.31 match
                        // it, negatives included. The second matches 3.2 and above, so readings
                        // between 0.31 and 3.2 are unmatched.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue <= 0.31000000000000000),
                                        () => {
                                                   // An error of 0.041 gives SigmaWw ≈ 0.0237 in both
                                                   // bands. The resolution moves from 10000000 to
                                                   // 100000000, so SigmaWx rises from ≈ 2886751 to ≈
                                                   // 28867513.
                                                   error = 0.041;
                                                   resolution = 10000000.000000000;
                                                   range = 0.31;
                                               }
                            },
                            { x => (measurmentValue >= 3.2000000000000002) && !(measurmentValue >= 3.2000000000000002 && measurmentValue < 3.2000000000000002),
                                        () => {
                                                   // The negated interval is empty, so only the 3.2
                                                   // lower bound applies to this entry.
                                                   error = 0.041;
                                                   resolution = 100000000.00000000;
                                                   range = 3.2000000000000002;
                                               }
                            }
                        };
                        // A zero reading fails the first entry's nonzero test and the second
                        // entry's lower bound, so it throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDeltaClamps:
                    {
                        // The nonzero test is implied by the 0.2 lower bound. Accepted readings
                        // run from 0.2 to 19 and from 20.2 upward, so values below 0.2 throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0.20000000000000001 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   // Only the first predicate's lower bound differs
                                                   // from this method's MeasureCurrentISub table. The
                                                   // error, resolution and range values are the same in
                                                   // both entries.
                                                   error = 0.021;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // Readings above 19 and below 20.2 fall between the
                                                   // two bands and throw.
                                                   error = 0.021;
                                                   resolution = 10000000.000000000;
                                                   range = 20;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIT:
                    {
                        // This predicate tests its parameter x rather than the captured
                        // measurmentValue. Both are the same number, because every table is called
                        // with measurmentValue.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 20,
                                        () => {
                                                   // Every accepted reading from 0 up to below 20 gets
                                                   // this same error, whatever its size, and a range of
                                                   // 0.
                                                   error = 0.025;
                                                   // A resolution of zero makes SigmaWx exactly 0,
                                                   // while SigmaWw still comes from the 0.025 error:
                                                   // 0.025 / 1.732 ≈ 0.0144.
                                                   resolution = 0.00000000000000000;
                                                   range = 0;
                                               }
                            }
                        };
                        // Readings below 0 or at 20 and above match nothing, so First throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                // Readings above 299 satisfy none of the three predicates here, so 350, for
                // example, throws InvalidOperationException.
                case MeasurementFunction.MeasureIsulationResistance:
                    {
                        // This table has three entries. Only the first true one runs, so a later
                        // entry counts only for values that all earlier predicates reject.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0 && measurmentValue <= 299.00000000000000000),
                                        () => {
                                                   // The first entry takes readings above 0 up to and
                                                   // including 299. An error of 0.1 gives SigmaWw ≈
                                                   // 0.0577, and a resolution of 600000000 gives
                                                   // SigmaWx ≈ 173205081.
                                                   error = 0.1;
                                                   resolution = 600000000.00000000;
                                                   range = 299;
                                               }
                            },
                            { x => !(measurmentValue >= 300) && !(measurmentValue >= 299 && measurmentValue < 322.00000000000000000),
                                        () => {
                                                   // The second predicate requires a value under 300
                                                   // that is also outside 299 to below 322, which
                                                   // leaves readings under 299. It also holds for NaN,
                                                   // where both negated comparisons are true. After the
                                                   // first entry, it receives zero, negative and NaN
                                                   // readings. An error of 1 gives SigmaWw ≈ 0.577.
                                                   error = 1;
                                                   resolution = 6000000000.0000000;
                                                   range = 322;
                                               }
                            },
                            { x => !(measurmentValue >= 322) && !(measurmentValue >= 299 && measurmentValue < 322.00000000000000000),
                                        () => {
                                                   error = 5;
                                                   resolution = 6000000000.0000000;
                                                   range = 300;
                                               }
                            }
                        };
                        // A reading of exactly 0 fails the first entry, which excludes zero. It
                        // then reaches the second and third entries.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRCDBreakTime:
                    {
                        // Only the parameter x is tested. Readings from 0 up to below 30 match,
                        // and NaN, negative readings and readings of 30 or more throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 30,
                                        () => {
                                                   // An error of 0.5 gives SigmaWw ≈ 0.2887, and a
                                                   // resolution of 10000000 gives SigmaWx ≈ 2886751.
                                                   error = 0.5;
                                                   resolution = 10000000.000000000;
                                                   range = 30;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // There is a single band, from 0 up to below 299. The strict bound makes
                        // 299 itself throw, while the MeasureRe_200mA table accepts 299.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 299,
                                        () => {
                                                   // An error of 0.15 gives SigmaWw ≈ 0.0866, and a
                                                   // resolution of 60000000 gives SigmaWx ≈ 17320508.
                                                   error = 0.15;
                                                   resolution = 60000000.000000000;
                                                   range = 299;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureFrequency:
                    {
                        // The negated lower test admits 30 itself, so the band is 30 to 70
                        // inclusive. NaN fails the second comparison and throws, as do readings
                        // outside the band such as 25 or 80.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue < 30.000000000000000) && (measurmentValue <= 70.000000000000000),
                                        () => {
                                                   // An error of 0.002 gives SigmaWw ≈ 0.00115, and a
                                                   // resolution of 100000000 gives SigmaWx ≈ 28867513.
                                                   error = 0.0020000000000000000;
                                                   resolution = 100000000.00000000;
                                                   range = 0.53000000000000003;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDeltaWithClamps:
                    {
                        // The predicates are the same as in the MeasureCurrentIDeltaClamps table.
                        // Only the second entry's error, 0.11 instead of 0.021, differs.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0.20000000000000001 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   error = 0.021;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // An error of 0.11 gives SigmaWw ≈ 0.0635 for
                                                   // readings of 20.2 and above.
                                                   error = 0.11;
                                                   resolution = 10000000.000000000;
                                                   range = 20;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerCurrentClamps:
                    {
                        // Together the three entries cover every double. Readings from 0.2 to 199
                        // take the first entry, anything above 199 takes the second, and
                        // everything below 0.2 plus NaN takes the third, so this case does not
                        // throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => (measurmentValue >= 0.20000000000000001 && measurmentValue <= 199.00000000000000000),
                                        () => {
                                                   // An error of 6.2 gives SigmaWw ≈ 3.580, and a
                                                   // resolution of 1000000 gives SigmaWx ≈ 288675.
                                                   error = 6.2;
                                                   resolution = 1000000.0000000000;
                                                   range = 199;
                                               }
                            },
                            { x => (measurmentValue >= 199.00000000000000000) && !(measurmentValue >= 200 && measurmentValue < 200.00000000000000000),
                                        () => {
                                                   // The negated interval is empty, so this entry
                                                   // reduces to readings of 199 or more. A reading of
                                                   // exactly 199 still goes to the first entry, which
                                                   // is checked earlier. An error of 6 gives SigmaWw ≈
                                                   // 3.464.
                                                   error = 6;
                                                   resolution = 10000000.000000000;
                                                   range = 200;
                                               }
                            },
                            { x => !(measurmentValue > 200.00000000000000000) && !(measurmentValue >= 199 && measurmentValue < 200.00000000000000000),
                                        () => {
                                                   // This error is several orders larger than the other
                                                   // entries in the table. It is reached only when
                                                   // neither earlier predicate is true.
                                                   error = 12000;
                                                   // The third predicate is true for readings below
                                                   // 199, for exactly 200 and for NaN. The earlier
                                                   // entries already take everything from 0.2 up, so
                                                   // only readings below 0.2 or NaN arrive here. An
                                                   // error of 12000 gives SigmaWw ≈ 6928.
                                                   resolution = 10000000.000000000;
                                                   range = 200;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerCurrent:
                    {
                        // The default for double is 0, so only a reading equal to 0 matches, and
                        // -0.0 compares equal to it. Any other reading throws.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x == default,
                                        () => {
                                                   // With error and resolution both 0, SigmaWx and
                                                   // SigmaWw both come out as 0 in the result.
                                                   error = 0;
                                                   resolution = default;
                                                   range = default;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerVoltage:
                    {
                        // This is the same zero-only table as MeasurePowerCurrent: a zero reading
                        // returns zeros everywhere, and any other reading throws.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x == default,
                                        () => {
                                                   error = 0;
                                                   resolution = default;
                                                   range = default;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                // Functions without a case here throw instead of returning NaN values, MeasureIL
                // among them for this model.
                default:
                    throw new NotImplementedException();
            }

            // Resolution is treated as the full width of a rectangular distribution, so the
            // standard uncertainty is width / (2·√3). Example: 1000000 / 3.4641 ≈ 288675. The NaN
            // test keeps an unset resolution as NaN; dividing would give NaN anyway.
            result.SigmaWx = double.IsNaN(resolution) ? double.NaN : resolution / (2 * Math.Sqrt(3));
            // Intrinsic error is treated as the half-width of a rectangular distribution, so the
            // standard uncertainty is error / √3. Example: 0.2 / 1.7321 ≈ 0.1155.
            result.SigmaWw = error / Math.Sqrt(3);
            // The raw table values are also returned, so callers can show the chosen range next to
            // the derived uncertainties.
            result.Range = range;
            // ResolutionOnRange and IntrinsicError keep the table values before division. A caller
            // holding both can relate them to SigmaWx and SigmaWw by the factors 2√3 ≈ 3.4641 and
            // √3 ≈ 1.7321.
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Неопределенность измерений для ПАТ 86
        /// </summary>
        /// <param name="measurmentValue">Измеряемая величина</param>
        /// <param name="measurementFunction">Тип измерения</param>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyPAT86(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // This method follows the same scheme as UncertaintyPAT820: NaN defaults, first-match
            // range tables and rectangular-distribution uncertainties. The tables differ, and the
            // set of handled functions also differs, with MeasureIL included here.
            double error = double.NaN;
            // Each call starts from fresh NaN locals, so no value carries over from an earlier
            // call or from UncertaintyPAT820.
            double resolution = double.NaN;
            double range = double.NaN;
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureRe_200mA:
                    {
                        // The predicates match the UncertaintyPAT820 MeasureRe_200mA table:
                        // nonzero readings from -0.3 to 299, and readings of 323 upward. Readings
                        // from above 299 to below 323 are unmatched.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.29999999999999999999 && measurmentValue <= 299.00000000000000000),
                                        () => {
                                                   // An error of 0.098 gives SigmaWw ≈ 0.0566, about
                                                   // half the ≈ 0.1155 of the corresponding
                                                   // UncertaintyPAT820 entry.
                                                   error = 0.098;
                                                   resolution = 600000000.00000000;
                                                   range = 299;
                                               }
                            },
                            { x => (measurmentValue >= 322) && !(measurmentValue >= 299 && measurmentValue < 323),
                                        () => {
                                                   // Both entries report a range of 299 here. An error
                                                   // of 0.2 gives SigmaWw ≈ 0.1155, and a resolution of
                                                   // 6000000000 gives SigmaWx ≈ 1732050808.
                                                   error = 0.2;
                                                   resolution = 6000000000.0000000;
                                                   range = 299;
                                               }
                            }
                        };
                        // The first true predicate wins. A reading of exactly 0 matches neither
                        // entry and throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRe_10A:
                    {
                        // The first entry takes nonzero readings from -0.0006 to 0.599. Readings
                        // below -0.0006 match nothing and throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.00059999999999999999 && measurmentValue <= 0.59899999999999999),
                                        () => {
                                                   // An error of 0.0018 gives SigmaWw ≈ 0.00104, and a
                                                   // resolution of 535000 gives SigmaWx ≈ 154441.
                                                   error = 0.0018;
                                                   resolution = 535000.00000000000;
                                                   range = 0.59899999999999999;
                                               }
                            },
                            { x => (measurmentValue >= 0.5990000000000001) && !(measurmentValue >= 0.59999999999999998 && measurmentValue <= 0.5999999999999980000),
                                        () => {
                                                   // The negated clause needs a value of at least 0.6
                                                   // and at most 0.599999999999998, which no reading
                                                   // meets. So this entry takes every reading from its
                                                   // 0.5990000000000001 lower bound upward. An error of
                                                   // 0.01 gives SigmaWw ≈ 0.00577.
                                                   error = 0.01;
                                                   resolution = 5350000.0000000000;
                                                   range = 0.59899999999999999;
                                               }
                            }
                        };
                        // A reading of 0 fails both entries, so First throws.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRe_25A:
                    {
                        // The first entry has no lower bound, so a negative reading of any size
                        // matches it. Readings from above 0.6 to below 0.601 match neither entry.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue <= 0.59999999999999998),
                                        () => {
                                                   // An error of 0.011 gives SigmaWw ≈ 0.00635, and a
                                                   // resolution of 1250000 gives SigmaWx ≈ 360844.
                                                   error = 0.011000000000000000;
                                                   resolution = 1250000.0000000000;
                                                   range = 0.59899999999999999;
                                               }
                            },
                            { x => (measurmentValue >= 0.60099999999999998) && !(measurmentValue >= 0.59999999999999998 && measurmentValue <= 0.5999999999999980000),
                                        () => {
                                                   // The negated clause is empty, at least 0.6 yet at
                                                   // most 0.599999999999998, so only the 0.601 lower
                                                   // bound filters. An error of 0.031 gives SigmaWw ≈
                                                   // 0.0179.
                                                   error = 0.031;
                                                   resolution = 12500000.000000000;
                                                   range = 0.59899999999999999;
                                               }
                            }
                        };
                        // A zero reading matches neither entry here either and causes an
                        // InvalidOperationException.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentISub:
                    {
                        // These are the same bands as the UncertaintyPAT820 MeasureCurrentISub
                        // table: nonzero readings from -2 to 19, and readings of 20.2 upward.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -2.0000000000000000 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   // An error of 0.041 gives SigmaWw ≈ 0.0237, and a
                                                   // resolution of 1000000 gives SigmaWx ≈ 288675.
                                                   error = 0.041;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // Here the higher band carries the smaller error:
                                                   // 0.015 gives SigmaWw ≈ 0.00866, against ≈ 0.0237
                                                   // for the band up to 19.
                                                   error = 0.015;
                                                   resolution = 10000000.000000000;
                                                   // The reported range equals this band's lower bound,
                                                   // 20.2. UncertaintyPAT820 reports 20 for the same
                                                   // band.
                                                   range = 20.199999999999999;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIpe:
                    {
                        // The first band is nonzero readings from -0.11 to 0.155. The second
                        // predicate negates an interval closed at 0.55, so 0.55 itself is rejected
                        // and only readings above 0.55 match. For 0.55, the lower test is true,
                        // the inner interval is true and its negation is false.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= -0.11000000000000000 && measurmentValue <= 0.15500000000000000),
                                        () => {
                                                   // An error of 0.061 gives SigmaWw ≈ 0.0352, and a
                                                   // resolution of 10000000 gives SigmaWx ≈ 2886751.
                                                   error = 0.061000000000000000;
                                                   resolution = 10000000.000000000;
                                                   range = 0.15500000000000000;
                                               }
                            },
                            { x => (measurmentValue >= 0.55000000000000004) && !(measurmentValue >= 0.55000000000000004 && measurmentValue <= 0.55000000000000004),
                                        () => {
                                                   // An error of 0.015 gives SigmaWw ≈ 0.00866, and a
                                                   // resolution of 100000000 gives SigmaWx ≈ 28867513.
                                                   error = 0.015;
                                                   resolution = 100000000.00000000;
                                                   range = 0.55000000000000004;
                                               }
                            }
                        };
                        // A zero reading, readings below -0.11 and readings above 0.155 up to 0.55
                        // inclusive all throw here.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDelta:
                    {
                        // The first entry takes nonzero readings up to 0.35 with no lower bound.
                        // The second needs at least 3.2 and then excludes 3.2 to 3.22 inclusive,
                        // so it matches only readings above 3.22. For example, 3.21 matches
                        // neither entry and throws.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue <= 0.34999999999999998),
                                        () => {
                                                   // A resolution of 100000000 gives SigmaWx ≈
                                                   // 28867513, and an error of 0.039 gives SigmaWw ≈
                                                   // 0.0225.
                                                   error = 0.039;
                                                   resolution = 100000000.00000000;
                                                   range = 0.34999999999999998;
                                               }
                            },
                            { x => (measurmentValue >= 3.2000000000000002) && !(measurmentValue >= 3.2000000000000002 && measurmentValue <= 3.2200000000000002),
                                        () => {
                                                   // In this table the higher band has the smaller
                                                   // numbers: a resolution of 1000000 gives SigmaWx ≈
                                                   // 288675, and an error of 0.011 gives SigmaWw ≈
                                                   // 0.00635.
                                                   error = 0.011000000000000000;
                                                   resolution = 1000000.0000000000;
                                                   // The range 3.22 is the upper edge of the excluded
                                                   // interval, and every reading that reaches this
                                                   // entry is above it.
                                                   range = 3.2200000000000002;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDeltaClamps:
                    {
                        // The bands are the same as in the UncertaintyPAT820 table, 0.2 to 19 and
                        // 20.2 upward; only the error values differ.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0.20000000000000001 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   // An error of 0.041 gives SigmaWw ≈ 0.0237, and a
                                                   // resolution of 1000000 gives SigmaWx ≈ 288675.
                                                   error = 0.041;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // An error of 0.031 gives SigmaWw ≈ 0.0179, and a
                                                   // resolution of 10000000 gives SigmaWx ≈ 2886751.
                                                   error = 0.031;
                                                   resolution = 10000000.000000000;
                                                   range = 20;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIT:
                    {
                        // This has the same values as the UncertaintyPAT820 MeasureCurrentIT
                        // entry. Readings from 0 up to below 20 get error 0.025, resolution 0 and
                        // range 0, so SigmaWx is 0.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 20,
                                        () => {
                                                   error = 0.025000000000000000;
                                                   resolution = 0.00000000000000000;
                                                   range = 0;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                // Readings above 700000000 fall outside all three predicates and throw.
                case MeasurementFunction.MeasureIsulationResistance:
                    {
                        // Values here are on a scale of hundreds of millions. The bounds and the
                        // ranges must stay in the same unit as the reading passed in.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0 && measurmentValue <= 700000000.00000000000),
                                        () => {
                                                   // The first entry takes readings above 0 up to
                                                   // 700000000 inclusive. A resolution of 2 gives
                                                   // SigmaWx ≈ 0.577, and an error of 0.023 gives
                                                   // SigmaWw ≈ 0.0133.
                                                   error = 0.023;
                                                   resolution = 2;
                                                   range = 700000000;
                                               }
                            },
                            { x => !(measurmentValue >= 500000000) && !(measurmentValue >= 199999999 && measurmentValue < 700000000.00000000000),
                                        () => {
                                                   // The second predicate reduces to readings below
                                                   // 199999999, plus NaN, for which both negations are
                                                   // true. After the first entry, only zero, negative
                                                   // and NaN readings reach it. An error of 15 gives
                                                   // SigmaWw ≈ 8.66.
                                                   error = 15;
                                                   resolution = 600000000.00000000;
                                                   range = 299000000;
                                               }
                            },
                            { x => !(measurmentValue >= 500000000) && !(measurmentValue >= 199999999 && measurmentValue < 700000000.00000000000),
                                        () => {
                                                   error = 0.005;
                                                   resolution = 2;
                                                   range = 500000000;
                                               }
                            }
                        };
                        // For three overlapping entries the earliest true predicate decides. The
                        // second and third share the same predicate, so the third can never be
                        // chosen while the second precedes it.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureRCDBreakTime:
                    {
                        // Readings from 0 up to below 30 match, and any other reading, NaN
                        // included, throws.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 30,
                                        () => {
                                                   error = 0.3;
                                                   resolution = 10000000.000000000;
                                                   // The range here is 0.03, while the accepted
                                                   // readings run from 0 up to below 30.
                                                   range = 0.03;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // This is the same band as in UncertaintyPAT820, 0 up to below 299. The
                        // error 0.011 gives SigmaWw ≈ 0.00635 here, against ≈ 0.0866 there.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 299,
                                        () => {
                                                   error = 0.011000000000000000;
                                                   resolution = 60000000.000000000;
                                                   range = 299;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureFrequency:
                    {
                        // The band and values equal the UncertaintyPAT820 MeasureFrequency table:
                        // readings from 30 to 70 inclusive, error 0.002, resolution 100000000 and
                        // range 0.53.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue < 30.000000000000000) && (measurmentValue <= 70.000000000000000),
                                        () => {
                                                   error = 0.0020000000000000000;
                                                   resolution = 100000000.00000000;
                                                   range = 0.53000000000000003;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureCurrentIDeltaWithClamps:
                    {
                        // The bands are 0.2 to 19 and 20.2 upward, as in the clamps tables above.
                        // Readings between them throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => !(measurmentValue ==  0) && (measurmentValue >= 0.20000000000000001 && measurmentValue <= 19.000000000000000),
                                        () => {
                                                   // An error of 0.041 gives SigmaWw ≈ 0.0237 in the
                                                   // lower band.
                                                   error = 0.041;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => (measurmentValue >= 20.199999999999999) && !(measurmentValue >= 20 && measurmentValue < 20.199999999999999),
                                        () => {
                                                   // The upper band keeps the error 0.11 that
                                                   // UncertaintyPAT820 also uses, giving SigmaWw ≈
                                                   // 0.0635.
                                                   error = 0.11;
                                                   resolution = 10000000.000000000;
                                                   range = 20;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerCurrentClamps:
                    {
                        // These predicates test x, the reading. The second and third both start at
                        // 19, but 19 belongs to the earlier first entry. So the bands in effect
                        // are 0.2 to 19, above 19 to below 199, and 199 to below 200. A reading of
                        // 19 gives error 0.012, 150 gives 0.021 and 199.5 gives 6.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0.20000000000000001 && x <= 19,
                                        () => {
                                                   // An error of 0.012 gives SigmaWw ≈ 0.00693, and a
                                                   // resolution of 1000000 gives SigmaWx ≈ 288675.
                                                   error = 0.012;
                                                   resolution = 1000000.0000000000;
                                                   range = 19;
                                               }
                            },
                            { x => x >= 19 && x < 199,
                                        () => {
                                                   // An error of 0.021 gives SigmaWw ≈ 0.0121, and a
                                                   // resolution of 10000000 gives SigmaWx ≈ 2886751.
                                                   error = 0.021;
                                                   resolution = 10000000.000000000;
                                                   range = 199;
                                               }
                            },
                            { x => x >= 19 && x < 200,
                                        () => {
                                                   // An error of 6 gives SigmaWw ≈ 3.464, far above the
                                                   // other two bands.
                                                   error = 6;
                                                   resolution = 10000000.000000000;
                                                   range = 200;
                                               }
                            }
                        };
                        // Readings below 0.2 or at 200 and above match no entry and throw.
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerCurrent:
                    {
                        // This table accepts any reading from -2 to 3.2 inclusive, zero included,
                        // while UncertaintyPAT820 accepts only 0 for this function.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= -2 && x <= 3.2000000000000002,
                                        () => {
                                                   // An error of 0.0036 gives SigmaWw ≈ 0.00208, and a
                                                   // resolution of 1000000 gives SigmaWx ≈ 288675.
                                                   error = 0.0035999999999999999;
                                                   resolution = 1000000.0000000000;
                                                   // Range is reported as 0 even though resolution and
                                                   // error are set. Callers reading Range get 0 for
                                                   // this function.
                                                   range = 0;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasurePowerVoltage:
                    {
                        // There is one band, 0 up to below 299, the same as MeasureVoltageAc in
                        // this method. UncertaintyPAT820 accepts only 0 for this function.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 299,
                                        () => {
                                                   // An error of 0.067 gives SigmaWw ≈ 0.0387, and a
                                                   // resolution of 60000000 gives SigmaWx ≈ 17320508.
                                                   error = 0.067;
                                                   resolution = 60000000.000000000;
                                                   range = 299;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                case MeasurementFunction.MeasureIL:
                    {
                        // MeasureIL has a case only in this method. Readings from 0 up to below 30
                        // match, and others throw.
                        Dictionary<Func<double, bool>, Action> RangeCriterion = new Dictionary<Func<double, bool>, Action> {
                            { x => x >= 0 && x < 30,
                                        () => {
                                                   // The error and resolution equal this method's
                                                   // MeasureRCDBreakTime entry, but the range is 30
                                                   // here against 0.03 there.
                                                   error = 0.3;
                                                   resolution = 10000000.000000000;
                                                   range = 30;
                                               }
                            }
                        };
                        RangeCriterion.First(x => x.Key(measurmentValue)).Value();
                        break;
                    }
                default:
                    // Functions not listed throw NotImplementedException. Callers must pick a
                    // function this model supports.
                    throw new NotImplementedException();
            }

            // The same derivation is used as in UncertaintyPAT820. Example: resolution 10000000
            // gives SigmaWx ≈ 2886751, and error 0.3 gives SigmaWw ≈ 0.1732.
            result.SigmaWx = double.IsNaN(resolution) ? double.NaN : resolution / (2 * Math.Sqrt(3));
            result.SigmaWw = error / Math.Sqrt(3);
            // Range goes back to the caller unchanged. In this method it is 0 for MeasureCurrentIT
            // and MeasurePowerCurrent.
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }
    }
}
