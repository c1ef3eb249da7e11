/*
 * Computes measurement-uncertainty figures for two instrument profiles. Each method maps a reading
 * and the selected measurement function to a maximum intrinsic error and, for some functions, a
 * range and resolution. Each switch case defines local functions that write into the method's
 * local error, resolution and range variables. It pairs them with bracket predicates in a freshly
 * built dictionary and runs the action of the first entry whose predicate accepts the reading. A
 * shared tail then divides the error by √3 and the resolution by 2√3, the rectangular-distribution
 * divisors, and copies the raw figures into a new result object. Functions without a case raise
 * ArgumentOutOfRangeException, and a reading that no bracket accepts makes First throw
 * InvalidOperationException.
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
    /// Returns the error budget for a reading from the MPI520 table. A NaN reading fails every
    /// bracket comparison, so it ends in an InvalidOperationException from First rather than a NaN
    /// result.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMPI520(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // error, resolution and range start as NaN, so any of them a case leaves unset reaches the
        // result as NaN; only the prospective short-circuit cases set range and resolution.
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        // It is assigned only in the prospective short-circuit cases, where it holds a quotient
        // derived from the reading and is cast back to double for the bracket test and the error
        // formula. It is not placed in the result.
        double? calculatedResistance = double.NaN;
        switch (measurementFunction)
        {
            // Error is 3 % of the reading plus an offset that grows with the bracket; for example
            // a reading of 100 falls in (20, 200], giving 0.03 * 100 + 2 = 5. Readings of 2 or
            // less, negatives included, take the 0.1 offset.
            case MeasurementFunction.MeasureHardClampsCurrentAc:
                {
                    // These local functions take no arguments; they capture the reading and assign
                    // the method's error variable through the closure, which is how each case
                    // writes its result.
                    void func1() { error = (0.03d * measurmentValue) + (10); }
                    void func2() { error = (0.03d * measurmentValue) + (5); }
                    void func3() { error = (0.03d * measurmentValue) + (2); }
                    void func4() { error = (0.03d * measurmentValue) + (1); }
                    void func5() { error = (0.03d * measurmentValue) + (0.1); }
                    // First walks the dictionary's entries and returns the first whose key
                    // predicate accepts the reading; invoking its Value then runs the chosen local
                    // function. The five brackets here are disjoint and cover every non-NaN value,
                    // so exactly one entry matches.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 400d, func1 },
                        { value => value <= 400d && value > 200d, func2 },
                        { value => value <= 200d && value > 20d, func3 },
                        { value => value <= 20d && value > 2d, func4 },
                        { value => value <= 2d, func5 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Same brackets as the clamp current, but with 5 % of the reading and an offset of
            // five times a per-bracket step; a reading of 300 falls in (200, 400] and gives 0.05 *
            // 300 + 30 * 5 = 165.
            case MeasurementFunction.MeasurePower:
                {
                    void func1() { error = (0.05d * measurmentValue) + (300d * 5); }
                    void func2() { error = (0.05d * measurmentValue) + (30d * 5); }
                    void func3() { error = (0.05d * measurmentValue) + (6d * 5); }
                    void func4() { error = (0.05d * measurmentValue) + (1.5 * 5); }
                    void func5() { error = (0.05d * measurmentValue) + (0.3 * 5); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 400d, func1 },
                        { value => value <= 400d && value > 200d, func2 },
                        { value => value <= 200d && value > 20d, func3 },
                        { value => value <= 20d && value > 2d, func4 },
                        { value => value <= 2d, func5 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // The error here does not scale with the reading: each bracket adds a fixed 0.1 to a
            // fixed base, so 300 gives 0.4, above 400 gives 0.2, and anything at or below 200
            // gives 1.1.
            case MeasurementFunction.MeasureContinousResistance:
                {
                    void func1() { error = (0.1d) + (0.1); }
                    void func2() { error = (0.3d) + (0.1); }
                    void func3() { error = (1d) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 400d, func1 },
                        { value => value <= 400d && value > 200d, func2 },
                        { value => value <= 200d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Two brackets split at 200; a reading of 50 gives 0.03 * 50 + 0.1 = 1.6, and 200
            // itself still takes the lower offset.
            case MeasurementFunction.MeasureResistance:
                {
                    void func1() { error = (0.03d * measurmentValue) + (1); }
                    void func2() { error = (0.03d * measurmentValue) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 200d, func1 },
                        { value => value <= 200d, func2 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // The three variants share one table whose brackets include their lower edge: 20 lands
            // in the top bracket (0.05 * 20 + 1 = 2) and 2 in the middle one (0.05 * 2 + 0.1 =
            // 0.2).
            case MeasurementFunction.MeasureImpedanceLoopLN2P:
            case MeasurementFunction.MeasureImpedanceLoopLPE2P:
            case MeasurementFunction.MeasureImpedanceLoopLL2P:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue) + (0.01); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 20d, func1 },
                        { value => value < 20 && value >= 2d, func2 },
                        { value => value < 2d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Resistance and reactance readings on the same loops use a formula identical to the
            // impedance cases, so a change to one table would have to be repeated in the other for
            // the two to stay equal; for example 0.5 gives 0.025 + 0.01 = 0.035.
            case MeasurementFunction.MeasureResistanceLoopLN2P:
            case MeasurementFunction.MeasureReactanceLoopLN2P:
            case MeasurementFunction.MeasureResistanceLoopLPE2P:
            case MeasurementFunction.MeasureReactanceLoopLPE2P:
            case MeasurementFunction.MeasureResistanceLoopLL2P:
            case MeasurementFunction.MeasureReactanceLoopLL2P:
                {
                    // The brackets are those of the impedance loop.
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue) + (0.01); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 20, func1 },
                        { value => value < 20 && value >= 2d, func2 },
                        { value => value < 2d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // The reading is divided into 400 to give calculatedResistance, and the error bracket
            // and range are chosen from that quotient, not from the reading. For example a reading
            // of 100 gives 4, which falls in [2, 20), so error = 0.05 * 4 + 0.1 = 0.3 and range =
            // 4. A reading of 0 gives an infinite quotient, the top bracket and an infinite error.
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                {
                    calculatedResistance = 400d / measurmentValue;

                    // Each bracket also fixes range: 40, 4 or 0.4 for the top, middle and bottom
                    // bracket.
                    void func1() { error = (0.05d * (double)calculatedResistance) + (1); range = 40; }
                    void func2() { error = (0.05d * (double)calculatedResistance) + (0.1); range = 4; }
                    void func3() { error = (0.05d * (double)calculatedResistance) + (0.01); range = 0.4; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 20d, func1 },
                        { value => value < 20 && value >= 2d, func2 },
                        { value => value < 2d, func3 },
                    }.First(keyValue => keyValue.Key((double)calculatedResistance)).Value();

                    // The resolution table is keyed on the raw reading rather than on
                    // calculatedResistance, so its edges are in the reading's own scale.
                    void func1_1() { resolution = 100; }
                    void func2_2() { resolution = 0.1; }
                    void func3_3() { resolution = 10; }
                    void func4_4() { resolution = 0.001; }
                    void func5_5() { resolution = 1; }
                    void func6_6() { resolution = 0.01; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value < 2000, func1_1 },
                        { value => value >= 2000, func2_2 },
                        { value => value < 200 && value >= 4, func3_3 },
                        { value => value < 4, func4_4 },
                        { value => value < 20 && value >= 2, func5_5 },
                        { value => value >= 2000, func6_6 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Same scheme with 230 in place of 400: a reading of 23 gives 10, bracket [2, 20),
            // error 0.05 * 10 + 0.1 = 0.6 and range 4.
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                {
                    calculatedResistance = 230d / measurmentValue;

                    void func1() { error = (0.05d * (double)calculatedResistance) + (1); range = 40; }
                    void func2() { error = (0.05d * (double)calculatedResistance) + (0.1); range = 4; }
                    void func3() { error = (0.05d * (double)calculatedResistance) + (0.01); range = 0.4; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 20d, func1 },
                        { value => value < 20 && value >= 2d, func2 },
                        { value => value < 2d, func3 },
                    }.First(keyValue => keyValue.Key((double)calculatedResistance)).Value();

                    void func1_1() { resolution = 100; }
                    void func2_2() { resolution = 0.1; }
                    void func3_3() { resolution = 10; }
                    void func4_4() { resolution = 0.001; }
                    void func5_5() { resolution = 1; }
                    void func6_6() { resolution = 0.01; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value < 2000, func1_1 },
                        { value => value >= 2000, func2_2 },
                        { value => value < 200 && value >= 4, func3_3 },
                        { value => value < 4, func4_4 },
                        { value => value < 20 && value >= 2, func5_5 },
                        { value => value >= 2000, func6_6 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // This variant also divides 230 by the reading, but its brackets split at 12 and 1.2,
            // its top offset is 5, and its ranges are 39.9, 4 and 0.39.
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                {
                    calculatedResistance = 230d / measurmentValue;

                    // The error is 5 % of R plus the offset, as for the impedance in these brackets.
                    // As an example, I = 23 gives R = 10, which lands in the [1.2, 12) bracket, so
                    // the error is 0.05 * 10 + 0.1 = 0.6.
                    void func1() { error = 0.05d * (double)calculatedResistance == 0d ? (5) : ((0.05d * (double)calculatedResistance) + (5)); range = 39.9; }
                    void func2() { error = 0.05d * (double)calculatedResistance == 0d ? (0.1) : ((0.05d * (double)calculatedResistance) + (0.1)); range = 4; }
                    void func3() { error = 0.05d * (double)calculatedResistance == 0d ? (0.01) : ((0.05d * (double)calculatedResistance) + (0.01)); range = 0.39; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 12d, func1 },
                        { value => value < 12d && value >= 1.2d, func2 },
                        { value => value < 1.2d, func3 }
                    }.First(keyValue => keyValue.Key((double)calculatedResistance)).Value();

                    // These resolution brackets use the edges 120, 12 and 1.2 and are still tested
                    // against the raw reading, not against calculatedResistance.
                    void func1_1() { resolution = 100; }
                    void func2_2() { resolution = 0.1; }
                    void func3_3() { resolution = 10; }
                    void func4_4() { resolution = 0.001; }
                    void func5_5() { resolution = 1; }
                    void func6_6() { resolution = 0.01; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value < 2000, func1_1 },
                        { value => value >= 2000, func2_2 },
                        { value => value < 120 && value >= 12, func3_3 },
                        { value => value < 12, func4_4 },
                        { value => value < 12 && value >= 1.2, func5_5 },
                        { value => value >= 2000, func6_6 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // The reading itself selects the bracket, with 12 and 1.2 as edges: 12 gives 0.05 * 12
            // + 5 = 5.6, 5 gives 0.35, and 1 gives 0.06.
            case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                {
                    void func1() { error = (0.05d * measurmentValue) + (5); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue) + (0.01); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 12d, func1 },
                        { value => value < 12d && value >= 1.2d, func2 },
                        { value => value < 1.2d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Resistance and reactance on the same loop reuse the impedance table above unchanged.
            case MeasurementFunction.MeasureResistanceLoopLPERCD:
            case MeasurementFunction.MeasureReactanceLoopLPERCD:
                {
                    void func1() { error = (0.05d * measurmentValue) + (5); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue) + (0.01); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value >= 12d, func1 },
                        { value => value < 12d && value >= 1.2d, func2 },
                        { value => value < 1.2d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Both functions use fixed errors that rise as the reading falls: above 200 the error
            // is 0.4, in (20, 200] it is 1.1, in (2, 20] 5.1, and at 2 or less 45.
            case MeasurementFunction.MeasureRe4p:
            case MeasurementFunction.MeasureRe3p:
                {
                    void func1() { error = (0.3d) + (0.1); }
                    void func2() { error = (1d) + (0.1); }
                    void func3() { error = (5d) + (0.1); }
                    void func4() { error = (40d) + (5); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 200d, func1 },
                        { value => value > 20d && value <= 200d, func2 },
                        { value => value > 2d && value <= 20d, func3 },
                        { value => value <= 2d, func4 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;

                }
            // Only readings up to 20 have an entry; 10 gives 0.05 * 10 + 0.1 = 0.6, while anything
            // above 20 makes First throw.
            case MeasurementFunction.MeasureReRCD_10mA:
                {
                    void func1() { error = (0.05d * measurmentValue) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 20d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // The single bracket (100, 600] accepts, for example, 300, giving 0.05 * 300 + 1 = 16;
            // a reading of 100 or less, or over 600, throws from First.
            case MeasurementFunction.MeasureReRCD_30mA:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 600d && value > 100d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Same formula, limited to (400, 2000]; 1000 gives 0.05 * 1000 + 1 = 51.
            case MeasurementFunction.MeasureReRCD_100mA:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 2000d && value > 400d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;

                }
            // A reading of 700 is accepted only by the 0.1 * value entry and gives 70, and 5000
            // only by the 3 % entry, giving 150. A reading of 1500 is accepted by none, so First
            // throws.
            case MeasurementFunction.MeasureIsulationResistance:
                {
                    void func1000V1() { error = 0.05d * measurmentValue + 1; }
                    void func1000V2() { error = 0.05d * measurmentValue + 0.1; }
                    void func1000V3() { error = 0.05d * measurmentValue + 0.01; }
                    void func1000V4() { error = 0.03d * measurmentValue; }
                    void func1000V5() { error = 0.1d * measurmentValue; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 600d && value >= 200d , func1000V1 },
                        { value => value <= 200d && value >= 20d , func1000V2 },
                        { value => value <= 20d, func1000V3 },
                        { value => value <= 19999d && value >= 2400, func1000V4 },
                        { value => value <= 999d, func1000V5 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Fixed errors: above 20 the error is 2.5, and at 20 or below it is 0.2, with no lower
            // limit.
            case MeasurementFunction.MeasureTouchVoltage:
                {
                    void func1() { error = (1.5) + (1); }
                    void func2() { error = (0.1) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 20d, func1 },
                        { value => value <= 20d, func2 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // 5 % of the reading plus a bracket offset; 10 gives 0.05 * 10 + 0.01 = 0.51 and 300
            // gives 16.
            case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs10kReRs0:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue) + (0.01); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 200d, func1 },
                        { value => value <= 200.0 && value > 20.0, func2 },
                        { value => value <= 20d, func3 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Same brackets as the previous case, but the lowest one adds no offset, so 10 gives
            // 0.5.
            case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs500ReRs0:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    void func2() { error = (0.05d * measurmentValue) + (0.1); }
                    void func3() { error = (0.05d * measurmentValue); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 200d, func1 },
                        { value => value <= 200d && value > 20d, func2 },
                        { value => value <= 20d, func3 },               
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
        // Any reading up to 200 gets the fixed error 0.00001; larger readings throw.
        case MeasurementFunction.MeasureRCDBreakTime:
                {
                    void func1() { error = 0.00001d; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 200d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Above 50 the error is 2.5 and in [20, 50] it is 0.2; readings below 20 have no entry
            // and throw.
            case MeasurementFunction.MeasureVoltageAc:
                {
                    void func1() { error = (1.5) + (1); }
                    void func2() { error = (0.1) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 50d, func1 },
                        { value => value <= 50d && value>=20, func2 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Only readings in [15, 500] are accepted, each with the fixed error 0.01.
            case MeasurementFunction.MeasureFrequency:
                {
                    void func1() { error = 0.01; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 500d && value >= 15, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Reached for every function without a case above, before any result is built.
            default:
                throw new ArgumentOutOfRangeException(nameof(measurementFunction));
        }
        UncertaintyOfMeasurementResult res = new();
        // Outside the prospective short-circuit cases resolution is still NaN, so SigmaWx stays
        // NaN; otherwise it is resolution over 2√3, so a resolution of 0.1 gives about 0.0289.
        if (double.IsNaN(resolution))
            res.SigmaWx = double.NaN;
        else
            res.SigmaWx = resolution / (2d * Math.Sqrt(3d));
        // The intrinsic error is taken as the half-width of a rectangular distribution, so its
        // standard uncertainty is error / √3; the 0.6 from the short-circuit example gives about
        // 0.346.
        res.SigmaWw = error / Math.Sqrt(3d);
        // Range, resolution and intrinsic error are also returned raw, as NaN wherever the case
        // did not set them.
        res.Range = range;
        res.ResolutionOnRange = resolution;
        res.IntrinsicError = error;


        return res;

    }

    /// <summary>
    /// Returns the error budget for a reading from the MRP201 table, which has fewer cases than
    /// UncertaintyMPI520; MeasureReRCD_30mA, for example, throws here. No case sets resolution or
    /// range, so SigmaWx, Range and ResolutionOnRange always come back NaN.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRP201(double measurmentValue, MeasurementFunction measurementFunction)
    {
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        switch (measurementFunction)
        {
            // Fixed errors that include 5: above 50 the error is 10, in [20, 50] it is 5.1, and
            // readings below 20 throw.
            case MeasurementFunction.MeasureVoltageAc:
                {
                    void func1() { error = (5.0) + (5); }
                    void func2() { error = (0.1) + (5); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 50d, func1 },
                        { value => value <= 50d && value>=20, func2 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();

                    break;
                }
            // Above 50 the error is 4 and at 50 or below it is 2.1, so the split sits at 50 rather
            // than at 20 as in the MPI520 table.
            case MeasurementFunction.MeasureTouchVoltage:
                {
                    void func1() { error = (2.0) + (2); }
                    void func2() { error = (0.1) + (2); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value > 50d, func1 },
                        { value => value <= 50d, func2 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Only readings in [15, 500] are accepted, each with the fixed error 0.01.
            case MeasurementFunction.MeasureFrequency:
                {
                    void func1() { error = 0.01; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 500d && value >= 15, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Same single bracket and formula as the MPI520 case: readings up to 20 only, so 10
            // gives 0.6.
            case MeasurementFunction.MeasureReRCD_10mA:
                {
                    void func1() { error = (0.05d * measurmentValue) + (0.1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 20d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }
            // Only (400, 2000] is accepted; 500 gives 0.05 * 500 + 1 = 26.
            case MeasurementFunction.MeasureReRCD_100mA:
                {
                    void func1() { error = (0.05d * measurmentValue) + (1); }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 2000d && value > 400d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;

                }
            // Any reading up to 200 gets the fixed error 0.00001; larger readings throw.
            case MeasurementFunction.MeasureRCDBreakTime:
                {
                    void func1() { error = 0.00001d; }
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { value => value <= 200d, func1 },
                    }.First(keyValue => keyValue.Key(measurmentValue)).Value();
                    break;
                }

            // Any function not listed above, including most of those UncertaintyMPI520 handles,
            // ends here.
            default:
                throw new ArgumentOutOfRangeException(nameof(measurementFunction));
        }
        // Because resolution is always NaN in this method, SigmaWx is NaN and only SigmaWw carries
        // a value; an error of 10 gives 10 / 1.732 ≈ 5.77.
        UncertaintyOfMeasurementResult res = new();

        if (double.IsNaN(resolution))
            res.SigmaWx = double.NaN;
        else
            res.SigmaWx = resolution / (2d * Math.Sqrt(3d));
        res.SigmaWw = error / Math.Sqrt(3d);
        res.Range = range;
        res.ResolutionOnRange = resolution;
        res.IntrinsicError = error;

        return res;

    }
}
