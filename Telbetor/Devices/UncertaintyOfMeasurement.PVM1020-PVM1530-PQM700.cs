/*
 * Turns one reading and a measurement function into an UncertaintyOfMeasurementResult, with one
 * static method per meter model. Each method switches on the function, builds a small dictionary
 * that maps a band predicate to an action, picks the first entry whose predicate accepts the
 * reading and runs it. That action writes the shared locals Range, Resolution and Error through
 * closure capture. After the switch every method derives two standard uncertainties the same way,
 * Resolution over 2√3 and Error over √3, and copies all five numbers into the result. A reading
 * that no predicate accepts makes First throw InvalidOperationException, while a function a method
 * has no case for either throws NotImplementedException (PVM1020, PVM1530) or leaves the values at
 * NaN (PQM700).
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
        /// Returns the range, resolution, intrinsic error and the two derived sigmas for a PVM1020
        /// reading. The reading does two jobs: it selects a band and it is the variable in that
        /// band's error formula. So it must be passed in the same units the table compares against.
        /// An unsupported function throws NotImplementedException, and a reading outside every band
        /// of a supported function throws InvalidOperationException from First.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyPVM1020(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The lambdas below capture this local. First also hands the same value to each
            // predicate as its parameter, so reading either one gives the same answer.
            var measurmentValue_ = measurmentValue;
            // Stays empty until after the switch; none of the lambdas touch it, they only fill the
            // three locals below.
            var result = new UncertaintyOfMeasurementResult();

            // These initialisers are needed for the code to compile. Assignments made inside
            // lambdas do not count in the definite-assignment analysis of the code after the
            // switch, so the reads of Error, Resolution and Range there require a value set here.
            double Error = double.NaN;
            double Resolution = double.NaN;
            double Range = double.NaN;

            // Each case builds a fresh table for its function. The break after a table is reached
            // only when First found a matching band, because First throws when none matches.
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureContinousResistance:
                    // Keys are band predicates and values are actions that fill the captured
                    // locals. First tests each key with the reading and returns the first matching
                    // entry, whose action is then invoked. The three bands here (up to 0.5, above
                    // 0.5 to 1.5, above 1.5 to 2) are disjoint, so at most one matches whatever
                    // the enumeration order. Negative readings fall into the first band, while a
                    // reading above 2 or NaN matches none and throws.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 0.5,
                            () =>
                            {
                                // Resolution on range
                                Range = 2;
                                // Only the resolution differs between the continuity bands; Range
                                // and the error formula stay the same. A reading of 0.3 gives
                                // Error 0.0057 × 0.3 + 0.0152 = 0.01691.
                                Resolution = 0.001;
                                // Intrinsic errors
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        },
                        {
                            val => val > 0.5 && val <= 1.5,
                            () =>
                            {
                                Range = 2;
                                // A reading of 1.0 lands here, giving Resolution 0.01 and Error
                                // 0.0057 + 0.0152 = 0.0209. After the switch SigmaWx is 0.01 /
                                // 3.4641 ≈ 0.00289 and SigmaWw is 0.0209 / 1.7321 ≈ 0.0121.
                                Resolution = 0.01;
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        },                        
                        {
                            val => val > 1.5 && val <= 2,
                            () =>
                            {
                                Range = 2;
                                // The top band includes exactly 2 but nothing above it, so 2.0
                                // yields Resolution 0.1 while 2.01 makes First throw.
                                Resolution = 0.1;
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureResistance:
                    // Two bands split at 2000, and the upper one has no limit, so every non-NaN
                    // reading matches one of them. The error formula is shared; only Range and
                    // Resolution step up in the upper band.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 2000,
                            () =>
                            {
                                Range = 2000;
                                Resolution = 0.1;
                                Error = 0.01 * measurmentValue_ + 0.03;
                            }
                        },
                        {
                            val => val > 2000,
                            () =>
                            {
                                // A reading of 5000 gives Range 20000, Resolution 1 and Error 0.01
                                // × 5000 + 0.03 = 50.03.
                                Range = 20000;
                                Resolution = 1;
                                Error = 0.01 * measurmentValue_ + 0.03;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    // The bands compare the reading against thresholds written as 20e+6 up to
                    // 20000e+6. Range stores 20 to 20000, which is each threshold divided by 1e6.
                    // The five bands are disjoint and the last is open-ended, so any non-NaN
                    // reading matches; negative readings fall into the first band.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 20e+6,
                            () =>
                            {
                                Range = 20;
                                Resolution = 0.005;
                                // The error uses the raw reading, not the reading scaled like
                                // Range. A reading of 10e+6 gives 0.03 × 10e+6 + 0.08 = 300000.08.
                                Error = 0.03 * measurmentValue_ + 0.08;
                            }
                        },
                        {
                            val => val > 20e+6 && val <= 200e+6,
                            () =>
                            {
                                Range = 200;
                                Resolution = 0.05;
                                Error = 0.03 * measurmentValue_ + 0.08;
                            }
                        },
                        {
                            val => val > 200e+6 && val <= 2000e+6,
                            () =>
                            {
                                Range = 2000;
                                Resolution = 0.5;
                                // From this band on, both the multiplier and the constant grow. A
                                // reading of 500e+6 gives Error 0.2 × 500e+6 + 0.2 = 100000000.2.
                                Error = 0.2 * measurmentValue_ + 0.2;
                            }
                        },
                        {
                            val => val > 2000e+6 && val <= 20000e+6,
                            () =>
                            {
                                Range = 20000;
                                // Above 2000e+6 the resolution is no longer fixed but proportional
                                // to the reading. A reading of 5e+9 gives Resolution 2.5e+7 and
                                // Error 0.5 × 5e+9 + 0.5 = 2500000000.5.
                                Resolution = measurmentValue_ * 0.005;
                                Error = 0.5 * measurmentValue_ + 0.5;
                            }
                        },
                        {
                            val => val > 20000e+6,
                            () =>
                            {
                                // This band has no upper limit, so Range is stored as positive
                                // infinity and reaches the caller that way in result.Range. The
                                // resolution here scales with the reading at 1.25%.
                                Range = double.PositiveInfinity;
                                Resolution = measurmentValue_ * 0.0125;
                                Error = 2 * measurmentValue_ + 2;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 200,
                            () =>
                            {
                                // This is the only band, so any reading up to 200, including zero
                                // and negatives, matches, and a reading above 200 makes First
                                // throw. A reading of 100 gives Error 0.015 × 100 + 0.04 = 1.54.
                                Range = 200;
                                Resolution = 0.025;
                                Error = 0.015 * measurmentValue_ + 0.04;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageAc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val >= 10 && val <= 200,
                            () =>
                            {
                                // The band is closed at both ends, so readings below 10 and
                                // readings above 200 both throw; 230 is rejected. A reading of 100
                                // gives Error 0.05 × 100 + 0.1 = 5.1.
                                Range = 200;
                                Resolution = 0.025;
                                Error = 0.05 * measurmentValue_ + 0.1;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val >= 15 && val <= 500,
                            () =>
                            {
                                // Range is a fixed value here, not the band limit of 500. A
                                // reading of 50 gives Error 0.0005 × 50 + 0.005 = 0.03, and
                                // readings below 15 or above 500 throw.
                                Range = 1000;
                                Resolution = 0.001;
                                Error = 0.0005 * measurmentValue_ + 0.005;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                // AC and DC clamp current share one table. Every reading is accepted, as in the
                // short-circuit current table below; the error branches split it by Range.
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => true,
                            () =>
                            {
                                // The single predicate always returns true, so this table cannot
                                // throw. The piecewise error is chosen inside the action instead,
                                // using thresholds derived from Range: 5% of it (5) and 110% of it
                                // (110). Range must therefore be assigned before the comparisons
                                // below.
                                Range = 100;
                                Resolution = 0.075;                                
                                if (measurmentValue_ <= (0.05 * Range))
                                {
                                    // At or below 5 the error is a floor of 0.0015 × 100 = 0.15
                                    // that does not depend on the reading; a reading of 3 gives
                                    // 0.15.
                                    Error = 0.0015 * Range;
                                }
                                else if (measurmentValue_ > (0.05 * Range) && measurmentValue_ <= (1.1 * Range))
                                {
                                    // This is the proportional part between 5 and 110: a reading
                                    // of 50 gives 0.03 × 50 = 1.5. Readings above 110 fall to the
                                    // last branch with a fixed 0.3 × 100 = 30. So does NaN,
                                    // because it fails every comparison.
                                    Error = 0.03 * measurmentValue_;
                                }
                                else Error = 0.3 * Range;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureISCCurrent:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => true,
                            () =>
                            {
                                // This uses the same always-true pattern as the clamp table, with
                                // Range 15 and its own thresholds: half the range (7.5) and 15. A
                                // reading of 5 gives the floor 0.0015 × 15 = 0.0225, 10 gives 0.03
                                // × 10 = 0.3, and 20 or NaN gives 0.3 × 15 = 4.5.
                                Range = 15;
                                Resolution = 0.015;
                                
                                if (measurmentValue_ <= (0.5 * Range))
                                {
                                    Error = 0.0015 * Range;
                                }
                                else if (measurmentValue_ > (0.5 * Range) && measurmentValue_ <= 15)
                                {
                                    Error = 0.03 * measurmentValue_;
                                }
                                else Error = 0.3 * Range;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                // Functions with no table in this method throw here instead of returning NaN
                // values.
                default: throw new NotImplementedException();
            }

            // Non-repeatability resolution
            if (double.IsNaN(Resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {                
                // The resolution is treated as a rectangular distribution of half-width Resolution
                // / 2, whose standard deviation is that half-width over √3. Resolution 0.025 gives
                // 0.025 / 3.4641 ≈ 0.00722. The sigma from Error uses Error itself as the
                // half-width, so Error 1.54 gives 1.54 / 1.7321 ≈ 0.889.
                result.SigmaWx = (Resolution / (2 * Math.Sqrt(3)));
            }

            // Non-repeatability intrinsic error
            result.SigmaWw = (Error / (Math.Sqrt(3)));
            
            // Range, Resolution and Error are copied unchanged next to the derived sigmas, so the
            // result holds both the band values and the numbers computed from them.
            result.Range = Range;            
            result.ResolutionOnRange = Resolution;
            result.IntrinsicError = Error;
            
            return result;
        }

        /// <summary>
        /// Runs the same pipeline as UncertaintyPVM1020 with PVM1530 tables. The continuity table
        /// is identical, while voltage, frequency and insulation use different coefficients. This
        /// method adds tables for PV insulation resistance and power. It has none for plain
        /// resistance or clamp current, so those functions reach the default and throw
        /// NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyPVM1530(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            var measurmentValue_ = measurmentValue;
            var result = new UncertaintyOfMeasurementResult();

            // These NaN initialisers are needed for the same definite-assignment reason as in the
            // PVM1020 method: the lambda assignments are not seen by the reads after the switch.
            double Error = double.NaN;
            double Resolution = double.NaN;
            double Range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureContinousResistance:
                    // The bands, resolutions and error formula match the PVM1020 continuity table
                    // exactly. A reading above 2 or NaN matches nothing and throws.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 0.5,
                            () =>
                            {
                                // Resolution on range
                                Range = 2;
                                Resolution = 0.001;
                                // Intrinsic errors
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        },
                        {
                            val => val > 0.5 && val <= 1.5,
                            () =>
                            {
                                Range = 2;
                                Resolution = 0.01;
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        },                        
                        {
                            val => val > 1.5 && val <= 2,
                            () =>
                            {
                                Range = 2;
                                Resolution = 0.1;
                                Error = 0.0057 * measurmentValue_ + 0.0152;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 200,
                            () =>
                            {
                                Range = 200;
                                Resolution = 0.025;
                                // For the same band this error is smaller than in the PVM1020
                                // table: a reading of 100 gives 0.008 × 100 + 0.02 = 0.82, against
                                // 1.54 there.
                                Error = 0.008 * measurmentValue_ + 0.02;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageAc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val >= 10 && val <= 200,
                            () =>
                            {
                                Range = 200;
                                Resolution = 0.025;
                                // Readings from 10 to 200 inclusive are accepted. A reading of 100
                                // gives Error 0.05 × 100 + 0.05 = 5.05.
                                Error = 0.05 * measurmentValue_ + 0.05;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val >= 15 && val <= 500,
                            () =>
                            {
                                // A reading of 50 gives Error 0.0002 × 50 + 0.001 = 0.011 and
                                // SigmaWx 0.0005 / 3.4641 ≈ 0.000144.
                                Range = 500;
                                Resolution = 0.0005;
                                Error = 0.0002 * measurmentValue_ + 0.001;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureISCCurrent:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 15,
                            () =>
                            {
                                // Unlike the always-true PVM1020 table, this predicate stops at
                                // 15, so a reading above 15 or NaN throws before the action runs.
                                // Inside the action, the floor applies up to 5% of Range (0.75):
                                // 0.5 gives 0.0015 × 15 = 0.0225, and 10 gives 0.03 × 10 = 0.3.
                                Range = 15;
                                Resolution = 0.0025;
                                
                                if (measurmentValue_ <= (0.05 * Range))
                                {
                                    Error = 0.0015 * Range;
                                }
                                else if (measurmentValue_ > (0.05 * Range) && measurmentValue_ <= 15)
                                {
                                    Error = 0.03 * measurmentValue_;
                                }
                                else
                                {
                                    Error = 0.3 * Range;
                                }
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureIsulationResistance:
                    // There are four disjoint bands on the same 20e+6-style thresholds. The last
                    // is open-ended with Range positive infinity, so every non-NaN reading
                    // matches. A reading of 1e+9 falls in the third band: Range 2000, Resolution
                    // 5, Error 0.04 × 1e+9 + 0.20 = 40000000.2.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 20e+6,
                            () =>
                            {
                                Range = 20;
                                Resolution = 0.005;
                                // A reading of 10e+6 gives 0.03 × 10e+6 + 0.05 = 300000.05, which
                                // is 0.03 below the PVM1020 value for the same reading.
                                Error = 0.03 * measurmentValue_ + 0.05;
                            }
                        },
                        {
                            val => val > 20e+6 && val <= 200e+6,
                            () =>
                            {
                                Range = 200;
                                Resolution = 0.5;
                                Error = 0.03 * measurmentValue_ + 0.05;
                            }
                        },
                        {
                            val => val > 200e+6 && val <= 2000e+6,
                            () =>
                            {
                                Range = 2000;
                                Resolution = 5;
                                Error = 0.04 * measurmentValue_ + 0.20;
                            }
                        },
                        {
                            val => val > 2000e+6,
                            () =>
                            {
                                Range = double.PositiveInfinity;
                                // In the open band the resolution is proportional to the reading:
                                // 3e+9 gives Resolution 7.5e+6 and Error 0.07 × 3e+9 + 0.5 =
                                // 210000000.5.
                                Resolution = 0.0025 * measurmentValue_;
                                Error = 0.07 * measurmentValue_ + 0.5;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureIsulationResistancePv:
                    // The bands, ranges and error formulas are the same as in the insulation table
                    // above. Only the resolution in the two upper bands differs: 60 instead of 5,
                    // and 0.025 instead of 0.0025 times the reading.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val <= 20e+6,
                            () =>
                            {
                                Range = 20;
                                Resolution = 0.005;
                                Error = 0.03 * measurmentValue_ + 0.05;
                            }
                        },
                        {
                            val => val > 20e+6 && val <= 200e+6,
                            () =>
                            {
                                Range = 200;
                                Resolution = 0.5;
                                Error = 0.03 * measurmentValue_ + 0.05;
                            }
                        },
                        {
                            val => val > 200e+6 && val <= 2000e+6,
                            () =>
                            {
                                Range = 2000;
                                Resolution = 60;
                                Error = 0.04 * measurmentValue_ + 0.20;
                            }
                        },
                        {
                            val => val > 2000e+6,
                            () =>
                            {
                                Range = double.PositiveInfinity;
                                // A reading of 3e+9 here gives Resolution 7.5e+7, ten times the
                                // plain insulation value, while Error is the same 210000000.5.
                                Resolution = 0.025 * measurmentValue_;
                                Error = 0.07 * measurmentValue_ + 0.5;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasurePower:
                {
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            // The predicate always returns true, so any reading, NaN included, is
                            // accepted. The error formula switches at 1000 inside the action, and
                            // NaN fails the <= test and takes the else branch.
                            val => true,
                            () =>
                            {
                                Range = 2000;
                                Resolution = 0.1;
                                if (measurmentValue_ <= 1000)
                                {
                                    // A reading of 500 gives 0.025 × 500 + 0.025 = 12.525.
                                    Error = 0.025 * measurmentValue_ + 0.025;
                                }
                                else
                                {
                                    // A reading of 1500 gives 0.025 × 1500 + 0.05 = 37.55, so the
                                    // constant doubles above 1000 while the multiplier stays the
                                    // same.
                                    Error = 0.025 * measurmentValue_ + 0.05;
                                }
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                }
                    break;
                // Functions with no PVM1530 table throw here, so nothing is returned for them.
                default: throw new NotImplementedException();
            }
            // Non-repeatability resolution
            if (double.IsNaN(Resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {
                result.SigmaWx = (Resolution / (2 * Math.Sqrt(3)));
            }

            // NON-repeatability intrinsic error
            result.SigmaWw = (Error / (Math.Sqrt(3)));
            
            result.Range = Range;
            result.ResolutionOnRange = Resolution;
            result.IntrinsicError = Error;
            return result;
        }

        /// <summary>
        /// Runs the same pipeline for the PQM700 tables, many of them shared by several functions
        /// through stacked case labels. The switch has no default, so a function with no case
        /// leaves Range, Resolution and Error at NaN, and the result then carries NaN in every
        /// field instead of throwing. Within a table, a reading beyond a closed upper band still
        /// makes First throw InvalidOperationException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyPQM700(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var measurmentValue_ = measurmentValue;
            var result = new UncertaintyOfMeasurementResult();

            // The NaN start values are what the result carries for any function that this switch
            // does not fill. They also satisfy definite assignment for the reads after the switch.
            double Error = double.NaN;
            double Resolution = double.NaN;
            double Range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                    // AC and DC share one table. The predicates ignore their val parameter and
                    // read the captured local instead; First passes that same local in, so the
                    // outcome is the same. There are four disjoint bands split at 250, 400 and
                    // 550, and the last is open-ended, so any non-NaN reading matches.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 250,
                            () =>
                            {
                                // Resolution on range
                                Range = 400;
                                // A reading of 230 gives Error 230 × 0.004 + 0.05 = 0.97 and
                                // SigmaWw 0.97 / 1.7321 ≈ 0.56.
                                Resolution = 0.01;

                                // Intrinsic errors
                                Error = measurmentValue_ * 0.004 + 0.05;
                            }
                        },
                        {
                            val => measurmentValue_ > 250 && measurmentValue_ <= 400,
                            () =>
                            {
                                // Range stays 400 but the constant rises from 0.05 to 0.2, so 300
                                // gives 1.2 + 0.2 = 1.4.
                                Range = 400;
                                Resolution = 0.01;

                                Error = measurmentValue_ * 0.004 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 400 && measurmentValue_ <= 550,
                            () =>
                            {
                                // Above 400, Range becomes 600 and the resolution 0.02. A reading
                                // of 500 gives 2.0 + 0.2 = 2.2.
                                Range = 600;
                                Resolution = 0.02;

                                Error = measurmentValue_ * 0.004 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 550,
                            () =>
                            {
                                // Above 550 the constant drops back to 0.1 while the resolution
                                // coarsens to 0.1. A reading of 600 gives 2.4 + 0.1 = 2.5.
                                Range = 600;
                                Resolution= 0.1;
                                Error = measurmentValue_ * 0.004 + 0.1;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                    // The band limits, ranges and resolutions are the same as in the voltage table
                    // above, with the multiplier 0.006 instead of 0.004. A reading of 230 gives
                    // 1.38 + 0.05 = 1.43.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 250,
                            () =>
                            {
                                // Resolution on range
                                Range = 400;
                                Resolution = 0.01;

                                // Intrinsic errors
                                Error = measurmentValue_ * 0.006 + 0.05;

                            }
                        },
                        {
                            val => measurmentValue_ > 250 && measurmentValue_ <= 400,
                            () =>
                            {
                                Range = 400;
                                Resolution = 0.01;
                                Error = measurmentValue_ * 0.006 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 400 && measurmentValue_ <= 550,
                            () =>
                            {
                                Range = 600;
                                Resolution = 0.02;
                                Error = measurmentValue_ * 0.006 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 550,
                            () =>
                            {
                                Range = 600;
                                Resolution= 0.1;
                                Error = measurmentValue_ * 0.006 + 0.1;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                    // There are five disjoint bands split at 15, 30, 57.6 and 80, and the last is
                    // open-ended, so every non-NaN reading matches. The multiplier stays 0.006
                    // while Range, Resolution and the constant change from band to band.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 15,
                            () =>
                            {
                                // Resolution on range
                                Range = 16.0375;
                                // A reading of 10 gives Range 16.0375, Resolution 0.0025 and Error
                                // 0.06 + 0.024 = 0.084.
                                Resolution = 0.0025;

                                // Intrinsic errors
                                Error = measurmentValue_ * 0.006 + 0.024;

                            }
                        },
                        {
                            val => measurmentValue_ > 15 && measurmentValue_ <= 30,
                            () =>
                            {
                                Range = 32;
                                Resolution = 0.005;
                                Error = measurmentValue_ * 0.006 + 0.06;

                            }
                        },
                        {
                            val => measurmentValue_ > 30 && measurmentValue_ <= 57.6,
                            () =>
                            {
                                // A reading of 50 gives Range 57.6, Resolution 0.01 and Error 0.3
                                // + 0.2 = 0.5.
                                Range = 57.6;
                                Resolution = 0.01;
                                Error = measurmentValue_ * 0.006 + 0.2;

                            }
                        },
                        {
                            val => measurmentValue_ > 57.6 && measurmentValue_ <= 80,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.02;
                                Error = measurmentValue_ * 0.006 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 80,
                            () =>
                            {
                                // A reading of 100 gives Range 102.4 and Error 0.6 + 0.08 = 0.68.
                                Range = 102.4;
                                Resolution = 0.05;
                                Error = measurmentValue_ * 0.006 + 0.08;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                    // There are three bands split at 40 and 80. The first band has a second split
                    // at 20, made inside its action by the conditional expression rather than by a
                    // separate dictionary entry.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 40,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.005;
                                // A reading of 10 gives 0.05 + 0.3 = 0.35, while 30 gives 0.15 +
                                // 0.1 = 0.25, so the lower readings carry the larger constant.
                                Error = measurmentValue_ <= 20 ? (measurmentValue_ * 0.005 + 0.3) : (measurmentValue_ * 0.005 + 0.1);

                            }
                        },
                        {
                            val => measurmentValue_ > 40 && measurmentValue_ <= 80,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.05;
                                // A reading of 60 gives Resolution 0.05 and Error 0.3 + 0.2 = 0.5.
                                Error = measurmentValue_ * 0.005 + 0.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 80,
                            () =>
                            {
                                Range = 102.4;
                                Resolution = 0.1;
                                Error = measurmentValue_ * 0.005 + 0.1;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureAcCurrentHardClampsC5:
                    // The current bands split at 20 and 80, all with multiplier 0.005; only the
                    // constant, range and resolution change. The last band is open-ended.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 20,
                            () =>
                            {
                                Range = 160;
                                Resolution = 0.05;
                                // A reading of 10 gives 0.05 + 0.3 = 0.35.
                                Error = measurmentValue_ * 0.005 + 0.3;
                            }
                        },
                        {
                            val => measurmentValue_ > 20 && measurmentValue_ <= 80,
                            () =>
                            {
                                Range = 160;
                                Resolution = 0.05;
                                // A reading of 50 gives 0.25 + 1.2 = 1.45.
                                Error = measurmentValue_ * 0.005 + 1.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 80,
                            () =>
                            {
                                Range = 204.8;
                                Resolution = 0.1;
                                // A reading of 100 gives Range 204.8 and 0.5 + 0.1 = 0.6.
                                Error = measurmentValue_ * 0.005 + 0.1;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                    // There are only two bands, and the upper one stops at 102.4, so a larger
                    // reading matches nothing and First throws InvalidOperationException.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 80,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.005;
                                // The inner split is at 40 here, not 20 as in the AC table. A
                                // reading of 30 gives 0.15 + 0.3 = 0.45, and 60 gives 0.3 + 0.1 =
                                // 0.4.
                                Error = measurmentValue_ <= 40 ? (measurmentValue_ * 0.005 + 0.3) : (measurmentValue_ * 0.005 + 0.1);
                            }
                        },
                        {
                            val => measurmentValue_ > 80 && measurmentValue_ <= 102.4,
                            () =>
                            {
                                Range = 102.4;
                                Resolution = 0.05;
                                // A reading of 90 gives Range 102.4, Resolution 0.05 and Error
                                // 0.45 + 0.2 = 0.65.
                                Error = measurmentValue_ * 0.005 + 0.2;
                            }
                        }                        
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                    // There are two bands up to 102.4, and readings above that throw. At 40 the
                    // range changes from 160 to 204.8 while the resolution stays 0.05.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 40,
                            () =>
                            {
                                Range = 160;
                                Resolution = 0.05;
                                // A reading of 30 gives 0.15 + 0.3 = 0.45.
                                Error = measurmentValue_ * 0.005 + 0.3;
                            }
                        },
                        {
                            val => measurmentValue_ > 40 && measurmentValue_ <= 102.4,
                            () =>
                            {
                                Range = 204.8;
                                Resolution = 0.05;
                                // A reading of 50 gives 0.25 + 1.2 = 1.45.
                                Error = measurmentValue_ * 0.005 + 1.2;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                    // There are three bands split at 30 and 60 with a fixed 2% multiplier; only
                    // the constant, range and resolution vary. The last band is open-ended.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 30,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.025;
                                // A reading of 20 gives 0.4 + 0.15 = 0.55.
                                Error = measurmentValue_ * 0.02 + 0.15;
                            }
                        },
                        {
                            val => measurmentValue_ > 30 && measurmentValue_ <= 60,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.025;
                                // A reading of 45 gives 0.9 + 0.6 = 1.5.
                                Error = measurmentValue_ * 0.02 + 0.6;
                            }
                        },
                        {
                            val => measurmentValue_ > 60,
                            () =>
                            {
                                Range = 102;
                                Resolution = 0.05;
                                // A reading of 90 gives Range 102, Resolution 0.05 and Error 1.8 +
                                // 0.4 = 2.2.
                                Error = measurmentValue_ * 0.02 + 0.4;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentHardClampsC7:
                    // Unlike the C6 table, the multiplier itself grows with the band: 0.03, then
                    // 0.035, then 0.04, with splits at 30 and 80.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 30,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.025;
                                // A reading of 20 gives 0.6 + 0.3 = 0.9.
                                Error = measurmentValue_ * 0.03 + 0.3;
                            }
                        },
                        {
                            val => measurmentValue_ > 30 && measurmentValue_ <= 80,
                            () =>
                            {
                                Range = 80;
                                Resolution = 0.025;
                                // A reading of 50 gives 1.75 + 1.2 = 2.95.
                                Error = measurmentValue_ * 0.035 + 1.2;
                            }
                        },
                        {
                            val => measurmentValue_ > 80,
                            () =>
                            {
                                Range = 102;
                                Resolution = 0.05;
                                // A reading of 100 gives Range 102 and 4 + 2.8 = 6.8.
                                Error = measurmentValue_ * 0.04 + 2.8;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                    // Three flexible-clamp variants share this voltage table. The bands split at
                    // 10, 20 and 25.6, the first with an inner split at 5, and the last band is
                    // open-ended. The multiplier stays 0.015 throughout.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 10,
                            () =>
                            {
                                Range = 20;
                                Resolution = 0.005;
                                // A reading of 4 gives 0.06 + 0.4 = 0.46, and 8 gives 0.12 + 0.1 =
                                // 0.22.
                                Error = measurmentValue_ <= 5 ? (measurmentValue_ * 0.015 + 0.4) : (measurmentValue_ * 0.015 + 0.1);
                            }
                        },
                        {
                            val => measurmentValue_ > 10 && measurmentValue_ <= 20,
                            () =>
                            {
                                Range = 20;
                                Resolution = 0.005;
                                // A reading of 15 gives 0.225 + 0.3 = 0.525.
                                Error = measurmentValue_ * 0.015 + 0.3;
                            }
                        },
                        {
                            val => measurmentValue_ > 20 && measurmentValue_ <= 25.6,
                            () =>
                            {
                                Range = 25.6;
                                Resolution = 0.01;
                                
                                // A reading of 22 gives Range 25.6 and 0.33 + 0.4 = 0.73.
                                Error = measurmentValue_ * 0.015 + 0.4;
                            }
                        },
                        {
                            val => measurmentValue_ > 25.6,
                            () =>
                            {
                                Range = 34;
                                Resolution = 0.01;
                                // A reading of 30 gives Range 34 and 0.45 + 0.5 = 0.95.
                                Error = measurmentValue_ * 0.015 + 0.5;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                    // Three variants share this current table. The bands split at 17, 34 and 86.4,
                    // with an inner split at 8.5 in the first band. The multiplier rises from 0.01
                    // to 0.012 and then 0.013.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 17,
                            () =>
                            {
                                Range = 52;
                                Resolution = 0.02;
                                // A reading of 5 gives 0.05 + 0.4 = 0.45, and 12 gives 0.12 + 0.1
                                // = 0.22.
                                Error = measurmentValue_ <= 8.5 ? (measurmentValue_ * 0.01 + 0.4) : (measurmentValue_ * 0.01 + 0.1);
                            }
                        },
                        {
                            val => measurmentValue_ > 17 && measurmentValue_ <= 34,
                            () =>
                            {
                                Range = 52;
                                Resolution = 0.02;
                                // A reading of 20 gives 0.24 + 0.7 = 0.94.
                                Error = measurmentValue_ * 0.012 + 0.7;
                            }
                        },
                        {
                            val => measurmentValue_ > 34 && measurmentValue_ <= 86.4,
                            () =>
                            {
                                Range = 86.4;
                                Resolution = 0.02;
                                // A reading of 50 gives 0.65 + 1 = 1.65.
                                Error = measurmentValue_ * 0.013 + 1;
                            }
                        },
                        {
                            val => measurmentValue_ > 86.4,
                            () =>
                            {
                                Range = 144;
                                Resolution = 0.05;
                                // A reading of 100 gives Range 144 and 1.3 + 0.8 = 2.1.
                                Error = measurmentValue_ * 0.013 + 0.8;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureFlexClampsCurrentAc:
                    // There is one band up to 2420, and a larger reading throws. A reading of 1000
                    // gives Error 15 + 0.04 = 15.04.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 2420,
                            () =>
                            {
                                Range = 2420;
                                Resolution = 0.01;
                                Error = measurmentValue_ * 0.015 + 0.04;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureFrequencyPq:
                    // Only readings from 42.5 to 69 inclusive are accepted, so 40 or 70 makes
                    // First throw. Unlike its neighbours, this predicate reads its own parameter.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => val >= 42.5 && val <= 69,
                            () =>
                            {
                                // A reading of 50 gives Error 0.1 + 0.05 = 0.15 and SigmaWx 0.001
                                // / 3.4641 ≈ 0.000289.
                                Range = 70;
                                Resolution = 0.001;
                                Error = measurmentValue_ * 0.002 + 0.05;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureVoltageHarmonics:
                    // The band limits, ranges and resolutions are the same as in the PQM700
                    // voltage table, but with a 5% multiplier and band-specific constants.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 250,
                            () =>
                            {
                                Range = 400;
                                Resolution = 0.01;
                                // A reading of 230 gives 11.5 + 0.08 = 11.58.
                                Error = measurmentValue_ * 0.05 + 0.08;
                            }
                        },
                        {
                            val => measurmentValue_ > 250 && measurmentValue_ <= 400,
                            () =>
                            {
                                Range = 400;
                                Resolution = 0.01;
                                // A reading of 300 gives 15 + 0.3 = 15.3.
                                Error = measurmentValue_ * 0.05 + 0.3;
                            }
                        },
                        {
                            val => measurmentValue_ > 400 && measurmentValue_ <= 550,
                            () =>
                            {
                                Range = 600;
                                Resolution = 0.02;
                                // A reading of 500 gives 25 + 2.3 = 27.3.
                                Error = measurmentValue_ * 0.05 + 2.3;
                            }
                        },

                        {
                            val => measurmentValue_ > 550,
                            () =>
                            {
                                Range = 600;
                                Resolution = 0.1;
                                // A reading of 600 gives 30 + 0.6 = 30.6.
                                Error = measurmentValue_ * 0.05 + 0.6;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                
                case MeasurementFunction.MeasureCurrentHarmonics:
                    // There are five bands, all with multiplier 0.005; Range, Resolution and the
                    // constant vary by band, and the last band is open-ended.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        {
                            val => measurmentValue_ <= 15,
                            () =>
                            {
                                Range = 16.0375;
                                Resolution = 0.0025;
                                // A reading of 10 gives Range 16.0375 and 0.05 + 0.16 = 0.21.
                                Error = measurmentValue_ * 0.005 + 0.16;
                            }
                        },
                        {
                            val => measurmentValue_ > 15 && measurmentValue_ <= 32,
                            () =>
                            {
                                Range = 32.075;
                                Resolution = 0.005;
                                // A reading of 20 gives Range 32.075 and 0.1 + 0.064 = 0.164.
                                Error = measurmentValue_ * 0.005 + 0.064;
                                
                            }
                        },
                        {
                            val => measurmentValue_ > 30 && measurmentValue_ <= 57.6,
                            () =>
                            {
                                Range =  57.6;
                                Resolution = 0.1;
                                // A reading of 45 gives Range 57.6, Resolution 0.1 and 0.225 +
                                // 0.16 = 0.385.
                                Error = measurmentValue_ * 0.005 + 0.16;
                            }
                        },
                        {
                            val => measurmentValue_ > 57.6 && measurmentValue_ <= 80,
                            () =>
                            {
                                Range =  80;
                                Resolution = 0.02;
                                // A reading of 70 gives 0.35 + 0.1 = 0.45.
                                Error = measurmentValue_ * 0.005 + 0.1;
                            }
                        },
                        {
                            val => measurmentValue_ > 80,
                            () =>
                            {
                                Range =  102.4;
                                Resolution = 0.05;
                                // A reading of 100 gives Range 102.4 and 0.5 + 0.1 = 0.6.
                                Error = measurmentValue_ * 0.005 + 0.10;
                            }
                        }
                    }.First(kv => kv.Key(measurmentValue_)).Value();
                    break;
                case MeasurementFunction.MeasureHardClampsC6Voltage:
                    break;
                case MeasurementFunction.MeasureHardClampsC7Voltage:
                    break;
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
            // non-repeatability resolution
            if (double.IsNaN(Resolution))
            {
                // A function that assigned nothing leaves Resolution at NaN and takes this branch,
                // so SigmaWx is NaN like the other fields.
                result.SigmaWx = double.NaN;
            }
            else
            {                
                // Resolution 0.01 gives 0.01 / 3.4641 ≈ 0.00289.
                result.SigmaWx = (Resolution / (2 * Math.Sqrt(3)));
            }
            
            // non-repeatability intrinsic error
            result.SigmaWw = (Error / (Math.Sqrt(3)));
            // The values are copied as computed. For a function this switch left unfilled, all
            // three are NaN, and SigmaWw, computed just above from Error, is NaN too.
            result.Range = Range;
            result.ResolutionOnRange = Resolution;
            result.IntrinsicError = Error;
            return result;
        }
    }
}
