/*
 * Computes the type-B uncertainty components of a single reading for two measuring instruments.
 * Each method finds the measurement range that holds the value, takes that range's resolution and
 * an error bound of the form "percent of reading plus a number of resolution steps", and turns
 * both into standard uncertainties. Both methods follow one pattern: for the chosen function,
 * predicates with rising upper bounds are mapped to actions in a dictionary, and the first
 * predicate that accepts the value runs its action. That action writes into locals captured by the
 * lambdas, which are then copied into an UncertaintyOfMeasurementResult. Unsupported functions
 * throw NotImplementedException, and a value at or above the top range bound makes the lookup
 * throw.
 */
namespace Telbetor.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telbetor.Devices.Measurements;
    using Telbetor.Devices.Measurments.Enums;

    /// <summary>
    /// Аппробационные испытания средства измерений параметров электробезопасности CMP3000
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Handles AC and DC voltage, hard-clamp AC and DC current, resistance, capacity and
        /// frequency for the CMP3000; any other function reaches the default branch and throws.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyCMP3000(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
            // Both locals are assigned only inside lambdas, which does not count as definite
            // assignment, so they need initial values. Every path that reaches the result either
            // ran one action or threw, so NaN is never returned.
            double intrinsicError = double.NaN;
            double resolutionOnRange = double.NaN;
            // Keys are the range predicates and values are the actions that fill the two locals.
            // Every lambda is a separate delegate, so each assignment adds a new entry. A fresh
            // dictionary is built on each call, so nothing is shared between calls.
            Dictionary<Func<double, bool>, Action> switchExpr = new Dictionary<Func<double, bool>, Action>();

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageAc:
                    // Comparisons are strict and entries are added from the smallest bound up.
                    // Picking the narrowest range relies on the dictionary being enumerated in the
                    // order entries were added. Example: 230 V fails x < 0.5, x < 5 and x < 50,
                    // then passes x < 500, so the 10 mV resolution is used.
                    switchExpr[x => { return x < 500e-3; }] = () =>
                    {
                        resolutionOnRange = 10e-6;
                        // Error bound is 1 % of reading plus 9 resolution steps; for 230 V on the
                        // 10 mV range this gives 2.3 + 0.09 = 2.39 V.
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5d; }] = () =>
                    {
                        resolutionOnRange = 100e-6;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 50d; }] = () =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 500d; }] = () =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 1000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    // First returns the earliest matching entry, and Value() runs its action. If
                    // no predicate holds, First throws InvalidOperationException; this happens for
                    // 1000 V and above, and for NaN, because every comparison with NaN is false.
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    // Taking the absolute value makes a negative DC reading choose its range by
                    // magnitude and give a positive bound. The lambdas capture the variable
                    // itself, so they see the new value. Example: -12 V becomes 12, falls in the x
                    // < 50 range, and gives 0.012 + 4 × 0.001 = 0.016 V.
                    measurmentValue = Math.Abs(measurmentValue);
                    switchExpr[x => { return x < 500e-3; }] = () =>
                    {
                        resolutionOnRange = 10e-6;
                        intrinsicError = ((measurmentValue * 0.1) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5d; }] = () =>
                    {
                        resolutionOnRange = 100e-6;
                        intrinsicError = ((measurmentValue * 0.1) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 50d; }] = () =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 0.1) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 500d; }] = () =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 0.1) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 1000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        // Only the top DC range uses 0.2 % plus 5 steps; 750 V gives 1.5 + 0.5 =
                        // 2.0 V.
                        intrinsicError = ((measurmentValue * 0.2) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                    measurmentValue = Math.Abs(measurmentValue);
                    // Both clamp DC ranges share the 0.1 A resolution and differ only in their
                    // coefficients. Example: 1500 A skips the first range and gives 42 + 0.8 =
                    // 42.8 A on the second.
                    switchExpr[x => { return x < 1000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 2.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 3000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 2.8) / 100) + 8 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                    // AC clamp current has a single range, so any reading below 3000 A uses it and
                    // 3000 A or more throws.
                    switchExpr[x => { return x < 3000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 2.8) / 100) + 8 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureResistance:
                    // Only the lowest resistance range uses 9 steps and the next four use 4.
                    // Example: 1000 Ω fails x < 400 and passes x < 4000, giving 10 + 0.4 = 10.4 Ω.
                    switchExpr[x => { return x < 400d; }] = () =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40000d; }] = () =>
                    {
                        resolutionOnRange = 1d;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400000d; }] = () =>
                    {
                        resolutionOnRange = 10d;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4000000d; }] = () =>
                    {
                        resolutionOnRange = 100d;
                        // Both of the highest resistance ranges raise the percentage and the step
                        // count; 10 MΩ falls in the x < 40000000 range and gives 300 000 + 10 000
                        // = 310 000 Ω.
                        intrinsicError = ((measurmentValue * 2.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40000000d; }] = () =>
                    {
                        resolutionOnRange = 1000d;
                        intrinsicError = ((measurmentValue * 3.0) / 100) + 10 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCapacity:
                    // Capacity is in farads, and only the first range uses 40 steps. Example: 1 µF
                    // passes x < 5e-6 and gives 3.5e-8 + 9 × 1e-10 = 3.59e-8 F.
                    switchExpr[x => { return x < 500e-9; }] = () =>
                    {
                        resolutionOnRange = 10e-12;
                        intrinsicError = ((measurmentValue * 3.5) / 100) + 40 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5e-6; }] = () =>
                    {
                        resolutionOnRange = 100e-12;
                        intrinsicError = ((measurmentValue * 3.5) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 50e-6; }] = () =>
                    {
                        resolutionOnRange = 1e-9;
                        intrinsicError = ((measurmentValue * 3.5) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 500e-6; }] = () =>
                    {
                        resolutionOnRange = 10e-9;
                        intrinsicError = ((measurmentValue * 3.5) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5e-3; }] = () =>
                    {
                        resolutionOnRange = 100e-9;
                        intrinsicError = ((measurmentValue * 5.0) / 100) + 9 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    // All frequency ranges use 0.3 % plus 2 steps, so the resolution is the only
                    // thing that differs. Because the comparison is strict, exactly 50 Hz goes to
                    // the 10 mHz range and gives 0.15 + 0.02 = 0.17 Hz.
                    switchExpr[x => { return x < 50d; }] = () =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 500d; }] = () =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5000d; }] = () =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 50000d; }] = () =>
                    {
                        resolutionOnRange = 1d;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 500000d; }] = () =>
                    {
                        resolutionOnRange = 10d;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 5000000d; }] = () =>
                    {
                        resolutionOnRange = 100d;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 50000000d; }] = () =>
                    {
                        resolutionOnRange = 1000d;
                        intrinsicError = ((measurmentValue * 0.3) / 100) + 2 * resolutionOnRange;
                    };
                    // A frequency of 50 MHz or more matches no predicate and throws.
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Treats the error bound as the half-width of a uniform distribution, dividing it by
            // √3. Example: 2.39 / 1.732 ≈ 1.380.
            result.SigmaWw = intrinsicError / Math.Sqrt(3);
            // Treats the resolution as the full width of a uniform distribution, so the half-width
            // is resolution / 2, divided by √3. Example: 0.01 / 3.464 ≈ 0.00289.
            result.SigmaWx = resolutionOnRange / (2 * Math.Sqrt(3));
            result.ResolutionOnRange = resolutionOnRange;
            result.IntrinsicError = intrinsicError;
            return result;
        }

        /// <summary>
        /// Расчёт суммарной стандартной неопределённости для СИ CMM11  (стр.21)
        /// </summary>
        /// <param name="measurmentValue">value measured</param>
        public static UncertaintyOfMeasurementResult UncertaintyCMM11(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Same procedure as the CMP3000 method, using the CMM11 tables for AC and DC current,
            // AC and DC voltage, resistance, capacity and frequency. Hard-clamp functions are not
            // listed here and throw.
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();
            double intrinsicError = double.NaN;
            double resolutionOnRange = double.NaN;

            Dictionary<Func<double, bool>, Action> switchExpr = new Dictionary<Func<double, bool>, Action>();

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    // Current is in amperes, with bounds from 400 µA to 10 A in ascending order;
                    // only the lowest AC range uses 2 % instead of 2.5 %.
                    switchExpr[x => { return x < 400e-6; }] =/*0-400мкА-100нА*/() =>
                    {
                        resolutionOnRange = 100e-9;
                        intrinsicError = ((measurmentValue * 2.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e-3; }] =/*0.4-4000мкА-1мкА*/() =>
                    {
                        resolutionOnRange = 1e-6;
                        intrinsicError = ((measurmentValue * 2.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40e-3; }] =/*0.4-40мА-10мкА*/() =>
                    {
                        resolutionOnRange = 10e-6;
                        intrinsicError = ((measurmentValue * 2.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400e-3; }] =/*0.4-400мА-100мкА*/() =>
                    {
                        resolutionOnRange = 100e-6;
                        intrinsicError = ((measurmentValue * 2.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 10d; }] =/*0.4-10А-10мА*/() =>
                    {
                        resolutionOnRange = 10e-3;
                        // Example: 1 A fails every bound below 10 and gives 0.03 + 7 × 0.01 = 0.1
                        // A.
                        intrinsicError = ((measurmentValue * 3.0) / 100) + 7 * resolutionOnRange;
                    };
                    // AC current of 10 A or more throws.
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCurrentDc:
                    // Example: -2 mA becomes 2e-3, which fails x < 400e-6 and passes x < 4e-3.
                    // That gives 3e-5 + 3 × 1e-6 = 3.3e-5 A.
                    measurmentValue = Math.Abs(measurmentValue);
                    switchExpr[x => { return x < 400e-6; }] =/*0-400мкА-100нА*/() =>
                    {
                        resolutionOnRange = 100e-9;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e-3; }] =/*0.4-4000мкА-1мкА*/() =>
                    {
                        resolutionOnRange = 1e-6;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40e-3; }] =/*0.4-40мА-10мкА*/() =>
                    {
                        resolutionOnRange = 10e-6;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400e-3; }] =/*0.4-400мА-100мкА*/() =>
                    {
                        resolutionOnRange = 100e-6;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 10d; }] =/*0.4-10А-10мА*/() =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 2.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageAc:
                    // AC voltage has no range below 4 V, so even a small reading uses the 1 mV
                    // resolution. Example: 230 V passes x < 400 and gives 2.3 + 0.5 = 2.8 V.
                    switchExpr[x => { return x < 4d; }] =/*0.4-4В-1мВ*/() =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40d; }] =/*0.4-40В-10мВ*/() =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400d; }] =/*0.4-400В-100мВ*/() =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 600d; }] =/*0.4-600В-1В*/() =>
                    {
                        resolutionOnRange = 1d;
                        intrinsicError = ((measurmentValue * 1.2) / 100) + 5 * resolutionOnRange;
                    };
                    // AC voltage of 600 V or more throws.
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureVoltageDc:
                    measurmentValue = Math.Abs(measurmentValue);
                    // Only DC voltage has a 400 mV range, and it uses 8 steps while the higher
                    // ranges use 3. Example: 0.2 V gives 0.002 + 0.0008 = 0.0028 V.
                    switchExpr[x => { return x < 400e-3; }] =/*0-400мВ-0,1мВ*/() =>
                    {
                        resolutionOnRange = 100e-6;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 8 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4d; }] =/*0.4-4В-1мВ*/() =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40d; }] =/*0.4-40В-10мВ*/() =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400d; }] =/*0.4-400В-100мВ*/() =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 600d; }] =/*0.4-600В-1В*/() =>
                    {
                        resolutionOnRange = 1;
                        intrinsicError = ((measurmentValue * 1.2) / 100) + 3 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureResistance:
                    // Example: 10 kΩ fails x < 400 and x < 4e3 and passes x < 40e3, giving 150 +
                    // 50 = 200 Ω.
                    switchExpr[x => { return x < 400d; }] =/*0.4-400Ом-100мОм*/() =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 4 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e3; }] =/*0.4-4кОМ-1Ом*/() =>
                    {
                        resolutionOnRange = 1;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40e3; }] =/*0.4-40кОм-10Ом*/() =>
                    {
                        resolutionOnRange = 10;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400e3; }] =/*0.4-400кОм-100Ом*/() =>
                    {
                        resolutionOnRange = 100;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e6; }] =/*0.4-4МОм-1кОм*/() =>
                    {
                        resolutionOnRange = 1e3;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40e6; }] =/*0.4-40МОм-10кОм*/() =>
                    {
                        resolutionOnRange = 10e3;
                        intrinsicError = ((measurmentValue * 1.5) / 100) + 5 * resolutionOnRange;
                    };
                    // Resistance of 40 MΩ or more throws.
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureCapacity:
                    // Only the lowest capacity range uses 35 steps. Example: 100 nF passes x <
                    // 400e-9 and gives 3e-9 + 5 × 1e-10 = 3.5e-9 F.
                    switchExpr[x => { return x < 40e-9; }] =/*от 0 до 40нФ*/() =>
                    {
                        resolutionOnRange = 10e-12;
                        intrinsicError = ((measurmentValue * 5.0) / 100) + 35 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400e-9; }] =/*от 40нФ-400нФ*/() =>
                    {
                        resolutionOnRange = 100e-12;
                        intrinsicError = ((measurmentValue * 3.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e-6; }] =/*400нФ-4мкФ*/() =>
                    {
                        resolutionOnRange = 1e-9;
                        intrinsicError = ((measurmentValue * 3.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 40e-6; }] =/*4мкФ-40мкФ*/() =>
                    {
                        resolutionOnRange = 10e-9;
                        intrinsicError = ((measurmentValue * 3.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 400e-6; }] =/*40мкФ-400мкФ*/() =>
                    {
                        resolutionOnRange = 100e-9;
                        intrinsicError = ((measurmentValue * 4.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 4e-3; }] =/*400мкФ-4мФ*/() =>
                    {
                        resolutionOnRange = 1e-6;
                        intrinsicError = ((measurmentValue * 5.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                case MeasurementFunction.MeasureFrequency:
                    // Frequency bounds sit at the display maxima such as 9.999 and 99.99, so a
                    // value from 9.999 up to just under 10 takes the second range. Example: 50 Hz
                    // gives 0.5 + 0.05 = 0.55 Hz. Values of 99990 Hz or more throw.
                    switchExpr[x => { return x < 9.999; }] =/*0-9,999Гц-0,001Гц*/() =>
                    {
                        resolutionOnRange = 1e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 99.99; }] =/*10-99,99Гц-0,01Гц*/() =>
                    {
                        resolutionOnRange = 10e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 999.9; }] =/*100-999,9Гц-0,1Гц*/() =>
                    {
                        resolutionOnRange = 100e-3;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 9999; }] =/*1-9,999кГц-1Гц*/() =>
                    {
                        resolutionOnRange = 1;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr[x => { return x < 99990; }] =/*10-99,99кГц-10Гц*/() =>
                    {
                        resolutionOnRange = 10;
                        intrinsicError = ((measurmentValue * 1.0) / 100) + 5 * resolutionOnRange;
                    };
                    switchExpr.First(sw => sw.Key(measurmentValue)).Value();
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Same conversion as for the CMP3000. Example: a 0.1 A bound and 0.01 A resolution
            // give σ ≈ 0.0577 and ≈ 0.00289.
            result.SigmaWw = intrinsicError / Math.Sqrt(3);
            result.SigmaWx = resolutionOnRange / (2 * Math.Sqrt(3));
            result.ResolutionOnRange = resolutionOnRange;
            result.IntrinsicError = intrinsicError;
            return result;
        }
    }
}
