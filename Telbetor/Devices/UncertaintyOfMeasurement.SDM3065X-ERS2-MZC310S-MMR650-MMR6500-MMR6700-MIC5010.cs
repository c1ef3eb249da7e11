/*
 * Works out, for one reading from one of several instruments, which measuring range the reading
 * falls in, the resolution on that range, the instrument's intrinsic error and two standard
 * uncertainties derived from them. Each public method covers one instrument and branches on the
 * measurement function. Inside a branch it builds a dictionary of predicate and action pairs, and
 * First runs the action of the first predicate that matches the reading. That action writes range,
 * error and resolution into locals that the lambdas capture. Each method then turns those three
 * locals into SigmaWx and SigmaWw and copies them into a new result. No state outlives a call.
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
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for one
    /// reading of the given function. The range is picked from the magnitude of the reading, and
    /// the DC error terms use that magnitude too, while the other error terms use the reading as
    /// passed. Functions not listed here throw NotImplementedException.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintySiglentSDM3065X(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // The three locals start as NaN and are written only by the band action that First picks.
        // An unsupported function therefore throws before reaching the result, rather than
        // returning NaN.
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureCurrentAc:
                // The bands are listed from narrowest to widest, and the lookup relies on the
                // dictionary enumerating them in that written order. As a result, the first
                // predicate that holds is the tightest range containing the reading. Math.Abs in
                // each predicate makes a negative reading choose its band by magnitude. The
                // trailing always-true entry catches readings of 220 or more and also a NaN
                // reading, because every comparison with NaN is false.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (0.022), () =>
                    {
                        range = 0.022;
                        // The error is two terms proportional to the reading plus a fixed term
                        // built from the constant 2.2. Only the fixed factor rises from band to
                        // band here.
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0004 ) + (2.2 * 0.0001) ;
                        resolution = 1.0E-8;

                    } },
                    { (v) => Math.Abs(v) < (0.22), () =>
                    {
                        // Example: a reading of 0.1 fails the first test (< 0.022) and passes this
                        // one (< 0.22). Range becomes 0.22 and resolution 1e-7. The error before
                        // the extra term is 0.1·0.0001 + 0.1·0.0004 + 2.2·0.0002 = 0.00049.
                        range = 0.22;
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0004 ) + (2.2 * 0.0002) ;
                        resolution = 1.0E-7;

                    } },
                    { (v) => Math.Abs(v) < (2.2), () =>
                    {
                        range = 2.2;
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0007 ) + (2.2 * 0.0002) ;
                        resolution = 1.0E-6;

                    } },
                    { (v) => Math.Abs(v) < (22), () =>
                    {
                        range = 22;
                        error = ((measurmentValue) * 0.001) + (measurmentValue * 0.001 ) + (2.2 * 0.0003) ;
                        resolution = 1.0E-5;

                    } },
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.002) + (measurmentValue * 0.012 ) + (2.2 * 0.0003) ;
                        resolution = 1.0E-4;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();

                // This term is added after the lookup, so it applies to every AC current band.
                // Continuing the 0.1 example, 0.0073·0.1 = 0.00073 brings the error to 0.00122.
                var procent = 0.0073 * measurmentValue;
                error += procent;
                break;
            case MeasurementFunction.MeasureCurrentDc:
                // The sign is dropped before the lookup, so the band error terms below are
                // computed from the magnitude. Example: a reading of -1.5 becomes 1.5 and lands in
                // the 2.2 band. Its error is 1.5·0.0006 + 1.5·0.0007 + 2.2·0.0002 = 0.00239, with
                // resolution 1e-6.
                measurmentValue = Math.Abs(measurmentValue);
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (0.022), () =>
                    {
                        range = 0.022;
                        error = ((measurmentValue) * 0.0006) + (measurmentValue * 0.0007 ) + (2.2 * 0.0001) ;
                        resolution = 1.0E-8;

                    } },
                    { (v) => Math.Abs(v) < (0.22), () =>
                    {
                        range = 0.22;
                        error = ((measurmentValue) * 0.0006) + (measurmentValue * 0.0007 ) + (2.2 * 0.0002) ;
                        resolution = 1.0E-7;

                    } },
                    { (v) => Math.Abs(v) < (2.2), () =>
                    {
                        range = 2.2;
                        error = ((measurmentValue) * 0.0006) + (measurmentValue * 0.0007 ) + (2.2 * 0.0002) ;
                        resolution = 1.0E-6;

                    } },
                    { (v) => Math.Abs(v) < (22), () =>
                    {
                        range = 22;
                        error = ((measurmentValue) * 0.001) + (measurmentValue * 0.0022 ) + (2.2 * 0.0002) ;
                        resolution = 1.0E-5;

                    } },
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.0022) + (measurmentValue * 0.002 ) + (2.2 * 0.0003) ;
                        resolution = 1.0E-4;

                    } },
                    { (v) => true, () =>
                    {
                        // Reached for magnitudes of 220 or more and for NaN, so those inputs throw
                        // NotImplementedException.
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureVoltageAc:
                // The bands run 2.2, 22, 220 and 750. The fixed term uses 2.2 on the first band
                // and 22 on the rest.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (2.2), () =>
                    {
                        range = 2.2;
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0004 ) + (2.2 * 0.0001) ;
                        resolution = 1.0E-6;

                    } },
                    { (v) => Math.Abs(v) < (22), () =>
                    {
                        range = 22;
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0003 ) + (22 * 0.0001) ;
                        resolution = 1.0E-5;

                    } },
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.0001) + (measurmentValue * 0.0003 ) + (22 * 0.0001) ;
                        resolution = 1.0E-4;

                    } },
                    { (v) => Math.Abs(v) < (750), () =>
                    {
                        range = 750;
                        error = ((measurmentValue) * 0.0005) + (measurmentValue * 0.0009 ) + (22 * 0.0001) ;
                        resolution = 1.0E-3;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();

                // procent is the variable declared in the AC current section. A switch block is
                // one scope in C#, so the variable is assigned again here instead of being
                // declared twice. Example: 230 falls in the 750 band, giving 230·0.0005 +
                // 230·0.0009 + 0.0022 = 0.3242. Adding 0.0073·230 = 1.679 gives 2.0032.
                procent = 0.0073 * measurmentValue;
                error += procent;
                break;
            case MeasurementFunction.MeasureVoltageDc:
                // The sign is dropped here as in the DC current branch. This also makes the
                // Math.Abs inside the predicates and in the extra term below redundant but
                // harmless.
                measurmentValue = Math.Abs(measurmentValue);
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (2.2), () =>
                    {
                        range = 2.2;
                        error = ((measurmentValue) * 0.0005) + (measurmentValue * 0.001 ) + (2.2 * 0.0001) ;
                        resolution = 1.0E-6;

                    } },
                    { (v) => Math.Abs(v) < (22), () =>
                    {
                        range = 22;
                        error = ((measurmentValue) * 0.0003) + (measurmentValue * 0.0008 ) + (22 * 0.0002) ;
                        resolution = 1.0E-5;

                    } },
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.0003) + (measurmentValue * 0.0006 ) + (220 * 0.0002) ;
                        resolution = 1.0E-4;

                    } },
                    { (v) => Math.Abs(v) < (750), () =>
                    {
                        range = 750;
                        error = ((measurmentValue) * 0.0005) + (measurmentValue * 0.001 ) + (220 * 0.0002) ;
                        resolution = 1.0E-3;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                // Only the 750 band sets a range above 500, so this extra term applies to that
                // band alone. Example: 600 gives a band error of 600·0.0005 + 600·0.001 +
                // 220·0.0002 = 0.944. The term adds (600 − 500)·0.00003 = 0.003, for 0.947 with
                // resolution 1e-3.
                if(range> 500)
                {
                    var addError = (Math.Abs(measurmentValue) - 500) * 0.00003;
                    error += addError;
                }
                break;
            case MeasurementFunction.MeasureFrequency:
                // Every frequency band uses the same error formula, a proportional part plus the
                // fixed 22·0.0001 = 0.0022. The chosen band changes only range and resolution.
                // Example: 50 falls in the 220 band, giving an error of 50·0.0001 + 0.0022 =
                // 0.0072 and resolution 1e-5.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (0.22), () =>
                    {
                        range = 0.22;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-8;

                    } },
                    { (v) => Math.Abs(v) < (2.2), () =>
                    {
                        range = 2.2;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-7;

                    } },
                    { (v) => Math.Abs(v) < (22), () =>
                    {
                        range = 22;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-6;

                    } },
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-5;

                    } },
                    { (v) => Math.Abs(v) < (2200), () =>
                    {
                        range = 2200;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-4;

                    } },
                    { (v) => Math.Abs(v) < (22e3), () =>
                    {
                        range = 22e3;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-3;

                    } },
                    { (v) => Math.Abs(v) < (220e3), () =>
                    {
                        range = 220e3;
                        error = ((measurmentValue) * 0.0001) + (22 * 0.0001 ) ;
                        resolution = 1.0E-2;

                    } },
                    { (v) => true, () =>
                    {
                        // Frequencies of 220e3 or more, and NaN, throw NotImplementedException.
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureResistance:
                // This list has no always-true entry. A magnitude of 100e6 or more, or a NaN
                // reading, matches nothing, and First then throws InvalidOperationException rather
                // than NotImplementedException. Example: 1000 fails < 220, passes < 2.2e3, and
                // gets an error of 1000·0.002 + 1000·0.00003 = 2.03 with resolution 1e-3.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (220), () =>
                    {
                        range = 220;
                        error = ((measurmentValue) * 0.003) + (measurmentValue * 0.00005 );
                        resolution = 1.0E-4;

                    } },
                    { (v) => Math.Abs(v) < (2.2e3), () =>
                    {
                        range = 2.2e3;
                        error = ((measurmentValue) * 0.002) + (measurmentValue * 0.00003 );
                        resolution = 1.0E-3;

                    } },
                    { (v) => Math.Abs(v) < (22e3), () =>
                    {
                        range = 22e3;
                        error = ((measurmentValue) * 0.002) + (measurmentValue * 0.00003 );
                        resolution = 1.0E-2;

                    } },
                    { (v) => Math.Abs(v) < (220e3), () =>
                    {
                        range = 220e3;
                        error = ((measurmentValue) * 0.002) + (measurmentValue * 0.00003 );
                        resolution = 1.0E-1;

                    } },
                    { (v) => Math.Abs(v) < (1e6), () =>
                    {
                        // The band after 220e3 is 1e6, not 2.2e6. Readings from 220e3 up to 1e6
                        // land here with resolution 1.
                        range = 1e6;
                        error = ((measurmentValue) * 0.002) + (measurmentValue * 0.00003 );
                        resolution = 1.0E-0;

                    } },
                    { (v) => Math.Abs(v) < (10e6), () =>
                    {
                        range = 10e6;
                        error = ((measurmentValue) * 0.004) + (measurmentValue * 0.00005 );
                        resolution = 1.0E+1;

                    } },
                    { (v) => Math.Abs(v) < (100e6), () =>
                    {
                        range = 100e6;
                        error = ((measurmentValue) * 0.04) + (measurmentValue * 0.0004 );
                        resolution = 1.0E+2;

                    } },
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            default:
                throw new NotImplementedException();

        }
        // The resolution is treated as the full width of a rectangular distribution, giving
        // width/(2√3). The error is treated as its half-width, giving error/√3. Example: for the
        // 0.1 AC current reading, 1e-7 gives SigmaWx ≈ 2.89e-8 and 0.00122 gives SigmaWw ≈
        // 7.04e-4.
        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for a reading
    /// under the GenerateRCDBreakTime function. Any other function throws NotImplementedException.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyERS2(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        if (measurementFunction == MeasurementFunction.GenerateRCDBreakTime)
        {
            // Both bands set error 1 and resolution 1, so only the reported range depends on the
            // reading: 125 below 125, otherwise 5000. There is no catch-all entry, so a magnitude
            // of 5000 or more, or NaN, makes First throw InvalidOperationException.
            new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (125), () =>
                    {
                        range = 125;
                        error = 1;
                        resolution = 1;

                    } },
                    { (v) => Math.Abs(v) < (5000), () =>
                    {
                        range = 5000;
                        error = 1;
                        resolution = 1;

                    } },
                }.First(f => f.Key(measurmentValue)).Value();
        }
        else
            throw new NotImplementedException();

        // With resolution 1 and error 1 on every band, SigmaWx is always 1/(2√3) ≈ 0.2887 and
        // SigmaWw is 1/√3 ≈ 0.5774.
        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for loop
    /// impedance, prospective short-circuit current, frequency and one voltage function. For
    /// prospective current it derives a resistance from the reading by dividing a fixed numerator,
    /// 400 or 230, by it. Listed RCD, loop resistance and loop reactance functions throw
    /// NotImplementedException, as does any function not listed.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMZC310S(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        // Set only in the prospective short-circuit current branches, where it feeds both the
        // error formula and, for the two-pole variants, the second band lookup.
        double calculatedResistance = double.NaN;
        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureFrequency:
                // Frequency has a single band and no catch-all entry. A magnitude of 450 or more,
                // or NaN, makes First throw InvalidOperationException.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (450), () =>
                    {
                        range = 450;
                        error = 0.1;
                        resolution = 0.001;

                    } },
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            // These functions reach the switch but are rejected outright with
            // NotImplementedException.
            case MeasurementFunction.MeasureRCDBreakTime:
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
            case MeasurementFunction.MeasureResistanceLoopLN2P:
            case MeasurementFunction.MeasureReactanceLoopLN2P:
            case MeasurementFunction.MeasureResistanceLoopLPE2P:
            case MeasurementFunction.MeasureResistanceLoopLPE4P:
            case MeasurementFunction.MeasureReactanceLoopLPE2P:
                throw new NotImplementedException();
            case MeasurementFunction.MeasureImpedanceLoopLN4P:
            case MeasurementFunction.MeasureImpedanceLoopLPE4P:
            case MeasurementFunction.MeasureImpedanceLoopLL4P:
                // The fixed part of the error is 64·0.09 = 5.76 whatever the reading. Example: 1.2
                // gives 1.2·0.05 + 5.76 = 5.82, with range 20 and resolution 0.01. Magnitudes of
                // 20 or more throw NotImplementedException.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (64 * 0.09 );
                        resolution = 0.01;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureImpedanceLoopLN2P:
            case MeasurementFunction.MeasureImpedanceLoopLPE2P:
            case MeasurementFunction.MeasureImpedanceLoopLL2P:
                // The two-pole impedance functions use exactly the same single band and formula as
                // the four-pole ones above.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (64 * 0.09 );
                        resolution = 0.01;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL4P:

                // The resistance comes from 400 divided by the reading. A reading of 0 gives
                // positive infinity under double division, and the error is then infinite too.
                // Example: 10 gives a resistance of 40 and an error of 10·0.05 + 40·0.09 = 4.1,
                // with range 20.
                calculatedResistance = 400 / measurmentValue;
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 0.01;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN4P:
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE4P:

                // Same as the line-to-line case but with 230 as numerator. Example: 10 gives a
                // resistance of 23 and an error of 0.5 + 2.07 = 2.57.
                calculatedResistance = 230 / measurmentValue;
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 0.01;

                    } },
                    { (v) => true, () =>
                    {
                        throw new NotImplementedException();

                    } }
                }.First(f => f.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:

                calculatedResistance = 400 / measurmentValue;
                // This first lookup accepts only readings with magnitude below 20 and throws
                // NotImplementedException otherwise. The second lookup below then assigns range,
                // error and resolution again.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 0.01;
                    } },
                    { (v) => true, () =>
                        {
                            throw new NotImplementedException();
                        }
                    }
                }.First(f => f.Key(measurmentValue)).Value();

                // The second lookup is keyed on the derived resistance rather than the reading, in
                // the order below 0.5, below 5, exactly 5, above 5, and then a catch-all. Each
                // entry sets range, error and resolution, so whichever runs determines the
                // returned values.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (0.5), () =>
                        {
                            // uTn is 0.4 plus 6% of 0.4, which is 0.424. It is turned into two
                            // equal rectangular standard deviations of about 0.1224, and these are
                            // combined by root-sum-square into UR ≈ 0.1731. UR is then added
                            // linearly to the usual two error terms.
                            var uTn = 0.4 + 0.06 * 0.4;
                            range = 20;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var sigmaUn = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaUn, 2));
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                            resolution =  (410 / (10 * (0.5 - 0.01)) - 300) / 10;
                        }
                    },
                    { (v) => Math.Abs(v) < (5), () =>
                        {
                            // Same construction with 4 in place of 0.4. uTn = 4.24, each sigma ≈
                            // 1.2240, and UR = √2·1.2240 ≈ 1.731.
                            var uTn = 4 + 0.06 * 4;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var sigmaUn = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaUn, 2));
                            range = 200;
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09);
                            resolution = (410 / (10 * (5 - 0.01)) - 300) / 10;
                        }
                    },
                    { (v) => (v == 5), () =>
                    {
                        range = 20000;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 300 / (10 * (5));

                    } },
                    { (v) => Math.Abs(v) > (5), () =>
                        {
                            // Both terms in the root-sum-square use the same sigmaU, so UR again
                            // equals about 1.731. The resolution here depends on the reading, not
                            // the resistance. Example: a reading of 10 gives a resistance of 40,
                            // which lands here. The error is 1.731 + 0.5 + 3.6 ≈ 5.831, the
                            // resolution is 300/(10·10) = 3, and the range is 20000.
                            var uTn = 4 + 0.06 * 4;
                            range = 20000;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaU, 2));
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                            resolution = 300 / (10 * (measurmentValue));

                        }
                    },
                    { (v) => true, () =>
                        {
                            // Reached only when no earlier predicate holds for the resistance, for
                            // example when it is NaN.
                            throw new NotImplementedException();
                        }
                    }
                }.First(f => f.Key(calculatedResistance)).Value();

                break;
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:

                // Mirrors the line-to-line two-pole branch with 230 as numerator and the constants
                // 276.25 and 202.5. Example: a reading of 10 gives a resistance of 23, which takes
                // the above-5 entry. The error is 1.731 + 0.5 + 2.07 ≈ 4.301, the resolution is
                // 202.5/100 = 2.025, and the range is 20000.
                calculatedResistance = 230 / measurmentValue;
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                    {
                        range = 20;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 0.01;
                    } },
                    { (v) => true, () =>
                        {
                            throw new NotImplementedException();
                        }
                    }
                }.First(f => f.Key(measurmentValue)).Value();

                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (0.5), () =>
                        {
                            var uTn = 0.4 + 0.06 * 0.4;
                            range = 20;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var sigmaUn = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaUn, 2));
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                            resolution =  (276.25 / (10 * (0.5 - 0.01)) - 202.5) / 10;
                        }
                    },
                    { (v) => Math.Abs(v) < (5), () =>
                        {
                            var uTn = 4 + 0.06 * 4;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var sigmaUn = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaUn, 2));
                            range = 200;
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09);
                            resolution = (276.25 / (10 * (5 - 0.01)) - 202.5) / 10;
                        }
                    },
                    { (v) => (v == 5), () =>
                    {
                        // Hit only for a resistance of exactly 5. It skips the UR term, and its
                        // resolution is 202.5/50 = 4.05.
                        range = 20000;
                        error = ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                        resolution = 202.5 / (10 * (5));

                    } },
                    { (v) => Math.Abs(v) > (5), () =>
                        {
                            var uTn = 4 + 0.06 * 4;
                            range = 20000;
                            var sigmaU = uTn / (2 * Math.Sqrt(3));
                            var UR = Math.Sqrt(Math.Pow(sigmaU, 2) + Math.Pow(sigmaU, 2));
                            error = UR + ((measurmentValue) * 0.05) + (calculatedResistance * 0.09 );
                            resolution = 202.5 / (10 * (measurmentValue));

                        }
                    },
                    { (v) => true, () =>
                        {
                            throw new NotImplementedException();
                        }
                    }
                }.First(f => f.Key(calculatedResistance)).Value();

                break;

            case MeasurementFunction.MeasureUstUt:

                // A single band with no catch-all, so a magnitude of 107 or more, or NaN, makes
                // First throw InvalidOperationException. Example: 50 gives an error of 50·0.01 +
                // 5·0.005 = 0.525, with resolution 0.001.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (107), () =>
                        {
                            range = 107;
                            error = (measurmentValue * 0.01) + (5*0.005);
                            resolution = 0.001;
                        } },
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            default:
                throw new NotImplementedException();
        }

        // Gives SigmaWx an explicit NaN when no resolution was assigned; otherwise it is the usual
        // width/(2√3).
        if(double.IsNaN(resolution))
            result.SigmaWx = double.NaN;
        else
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));

        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for a
    /// resistance reading. Any other function throws NotImplementedException. The error's fixed
    /// part scales with the chosen range, so a reading near the bottom of a wide band carries the
    /// whole range term. Example: 10e3 falls in the 30000 band, giving 10e3·0.01 + 0.02·30000 = 700
    /// with resolution 1.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMMR650(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        if (measurementFunction == MeasurementFunction.MeasureResistance)
        {
            new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (30000), () =>
                        {
                            range = 30000;
                            // range is assigned on the line above, so this fixed term uses the
                            // band just chosen, not NaN. Moving the assignment below this line
                            // would make the error NaN.
                            error = (measurmentValue * 0.01) + (0.02 * range);
                            resolution = 1;
                        } },
                    { (v) => Math.Abs(v) < (3000e3), () =>
                        {
                            range = 3000e3;
                            error = (measurmentValue * 0.05) + (0.005 * range);
                            resolution = 100;
                        }
                    },
                    { (v) => Math.Abs(v) < (100e6), () =>
                        {
                            range = 100e6;
                            error = (measurmentValue * 0.05) + (0.005 * range);
                            resolution = 10e3;
                        }
                    },
                    { (v) => Math.Abs(v) < (5e9), () =>
                        {
                            // Example: 1e9 fails < 100e6 and passes < 5e9. The error is 1e9·0.2 +
                            // 0.005·5e9 = 225e6, with resolution 1e6.
                            range = 5e9;
                            error = (measurmentValue * 0.2) + (0.005 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (100e9), () =>
                        {
                            range = 100e9;
                            error = (measurmentValue * 0.2) + (0.005 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (400e12), () =>
                        {
                            range = 400e12;
                            error = (measurmentValue * 0.05) + (0.9 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (500e12), () =>
                        {
                            range = 500e12;
                            error = (measurmentValue * 0.05) + (1.6 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (500e15), () =>
                        {
                            range = 500e15;
                            // The last band drops the range term, leaving the error purely
                            // proportional to the reading.
                            error = measurmentValue * 0.05;
                            resolution = 1e6;
                        }
                    },
                    { (v) => true, () =>
                            {
                                // Magnitudes of 500e15 or more, and NaN, throw
                                // NotImplementedException.
                                throw new NotImplementedException();

                            }
                    }
                }.First(f => f.Key(measurmentValue)).Value();
        }
        else
            throw new NotImplementedException();


        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for a
    /// resistance reading. Any other function throws NotImplementedException. The first two bands
    /// match the 650 method, but the bands above 3000e3 are split differently, with their own
    /// factors. Example: 50e6 falls in the 100e6 band, giving 50e6·0.2 + 0.005·100e6 = 10.5e6 with
    /// resolution 1e6.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMMR6500(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        if (measurementFunction == MeasurementFunction.MeasureResistance)
        {
            new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (30000), () =>
                    {
                        // As in every band of this method, range is set before error so that the
                        // fixed term 0.02·range uses 30000.
                        range = 30000;
                        error = (measurmentValue * 0.01) + (0.02 * range);
                        resolution = 1;
                    } },
                    { (v) => Math.Abs(v) < (3000e3), () =>
                        {
                            range = 3000e3;
                            error = (measurmentValue * 0.05) + (0.005 * range);
                            resolution = 100;
                        }
                    },
                    { (v) => Math.Abs(v) < (10e6), () =>
                        {
                            range = 10e6;
                            error = (measurmentValue * 0.05) + (0.005 * range);
                            resolution = 10e3;
                        }
                    },
                    { (v) => Math.Abs(v) < (100e6), () =>
                        {
                            range = 100e6;
                            error = (measurmentValue * 0.2) + (0.005 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (400e6), () =>
                        {
                            range = 400e6;
                            error = (measurmentValue * 0.2) + (0.005 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (10e9), () =>
                        {
                            range = 10e9;
                            error = (measurmentValue * 0.2) + (0.005 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (40e12), () =>
                        {
                            range = 40e12;
                            error = (measurmentValue * 0.2) + (0.9 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (50e12), () =>
                        {
                            range = 50e12;
                            error = (measurmentValue * 0.05) + (1.6 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => Math.Abs(v) < (500e12), () =>
                        {
                            range = 500e12;
                            error = (measurmentValue * 0.05) + (1.6 * range);
                            resolution = 1e6;
                        }
                    },
                    { (v) => true, () =>
                            {
                                // Magnitudes of 500e12 or more, and NaN, throw
                                // NotImplementedException.
                                throw new NotImplementedException();

                            }
                    }
                }.First(f => f.Key(measurmentValue)).Value();
        }
        else
            throw new NotImplementedException();


        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for a
    /// resistance reading. Any other function throws NotImplementedException. The bands above 10e6
    /// match the 6500 method; the lowest two bands are wider (60000 and 6000e3), and the first uses
    /// a 2% proportional factor.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMMR6700(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        if (measurementFunction == MeasurementFunction.MeasureResistance)
        {
            new Dictionary<Func<double, bool>, Action>
            {
                { (v) => Math.Abs(v) < (60000), () =>
                    {
                        range = 60000;
                        // Example: 20e3 falls in the first band, giving 20e3·0.02 + 0.02·60000 =
                        // 1600 with resolution 1.
                        error = (measurmentValue * 0.02) + (0.02 * range);
                        resolution = 1;
                    } },
                { (v) => Math.Abs(v) < (6000e3), () =>
                    {
                        range = 6000e3;
                        error = (measurmentValue * 0.05) + (0.005 * range);
                        resolution = 100;
                    }
                },
                { (v) => Math.Abs(v) < (10e6), () =>
                    {
                        // Example: 8e6 fails < 6000e3 and passes < 10e6. The error is 8e6·0.05 +
                        // 0.005·10e6 = 450e3, with resolution 10e3.
                        range = 10e6;
                        error = (measurmentValue * 0.05) + (0.005 * range);
                        resolution = 10e3;
                    }
                },
                { (v) => Math.Abs(v) < (100e6), () =>
                    {
                        range = 100e6;
                        error = (measurmentValue * 0.2) + (0.005 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => Math.Abs(v) < (400e6), () =>
                    {
                        range = 400e6;
                        error = (measurmentValue * 0.2) + (0.005 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => Math.Abs(v) < (10e9), () =>
                    {
                        range = 10e9;
                        error = (measurmentValue * 0.2) + (0.005 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => Math.Abs(v) < (40e12), () =>
                    {
                        range = 40e12;
                        error = (measurmentValue * 0.2) + (0.9 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => Math.Abs(v) < (50e12), () =>
                    {
                        range = 50e12;
                        error = (measurmentValue * 0.05) + (1.6 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => Math.Abs(v) < (500e12), () =>
                    {
                        range = 500e12;
                        error = (measurmentValue * 0.05) + (1.6 * range);
                        resolution = 1e6;
                    }
                },
                { (v) => true, () =>
                        {
                            throw new NotImplementedException();

                        }
                }
            }.First(f => f.Key(measurmentValue)).Value();
        }
        else
            throw new NotImplementedException();


        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }

    /// <summary>
    /// Returns range, resolution, intrinsic error and the two standard uncertainties for continuity
    /// and insulation resistance readings. Any other function throws NotImplementedException. Both
    /// branches use the same band lookup and finish with the same rectangular-distribution step.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMIC5010(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var result = new UncertaintyOfMeasurementResult();
        double error = double.NaN;
        double resolution = double.NaN;
        double range = double.NaN;
        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureContinousResistance:
                // Continuity uses one band with a fixed part of 64·0.09 = 5.76. Example: 0.5 gives
                // 0.025 + 5.76 = 5.785, with range 20 and resolution 0.01. Magnitudes of 20 or
                // more throw NotImplementedException.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (20), () =>
                        {
                            range = 20;
                            error = (measurmentValue * 0.05) + (64 * 0.09);
                            resolution = 0.01;

                        }
                    },
                    { (v) => true, () =>
                        {
                            throw new NotImplementedException();

                        }
                    }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            case MeasurementFunction.MeasureIsulationResistance:
                // Insulation bands run from 300e3 to 1e15, with a fixed part that is a fraction of
                // the chosen range. Example: 1e6 fails < 300e3 and passes < 5e6. The error is
                // 1e6·0.05 + 0.01·5e6 = 100e3, with resolution 0.01.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (v) => Math.Abs(v) < (300e3), () =>
                        {
                            range = 300e3;
                            error = (measurmentValue * 0.05) + (0.01 * range);
                            resolution = 0.01;
                        }
                    },
                    { (v) => Math.Abs(v) < (5e6), () =>
                        {
                            range = 5e6;
                            error = (measurmentValue * 0.05) + (0.01 * range);
                            resolution = 0.01;
                        }
                    },
                    { (v) => Math.Abs(v) < (50e6), () =>
                    {
                        range = 50e6;
                        error = (measurmentValue * 0.05) + (0.01 * range);
                        resolution = 0.1;

                    } },
                    { (v) => Math.Abs(v) < (300e6), () =>
                        {
                            range = 300e6;
                            error = (measurmentValue * 0.05) + (0.01 * range);
                            resolution = 0.1;
                        }
                    },
                    { (v) => Math.Abs(v) < (500e9), () =>
                        {
                            range = 500e9;
                            error = (measurmentValue * 0.02) + (0.03 * range);
                            resolution = 0.1;
                        }
                    },
                    { (v) => Math.Abs(v) < (5000e9), () =>
                        {
                            range = 5000e9;
                            error = (measurmentValue * 0.05) + (0.02 * range);
                            resolution = 0.1;
                        }
                    },
                    { (v) => Math.Abs(v) < (5500e9), () =>
                        {
                            range = 5500e9;
                            // This band's error depends only on the range: 0.25·5500e9 = 1375e9
                            // for any reading from 5000e9 up to 5500e9.
                            error =  (0.25 * range);
                            resolution = 0.1;
                        }
                    },
                    { (v) => Math.Abs(v) < (1e15), () =>
                        {
                            range = 1e15;
                            error = (measurmentValue * 0.10) + (0.25 * range);
                            resolution = 0.1;
                        }
                    },
                    { (v) => true, () =>
                        {
                            // Magnitudes of 1e15 or more, and NaN, throw NotImplementedException.
                            throw new NotImplementedException();

                        }
                    }
                }.First(f => f.Key(measurmentValue)).Value();
                break;
            default:
                throw new NotImplementedException();
        }


        // Same final step as the other methods: resolution/(2√3) for SigmaWx and error/√3 for
        // SigmaWw. Example: for the 1e6 insulation reading, 0.01 gives SigmaWx ≈ 0.00289 and 100e3
        // gives SigmaWw ≈ 57735.
        result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        result.SigmaWw = (error / Math.Sqrt(3));
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;
    }
}
