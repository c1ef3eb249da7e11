/*
 * Computes uncertainty figures for one reading from a selected test function. The function picks a
 * small table of bands. The band that accepts the value sets three shared locals: the intrinsic
 * error, the display resolution and the range. These are then turned into two standard
 * uncertainties. For prospective short-circuit current, a nominal voltage is first divided by the
 * reading, and the resulting resistance picks the band. Everything is returned in one
 * UncertaintyOfMeasurementResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments;
using Telbetor.Devices.Measurments.Enums;


namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Returns the range, resolution and intrinsic error chosen for the value, plus SigmaWx and
        /// SigmaWw derived from them. An unlisted function throws NotImplementedException. A value
        /// that no band of its table accepts makes First throw InvalidOperationException, so
        /// callers must stay inside the bands listed for each function. NaN is such a value,
        /// because every comparison with it is false.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMPI506(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // These locals are captured by the band lambdas below and assigned in place. The
            // break-time band leaves error as NaN, and that NaN carries through to SigmaWw.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            // Only the short-circuit current cases set and use this value, which is a nominal
            // voltage divided by the measured current.
            double calculatedResistance = double.NaN;
            UncertaintyOfMeasurementResult UMResult = new UncertaintyOfMeasurementResult();

            // Each case builds a fresh dictionary whose keys are predicates and whose values are
            // actions. First walks the entries, calls each key with the value, and Value() runs
            // the action of the first accepted entry; the dictionary is never looked up by hash.
            switch (measurementFunction)
            {
                // Example: 230 falls in the 25 to 550 band, giving error 0.014 × 230 + 1 = 4.22,
                // resolution 1 and range 22.
                case MeasurementFunction.MeasureVoltageAc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x < 25, () => { { error = 0.01 * measurmentValue + 2; resolution = 1; range = 22; } } },
                    { (x) => x>= 25 && x <= 550, () => { { error = 0.014 * measurmentValue + 1; resolution = 1; range = 22; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Only 4 to 600 is accepted. Example: 50 gives error 0.3, resolution 0.001 and
                // range 99.9.
                case MeasurementFunction.MeasureFrequency:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x>= 4 && x <= 600, () => { { error = 0.006 * measurmentValue; resolution = 1E-03; range = 99.9; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // The three loop variants share one table. Example: 5 lies in the 1.999 to 9.99
                // band, so error is 0.03 × 5 + 0.05 = 0.2. Above 9.99 the error is a flat 0.06,
                // whatever the value.
                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLPE2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x < 1.999, () => { { error = 0.04 * measurmentValue + 0.05; resolution = 0.001; range = 1.999; } } },
                     { (x) => x >= 1.999 && x < 9.99, () => { { error = 0.03 * measurmentValue + 0.05; resolution = 0.01; range = 9.99; } } },
                     { (x) => x >= 9.99 && x <= 39.9, () => { { error = 0.06; resolution = 0.1; range = 39.9; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // These six resistance and reactance components use flat errors that do not scale
                // with the value. Example: 2 gives error 0.05, resolution 0.001 and range 3.999.
                case MeasurementFunction.MeasureResistanceLoopLN2P:
                case MeasurementFunction.MeasureReactanceLoopLN2P:
                case MeasurementFunction.MeasureResistanceLoopLPE2P:
                case MeasurementFunction.MeasureReactanceLoopLPE2P:
                case MeasurementFunction.MeasureResistanceLoopLL2P:
                case MeasurementFunction.MeasureReactanceLoopLL2P:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x < 3.99, () => { { error = 0.05; resolution = 0.001; range = 3.999; } } },
                    { (x) => x >= 3.99 && x <= 39.9, () => { { error = 0.04; resolution = 0.01; range = 39.9; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // The first band has no lower bound, so negative values are accepted. Example: 2
                // is at most 3.999, so its factor is 0.005 and the error is 0.005 × 2 + 0.30 =
                // 0.31.
                case MeasurementFunction.MeasureContinousResistance:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x < 4.999, () => { { error = (measurmentValue <= 3.999 ? 0.005 : (20101 - measurmentValue)/ 16100 * (0.005 - 0.002) + 0.002) * measurmentValue + 0.30; resolution = 0.0001; range = 0; } } },
                    { (x) => x >= 4.999 && x < 49.99, () => { { error = (((measurmentValue - 5.001) / (51100 - 5001)) * (0.005 - 0.002) + 0.002) * measurmentValue + 0.30; resolution = 0.001; range = 0; } } },
                    { (x) => x >= 49.99 && x <= 500, () => { { error = (((measurmentValue - 50.001)/(511000 - 50001)) * (0.005 - 0.002) + 0.002) * measurmentValue + 0.30; resolution = 0.01; range = 0; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // The two bands split at 39.90 with no outer limits, so any value except NaN is
                // accepted. Example: 0.01 is at most 0.012, giving error 0.005 × 0.01 + 0.10 =
                // 0.10005.
                case MeasurementFunction.MeasureResistance:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x < 39.90, () => { { error = (measurmentValue <= 0.012 ? 0.005 : (measurmentValue - 0.0121) / 0.399 * (0.005 - 0.002) + 0.002) * measurmentValue + 0.10; resolution = 0.001; range = 0; } } },
                    { (x) => x >= 39.90, () => { { error = (((measurmentValue - 39.91) / (500000 - 399000)) * (0.009 - 0.005) + 0.005) * measurmentValue + 0.25; resolution = 0.01; range = 0; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Example: 2 is above 0.012, so the factor is 0.005 / 4.99 ≈ 0.001. The error is
                // then about 0.002 + 5 = 5.002, with resolution 0.01.
                case MeasurementFunction.MeasureIsulationResistance:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x < 3.99, () => { { error = (measurmentValue <= 0.012 ? 0.005 : 0.005 / 4.99) * measurmentValue + 5; resolution = 0.01; range = 3.99; } } },
                    { (x) => x >= 3.99 && x < 99.9, () => { { error = (measurmentValue <= 3.99 ? 0.005 : (measurmentValue - 4.01) / 95.89 * (0.005 - 0.002) + 0.002) * measurmentValue + 5; resolution = 0.1; range = 95.9; } } },
                    { (x) => x >= 99.9 && x <= 999.9, () => { { error = (((measurmentValue - 100.1)/(511000 - 50001)) * (0.009 - 0.005) + 0.005) * measurmentValue + 0.01; resolution = 0.1; range = 999.9; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Example: 10 lies in the 3.99 to 39.9 band, giving error 8.424e-4 × 10 + 0.105 =
                // 0.113424 and resolution 0.01.
                case MeasurementFunction.MeasureRe3p:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x < 3.99, () => { { error = 2.844e-3 * measurmentValue + 0.08; resolution = 0.001; range = 0; } } },
                     { (x) => x >= 3.99 && x < 39.9, () => { { error = 8.424e-4 * measurmentValue + 1.05e-01; resolution = 0.01; range = 0; } } },
                     { (x) => x >= 39.9 && x <= 99.9, () => { { error = 4.224e-3 * measurmentValue; resolution = 0.1; range = 0; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Example: 5 lies below 8.0, giving error 0.005 × 5 + 0.4 = 0.425, resolution 0.01
                // and range 8.0.
                case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs100Re0:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x < 8.0, () => { { error = 0.005 * measurmentValue + 0.4; resolution = 0.01; range = 8.0; } } },
                    { (x) => x >= 8.0 && x <= 30000, () => { { error = 0.01 * measurmentValue; resolution = 0.1; range = 30000; } } },
                     }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Example: 100 lies in the 40 to 2000 band, giving error 1.0, resolution 1.0 and
                // range 2000.
                case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs1kRe0:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                         { (x) => x >= 0 && x < 40, () => { { error = 0.01 * measurmentValue + 2; resolution = 0.1; range = 40; } } },
                         { (x) => x >= 40 && x <= 2000, () => { { error = 0.01 * measurmentValue; resolution = 1.0; range = 2000; } } },
                     }.First(i => i.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:

                    // A reading of zero gives infinity, which no band accepts, so First throws.
                    // Example: 1000 gives 400 / 1000 = 0.4.
                    calculatedResistance = 400 / measurmentValue;
                    // The bands are tested against calculatedResistance, not against the reading,
                    // and each error scales with that resistance. A resistance of 0.4 falls in the
                    // 0.399 to 3.99 bands, with range 3.999 and resolution 0.001. A negative
                    // reading gives a negative resistance, which the x < 0.399 bands accept.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x < 0.399, () => { { range = 0.399; resolution = 0.001; error = 0.04 * calculatedResistance + 1.0; } } },
                    { (x) => x >= 0.399 && x < 3.99, () => { { range = 3.999; resolution = 0.001; error = 0.04 * calculatedResistance + 0.05; } } },
                    { (x) => x >= 3.99 && x < 9.9, () => { { range = 9.99; resolution = 0.01; error = 0.03 * calculatedResistance + 0.05; } } },
                    { (x) => x >= 9.9 && x <= 39.9, () => { { range = 39.9; resolution = 0.1; error = 0.06 * calculatedResistance; } } },
                    { (x) => x < 0.399, () => { { range = 0.399; resolution = 0.001; error = 0.08 * calculatedResistance + 1.0; } } },
                    { (x) => x >= 0.399 && x < 3.99, () => { { range = 3.999; resolution = 0.001; error = 0.08 * calculatedResistance + 0.05; } } },
                    { (x) => x >= 3.99 && x < 9.9, () => { { range = 9.99; resolution = 0.01; error = 0.07 * calculatedResistance + 0.05; } } },
                    { (x) => x >= 9.9 && x <= 39.9, () => { { range = 39.9; resolution = 0.1; error = 0.09 * calculatedResistance; } } },
                    }.First(i => i.Key(calculatedResistance)).Value();
                    break;

                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:

                    // These two loop variants divide 230 instead of 400. Example: 115 gives a
                    // resistance of 2.0, and the table below is then evaluated against that
                    // resistance.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x < 0.399, () => { { range = 0.399; resolution = 0.001; error = 0.04 * calculatedResistance + 1.0; } } },
                     { (x) => x >= 0.399 && x < 3.99, () => { { range = 3.999; resolution = 0.001; error = 0.04 * calculatedResistance + 0.05; } } },
                     { (x) => x >= 3.99 && x < 9.9, () => { { range = 9.99; resolution = 0.01; error = 0.03 * calculatedResistance + 0.05; } } },
                     { (x) => x >= 9.9 && x <= 39.9, () => { { range = 39.9; resolution = 0.1; error = 0.06 * calculatedResistance; } } },
                     { (x) => x < 0.399, () => { { range = 0.399; resolution = 0.001; error = 0.08 * calculatedResistance + 1.0; } } },
                     { (x) => x >= 0.399 && x < 3.99, () => { { range = 3.999; resolution = 0.001; error = 0.08 * calculatedResistance + 0.05; } } },
                     { (x) => x >= 3.99 && x < 9.9, () => { { range = 9.99; resolution = 0.01; error = 0.07 * calculatedResistance + 0.05; } } },
                     { (x) => x >= 9.9 && x <= 39.9, () => { { range = 39.9; resolution = 0.1; error = 0.09 * calculatedResistance; } } },
                    }.First(i => i.Key(calculatedResistance)).Value();
                    break;

                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:

                    // Here the bands start at 0, so a negative reading gives a negative resistance
                    // that no band accepts, and First throws. Example: 23 gives 230 / 23 = 10,
                    // which falls in the 4 to 40 bands with resolution 0.1 and range 40.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x < 4, () => { { error = 0.04 * calculatedResistance + 0.05; resolution = 0.01; range = 4; } } },
                     { (x) => x >= 4 && x < 40, () => { { error = 0.03 * calculatedResistance + 0.05; resolution = 0.1; range = 40; } } },
                     { (x) => x >= 40 && x <= 400, () => { { error = 0.06 * calculatedResistance; resolution = 1; range = 400; } } },
                     { (x) => x >= 0 && x < 4, () => { { error = 0.08 * calculatedResistance + 0.05; resolution = 0.01; range = 4; } } },
                     { (x) => x >= 4 && x < 40, () => { { error = 0.07 * calculatedResistance + 0.05; resolution = 0.1; range = 40; } } },
                     { (x) => x >= 40 && x <= 400, () => { { error = 0.09 * calculatedResistance; resolution = 1; range = 400; } } },
                    }.First(i => i.Key(calculatedResistance)).Value();
                    break;

                // Example: 50 lies in the 40 to 400 band, giving error 0.06 × 50 = 3, resolution
                // 1.0 and range 400.
                case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x < 4, () => { { error = 0.04 * measurmentValue + 0.05; resolution = 0.01; range = 4; } } },
                    { (x) => x >= 4 && x < 40, () => { { error = 0.03 * measurmentValue + 0.05; resolution = 0.1; range = 40; } } },
                    { (x) => x >= 40 && x <= 400, () => { { error = 0.06 * measurmentValue; resolution = 1.0; range = 400; } } },
                     }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Example: 10 lies in the 9.999 to 50 band, giving error 0.03 × 10 + 0.05 = 0.35,
                // resolution 0.01 and range 50.
                case MeasurementFunction.MeasureImpedanceLoopLPERCDEV:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                 { (x) => x >= 0 && x < 9.999, () => { { error = 0.04 * measurmentValue + 0.05; resolution = 0.001; range = 9.999; } } },
                 { (x) => x >= 9.999 && x <= 50, () => { { error = 0.03 * measurmentValue + 0.05; resolution = 0.01; range = 50; } } },
                 }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // The errors are flat, and the range values are stored exactly as written.
                // Example: 5 gives error 0.05, resolution 0.001 and range 4.
                case MeasurementFunction.MeasureResistanceLoopLPERCD:
                case MeasurementFunction.MeasureReactanceLoopLPERCD:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x < 9.99, () => { { error = 0.05; resolution = 0.001; range = 4; } } },
                    { (x) => x >= 9.99 && x <= 49.9, () => { { error = 0.04; resolution = 0.01; range = 40; } } },
                     }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // The 10, 30 and 100 mA cases use the same single band. Values above 1999 throw.
                // Example: 500 gives error 20, resolution 1.0 and range 2000.
                case MeasurementFunction.MeasureReRCD_10mA:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x <= 1999, () => { { error = 0.04 * measurmentValue; resolution = 1.0; range = 2000; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureReRCD_30mA:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x <= 1999, () => { { error = 0.04 * measurmentValue; resolution = 1.0; range = 2000; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.MeasureReRCD_100mA:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                     { (x) => x >= 0 && x <= 1999, () => { { error = 0.04 * measurmentValue; resolution = 1.0; range = 2000; } } },
                     }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Only the resolution is meaningful here, so SigmaWx comes out at 1 / (2√3) ≈
                // 0.289 while SigmaWw is NaN.
                case MeasurementFunction.MeasureRCDBreakTime:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0 && x <= 1999, () => { { error = double.NaN; resolution = 1; range = 2000; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;


                // Zero is rejected because the lower bound is 0.01, so First throws. Example: 50
                // gives error 0.04 × 50 + 2.0 = 4.0 and resolution 0.1.
                case MeasurementFunction.MeasureTouchVoltage:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { (x) => x >= 0.01 && x < 1.00, () => { { error = 0.005 * measurmentValue + 2.0; resolution = 0.01; range = 0; } } },
                    { (x) => x >= 1.00 && x <= 99.9, () => { { error = 0.040 * measurmentValue + 2.0; resolution = 0.1; range = 0; } } },
                    }.First(i => i.Key(measurmentValue)).Value();
                    break;

                // Any measurement function without a case above ends here, before any result is
                // built.
                default:
                    throw new NotImplementedException();
            }

            if (double.IsNaN(resolution))
            {
                UMResult.SigmaWx = double.NaN;
            }
            else
            {
                // The resolution is treated as the full width of a rectangular distribution, so
                // the standard uncertainty is half of it divided by √3. Example: a resolution of 1
                // gives 0.2887.
                UMResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }

            // The intrinsic error is treated as the half-width of a rectangular distribution.
            // Example: an error of 4.22 gives 4.22 / √3 ≈ 2.436.
            UMResult.SigmaWw = error / Math.Sqrt(3);
            // The range is stored as the band wrote it, so several functions return 0 here.
            UMResult.Range = range;
            UMResult.ResolutionOnRange = resolution;
            UMResult.IntrinsicError = error;
            return UMResult;
        }
    }
}
