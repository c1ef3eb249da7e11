/*
 * Computes two standard uncertainty components for a single reading from one of three instrument
 * models: one from the display resolution and one from the intrinsic error. Each method takes a
 * reading and a measurement function. It picks the reading's band from small tables of
 * predicate/action pairs, and the chosen action writes resolution and error into locals that the
 * local functions share by closure. Some functions run two tables in a row: the first tests a
 * resistance derived from the reading, the second tests the reading itself, and the second can
 * overwrite what the first set. Each method ends by turning resolution and error into the fields
 * of an UncertaintyOfMeasurementResult.
 */
namespace Telbetor.Devices
{
    using Telbetor.Devices.Measurements;
    using Telbetor.Devices.Measurments.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Covers the MZC304 functions named in the switch; any other function throws
        /// NotImplementedException. Each lookup uses First, so a reading that no predicate accepts
        /// throws InvalidOperationException. For example, 230 V AC gives error 5.75 and resolution
        /// 0.1, so SigmaWx is about 0.0289 and SigmaWw about 3.32.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMZC304(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // error and resolution start as NaN and change only when a selected action writes
            // them. A band that sets just one of them leaves the other NaN in the result.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            double calculatedResistance = double.NaN;

            // The voltage bands and the voltage error use the absolute value, so a negative
            // reading is treated by its size. For example, 0.3 V gives error 0.03 with resolution
            // 0.01.
            bool isVoltageLow(double x) => Math.Abs(x) < 0.5;
            void setVoltageLowRange() { error = Math.Abs(measurmentValue) * 0.1; resolution = 0.01; };
            bool isVoltageHigh(double x) => Math.Abs(x) >= 0.5;
            void setVoltageHighRange() { error = Math.Abs(measurmentValue) * 0.025; resolution = 0.1; };
            // Each matches helper calls the pair's predicate with the captured reading rather than
            // a passed value, which lets First choose an entry from a one-argument lambda.
            bool matchesVoltage(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            bool isFrequencyPositive(double x) => x > 0;
            // For example, 50 Hz gives error 2.5 and resolution 0.0001. A zero or negative
            // frequency matches no entry, so First throws.
            void setFrequencyRange() { error = measurmentValue * 0.05; resolution = Math.Pow(10, -4); };
            bool matchesFrequency(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            bool isImpedanceBelowLimit(double x) => Math.Abs(x) < 9999;
            void setImpedanceLowRange() { error = measurmentValue * 0.2 / 100; resolution = 10; };
            bool isImpedanceAtLimit(double x) => Math.Abs(x) >= 9999;
            void setImpedanceHighRange() { error = measurmentValue * 0.1 / 100; resolution = 0.1; };
            // This band is listed first in the impedance table, so readings up to 200 take it
            // before the wider below-9999 band. For example, 150 gives error 0.75 with resolution
            // 0.1, 500 gives 1.0 with resolution 10, and 10000 gives 10 with resolution 0.1.
            bool isImpedanceUpTo200(double x) => Math.Abs(x) <= 200;
            void setImpedanceSmallRange() { error = measurmentValue * 0.5 / 100; resolution = 0.1; };
            bool matchesImpedance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The up-to-5 band lies inside the up-to-50 band, so it must stay listed first. For
            // example, 3 gives error 0.003 with resolution 0.01, 20 gives 0.04 with resolution
            // 0.1, and 100 gives 0.5 with resolution 1.
            bool isContinuityUpTo5(double x) => Math.Abs(x) <= 5;
            void setContinuityLowRange() { error = measurmentValue * 0.1 / 100; resolution = 0.01; };

            bool isContinuityUpTo50(double x) => Math.Abs(x) <= 50;
            void setContinuityMediumRange() { error = measurmentValue * 0.2 / 100; resolution = 0.1; };

            bool isContinuityAbove50(double x) => Math.Abs(x) > 50;
            void setContinuityHighRange() { error = measurmentValue * 0.5 / 100; resolution = 1; };

            bool matchesContinuity(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // For example, 500 gives error 1.0 with resolution 10, and 20000 gives 100 with
            // resolution 0.1.
            bool isResistanceBelowLimit(double x) => Math.Abs(x) < 9999;
            void setResistanceLowRange() { error = measurmentValue * 0.2 / 100; resolution = 10; };

            bool isResistanceAtLimit(double x) => Math.Abs(x) >= 9999;
            void setResistanceHighRange() { error = measurmentValue * 0.5 / 100; resolution = 0.1; };

            bool matchesResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The line-to-line loop bands test calculatedResistance, which the switch sets to 400
            // divided by the current, and their errors are fractions of that resistance. For
            // example, 1000 A gives 0.4, which falls in the medium band with error 0.02 and
            // resolution 0.0001.
            bool isLlLoopResistanceLow(double x) => Math.Abs(x) < 0.1999;
            void setLlLoopResistanceLowRange() { error = calculatedResistance * 0.1; resolution = Math.Pow(10, -6); };

            bool isLlLoopResistanceMedium(double x) => Math.Abs(x) < 1.9999 && Math.Abs(x) >= 0.1999;
            void setLlLoopResistanceMediumRange() { error = calculatedResistance * 0.05; resolution = Math.Pow(10, -4); };

            bool isLlLoopResistanceHigh(double x) => Math.Abs(x) >= 1.9999999;
            void setLlLoopResistanceHighRange() { error = calculatedResistance * 0.25; resolution = Math.Pow(10, -2); };

            bool matchesLlLoopResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(calculatedResistance);

            // The current table runs after the resistance table. Entries that set only resolution
            // keep the resistance-based error, and entries that set only error keep the
            // resolution. For example, 30 A gives about 13.33 in the high band (error 3.33,
            // resolution 0.01), then the below-50 entry changes the resolution to 0.1. At 1000 A
            // the error becomes 50.
            bool isLlCurrentBelow50(double x) => Math.Abs(x) < 49.999;
            void setLlCurrentResolution() { resolution = Math.Pow(10, -1); };

            bool isLlCurrentBelow100(double x) => Math.Abs(x) >= 49.999 && Math.Abs(x) < 99.99;
            void setLlCurrentErrorBelow100() { error = measurmentValue * 2 / 100; };

            bool isLlCurrentBelow200(double x) => Math.Abs(x) >= 99.99 && Math.Abs(x) < 199.9;
            void setLlCurrentErrorBelow200() { error = measurmentValue * 1 / 100; };

            bool isLlCurrentAtLeast200(double x) => Math.Abs(x) >= 199.9;
            void setLlCurrentErrorAbove200() { error = measurmentValue * 5 / 100; };

            // This entry is listed first in the current table, so any current below 1.9999 turns
            // resolution into NaN and SigmaWx comes out NaN. For example, 1 A gives 400 and an
            // error of 100 from the resistance table, which stays.
            bool isLlCurrentBelow2(double x) => Math.Abs(x) < 1.9999;
            void clearLlCurrentResolution() { resolution = double.NaN; };

            bool isLlCurrentAtLeast2(double x) => Math.Abs(x) >= 1.9999;
            void setLlCurrentErrorAbove2() { error = measurmentValue * 5 / 100; };

            bool matchesLlCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // These are the same bands as the line-to-line ones, but the switch derives the
            // resistance as 230 divided by the current. For example, 500 A gives about 0.46, so
            // error is 0.023 with resolution 0.0001, and the current table then replaces the error
            // with 25.
            bool isLnLoopResistanceLow(double x) => Math.Abs(x) < 0.1999;
            void setLnLoopResistanceLowRange() { error = calculatedResistance * 0.1; resolution = Math.Pow(10, -6); };

            bool isLnLoopResistanceMedium(double x) => Math.Abs(x) < 1.9999 && Math.Abs(x) >= 0.1999;
            void setLnLoopResistanceMediumRange() { error = calculatedResistance * 0.05; resolution = Math.Pow(10, -4); };

            bool isLnLoopResistanceHigh(double x) => Math.Abs(x) >= 1.9999999;
            void setLnLoopResistanceHighRange() { error = calculatedResistance * 0.25; resolution = Math.Pow(10, -2); };

            bool matchesLnLoopResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(calculatedResistance);

            bool isLnCurrentBelow50(double x) => Math.Abs(x) < 49.999;
            void setLnCurrentResolution() { resolution = Math.Pow(10, -1); };

            bool isLnCurrentBelow100(double x) => Math.Abs(x) >= 49.999 && Math.Abs(x) < 99.99;
            void setLnCurrentErrorBelow100() { error = measurmentValue * 2 / 100; };

            bool isLnCurrentBelow200(double x) => Math.Abs(x) >= 99.99 && Math.Abs(x) < 199.9;
            void setLnCurrentErrorBelow200() { error = measurmentValue * 1 / 100; };

            bool isLnCurrentAtLeast200(double x) => Math.Abs(x) >= 199.9;
            void setLnCurrentErrorAbove200() { error = measurmentValue * 5 / 100; };

            // As in the line-to-line table, this entry is listed first, so currents below 1.9999
            // leave SigmaWx NaN while keeping the error from the resistance table.
            bool isLnCurrentBelow2(double x) => Math.Abs(x) < 1.9999;
            void clearLnCurrentResolution() { resolution = double.NaN; };

            bool isLnCurrentAtLeast2(double x) => Math.Abs(x) >= 1.9999;
            void setLnCurrentErrorAbove2() { error = measurmentValue * 5 / 100; };

            bool matchesLnCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The sign table for the RCD current sets only resolution: 0.1 for positive readings
            // and 0.01 for negative ones. A reading of exactly 0 matches neither, so First throws.
            bool isRcdCurrentPositive(double x) => x > 0;

            void setRcdPositiveResolution() { resolution = Math.Pow(10, -1); };

            bool isRcdCurrentNegative(double x) => x < 0;

            void setRcdNegativeResolution() { resolution = Math.Pow(10, -2); };

            bool matchesRcdCurrentSign(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // In the RCD error table, the at-least-999.9 and 99.9-to-999.9 entries come before
            // this wider above-1.999 entry. So 150 gets error 0.75 (0.5 %), 50 gets 0.05 (0.1 %),
            // and 1500 gets a NaN error, which makes SigmaWw NaN.
            bool isRcdCurrentAbove2(double x) => x > 1.999;

            void setRcdErrorAbove2() { error = measurmentValue * 0.1 / 100; };

            // The negative bands test the signed reading. For example, -10 falls in this 0.2 %
            // band, -100 in the middle 0.5 % band, and -500 in the band whose error is NaN.
            bool isRcdCurrentSlightlyNegative(double x) => x >= -19.99 && x < -1.999;

            void setRcdErrorSlightlyNegative() { error = measurmentValue * 0.2 / 100; };

            bool isRcdCurrentBelow1000(double x) => x >= 99.9 && x < 999.9;

            void setRcdErrorBelow1000() { error = measurmentValue * 0.5 / 100; };

            bool isRcdCurrentNegativeMid(double x) => x < -19.99 && x >= -199.9;

            void setRcdErrorNegativeMid() { error = measurmentValue * 0.5 / 100; };

            bool isRcdCurrentAtLeast1000(double x) => x >= 999.9;

            void clearRcdErrorAbove1000() { error = double.NaN; };

            bool isRcdCurrentVeryNegative(double x) => x < -199.9;

            void clearRcdErrorVeryNegative() { error = double.NaN; };

            bool matchesRcdCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // All three RCD impedance bands use 1 % and resolution 0.1, so for example 50 gives
            // error 0.5. The bounds are strict on both sides.
            bool isRcdImpedanceBelow100(double x) => x > 9.99 && x < 99.99;

            void setRcdImpedanceBelow100() { error = measurmentValue * 1 / 100; resolution = 0.1; };

            bool isRcdImpedanceBelow1000(double x) => x > 99.99 && x < 999.9;

            void setRcdImpedanceBelow1000() { error = measurmentValue * 1 / 100; resolution = 0.1; };

            bool isRcdImpedanceBelow10000(double x) => x > 999.9 && x < 9999;

            void setRcdImpedanceBelow10000() { error = measurmentValue * 1 / 100; resolution = 0.1; };

            bool matchesRcdImpedance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // For example, a touch voltage of 50 gives error 0.5 with resolution 0.1.
            bool isTouchVoltageBelow1000(double x) => x > 1.9999 && x < 999.9;

            void setTouchVoltageBelow1000() { error = measurmentValue * 1 / 100; resolution = 0.1; };

            bool isTouchVoltageBelow10000(double x) => x > 999.9 && x < 9999;

            void setTouchVoltageBelow10000() { error = measurmentValue * 1 / 100; resolution = 0.1; };

            bool matchesTouchVoltage(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // For example, a break time of 40 gives error 0.08 with resolution 0.1. Only readings
            // strictly between 9 and 9999 are accepted.
            bool isBreakTimeInRange(double x) => x > 9 && x < 9999;

            void setBreakTimeRange() { error = measurmentValue * 0.2 / 100; resolution = 0.1; };

            bool matchesBreakTime(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();

            // Case labels that share a body share one table, so for example the three two-pole
            // loop impedance functions all use the same bands.
            switch (measurementFunction)
            {

                case MeasurementFunction.MeasureVoltageAc:
                    // Each table is a freshly built dictionary whose entries are tried in the
                    // listed order. The first entry that accepts the reading has its action
                    // invoked, and that action writes into the shared locals.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isVoltageLow, setVoltageLowRange },
                    { isVoltageHigh, setVoltageHighRange },
                    }.First(matchesVoltage).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isFrequencyPositive, setFrequencyRange },
                    }.First(matchesFrequency).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLPE2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isImpedanceUpTo200, setImpedanceSmallRange },
                    { isImpedanceBelowLimit, setImpedanceLowRange },
                    { isImpedanceAtLimit, setImpedanceHighRange },
                    }.First(matchesImpedance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureContinousResistance:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isContinuityUpTo5, setContinuityLowRange },
                    { isContinuityUpTo50, setContinuityMediumRange },
                    { isContinuityAbove50, setContinuityHighRange },
                    }.First(matchesContinuity).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureResistance:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isResistanceBelowLimit, setResistanceLowRange },
                    { isResistanceAtLimit, setResistanceHighRange },

                    }.First(matchesResistance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                    // This is floating-point division, so a 0 A reading gives positive infinity
                    // rather than an exception. The high band accepts infinity, and the current
                    // table then sets the resolution to NaN.
                    calculatedResistance = 400 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLlLoopResistanceLow, setLlLoopResistanceLowRange },
                    { isLlLoopResistanceMedium, setLlLoopResistanceMediumRange },
                    { isLlLoopResistanceHigh, setLlLoopResistanceHighRange },

                    }.First(matchesLlLoopResistance).Value.Invoke();
                    // This table runs after the resistance table, so any error it sets replaces
                    // the resistance-based one.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLlCurrentBelow2, clearLlCurrentResolution },
                    { isLlCurrentBelow50, setLlCurrentResolution },
                    { isLlCurrentBelow100, setLlCurrentErrorBelow100 },
                    { isLlCurrentBelow200, setLlCurrentErrorBelow200 },
                    { isLlCurrentAtLeast200, setLlCurrentErrorAbove200 },
                    { isLlCurrentAtLeast2, setLlCurrentErrorAbove2 },
                    }.First(matchesLlCurrent).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                    // The two single-phase functions derive the loop resistance from 230 instead
                    // of 400. For example, 100 A gives 2.3.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLnLoopResistanceLow, setLnLoopResistanceLowRange },
                    { isLnLoopResistanceMedium, setLnLoopResistanceMediumRange },
                    { isLnLoopResistanceHigh, setLnLoopResistanceHighRange },

                    }.First(matchesLnLoopResistance).Value.Invoke();
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLnCurrentBelow2, clearLnCurrentResolution },
                    { isLnCurrentBelow50, setLnCurrentResolution },
                    { isLnCurrentBelow100, setLnCurrentErrorBelow100 },
                    { isLnCurrentBelow200, setLnCurrentErrorBelow200 },
                    { isLnCurrentAtLeast200, setLnCurrentErrorAbove200 },
                    { isLnCurrentAtLeast2, setLnCurrentErrorAbove2 },
                    }.First(matchesLnCurrent).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                    calculatedResistance = 230 / measurmentValue;
                    // The sign table writes only resolution and the following table writes only
                    // error, so the two never overwrite each other.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isRcdCurrentPositive, setRcdPositiveResolution},
                    { isRcdCurrentNegative, setRcdNegativeResolution }

                    }.First(matchesRcdCurrentSign).Value.Invoke();
                    // Error values of NaN from the outermost bands pass through to IntrinsicError
                    // and SigmaWw.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isRcdCurrentAtLeast1000, clearRcdErrorAbove1000 },
                    { isRcdCurrentBelow1000, setRcdErrorBelow1000 },
                    { isRcdCurrentAbove2, setRcdErrorAbove2 },
                    { isRcdCurrentSlightlyNegative, setRcdErrorSlightlyNegative },
                    { isRcdCurrentNegativeMid, setRcdErrorNegativeMid },
                    { isRcdCurrentVeryNegative, clearRcdErrorVeryNegative },
                    }.First(matchesRcdCurrent).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isRcdImpedanceBelow100, setRcdImpedanceBelow100 },
                    { isRcdImpedanceBelow1000, setRcdImpedanceBelow1000 },
                    { isRcdImpedanceBelow10000, setRcdImpedanceBelow10000 },
                    }.First(matchesRcdImpedance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureTouchVoltage:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isTouchVoltageBelow1000, setTouchVoltageBelow1000 },
                    { isTouchVoltageBelow10000, setTouchVoltageBelow10000 }

                    }.First(matchesTouchVoltage).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureRCDBreakTime:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isBreakTimeInRange, setBreakTimeRange }
                    }.First(matchesBreakTime).Value.Invoke();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // SigmaWx is the standard deviation of a rectangular distribution whose full width is
            // the resolution, that is, resolution / (2√3). For example, a resolution of 0.1 gives
            // about 0.0289.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurementResult.SigmaWx = double.NaN;

            }
            else
            {
                uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }

            // SigmaWw treats the intrinsic error as the half-width of a rectangular distribution,
            // so it is error / √3. For example, 0.5 gives about 0.289, and a NaN error gives NaN.
            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.Range = range;
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;

            return uncertaintyOfMeasurementResult;
        }


        /// <summary>
        /// Covers AC voltage, two-pole line-to-neutral loop impedance and line-to-neutral
        /// prospective short-circuit current for the MZC20E; any other function throws
        /// NotImplementedException. The short-circuit case runs a resistance table followed by a
        /// current table, and the values they leave are converted as in the other methods.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMZC20E(double measurmentValue, MeasurementFunction measurementFunction)
        {
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;
            double calculatedResistance = double.NaN;

            // Zero is excluded, so a reading of exactly 0 V throws. This range sets only the
            // resolution, so the error stays NaN.
            bool isVoltageInRange(double x) => 0 < Math.Abs(x);

            // For example, a resolution of 0.00001 gives a SigmaWx of about 0.00000289.
            void setVoltageResolution() { resolution = Math.Pow(10, -5); };

            bool matchesVoltage(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The three impedance bands do not overlap, so their order does not matter. For
            // example, 0.5 gives error 0.01 with resolution 0.000001, 2 gives 0.02 with resolution
            // 0.00001, and 10 gives 0.02 with resolution 1. A reading of 0 matches none of them,
            // so First throws.
            bool isImpedanceHigh(double x) => Math.Abs(x) >= 4.9999999;

            void setImpedanceHighRange() { error = measurmentValue * 0.2 / 100; resolution = 1; };

            bool isImpedanceLow(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 0.9999999;

            void setImpedanceLowRange() { error = measurmentValue * 2 / 100; resolution = Math.Pow(10, -6); };

            bool isImpedanceMedium(double x) => 0.9999999 <= Math.Abs(x) && Math.Abs(x) < 4.9999999;

            void setImpedanceMediumRange() { error = measurmentValue * 1 / 100; resolution = Math.Pow(10, -5); };

            bool matchesImpedance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // This covers derived resistances from about 2 Ω up to 9.99 Ω and is checked before
            // the high and low entries.
            bool isLoopResistanceMedium(double x) => 1.9999999 <= Math.Abs(x) && Math.Abs(x) < 9.99;
            // For example, 50 A gives a derived resistance of about 4.6, so resolution becomes
            // 0.1.
            void setLoopResistanceMediumRange() { resolution = Math.Pow(10, -1); };

            // This sets only the error, so for derived resistances of 9.99 Ω or more the
            // resolution is left NaN until the current table runs. For example, 10 A gives 23 Ω.
            bool isLoopResistanceHigh(double x) => 1.9999999 <= Math.Abs(x);
            // Every entry in the current table sets error to 1 % of the reading, so this error is
            // always replaced. The current table never sets resolution, so for example 10 A
            // returns an error of 0.1 with resolution NaN and SigmaWx NaN.
            void setLoopResistanceHighRange() { error = measurmentValue * 2 / 100; ; };

            // Because this entry is listed after the medium band, only resistances below 1.9999999
            // reach it, which means currents above about 115 A. For example, 500 A gives about
            // 0.46 and resolution 0.01.
            bool isLoopResistanceLow(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 9.99;
            void setLoopResistanceLowRange() { resolution = Math.Pow(10, -2); ; };

            bool matchesLoopResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(calculatedResistance);

            // Readings of 9.99 A or less in size match no current band, so First throws after the
            // resistance table has already run.
            bool isCurrentBelow100(double x) => Math.Abs(x) > 9.99 && x < 99.9;
            void setErrorForCurrentBelow100() { error = measurmentValue * 1 / 100; };

            bool isCurrentBelow1000(double x) => 99.9 <= Math.Abs(x) && Math.Abs(x) < 999;
            void setErrorForCurrentBelow1000() { error = measurmentValue * 1 / 100; };

            bool isCurrentBelow2000(double x) => 999 <= Math.Abs(x) && Math.Abs(x) < 1999.9;
            void setErrorForCurrentBelow2000() { error = measurmentValue * 1 / 100; };

            bool isCurrentBelow10000(double x) => 1999.9 <= Math.Abs(x) && Math.Abs(x) < 9999;
            void setErrorForCurrentBelow10000() { error = measurmentValue * 1 / 100; };

            bool isCurrentAtLeast10000(double x) => 9999 <= Math.Abs(x);
            void setErrorForCurrentAbove10000() { error = measurmentValue * 1 / 100; };

            bool matchesCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();

            switch (measurementFunction)
            {

                case MeasurementFunction.MeasureVoltageAc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isVoltageInRange, setVoltageResolution },
                    }.First(matchesVoltage).Value.Invoke();
                    break;

                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isImpedanceHigh, setImpedanceHighRange },
                    { isImpedanceLow, setImpedanceLowRange },
                    { isImpedanceMedium, setImpedanceMediumRange },
                    }.First(matchesImpedance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                    // For example, 50 A gives about 4.6 with resolution 0.1, and the current table
                    // then sets error to 0.5. That gives a SigmaWx of about 0.0289 and a SigmaWw
                    // of about 0.289.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLoopResistanceMedium, setLoopResistanceMediumRange },
                    { isLoopResistanceHigh, setLoopResistanceHighRange },
                    { isLoopResistanceLow, setLoopResistanceLowRange },

                    }.First(matchesLoopResistance).Value.Invoke();
                    // This table runs second, so its 1 % error is the one that is returned.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isCurrentBelow100, setErrorForCurrentBelow100 },
                    { isCurrentBelow1000, setErrorForCurrentBelow1000 },
                    { isCurrentBelow2000, setErrorForCurrentBelow2000 },
                    { isCurrentBelow10000, setErrorForCurrentBelow10000 },
                    { isCurrentAtLeast10000, setErrorForCurrentAbove10000 },
                    }.First(matchesCurrent).Value.Invoke();
                    break;
                default:
                    throw new NotImplementedException();
            }

            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurementResult.SigmaWx = double.NaN;

            }
            else
            {
                uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }

            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.Range = range;
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;

            return uncertaintyOfMeasurementResult;
        }

        /// <summary>
        /// Covers the MZC320S functions named in the switch; any other function throws
        /// NotImplementedException. The short-circuit cases here handle a zero reading explicitly
        /// and return NaN components, while other functions throw when a reading of zero matches no
        /// band.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMZC320S(double measurmentValue, MeasurementFunction measurementFunction)
        {
            double resolution = double.NaN;
            double error = double.NaN;
            double range = double.NaN;
            double calculatedResistance = double.NaN;

            // AC and DC voltage share this band. For example, 230 V gives error 3.45 + 0.05 = 3.5
            // with resolution 0.01, so SigmaWw is about 2.02. A reading of 0 V throws.
            bool isVoltageInRange(double x) => 0 < Math.Abs(x);
            void setVoltageRange() { error = Math.Abs(measurmentValue) * 1.5 / 100 + 0.05; resolution = 0.01; };
            bool matchesVoltage(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            bool isFrequencyPositive(double x) => x > 0;
            // The frequency error is a fixed 0.15 whatever the reading. A zero or negative
            // frequency throws.
            void setFrequencyRange() { error = 0.15; resolution = 0.001; };
            bool matchesFrequency(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // For example, 0.5 gives error 0.025 + 0.02 = 0.045 with resolution 1.
            bool isImpedanceBelow10(double x) => Math.Abs(x) < 10;
            void setImpedanceLowRange() { error = measurmentValue * 5 / 100 + 0.02; resolution = 1; };

            bool isImpedanceAtLeast10(double x) => 10 <= Math.Abs(x);
            // Only resolution is set here, so impedances of 10 or more return a NaN error and
            // SigmaWw NaN.
            void setImpedanceHighRange() { resolution = 0.1; };

            bool matchesImpedance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The resistance is 230 divided by the current, so this low band covers currents above
            // about 23 A.
            bool isLnLoopResistanceLow(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 9.99;
            void setLnLoopResolution() { resolution = Math.Pow(10, -2); ; };
            bool isLnLoopResistanceHigh(double x) => 9.99 <= Math.Abs(x);
            void setLnLoopError() { error = measurmentValue * 2 / 100; ; };
            bool matchesLnLoopResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(calculatedResistance);

            // The current table runs second. Its bands from 9.99 A upward set both values and so
            // replace whatever the resistance table chose, while this lowest band changes only the
            // error. For example, 5 A gives 46, error 0.1 and then 0.25, with resolution left NaN;
            // 500 A gives resolution 0.01 and then 0.1, with error 15.
            bool isLnCurrentBelow10(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 9.99;
            void setLnCurrentBelow10() { error = measurmentValue * 5 / 100; ; };

            bool isLnCurrentBelow100(double x) => 9.99 <= Math.Abs(x) && Math.Abs(x) < 99.99;
            void setLnCurrentBelow100() { resolution = Math.Pow(10, -1); error = Math.Abs(measurmentValue) * 5 / 100; };

            bool isLnCurrentBelow1000(double x) => 99.99 <= Math.Abs(x) && Math.Abs(x) < 999.99;
            void setLnCurrentBelow1000() { resolution = Math.Pow(10, -1); error = Math.Abs(measurmentValue) * 3 / 100; };

            bool isLnCurrentBelow10000(double x) => 999.99 <= Math.Abs(x) && Math.Abs(x) < 9999.9;
            void setLnCurrentBelow10000() { resolution = 1; error = Math.Abs(measurmentValue) * 2 / 100; };

            bool isLnCurrentAboveRange(double x) => 9999.9 <= Math.Abs(x);
            void clearLnCurrentAboveRange() { error = double.NaN; resolution = double.NaN; };

            // A reading of 0 A yields an infinite resistance, which the high resistance band
            // accepts. This entry then resets both values to NaN, so the call returns NaN
            // components instead of throwing.
            bool isLnCurrentZero(double x) => x == 0;
            void clearLnCurrentZero() { error = double.NaN; resolution = double.NaN; };

            bool matchesLnCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // The resistance is 400 divided by the current, so this band covers currents above
            // about 40 A and gives resolution 0.1.
            bool isLlLoopResistanceLow(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 9.99;
            void setLlLoopResolution() { resolution = Math.Pow(10, -1); ; };
            bool isLlLoopResistanceHigh(double x) => 9.99 <= Math.Abs(x);
            void setLlLoopError() { error = Math.Abs(measurmentValue) * 5 / 100; ; };
            bool matchesLlLoopResistance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(calculatedResistance);

            // For example, 2000 A gives 0.2 and resolution 0.1, and the 999.99-to-9999.9 current
            // band then sets resolution 1 and error 60. At 5 A only the error is set (0.25), so
            // resolution stays NaN.
            bool isLlCurrentBelow10(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 9.99;
            void setLlCurrentBelow10() { error = Math.Abs(measurmentValue) * 5 / 100; };

            bool isLlCurrentBelow100(double x) => 9.99 <= Math.Abs(x) && Math.Abs(x) < 99.99;
            void setLlCurrentBelow100() { resolution = Math.Pow(10, -1); error = Math.Abs(measurmentValue) * 3 / 100; };

            bool isLlCurrentBelow1000(double x) => 99.99 <= Math.Abs(x) && Math.Abs(x) < 999.99;
            void setLlCurrentBelow1000() { resolution = Math.Pow(10, -1); error = Math.Abs(measurmentValue) * 3 / 100; };

            bool isLlCurrentBelow10000(double x) => 999.99 <= Math.Abs(x) && Math.Abs(x) < 9999.9;
            void setLlCurrentBelow10000() { error = Math.Abs(measurmentValue) * 3 / 100; resolution = 1; };

            bool isLlCurrentAboveRange(double x) => 9999.9 <= Math.Abs(x);
            void clearLlCurrentAboveRange() { error = double.NaN; resolution = double.NaN; };

            // Zero is handled exactly as in the line-to-neutral table.
            bool isLlCurrentZero(double x) => x == 0;
            void clearLlCurrentZero() { error = double.NaN; resolution = double.NaN; };

            bool matchesLlCurrent(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            // For example, 2 gives error 0.1 + 0.1 + 0.08 = 0.28 with resolution 1. Readings of
            // 200 or more return NaN for both, and a reading of 0 throws.
            bool isFourPoleImpedanceInRange(double x) => 0 < Math.Abs(x) && Math.Abs(x) < 200;
            void setFourPoleImpedanceRange() { error = Math.Abs(measurmentValue) * 5 / 100 + 0.1 + 0.08; resolution = 1; };
            bool isFourPoleImpedanceAboveRange(double x) => 200 <= Math.Abs(x);
            void clearFourPoleImpedanceRange() { error = double.NaN; resolution = double.NaN; };

            bool matchesFourPoleImpedance(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);
            // For example, 50 gives error 0.175 with resolution 0.1. Zero or negative readings
            // throw.
            bool isTouchVoltagePositive(double x) => x > 0;
            void setTouchVoltageRange() { resolution = Math.Pow(10, -1); error = measurmentValue * 0.35 / 100; };
            bool matchesTouchVoltage(KeyValuePair<Func<double, bool>, Action> pair) => pair.Key(measurmentValue);

            UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new UncertaintyOfMeasurementResult();

            switch (measurementFunction)
            {

                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isVoltageInRange, setVoltageRange },

                    }.First(matchesVoltage).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isFrequencyPositive, setFrequencyRange },

                    }.First(matchesFrequency).Value.Invoke();
                    break;

                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isImpedanceBelow10, setImpedanceLowRange },
                    { isImpedanceAtLeast10, setImpedanceHighRange },

                    }.First(matchesImpedance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                    // Division by a zero reading gives infinity rather than an exception, which
                    // the zero entry of the next table relies on.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLnLoopResistanceLow, setLnLoopResolution },
                    { isLnLoopResistanceHigh, setLnLoopError },

                    }.First(matchesLnLoopResistance).Value.Invoke();

                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLnCurrentBelow10, setLnCurrentBelow10 },
                    { isLnCurrentBelow100, setLnCurrentBelow100 },
                    { isLnCurrentBelow1000, setLnCurrentBelow1000 },
                    { isLnCurrentBelow10000, setLnCurrentBelow10000 },
                    { isLnCurrentAboveRange, clearLnCurrentAboveRange },
                    { isLnCurrentZero, clearLnCurrentZero },
                    }.First(matchesLnCurrent).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                    calculatedResistance = 400 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLlLoopResistanceLow, setLlLoopResolution },
                    { isLlLoopResistanceHigh, setLlLoopError },

                    }.First(matchesLlLoopResistance).Value.Invoke();

                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isLlCurrentBelow10, setLlCurrentBelow10 },
                    { isLlCurrentBelow100, setLlCurrentBelow100 },
                    { isLlCurrentBelow1000, setLlCurrentBelow1000 },
                    { isLlCurrentBelow10000, setLlCurrentBelow10000 },
                    { isLlCurrentAboveRange, clearLlCurrentAboveRange },
                    { isLlCurrentZero, clearLlCurrentZero },
                    }.First(matchesLlCurrent).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureImpedanceLoopLPE4P:
                case MeasurementFunction.MeasureImpedanceLoopLL4P:
                    // The four-pole line-to-earth and line-to-line functions share the same bands.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isFourPoleImpedanceInRange, setFourPoleImpedanceRange },
                    { isFourPoleImpedanceAboveRange, clearFourPoleImpedanceRange },

                    }.First(matchesFourPoleImpedance).Value.Invoke();
                    break;
                case MeasurementFunction.MeasureUstUt:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                    { isTouchVoltagePositive, setTouchVoltageRange },

                    }.First(matchesTouchVoltage).Value.Invoke();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The conversion matches the other methods: SigmaWx = resolution / (2√3) and SigmaWw =
            // error / √3, with NaN carried through.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurementResult.SigmaWx = double.NaN;

            }
            else
            {
                uncertaintyOfMeasurementResult.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }

            uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurementResult.Range = range;
            uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
            uncertaintyOfMeasurementResult.IntrinsicError = error;

            return uncertaintyOfMeasurementResult;
        }



    }
}
