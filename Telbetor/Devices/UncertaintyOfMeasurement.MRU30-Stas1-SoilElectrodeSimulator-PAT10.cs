/*
 * Converts one reading of a measuring function into an uncertainty budget for one of four
 * instruments, returning an UncertaintyOfMeasurementResult. Most cases find the reading's
 * sub-range in a small table and take three values from it: intrinsic error eM, resolution eDigit
 * and range figure eRange. The resistance generators and the soil electrode simulator work
 * differently and compute the error as a percentage of the value. Each method then sets SigmaWx to
 * eDigit/(2√3) and SigmaWw to eM/√3, the standard-uncertainty formulas for uniform distributions.
 * No state is shared between calls, and each call builds its own tables.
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
    /// Only the functions listed in the switch are accepted. Any other MeasurementFunction throws
    /// NotImplementedException, and a reading outside every sub-range of its table throws from
    /// First.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRU30(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // The range lambdas and assignment actions below capture this local and the three that
        // follow. Invoking an action therefore writes straight into eM, eDigit and eRange.
        var measurment = measurmentValue;
        // NaN stays in place for any of the three values that a case does not assign. It then
        // reaches the result unchanged.
        var eM = double.NaN;
        var eDigit = double.NaN;
        var eRange = double.NaN;

        UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
                // Each key is a range test and each value an action that sets the captured error
                // terms. First returns the first entry whose test accepts the reading, and Value()
                // runs it. If no test matches, First throws InvalidOperationException, so here an
                // AC voltage above 700 throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 700, () => { eM = 2.5; eDigit = 0.1; eRange = 0; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureHardClampsCurrentAc:
                // For example, a reading of 50 fails the first test, passes the second and yields
                // eM 3, eDigit 3, eRange 1. A reading of 2500 matches no entry and throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 10, () => { eM = 3; eDigit = 2; eRange = 1; } },
                    { x => x > 10 && x <= 100, () => { eM = 3; eDigit = 3; eRange = 1; } },
                    { x => x > 100 && x <= 2000, () => { eM = 3; eDigit = 4; eRange = 1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRe2p:
            case MeasurementFunction.MeasureRe3p:
            case MeasurementFunction.MeasureRe4p:
                // All three Re methods share one table. A negative reading matches nothing and
                // throws. The value 2.000 falls in the second entry, 20.000 in the second and 200
                // in the fourth.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0.000 && x < 2.000, () => { eM = 1; eDigit = 1; eRange = 0; } },
                    { x => x >= 2.000 && x <= 20.000, () => { eM = 1; eDigit = 3; eRange = 0; } },
                    { x => x > 20.000 && x < 200.000, () => { eM = 1; eDigit = 3; eRange = 0; } },
                    { x => x >= 200, () => { eM = 1; eDigit = 5; eRange = 0; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureSoilResistivity:
                // Worked example for a reading of 50: the third entry gives eM 3.0, eDigit 2 and
                // eRange 0.1. Below, SigmaWx becomes 2/(2·1.732) ≈ 0.577 and SigmaWw becomes
                // 3/1.732 ≈ 1.732.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 10, () => { eM = 3.0; eDigit = 2; eRange = 0.5; } },
                    { x => x > 10 && x <= 30, () => { eM = 3.0; eDigit = 3; eRange = 0.5; } },
                    { x => x > 30 && x <= 200, () => { eM = 3.0; eDigit = 2; eRange = 0.1; } },
                    { x => x > 200 && x <= 800, () => { eM = 3.0; eDigit = 3; eRange = 0.1; } },
                    { x => x > 800 && x <= 2000, () => { eM = 3.0; eDigit = 5; eRange = 0.1; } },
                    { x => x > 2000, () => { eM = 3.0; eDigit = 7; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRe3pWithClamps:
                // Intrinsic error shrinks as the reading grows. For instance, 1.5 gives eM 5.0 and
                // eDigit 5, while 150 gives eM 3.5 and eDigit 3. Negative readings throw.
                new Dictionary<Func<double, bool>, Action>
                {

                    { x => x >= 0 && x < 2.0, () => { eM = 5.0; eDigit = 5; eRange = 0.1; } },
                    { x => x >= 2 && x < 10.0, () => { eM = 4.0; eDigit = 4; eRange = 0.1; } },
                    { x => x >= 10 && x < 200, () => { eM = 3.5; eDigit = 3; eRange = 0.1; } },
                    { x => x >= 200, () => { eM = 3.0; eDigit = 3; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRe2Clamps:
                // The table has only two bands, split at 2. A reading of 0 takes the first and 2
                // or more takes the second.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x < 2.0, () => { eM = 5.0; eDigit = 5; eRange = 0.1; } },
                    { x => x >= 2, () => { eM = 4.0; eDigit = 3; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureContinousResistance:
                // Below 10 the range figure is 0.1, and from 10 upward it is 1. A reading of 100
                // matches the last entry, giving eDigit 2.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x < 2.00, () => { eM = 1.0; eDigit = 1; eRange = 0.1; } },
                    { x => x >= 2.00 && x < 10.0, () => { eM = 1.0; eDigit = 3; eRange = 0.1; } },
                    { x => x >= 10.0 && x < 100, () => { eM = 1.0; eDigit = 3; eRange = 1; } },
                    { x => x >= 100, () => { eM = 1.0; eDigit = 2; eRange = 1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureEarthResistanceElectrode:
                // A reading of exactly 1600 passes both the second and the third test. First
                // returns whichever of the two entries is enumerated first.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x <= 160, () => { eM = 1.0; eDigit = 2; eRange = 0.2; } },
                    { x => x > 160 && x <= 1600, () => { eM = 1.0; eDigit = 3; eRange = 0.2; } },
                    { x => x >= 1600, () => { eM = 1.0; eDigit = 4; eRange = 0.2; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            default:
                // Unsupported functions leave the method before any result field is set.
                throw new NotImplementedException();
        }

        // eDigit is treated as the full width of a uniform resolution interval. Dividing by 2√3
        // turns it into a standard uncertainty.
        if (double.IsNaN(eDigit))
            result.SigmaWx = double.NaN;
        else
            result.SigmaWx = eDigit / (2 * Math.Sqrt(3));

        // eM is treated as the half-width of a uniform error interval, so dividing by √3 gives its
        // standard uncertainty.
        result.SigmaWw = eM / Math.Sqrt(3);
        // The raw table values are also returned, so callers can see the figures behind the two
        // sigmas.
        result.Range = eRange;
        result.ResolutionOnRange = eDigit;
        result.IntrinsicError = eM;
        return result;
    }

    /// <summary>
    /// Stas1 mixes two kinds of case. Range tables serve the measuring and current-generating
    /// functions, while the resistance-generating functions compute eM as a fixed percentage of the
    /// value.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyStas1(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var measurment = measurmentValue;
        var eM = double.NaN;
        var eRange = double.NaN;
        var eDigit = double.NaN;

        UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
                // Up to 400 the intrinsic error is 3.2. Every higher band uses 5, and only eDigit
                // changes, to 0.2 above 802.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 400, () => { eM = 3.2; eDigit = 0.1; eRange = 0; } },
                    { x => x > 400 && x <= 802, () => { eM = 5; eDigit = 0.1; eRange = 0; } },
                    { x => x > 802 && x <= 1600, () => { eM = 5; eDigit = 0.2; eRange = 0; } },
                    { x => x > 1600 && x <= 2002, () => { eM = 5; eDigit = 0.2; eRange = 0; } },
                    { x => x > 2002 && x <= 5000, () => { eM = 5; eDigit = 0.2; eRange = 0; } },
                    { x => x > 5000, () => { eM = 5; eDigit = 0.2; eRange = 0; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureVoltageDc:
                // For DC voltage eM is 1 in every band. The resolution grows from 0.2 to 2 as the
                // reading passes 802, 2002 and 5000.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 400, () => { eM = 1; eDigit = 0.2; eRange = 0; } },
                    { x => x > 400 && x <= 802, () => { eM = 1; eDigit = 0.2; eRange = 0; } },
                    { x => x > 802 && x <= 1600, () => { eM = 1; eDigit = 0.3; eRange = 0; } },
                    { x => x > 1600 && x <= 2002, () => { eM = 1; eDigit = 0.3; eRange = 0; } },
                    { x => x > 2002 && x <= 5000, () => { eM = 1; eDigit = 1; eRange = 0; } },
                    { x => x > 5000, () => { eM = 1; eDigit = 2; eRange = 0; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureCurrentAc:
                // All four bands give eM 3 and eRange 1. Only a reading above 1500 changes eDigit,
                // to 1.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 40, () => { eM = 3; eDigit = 0.5; eRange = 1; } },
                    { x => x > 40 && x <= 100, () => { eM = 3; eDigit = 0.5; eRange = 1; } },
                    { x => x > 100 && x <= 1500, () => { eM = 3; eDigit = 0.5; eRange = 1; } },
                    { x => x > 1500, () => { eM = 3; eDigit = 1; eRange = 1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.GenerateCurrentAc:
                // A reading of exactly 15.0 passes both the fourth test (x <= 15.0) and the fifth
                // (x >= 15.0), which differ in eDigit. The entry enumerated first supplies the
                // values.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 0.02, () => { eM = 10.0; eDigit = 0.00001; eRange = 0.1; } },
                    { x => x > 0.02 && x <= 0.2, () => { eM = 5.0; eDigit = 0.0001; eRange = 0.1; } },
                    { x => x > 0.2 && x <= 2.0, () => { eM = 2.0; eDigit = 0.001; eRange = 0.1; } },
                    { x => x > 2.0 && x <= 15.0, () => { eM = 2.0; eDigit = 0.01; eRange = 0.1; } },
                    { x => x >= 15.0, () => { eM = 2.0; eDigit = 0.1; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.GenerateCurrentAcWithClamps:
                // A reading of exactly 1000 passes both the fourth and the fifth test, which give
                // eDigit 1 and 5 respectively. Readings up to 1 take eM 5.0.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 1, () => { eM = 5.0; eDigit = 0.001; eRange = 0.1; } },
                    { x => x > 1 && x <= 10, () => { eM = 4.0; eDigit = 0.01; eRange = 0.1; } },
                    { x => x > 10 && x <= 100, () => { eM = 3.0; eDigit = 0.1; eRange = 0.1; } },
                    { x => x > 100 && x <= 1000, () => { eM = 3.0; eDigit = 1; eRange = 0.1; } },
                    { x => x >= 1000, () => { eM = 3.0; eDigit = 5; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.GenerateCurrentIT:
                // Readings above 15 and below 220 match the fifth entry; readings of 220 or more
                // match the "x >= 220" entry with eM = 5.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 0.01, () => { eM = 10; eDigit = 0.00001; eRange = 0.15; } },
                    { x => x > 0.01 && x <= 0.2, () => { eM = 5.0; eDigit = 0.0001; eRange = 0.15; } },
                    { x => x > 0.2 && x <= 2.0, () => { eM = 2.0; eDigit = 0.0001; eRange = 0.15; } },
                    { x => x > 2.0 && x <= 15.0, () => { eM = 2.0; eDigit = 0.01; eRange = 0.15; } },
                    { x => x > 15.0 && x < 220, () => { eM = 2.0; eDigit = 0.1; eRange = 0.15; } },
                    { x => x >= 220, () => { eM = 5.0; eDigit = 0.1; eRange = 0.15; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.GenerateResistancePe:
                // The error is a percentage of the generated value. For example, 500 gives eM =
                // 500·0.2/100 = 1 and SigmaWw ≈ 0.577.
                eM = measurment * 0.2 / 100;
                // A zero resolution makes SigmaWx zero. eRange is not assigned in these resistance
                // cases, so Range stays NaN.
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistanceRe:
                eM = measurment * 0.3 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistance3PTo2P:
                // The 3P-to-2P mode uses 0.5 %, so 200 gives eM 1.
                eM = measurment * 0.5 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistance2P:
                // At 1 % the error equals one hundredth of the value, so 100 gives eM 1.
                eM = measurment * 1 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistance3P:
                eM = measurment * 0.3 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistance4P:
                // The 0.1 % used here is the smallest percentage among these cases, so 1000 gives
                // eM 1 and SigmaWw ≈ 0.577.
                eM = measurment * 0.1 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistanceHv:
                eM = measurment * 0.4 / 100;
                eDigit = 0;
                break;

            case MeasurementFunction.GenerateResistanceIT:
                eM = measurment * 0.2 / 100;
                eDigit = 0;
                break;

            default:
                throw new NotImplementedException();
        }

        // Unlike MRU30 and PAT10 there is no NaN check here, but a NaN eDigit would still divide
        // to NaN.
        result.SigmaWx = eDigit / (2 * Math.Sqrt(3));
        result.SigmaWw = eM / Math.Sqrt(3);
        result.Range = eRange;
        result.ResolutionOnRange = eDigit;
        result.IntrinsicError = eM;
        return result;
    }

    /// <summary>
    /// Only GenerateEarthResistanceElectrode is supported. The error is 1 % of the electrode
    /// resistance and carries no resolution or range term.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintySoilElectrodeSimulator(double electrodeResistance, MeasurementFunction measurementFunction)
    {
        UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
        double coefficient;

        if (measurementFunction == MeasurementFunction.GenerateEarthResistanceElectrode)
        {
            // This coefficient is a fraction, not a percentage.
            coefficient = 0.01;
        }
        else
        {
            throw new NotImplementedException();
        }

        // Worked example: 100 gives ew = 1, SigmaWw = 1/√3 ≈ 0.577 and IntrinsicError 1.
        var ew = coefficient * electrodeResistance;
        // The resolution contribution is fixed at zero. Range and ResolutionOnRange are set to NaN
        // because no table applies.
        result.SigmaWx = 0;
        result.SigmaWw = ew / Math.Sqrt(3);
        result.Range = double.NaN;
        result.ResolutionOnRange = double.NaN;
        result.IntrinsicError = ew;
        return result;
    }

    /// <summary>
    /// Several PAT10 tables cover only a window of readings. Values outside the window, such as
    /// negatives or the upper bounds themselves, match no entry and make First throw.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyPAT10(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var measurment = measurmentValue;
        var eM = double.NaN;
        var eDigit = double.NaN;
        var eRange = double.NaN;

        UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureRe_200mA:
                // The upper band excludes 200, so 200 or more throws. Readings up to 20 resolve to
                // 0.01.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 20, () => { eM = 5.0; eDigit = 0.01; eRange = 0.01; } },
                    { x => x > 20 && x < 200, () => { eM = 5.0; eDigit = 0.1; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRe_10A:
                // This table has the same bands as the 200 mA table but a smaller intrinsic error,
                // 3.0 instead of 5.0.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 20, () => { eM = 3.0; eDigit = 0.01; eRange = 0.01; } },
                    { x => x > 20 && x < 200, () => { eM = 3.0; eDigit = 0.1; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureCurrentISub:
            case MeasurementFunction.MeasureCurrentIDelta:
                // Both current functions share this table. A reading of 1.5 takes eDigit 0.001,
                // while 15 or above throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 1.5, () => { eM = 4.0; eDigit = 0.001; eRange = 0.01; } },
                    { x => x > 1.5 && x < 15, () => { eM = 4.0; eDigit = 0.01; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureCurrentIT:
                // There is a single band, so negative readings and readings of 15 or more throw.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x < 15, () => { eM = 5.0; eDigit = 0.001; eRange = 0.1; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureIsulationResistance:
                // The split is at 1110, where 1110 still resolves to 0.1. Readings of 9999 or more
                // throw.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x <= 1110, () => { eM = 10.0; eDigit = 0.1; eRange = 0.01; } },
                    { x => x > 1110 && x < 9999, () => { eM = 10.0; eDigit = 1; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRCDBreakTime:
                // Break times must lie in [0, 2000) or First throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x < 2000, () => { eM = 0.1; eDigit = 0.0001; eRange = 0.0; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureVoltageAc:
                // Only voltages strictly between 280 and 500 are accepted. A reading of 230, for
                // example, throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x > 280 && x < 500, () => { eM = 1.0; eDigit = 0.2; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureFrequency:
                // Frequencies from 45 to 65 inclusive take eM 0.01. Anything else throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 45 && x <= 65, () => { eM = 0.01; eDigit = 0.01; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            case MeasurementFunction.MeasureRLN:
                // The split is at 200, which stays in the finer band. Readings of 1000 or more,
                // and negative readings, throw.
                new Dictionary<Func<double, bool>, Action>
                {
                    { x => x >= 0 && x <= 200, () => { eM = 1.0; eDigit = 0.01; eRange = 0.01; } },
                    { x => x > 200 && x < 1000, () => { eM = 1.0; eDigit = 0.1; eRange = 0.01; } },
                }.First(x => x.Key(measurment)).Value();
                break;

            default:
                throw new NotImplementedException();
        }

        // The result is finished the same way as in MRU30, from the table values chosen above.
        if (double.IsNaN(eDigit))
            result.SigmaWx = double.NaN;
        else
            result.SigmaWx = eDigit / (2 * Math.Sqrt(3));

        result.SigmaWw = eM / Math.Sqrt(3);
        result.Range = eRange;
        result.ResolutionOnRange = eDigit;
        result.IntrinsicError = eM;
        return result;
    }
}
