/*
 * Maps a Calmet C101 output setting and its function to the range, resolution and intrinsic error
 * that apply there, then derives two standard uncertainty components from them. Each function case
 * builds a dictionary whose keys are band predicates and whose values are actions; First picks the
 * band that holds the value, and invoking its action writes range, resolution and error into the
 * method's locals through closures. After the switch those locals and the two derived sigmas are
 * copied into a new result. A value outside every band, or an unlisted function, throws before
 * anything is returned.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Предоставляет статический метод для расчета неопределенности измерений для приборов Calmet.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Рассчитывает результаты неопределенности измерений для приборов Calmet в соответствии с заданным значением измерения и функцией измерения.
        /// </summary>
        /// <param name="measurmentValue">Значение измерения.</param>
        /// <param name="measurementFunction">Функция измерения.</param>
        /// <returns>Результаты неопределенности измерений.</returns>
        public static UncertaintyOfMeasurementResult UncertaintyOfCalmetC101(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var uom = new UncertaintyOfMeasurementResult();
            // The NaN starting values only satisfy definite assignment: each successful path sets
            // all three locals in the chosen action, and each other path throws.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateVoltageAc:
                    // Bands are half-open (low, high], so 0.1 falls in the first band and
                    // 0.1000001 in the second; zero, negatives and values above 1000 match nothing
                    // and First throws InvalidOperationException. Example: 5 gives range 10,
                    // resolution 3e-3, error 0.003·5 + 0.2·0.003 = 0.0156.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0 && measurmentValue <= 0.1, () => { range = 0.1; resolution = 0.03e-3; error = 0.4 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue > 0.1 && measurmentValue <= 1, () => { range = 1.0; resolution = 0.3e-3; error = 0.4 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue > 1 && measurmentValue <= 10, () => { range = 10.0; resolution = 3e-3; error = 0.3 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 10 && measurmentValue <= 100, () => { range = 100.0; resolution = 30e-3; error = 0.4 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 100 && measurmentValue <= 1000, () => { range = 1000; resolution = 0.3; error = 0.4 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                // Each fixed-range case repeats one band of GenerateVoltageAc with the same
                // coefficients, so the result matches the auto-ranged case for a value in that
                // band, while any value outside it throws instead of moving to another range.
                case MeasurementFunction.GenerateVoltageAcRange100mV:
                    // The predicates ignore their parameter and read the captured measurmentValue,
                    // which is the same value First passes in.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0 && measurmentValue <= 0.1, () => { range = 0.1; resolution = 0.03e-3; error = 0.4 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateVoltageAcRange1V:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0.1 && measurmentValue <= 1, () => { range = 1.0; resolution = 0.3e-3; error = 0.4 / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateVoltageAcRange10V:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 1 && measurmentValue <= 10, () => { range = 10.0; resolution = 3e-3; error = 0.3 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateVoltageAcRange100V:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 10 && measurmentValue <= 100, () => { range = 100.0; resolution = 30e-3; error = 0.4 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateVoltageAcRange1000V:
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 100 && measurmentValue <= 1000, () => { range = 1000.0; resolution = 0.3; error = 0.4 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateVoltageDc:
                    // Only the first band is closed at both ends, [-0.1, 0.1], so small negative
                    // settings are accepted; anything below -0.1 matches no band. The reading
                    // enters the percentage term with its sign, so for -0.05 the error is
                    // 0.004·(-0.05) + 0.04·30e-6 = -0.0001988.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue >= -0.1 && measurmentValue <= 0.1, () => { range = 0.1; resolution = 30e-6; error = 0.4 / 100 * measurmentValue + 4.0 / 100 * resolution; } },
                        { _ => measurmentValue > 0.1 && measurmentValue <= 1, () => { range = 1.0; resolution = 300e-6; error = 0.4 / 100 * measurmentValue + 4.0 / 100 * resolution; } },
                        { _ => measurmentValue > 1 && measurmentValue <= 10, () => { range = 10.0; resolution = 3e-3; error = 0.3 / 100 * measurmentValue + 40.0 / 100 * resolution; } },
                        { _ => measurmentValue > 10 && measurmentValue <= 100, () => { range = 100.0; resolution = 3e-3; error = 0.4 / 100 * measurmentValue + 4.0 / 100 * resolution; } },
                        { _ => measurmentValue > 100 && measurmentValue <= 1000, () => { range = 1000; resolution = 30e-3; error = 0.4 / 100 * measurmentValue + 4.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateCurrentAc:
                    // Six bands from just above 0 up to 30e3; the percentage coefficient rises
                    // from 0.5 to 0.7 and then 1.2 in the top bands. Example: 0.5 gives range 2,
                    // resolution 30e-6, error 0.006·0.5 + 0.5·30e-6 = 0.003015.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0 && measurmentValue <= 2, () => { range = 2.0; resolution = 30e-6; error = 0.6  / 100 * measurmentValue + 50.0 / 100 * resolution; } },
                        { _ => measurmentValue > 2 && measurmentValue <= 12, () => { range = 12.0; resolution = 300e-6; error = 0.5  / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 12 && measurmentValue <= 120, () => { range = 120.0; resolution = 30e-3; error = 0.5  / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 120 && measurmentValue <= 1200, () => { range = 1200.0; resolution = 300e-3; error = 0.5  / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 1200 && measurmentValue <= 10e3, () => { range = 10e3; resolution = 3; error = 0.7  / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 10e3 && measurmentValue <= 30e3, () => { range = 30e3; resolution = 3; error = 1.2 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateCurrentDc:
                    // The bottom band is symmetric, [-2, 2]; values above 10e3 or below -2 match
                    // nothing and First throws.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue >= -2 && measurmentValue <= 2, () => { range = 2.0; resolution = 30e-6; error = 0.3 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                        { _ => measurmentValue > 2 && measurmentValue <= 12, () => { range = 12.0; resolution = 300e-6; error = 0.3 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue > 12 && measurmentValue <= 120, () => { range = 120.0; resolution = 30e-3; error = 0.3 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue > 120 && measurmentValue <= 1200, () => { range = 1200; resolution = 30e-3; error = 0.3 / 100 * measurmentValue + 5.0 / 100 * resolution; } },
                        { _ => measurmentValue > 1200 && measurmentValue <= 10e3, () => { range = 10e3; resolution = 300e-3; error = 0.4 / 100 * measurmentValue + 20.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                case MeasurementFunction.GenerateFrequency:
                    // Here the fixed term is added directly and equals the band's resolution
                    // rather than a fraction of it. Example: 1000 gives 0.0001·1000 + 0.01 = 0.11.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue > 0 && measurmentValue <= 60e3, () => { range = 60e3; resolution = 0.01; error = 0.01 / 100 * measurmentValue + 0.01; } },
                        { _ => measurmentValue > 60e3 && measurmentValue <= 300e3, () => { range = 300e3; resolution = 0.1; error = 0.3 / 100 * measurmentValue + 0.1; } },
                        { _ => measurmentValue > 300e3 && measurmentValue <= 700e3, () => { range = 700e3; resolution = 1; error = 1.7 / 100 * measurmentValue + 1; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                default:
                    // Any function not listed above, including all measuring functions, ends here,
                    // so callers must route only Calmet generate functions to this method.
                    throw new NotImplementedException();
            }

            // Treats the resolution as the full width of a uniform distribution: half-width
            // resolution/2 divided by √3. Example: 3e-3 gives about 8.66e-4.
            uom.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // The intrinsic error is halved; for 0.0156 this gives 0.0078. The Gwinstek method
            // divides by √3 instead, so sigmas from the two instruments are not computed the same
            // way.
            uom.SigmaWw = error / 2;
            uom.Range = range;
            uom.ResolutionOnRange = resolution;
            // The undivided error is kept beside the sigmas so the raw specification limit stays
            // available in the result.
            uom.IntrinsicError = error;

            return uom;
        }
    }
}
