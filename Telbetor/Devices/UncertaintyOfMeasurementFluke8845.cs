/*
 * Maps a reading and a MeasurementFunction to the meter's range, resolution and intrinsic error,
 * then derives the two standard-uncertainty parts from them. The switch picks a table of range
 * predicates for the function. First() runs the action of the matching bracket, and that action
 * writes the captured locals error, resolution and range. For AC current, AC voltage and
 * frequency, a percentage surcharge is then added. Only after that are the result fields filled.
 * An unsupported function throws NotImplementedException, and a value that no bracket accepts
 * throws InvalidOperationException from First().
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Предоставляет параметры и методы для расчета результатов неопределенности измерений для приборов Fluke.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Рассчитывает результаты неопределенности измерений для приборов Fluke в соответствии с заданным значением измерения и функцией измерения.
        /// </summary>
        /// <param name="measurmentValue">Значение измерения.</param>
        /// <param name="measurementFunction">Функция измерения.</param>
        /// <returns>Результаты неопределенности измерений.</returns>
        public static UncertaintyOfMeasurementResult UncertaintyFluke8845(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The result object is filled only after the switch succeeds, so a throw inside the
            // switch never returns a partly filled result.
            var uom = new UncertaintyOfMeasurementResult();
            // The bracket lambdas capture these locals, so calling Value() inside the switch
            // updates them here. Every action sets all three.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            // Within each table the brackets are disjoint, so at most one predicate matches and
            // the order of the entries does not change the result. A NaN reading fails every
            // comparison and throws.
            switch (measurementFunction)
            {
                // Brackets here are closed below and open above, so 0.2 selects the 2 range. The
                // first bracket has no lower bound, which lets zero and negative values fall into
                // the lowest range; a DC voltage is taken by its magnitude first.
                case MeasurementFunction.MeasureCurrentAc:
                    // Only MeasureVoltageDc takes the magnitude, so a negative current lands in
                    // the 200e-3 bracket and its percentage term is negative. The bracket at 20e3
                    // and above keeps range 20e3 but uses 30 % of the resolution instead of 20 %.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 0.2, () => { range = 200e-3; resolution = 10e-9; error = 0.35 / 100 * measurmentValue + 100 / 100 * resolution; } },
                        { _ => measurmentValue >= 0.2 && measurmentValue < 2, () => { range = 2.0; resolution = 100e-9; error = 0.2 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2 && measurmentValue < 20, () => { range = 20.0; resolution = 1e-6; error = 0.2 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20 && measurmentValue < 200, () => { range = 200.0; resolution = 10e-6; error = 0.2 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200 & measurmentValue < 2e3, () => { range = 2e3; resolution = 100e-6; error = 0.35 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2e3 && measurmentValue < 20e3, () => { range = 20e3; resolution = 1e-3; error = 1.0 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20e3, () => { range = 20e3; resolution = 1e-3; error = 1.0 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    // An extra 0.55 % of the value is added after the bracket error, so the
                    // bracket actions must run first. For 1 A the error is 0.002 + 0.5*100e-9 +
                    // 0.0055.
                    var e = 0.55 / 100 * measurmentValue;
                    // The surcharge uses the same signed value as the bracket, so a negative
                    // reading also gets a negative surcharge.
                    error += e;

                    break;

                // DC current has no surcharge. For 0.1 A the error is 0.002*0.1 + 0.35*10e-9 =
                // 0.0002000035.
                case MeasurementFunction.MeasureCurrentDc:
                    // The two top brackets use the same formula, so any value from 2e3 upward gets
                    // range 20e3 and resolution 1e-3.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 0.2, () => { range = 200e-3; resolution = 10e-9; error = 0.2 / 100 * measurmentValue + 35.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 0.2 && measurmentValue < 2, () => { range = 2.0; resolution = 100e-9; error = 0.15 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2 && measurmentValue < 20, () => { range = 20.0; resolution = 1e-6; error = 0.15 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20 && measurmentValue < 200, () => { range = 200.0; resolution = 10e-6; error = 0.2 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200 & measurmentValue < 2e3, () => { range = 2e3; resolution = 100e-6; error = 0.2 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2e3 && measurmentValue < 20e3, () => { range = 20e3; resolution = 1e-3; error = 0.3 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20e3, () => { range = 20e3; resolution = 1e-3; error = 0.3 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    break;

                case MeasurementFunction.MeasureVoltageAc:
                    // Values of 200 and above get range 750. For 1 V the bracket error is 0.002*1
                    // + 0.5*100e-6 = 0.00205, and the surcharge below raises it to 0.00755.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 200e-3, () => { range = 200e-3; resolution = 10e-6; error = 0.35 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200e-3 && measurmentValue < 2, () => { range = 2.0; resolution = 100e-6; error = 0.2 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2 && measurmentValue < 20, () => { range = 20.0; resolution = 1e-3; error = 0.2 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20 && measurmentValue < 200, () => { range = 200.0; resolution = 10e-3; error = 0.2 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200, () => { range = 750; resolution = 100e-3; error = 0.35 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    // The same 0.55 % surcharge as for AC current is applied to the AC voltage
                    // error.
                    var e1 = 0.55 / 100 * measurmentValue;
                    error += e1;

                    break;

                case MeasurementFunction.MeasureVoltageDc:
                    // The parameter is overwritten before the table is built, and the lambdas
                    // capture this same variable, so each predicate and action sees the magnitude.
                    // For -5 V this gives range 20 and error 0.0004*5 + 0.05*1e-3 = 0.00205.
                    measurmentValue = Math.Abs(measurmentValue);
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 200e-3, () => { range = 200e-3; resolution = 10e-6; error = 0.1 / 100 * measurmentValue + 35.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200e-3 && measurmentValue < 2, () => { range = 2.0; resolution = 100e-6; error = 0.05 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2 && measurmentValue < 20, () => { range = 20.0; resolution = 1e-3; error = 0.04 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20 && measurmentValue < 200, () => { range = 200.0; resolution = 10e-3; error = 0.05 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200, () => { range = 1000.0; resolution = 100e-3; error = 0.04 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    break;

                // Frequency is the only Fluke case with a lower bound, so zero or a negative
                // frequency throws in First().
                case MeasurementFunction.MeasureFrequency:
                    // Values of 200e3 and above get range 750e3 and resolution 100, which adds 50
                    // to the error before the surcharge.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0 && measurmentValue < 2e3, () => { range = 2e3; resolution = 10e-3; error = 0.01 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2e3 && measurmentValue < 20e3, () => { range = 20e3; resolution = 100e-3; error = 0.01 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20e3 && measurmentValue < 200e3, () => { range = 200e3; resolution = 1; error = 0.01 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200e3, () => { range = 750e3; resolution = 100; error = 0.01 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    // Frequency also gets the extra 0.55 %. For 1e3 Hz this adds 5.5 on top of 0.1
                    // + 0.005.
                    var e2 = 0.55 / 100 * measurmentValue;
                    error += e2;
                    break;

                // Resistance has no open-ended top bracket, so values of 200e6 and above throw.
                case MeasurementFunction.MeasureResistance:
                    // Zero and negative resistances fall into the 200 bracket. For 1e3 Ω the error
                    // is 0.0005*1e3 + 0.2*1e-3 = 0.5002.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 200, () => { range = 200.0; resolution = 100e-6; error = 0.08 / 100 * measurmentValue + 35.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200 && measurmentValue < 2e3, () => { range = 2e3; resolution = 1e-3; error = 0.05 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2e3 && measurmentValue < 20e3, () => { range = 20e3; resolution = 10e-3; error = 0.05 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20e3 && measurmentValue < 200e3, () => { range = 200e3; resolution = 100e-3; error = 0.05 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 200e3 && measurmentValue < 2e6, () => { range = 2e6; resolution = 1; error = 0.1 / 100 * measurmentValue + 15.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 2e6 && measurmentValue < 20e6, () => { range = 20e6; resolution = 10; error = 0.8 / 100 * measurmentValue + 15.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 20e6 && measurmentValue < 200e6, () => { range = 200e6; resolution = 100; error = 8.0 / 100 * measurmentValue + 35.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                default:
                    // Functions with no case here, such as the generate functions, end here before
                    // any result field is set.
                    throw new NotImplementedException();
            }

            // The resolution part is divided by 2*sqrt(3) as for the other devices.
            uom.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // Here the error is treated as the half-width of an even spread, so it is divided by
            // sqrt(3).
            uom.SigmaWw = error / Math.Sqrt(3);
            // The sigma values above use the final error, including any surcharge. For 1 V AC this
            // is 0.00755/sqrt(3) ≈ 0.00436. Range and resolution are copied as the bracket set
            // them.
            uom.Range = range;
            uom.ResolutionOnRange = resolution;
            // IntrinsicError holds the total error, surcharge included, not the bracket formula
            // alone.
            uom.IntrinsicError = error;

            return uom;
        }
    }
}
