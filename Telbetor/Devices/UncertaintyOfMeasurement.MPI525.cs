/*
 * Looks up the uncertainty figures for a single reading from the MPI525 instrument and returns
 * them as standard uncertainties. The measurement function selects a case. Each case builds a
 * table of (range test, action) pairs, and the first pair whose test accepts the reading runs its
 * action, which writes error, range and resolution into locals that the lambdas capture. After the
 * switch, those three locals are turned into a result: SigmaWx comes from the resolution, SigmaWw
 * from the error, and the raw figures are copied across.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices;

public static partial class UncertaintyOfMeasurement
{
    /// <summary>
    /// Returns the uncertainty result for one reading. measurmentValue is matched against bands in
    /// the unit each band assumes. An unlisted function throws NotImplementedException, and a
    /// reading that no band accepts makes First throw InvalidOperationException, so the caller gets
    /// either a complete result or an exception.
    /// </summary>
    public static Measurements.UncertaintyOfMeasurementResult UncertaintyMPI525(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
    {
        // All three start as NaN. The band actions overwrite them through closure capture, and the
        // code after the switch reads whatever the last action left here.
        double error = Double.NaN, resolution = Double.NaN, range = Double.NaN;
        // Set only by the prospective short-circuit cases, which derive a loop resistance from the
        // reading before choosing a band. Every other case leaves it NaN and never reads it.
        var calculatedResistance = Double.NaN;

        // Each case below uses the same pattern: a new dictionary keyed by predicate, First to
        // pick the first entry whose predicate returns true for the value, and Value() to run the
        // action that fills the captured locals.
        switch (measurementFunction)
        {
            // The tests are closed intervals with gaps between them. A reading of 0.5 takes the
            // 0.2 to 0.999 band, while 0.1, 0.9995 or 25 pass no test and make First throw.
            case Measurments.Enums.MeasurementFunction.MeasureContinousResistance:
                new Dictionary<Func<double, bool>, Action>()
                {
                //nieskonczonosc
                {
                    x => double.IsNegativeInfinity(x) || double.IsPositiveInfinity(x),
                    () =>
                    {
                        // Matches only positive or negative infinity, so an infinite reading still
                        // yields finite figures instead of an exception. NaN fails this test and
                        // every other one here.
                        error = 0.1;
                        range = 200;
                        resolution = 0.01;
                    }
                },
                //1 - 19.999 Ohm
                {
                    x => x >= 1 && x <= 19.999,
                    () =>
                    {
                        // The error scales with the reading. For example, 10 gives (0.05 + 0.05) /
                        // 100 * 10 = 0.01, and Math.Abs keeps it non-negative.
                        error = (0.05 + 0.05) / 100 * Math.Abs(measurmentValue);
                        range = 200;
                        resolution = 0.01;
                    }
                },
                //0.2 - 0.999 Ohm
                {
                    x => x >= 0.2 && x <= 0.999,
                    () =>
                    {
                        // For example, 0.5 gives (0.3 + 0.2) / 100 * 0.5 = 0.0025, a larger share
                        // of the reading than the 1 to 19.999 band uses.
                        error = (0.3 + 0.2) / 100 * Math.Abs(measurmentValue);
                        range = 200;
                        resolution = 0.01;

                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The two tests meet at 20, which passes both of them. The result for exactly 20
            // depends on which matching entry First reaches first.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureResistance:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.2 - 20 Ohm
                {
                    x => x >= 0.2 && x <= 20,
                    () =>
                    {
                        // For example, 10 gives (0.3 + 0.02) / 100 * 10 = 0.032.
                        error = (0.3 + 0.02) / 100 * Math.Abs(measurmentValue);
                        range = 200;
                        resolution = 0.01;

                    }
                },
                 //20 - 200 Ohm
                {
                    x => x >= 20 && x <= 200,
                    () =>
                    {
                        // For example, 100 gives (0.3 + 0.002) / 100 * 100 = 0.302.
                        error = (0.3+0.002)/100*Math.Abs(measurmentValue);
                        range = 200;
                        resolution = 0.01;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;

            // These three loop-impedance functions share one band table. Here error is a constant
            // for each band and does not scale with the reading.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureImpedanceLoopLN2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureImpedanceLoopLPE2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureImpedanceLoopLL2P:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.01 - 1.999 Ohm
                {
                    x => x >= 0.01 && x <= 1.999,
                    () =>
                    {
                        // The lowest and highest bands carry error 5 and the middle band carries
                        // 2. All three use range 2000 and resolution 1, so only error depends on
                        // the band.
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2 - 19.999 Ohm
                {
                    x => x >= 2 && x <= 19.999,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20 - 199.999 Ohm
                {
                    x => x >= 20 && x <= 199.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The resistance and reactance loop functions share a single band from 0 to 199.999. A
            // negative reading or one above 199.999 throws.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureResistanceLoopLN2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReactanceLoopLN2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureResistanceLoopLPE2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReactanceLoopLPE2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureResistanceLoopLL2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReactanceLoopLL2P:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 199.999 Ohm
                {
                    x => x >= 0 && x <= 199.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Runs two lookups in sequence. The first runs on a resistance derived from the
            // current reading, and the second on the reading itself.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                // Divides 400 by the reading. A reading of 20 gives 20, and a reading of 5 gives
                // 80. A reading of 0 gives positive infinity, which the first table rejects, so
                // First throws.
                calculatedResistance = 400 / measurmentValue;
                // Whenever the second lookup matches, its action overwrites all three locals, so
                // this first lookup never decides the returned figures. Its effect is to throw
                // when the derived resistance falls outside every band, for example a reading of
                // 3.5, which gives about 114.3.
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 1.999 Ohm
                {
                    // The test starts at 0, so only a negative reading, which gives a negative
                    // resistance, fails on the low side.
                    x => x >= 0 && x <= 1.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2 - 19.999 Ohm
                {
                    x => x >= 2 && x <= 19.999,
                    () =>
                    {
                        error=1;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20 - 109.999 Ohm
                {
                    x => x >= 20 && x <= 109.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },

            }.First(x => x.Key(calculatedResistance)).Value();

                // This lookup tests the raw reading, not calculatedResistance. Its actions
                // therefore supply the error, range and resolution that reach the result.
                new Dictionary<Func<double, bool>, Action>()
                {
                //20 - 100 Ua
                {
                    // A reading of 20 matches here and gives error 3, range 200 and resolution
                    // 0.1. Its derived resistance of 20 also passed the first table.
                    x => x >= 20 && x <= 100,
                    () =>
                    {
                        error=3;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //101 - 200 Ua
                {
                    x => x >= 101 && x <= 200,
                    () =>
                    {
                        error=2;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //201 - 2000 Ua
                {
                    // This band and the 2.01 to 10.00 band below do not overlap. A reading of 5
                    // skips every test before the 2.01 to 10.00 band and takes error 2, range 2000
                    // and resolution 1.
                    x => x >= 201 && x <= 2000,
                    () =>
                    {
                        error=3;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2.01 - 10.00 mA
                {
                    x => x>=2.01 && x<=10.00,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //10.1 - 20.0 mA
                {
                    // Readings between 10.00 and 10.1, such as 10.05, pass no test in this table
                    // and make First throw.
                    x => x >= 10.1 && x <= 20.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20.1 - 200.0 mA
                {
                    x => x >= 20.1 && x <= 200.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Same two-step structure as the line-to-line case. Only the constant used to derive
            // resistance differs.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                // Divides 230 by the reading. A reading of 3.5 gives about 65.7, which passes the
                // 20 to 109.999 band, whereas the line-to-line constant of 400 would reject it.
                calculatedResistance = 230 / measurmentValue;
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 1.999 Ohm
                {
                    x => x >= 0 && x <= 1.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2 - 19.999 Ohm
                {
                    x => x >= 2 && x <= 19.999,
                    () =>
                    {
                        error=1;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20 - 109.999 Ohm
                {
                    x => x >= 20 && x <= 109.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },

            }.First(x => x.Key(calculatedResistance)).Value();

                // Same current bands and figures as the line-to-line case. This lookup runs on the
                // raw reading and sets the returned values.
                new Dictionary<Func<double, bool>, Action>()
                {
                //20 - 100 Ua
                {
                    x => x >= 20 && x <= 100,
                    () =>
                    {
                        error=3;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //101 - 200 Ua
                {
                    x => x >= 101 && x <= 200,
                    () =>
                    {
                        error=2;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //201 - 2000 Ua
                {
                    x => x >= 201 && x <= 2000,
                    () =>
                    {
                        error=3;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2.01 - 10.00 mA
                {
                    x => x>=2.01 && x<=10.00,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //10.1 - 20.0 mA
                {
                    x => x >= 10.1 && x <= 20.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20.1 - 200.0 mA
                {
                    x => x >= 20.1 && x <= 200.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The RCD protective-earth variant keeps the same 230-based derivation and the same
            // tables as the LN and LPE cases.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                // A reading of 23 gives 10, which lands in the 2 to 19.999 band of the first
                // table.
                calculatedResistance = 230 / measurmentValue;
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 1.999 Ohm
                {
                    x => x >= 0 && x <= 1.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2 - 19.999 Ohm
                {
                    x => x >= 2 && x <= 19.999,
                    () =>
                    {
                        error=1;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20 - 109.999 Ohm
                {
                    x => x >= 20 && x <= 109.999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },

            }.First(x => x.Key(calculatedResistance)).Value();

                // The raw reading picks the final figures here. For example, 150 lands in the 101
                // to 200 band with error 2, range 200 and resolution 0.1.
                new Dictionary<Func<double, bool>, Action>()
                {
                //20 - 100 Ua
                {
                    x => x >= 20 && x <= 100,
                    () =>
                    {
                        error=3;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //101 - 200 Ua
                {
                    x => x >= 101 && x <= 200,
                    () =>
                    {
                        error=2;
                        range = 200;
                        resolution = 0.1;
                    }
                },
                //201 - 2000 Ua
                {
                    x => x >= 201 && x <= 2000,
                    () =>
                    {
                        error=3;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2.01 - 10.00 mA
                {
                    x => x>=2.01 && x<=10.00,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //10.1 - 20.0 mA
                {
                    x => x >= 10.1 && x <= 20.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20.1 - 200.0 mA
                {
                    x => x >= 20.1 && x <= 200.0,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Uses the same band edges as the non-RCD impedance loop, except that the lowest band
            // starts at 0.02. The error values are 6, 3 and 6 instead of 5, 2 and 5.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureImpedanceLoopLPERCD:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.02 - 1.999 Ohm
                {
                    x => x >= 0.02 && x <= 1.999,
                    () =>
                    {
                        error=6;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //2 - 19.999 Ohm
                {
                    x => x >= 2 && x <= 19.999,
                    () =>
                    {
                        error=3;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //20 - 199.999 Ohm
                {
                    x => x >= 20 && x <= 199.999,
                    () =>
                    {
                        error=6;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The RCD resistance and reactance loop functions share one band from 0 to 199.999
            // with error 6. Anything outside it throws.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureResistanceLoopLPERCD:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReactanceLoopLPERCD:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 199.999 Ohm
                {
                    x => x >= 0 && x <= 199.999,
                    () =>
                    {
                        error=6;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Both functions accept negative readings down to -1999. Readings beyond ±1999 pass no
            // test and throw.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureRe4p:
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureRe3p:
                // The finest band comes first, so the -1999 to 1999 entry takes only what the
                // narrower bands before it leave.
                new Dictionary<Func<double, bool>, Action>()
                {
                //-199.99 - 199.99 Ohm
                {
                    x => x >= -199.99 && x <= 199.99,
                    () =>
                    {
                        // Resolution is 0.01 on this band, finer than the 0.1 and 1 used by the
                        // other entries in this table.
                        error=0.5;
                        range = 2000;
                        resolution = 0.01;
                    }
                },
                //200.0 - 999.9 Ohm
                {
                    x => x >= 200.0 && x <= 999.9,
                    () =>
                    {
                        error=0.1;
                        range = 2000;
                        resolution = 0.1;
                    }
                },
                //200.0 - 999.9 Ohm
                {
                    x => x >= 200.0 && x <= 999.9,
                    () =>
                    {
                        error=0.1;
                        range = 2000;
                        resolution = 0.1;
                    }
                },
                //-1999 - 1999 Ohm
                {
                    x => x >= -1999 && x <= 1999,
                    () =>
                    {
                        // Range 20000 is paired with resolution 1 here, the widest range this
                        // table sets.
                        error=0.1;
                        range = 20000;
                        resolution = 1;
                    }
                }

            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // A single band from 0.2 to 1999 with range 20000. Readings below 0.2 or above 1999
            // throw.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReRCD_10mA:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.2 - 1999 Ohm
                {
                    x => x >= 0.2 && x <= 1999,
                    () =>
                    {
                        error=8;
                        range = 20000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The test accepts 0.2 to 666, so readings between 666 and 1999 throw for this
            // function even though the 10 mA case accepts them.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReRCD_30mA:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.2 - 1999 Ohm
                {
                    x => x >= 0.2 && x <= 666,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The band ends at 200 and uses resolution 0.1, so readings above 200 throw.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureReRCD_100mA:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.2 - 1999 Ohm
                {
                    x => x >= 0.2 && x <= 200,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 0.1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Several tests overlap. A value such as 3 passes the 0.05 to 200, 1.0 to 5.99 and
            // 100-upward tests, so its band is the first matching entry First reaches. Values
            // between 200 and 201 pass only the two tests that start at 100.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureIsulationResistance:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0.05 - 200 MOhm
                {
                    x => x >= 0.05 && x <= 200,
                    () =>
                    {
                        error=3;
                        range = 2000;
                        resolution = 0.1;
                    }
                },
                    //201 - 999 MOhm
                        {
                    x => x >= 201 && x <= 999,
                    () =>
                    {
                        error=5;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //1.0 - 5.99 GOhm
                {
                    x => x >= 1.0 && x <= 5.99,
                    () =>
                    {
                        error=10;
                        range = 2000;
                        resolution = 0.01;
                    }
                },
                //ISO500
                //100k-10MOhm
                {
                    x => x >= 100 && x <= 1000000,
                    () =>
                    {
                        error=10;
                        range = 2000;
                        resolution = 0.01;
                    }
                },
                //100k-10MOhm
                {
                    x => x >= 100 && x <= 10000000,
                    () =>
                    {
                        error=10;
                        range = 2000;
                        resolution = 0.01;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The two tests leave a gap between 9.999 and 10. A reading such as 9.9995 passes
            // neither and makes First throw, and readings above 500 throw as well.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureTouchVoltage:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 99.999V
                {
                    x => x >= 0 && x <= 9.999,
                    () =>
                    {
                        error=2;
                        range = 20;
                        resolution = 0.1;
                    }
                },
                //100-500V
                {
                    x => x >= 10 && x <= 500,
                    () =>
                    {
                        error=10;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Both 11 and 110 satisfy two adjacent tests, because each band's upper bound equals
            // the next band's lower bound. Readings above 1100 throw.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureEarthResistanceElectrodeRhRs10kReRs0:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 11Ohm
                {
                    x => x >= 0 && x <= 11,
                    () =>
                    {
                        error=0.1;
                        range = 20;
                        resolution = 0.001;
                    }
                },
                //10 - 110Ohm
                {
                    x => x >= 11 && x <= 110,
                    () =>
                    {
                        error=1;
                        range = 200;
                        resolution = 0.01;
                    }
                },
                //110 -1100hm
                {
                    x => x >=110 && x<=1100,
                    () =>
                    {
                        error=1;
                        range = 2000;
                        resolution = 0.1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The 20 to 1099 and 200 to 1999 tests overlap from 200 to 1099. Readings between
            // 19.99 and 20, or above 1999, pass no test.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureEarthResistanceElectrodeRhRs500ReRs0:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 19.99mOhm
                {
                    x => x >= 0 && x <= 19.99,
                    () =>
                    {
                        error=0.1;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //200 - 1999Ohm
                {
                    x => x >= 20 && x <= 1099,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                },
                //200 - 1999Ohm
                {
                    x => x >= 200 && x <= 1999,
                    () =>
                    {
                        error=2.5;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Accepts break times from 0 to 400 with error 2 and resolution 1. A negative time or
            // one above 400 throws.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureRCDBreakTime:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 400ms
                {
                    x => x >= 0 && x <= 400,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The lower bound is 14.995, so readings from 0 up to that value throw. Range here is
            // 99.999, the same as the band's upper limit.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureFrequency:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 99.999
                {
                    x => x >= 14.995 && x <= 99.999,
                    () =>
                    {
                        error=0.1;
                        range = 99.999;
                        resolution = 0.001;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The tests leave a gap between 99.99 and 100, so a reading such as 99.995 throws.
            // Readings above 550 throw as well.
            case Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasureVoltageAc:
                new Dictionary<Func<double, bool>, Action>()
                {
                //0 - 99.999V
                {
                    x => x >= 0 && x <= 99.99,
                    () =>
                    {
                        error=2;
                        range = 20;
                        resolution = 0.1;
                    }
                },
                //100-550V
                {
                    x => x >= 100 && x <= 550,
                    () =>
                    {
                        error=2;
                        range = 2000;
                        resolution = 1;
                    }
                }
            }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Any measurement function not handled above ends the call here, before a result is
            // built.
            default:
                throw new NotImplementedException();
        }

        // Reached only after a band action has run, because every case either matches a band or
        // throws first.
        var result = new Measurements.UncertaintyOfMeasurementResult();
        // resolution keeps its NaN start value only if no action assigned it. This check keeps
        // SigmaWx NaN in that case instead of computing from it.
        if (double.IsNaN(resolution))
        {
            result.SigmaWx = double.NaN;
        }
        else
        {
            // Treats the resolution as a rectangular distribution of width resolution, so the
            // standard deviation is resolution / (2√3). For example, 0.01 gives about 0.002887,
            // and 1 gives about 0.2887.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        }
        // Treats error as the half-width of a rectangular distribution, so the result is error /
        // √3. For example, error 5 gives about 2.887. A NaN error passes through as NaN without
        // any guard.
        result.SigmaWw = error / Math.Sqrt(3);
        // Range, ResolutionOnRange and IntrinsicError hold the raw band figures unchanged, next to
        // the two derived standard uncertainties.
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
}
