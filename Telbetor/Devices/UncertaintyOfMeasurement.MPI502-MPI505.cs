/*
 * Turns one reading and its measurement function into an uncertainty budget for the instrument
 * named in each method. The method finds the band the reading falls in within a fixed table and
 * takes that band's error value, display resolution and range span. It then converts the error and
 * resolution into two standard-uncertainty components and returns all five numbers in an
 * UncertaintyOfMeasurementResult. Both methods compute the result the same way but hold different
 * tables, and only UncertaintyMPI505 handles insulation resistance and touch voltage. A reading
 * outside every band throws InvalidOperationException and an unlisted function throws
 * NotImplementedException, so callers must expect both; calls keep no state between them.
 */
using System;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Looks up the table for this instrument. For short-circuit current functions, the band is
        /// chosen from a resistance derived from the reading rather than from the reading itself.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMPI502(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The four locals start as NaN. Every case that does not throw assigns error,
            // resolution and range before the break, so the shared tail below always reads values
            // set by the chosen case.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            // Used only by the short-circuit current cases, where the current reading is turned
            // into a loop resistance before a band is chosen.
            double calculatedResistance = double.NaN;

            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // The two bands leave a gap: a reading of 1.05 matches neither and throws.
                        // A reading of 230 takes the second band, giving error 1.5, resolution 0.1
                        // and range 500.
                        if (measurmentValue >= 0.001 && measurmentValue <= 1)
                        {
                            error = 10;
                            resolution = 0.001;
                            range = 1;
                        }
                        else if (measurmentValue >= 1.1 && measurmentValue <= 440)
                        {
                            error = 1.5;
                            resolution = 0.1;
                            range = 500;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                // Frequency has a single band with no bounds check, so any reading, even a
                // negative one or NaN, gets error 2, resolution 0.01 and range 70.
                case MeasurementFunction.MeasureFrequency:
                    error = 2;
                    resolution = 0.01;
                    range = 70;
                    break;
                // All three two-pole loop impedance functions share one three-band table. For
                // example, 150 takes resolution 0.1 on range 200. A value such as 19.995 falls
                // between the first two bands and throws.
                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLPE2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (measurmentValue >= 20 && measurmentValue <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (measurmentValue >= 200 && measurmentValue <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                // Continuity resistance uses the same three bands and values as the loop impedance
                // cases above.
                case MeasurementFunction.MeasureContinousResistance:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (measurmentValue >= 20 && measurmentValue <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (measurmentValue >= 200 && measurmentValue <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureResistance:
                    {
                        // Plain resistance has no 0.01-resolution band. Readings from 0.01 up to
                        // 199.9 all take resolution 0.1 on range 200.
                        if (measurmentValue >= 0.01 && measurmentValue <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (measurmentValue >= 200 && measurmentValue <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                    {
                        // The reading is treated as a current and divided into 400 to get a
                        // resistance. For example, 100 gives 4, which takes the first band. A zero
                        // reading gives positive infinity and a NaN or negative reading fails
                        // every comparison, so all three throw InvalidOperationException.
                        calculatedResistance = 400 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (calculatedResistance >= 20 && calculatedResistance <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (calculatedResistance >= 200 && calculatedResistance <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                    {
                        // These two functions divide into 230 instead of 400. For example, 23
                        // gives 10 and takes the first band, while 1 gives 230 and takes the third
                        // band, with resolution 1 on range 2000.
                        calculatedResistance = 230 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (calculatedResistance >= 20 && calculatedResistance <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (calculatedResistance >= 200 && calculatedResistance <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                    {
                        // The RCD variant of the short-circuit current uses the same 230 divisor
                        // and the same bands as the two cases above.
                        calculatedResistance = 230 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (calculatedResistance >= 20 && calculatedResistance <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (calculatedResistance >= 200 && calculatedResistance <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                // Loop impedance measured with RCD uses the same table as the two-pole loop
                // impedance cases.
                case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 19.99)
                        {
                            error = 5;
                            resolution = 0.01;
                            range = 20;
                        }
                        else if (measurmentValue >= 20 && measurmentValue <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else if (measurmentValue >= 200 && measurmentValue <= 1999)
                        {
                            error = 5;
                            resolution = 1;
                            range = 2000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                // Earth resistance at 10 mA has one band. A reading above 199.9 or below 0.01
                // throws.
                case MeasurementFunction.MeasureReRCD_10mA:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 199.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 200;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureReRCD_100mA:
                    {
                        // At 100 mA the single band is narrower: it ends at 29.9 and its range is
                        // 30.
                        if (measurmentValue >= 0.01 && measurmentValue <= 29.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 30;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                case MeasurementFunction.MeasureRCDBreakTime:
                    {
                        // Unlike the other bands, this one starts at zero, so a break time of
                        // exactly 0 is accepted.
                        if (measurmentValue >= 0 && measurmentValue <= 999.9)
                        {
                            error = 5;
                            resolution = 0.1;
                            range = 1000;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                    }
                default:
                    // Any function not listed above for this instrument, such as insulation
                    // resistance or touch voltage, throws here.
                    throw new NotImplementedException();
            }

            // A NaN resolution is passed through as a NaN SigmaWx instead of being divided.
            if (double.IsNaN(resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {
                // Treats the display resolution as a rectangular distribution with half-width
                // resolution/2, whose standard deviation is that half-width divided by √3. For
                // example, resolution 0.1 gives 0.1 / 3.464 ≈ 0.0289.
                result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }
            // The error value is treated as the half-width of a rectangular distribution. Error 5
            // gives 5 / 1.732 ≈ 2.887 and error 1.5 gives ≈ 0.866, in the same units as the
            // table's error value.
            result.SigmaWw = error / Math.Sqrt(3);
            // The raw table values are returned too, so callers can show or combine them alongside
            // the two sigmas.
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

        /// <summary>
        /// Same lookup-and-convert shape as UncertaintyMPI502, but with this instrument's own
        /// bands. Every band here uses error 5, so only resolution and range vary between bands.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMPI505(double measurmentValue, MeasurementFunction measurementFunction)
        {
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            // Set only in the short-circuit current cases, just as in UncertaintyMPI502.
            double calculatedResistance = double.NaN;

            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureContinousResistance:
                    {
                        // The bands move up by decades of range (0.35, 3.5, 35) with matching
                        // resolution steps. Readings between 0.3 and 0.31, or between 3 and 3.1,
                        // match no band and throw.
                        if (measurmentValue >= 0.01 && measurmentValue <= 0.3) { error = 5; resolution = 0.0001; range = 0.35; }
                        else if (measurmentValue >= 0.31 && measurmentValue <= 3) { error = 5; resolution = 0.001; range = 3.5; }
                        else if (measurmentValue >= 3.1 && measurmentValue <= 20) { error = 5; resolution = 0.01; range = 35; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureResistance:
                    {
                        // Resistance starts directly on range 35 with resolution 0.0001. For
                        // example, 10 takes the second band, with resolution 0.001 on range 350.
                        if (measurmentValue >= 0.01 && measurmentValue <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (measurmentValue >= 4.6 && measurmentValue <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLPE2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                    {
                        // Loop impedance adds a third band up to 500 on range 3500. A reading such
                        // as 66.5 lies between the second and third bands and throws.
                        if (measurmentValue >= 0.01 && measurmentValue <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (measurmentValue >= 4.6 && measurmentValue <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else if (measurmentValue >= 67 && measurmentValue <= 500) { error = 5; resolution = 0.01; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                    {
                        // The current reading is divided into 400. For example, 1000 gives 0.4 and
                        // takes the first band, and 2 gives 200 and takes the third band, with
                        // resolution 0.01 on range 3500. A reading of 0.5 gives 800, which is
                        // above every band, so it throws.
                        calculatedResistance = 400 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (calculatedResistance >= 4.6 && calculatedResistance <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else if (calculatedResistance >= 67 && calculatedResistance <= 500) { error = 5; resolution = 0.01; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                    {
                        // The same conversion uses 230 for these functions. For example, 46 gives
                        // 5, which lies in the gap between 4.5 and 4.6 and throws.
                        calculatedResistance = 230 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (calculatedResistance >= 4.6 && calculatedResistance <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else if (calculatedResistance >= 67 && calculatedResistance <= 500) { error = 5; resolution = 0.01; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                    {
                        // The RCD short-circuit current repeats the 230-based conversion and bands
                        // of the two cases above.
                        calculatedResistance = 230 / measurmentValue;

                        if (calculatedResistance >= 0.01 && calculatedResistance <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (calculatedResistance >= 4.6 && calculatedResistance <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else if (calculatedResistance >= 67 && calculatedResistance <= 500) { error = 5; resolution = 0.01; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                // Loop impedance with RCD shares the three-band table of the two-pole loop
                // impedance cases.
                case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else if (measurmentValue >= 4.6 && measurmentValue <= 66) { error = 5; resolution = 0.001; range = 350; }
                        else if (measurmentValue >= 67 && measurmentValue <= 500) { error = 5; resolution = 0.01; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureReRCD_10mA:
                    {
                        // Earth resistance at 10 mA and at 100 mA both accept only 0.01 to 4.5,
                        // with resolution 0.0001 on range 35.
                        if (measurmentValue >= 0.01 && measurmentValue <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureReRCD_100mA:
                    {
                        if (measurmentValue >= 0.01 && measurmentValue <= 4.5) { error = 5; resolution = 0.0001; range = 35; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureIsulationResistance:
                    {
                        // Insulation resistance has five decade bands and starts at 0.03, not
                        // 0.01. For example, 50 takes the fourth band, with resolution 0.1 on
                        // range 350, and 1000 is the highest accepted reading.
                        if (measurmentValue >= 0.03 && measurmentValue <= 0.3) { error = 5; resolution = 0.0001; range = 0.35; }
                        else if (measurmentValue >= 0.31 && measurmentValue <= 3) { error = 5; resolution = 0.001; range = 3.5; }
                        else if (measurmentValue >= 3.1 && measurmentValue <= 7.5) { error = 5; resolution = 0.01; range = 35; }
                        else if (measurmentValue >= 7.51 && measurmentValue <= 100) { error = 5; resolution = 0.1; range = 350; }
                        else if (measurmentValue >= 101 && measurmentValue <= 1000) { error = 5; resolution = 1; range = 3500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureTouchVoltage:
                    {
                        // Touch voltage below 3 throws, as does any reading between 49.5 and 50,
                        // such as 49.7.
                        if (measurmentValue >= 3 && measurmentValue <= 49.5) { error = 5; resolution = 0.1; range = 50; }
                        else if (measurmentValue >= 50 && measurmentValue <= 500) { error = 5; resolution = 1; range = 500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureRCDBreakTime:
                    {
                        // This band starts at zero and matches the break-time band in
                        // UncertaintyMPI502.
                        if (measurmentValue >= 0 && measurmentValue <= 999.9) { error = 5; resolution = 0.1; range = 1000; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureVoltageAc:
                    {
                        // This instrument accepts AC voltage only from 100 to 500, so a reading of
                        // 50, which UncertaintyMPI502 would accept, throws here.
                        if (measurmentValue >= 100 && measurmentValue <= 500) { error = 5; resolution = 1; range = 500; }
                        else { throw new InvalidOperationException(); }
                        break;
                    }
                case MeasurementFunction.MeasureFrequency:
                    {
                        // Frequency has no bounds check, so every reading gets error 5 and
                        // resolution 0.01 on range 125.
                        error = 5; resolution = 0.01; range = 125;
                    }
                    break;
                default:
                    // Any function missing from this table, such as one UncertaintyMPI502 handles
                    // but this method does not list, throws here.
                    throw new NotImplementedException();
            }

            if (double.IsNaN(resolution))
            {
                result.SigmaWx = double.NaN;
            }
            else
            {
                // This uses the same resolution/(2√3) conversion as UncertaintyMPI502. Resolution
                // 0.0001 gives ≈ 0.0000289.
                result.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }
            // Because every band here uses error 5, SigmaWw is always about 2.887 whenever the
            // method returns.
            result.SigmaWw = error / Math.Sqrt(3);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;
        }

    }
}
