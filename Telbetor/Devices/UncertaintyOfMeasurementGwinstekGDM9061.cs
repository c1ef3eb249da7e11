/*
 * Maps a Gwinstek GDM-9061 reading and its measuring function to the range, resolution and
 * intrinsic error that apply there, then derives two standard uncertainty components. As with the
 * Calmet method, each case builds a dictionary of band predicates to actions, First selects the
 * band holding the value, and invoking its action writes range, resolution and error into the
 * locals through closures. Current and AC voltage cases then add further terms to that error
 * before the shared tail fills the result. Band edges sit at 0.9 of each range, so a reading of
 * 1.8 already moves to the 20 range.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Предоставляет параметры и методы для расчета результатов неопределенности измерений для приборов Gwinstek.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Рассчитывает результаты неопределенности измерений для приборов Gwinstek в соответствии с заданным значением измерения и функцией измерения.
        /// </summary>
        /// <param name="measurmentValue">Значение измерения.</param>
        /// <param name="measurementFunction">Функция измерения.</param>
        /// <returns>Результаты неопределенности измерений.</returns>
        public static UncertaintyOfMeasurementResult UncertaintyGwinstekGDM9061(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var uom = new UncertaintyOfMeasurementResult();
            // The NaN starting values only satisfy definite assignment; each returning path
            // overwrites all three in the selected action.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureCurrentAc:
                    // The lowest band has no lower limit, so zero and negative readings land
                    // there, and the top band has no upper limit and repeats the 20e3 range and
                    // coefficients of the band below. Example: 1.0 gives range 2, resolution
                    // 100e-9, error 0.012·1 + 0.3·1e-7 = 0.01200003.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 180e-3, () => { range = 200e-3; resolution = 10e-9; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180e-3 && measurmentValue < 1.8, () => { range = 2.0; resolution = 100e-9; error = 1.2 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8 && measurmentValue < 18, () => { range = 20.0; resolution = 1e-6; error = 1.0 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18 && measurmentValue < 180, () => { range = 200.0; resolution = 10e-6;  error = 1.0 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180 && measurmentValue < 1.8e3, () => { range = 2e3; resolution = 100e-6; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8e3 && measurmentValue < 18e3, () => { range = 20e3; resolution = 1e-3; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18e3, () => { range = 20e3; resolution = 1e-3; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    var e = measurmentValue > 0.0 * range && measurmentValue < 0.0 * range && measurmentValue < 10e-6 ? 1e-3 * range : 0.0;
                    // An extra 0.06 % of the reading is added on top of the table error; for 1.0
                    // that is 0.0006, giving a total of 0.01260003.
                    var en = 0.06 / 100 * measurmentValue;
                    error += e + en;

                    break;

                case MeasurementFunction.MeasureCurrentDc:
                    // Unlike the AC current case there is no open top band: readings of 18e3 or
                    // more match nothing and First throws InvalidOperationException. The lowest
                    // band is closed at 180e-3, so exactly 180e-3 stays on the 200e-3 range.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue <= 180e-3, () => { range = 200e-3; resolution = 10e-9; error = 0.2 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue > 180e-3 && measurmentValue < 1.8, () => { range = 2.0; resolution = 100e-9; error = 0.10 / 100 * measurmentValue + 24.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8 && measurmentValue < 18, () => { range = 20.0; resolution = 1e-6; error = 0.08 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18 && measurmentValue < 180, () => { range = 200.0; resolution = 10e-6; error = 0.08 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180 && measurmentValue < 1.8e3, () => { range = 2e3; resolution = 100e-6; error = 0.10 / 100 * measurmentValue + 24.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8e3 && measurmentValue < 18e3, () => { range = 20e3; resolution = 1e-3; error = 0.175 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    break;

                case MeasurementFunction.MeasureVoltageAc:
                    // The top band is open-ended and reports range 700 for every reading of 180 or
                    // more.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 180e-3, () => { range = 200e-3; resolution = 10e-6; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180e-3 && measurmentValue < 1.8, () => { range = 2.0; resolution = 100e-6; error = 1.2 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8 && measurmentValue < 18, () => { range = 20.0; resolution = 1e-3; error = 1e-2 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18 && measurmentValue < 180, () => { range = 200.0; resolution = 10e-3; error = 1.2 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180, () => { range = 700.0; resolution = 100e-3; error = 2.1 / 100 * measurmentValue + 30.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    // As for AC current, 0.06 % of the reading is added to the table error after
                    // the band is chosen.
                    var e1 = 0.06 / 100 * measurmentValue;
                    var en1 = measurmentValue > 0.0 * range && measurmentValue < 0.0 * range ? 1e-3 * range : 0.0;
                    error += e1 + en1;

                    break;

                case MeasurementFunction.MeasureVoltageDc:
                    // Example: 10 falls in [1.8, 18), giving range 20, resolution 1e-3, error
                    // 0.0008·10 + 0.1·0.001 = 0.0081. Readings of 180 or more all report range
                    // 1000.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 180e-3, () => { range = 200e-3; resolution = 10e-6; error = 0.2 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180e-3 && measurmentValue < 1.8, () => { range = 2.0; resolution = 100e-6; error = 0.10 / 100 * measurmentValue + 24.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8 && measurmentValue < 18, () => { range = 20.0; resolution = 1e-3; error = 0.08 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18 && measurmentValue < 180, () => { range = 200.0; resolution = 10e-3; error = 0.10 / 100 * measurmentValue + 24.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180, () => { range = 1000.0; resolution = 100e-3; error = 0.175 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    break;

                case MeasurementFunction.MeasureFrequency:
                    // All bands share the same 0.15 % and 10 % of resolution coefficients; the top
                    // band repeats the 200e3 range for any higher reading. Example: 50 gives range
                    // 2e3, resolution 0.01, error 0.075 + 0.001 = 0.076.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 1.8e3, () => { range = 2e3; resolution = 10e-3; error = 0.15 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8e3 && measurmentValue < 18e3, () => { range = 20e3; resolution = 100e-3; error = 0.15 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18e3 && measurmentValue < 180e3, () => { range = 200e3; resolution = 1; error = 0.15 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180e3, () => { range = 200e3; resolution = 1; error = 0.15 / 100 * measurmentValue + 10.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();

                    break;

                case MeasurementFunction.MeasureResistance:
                    // Example: 1000 falls in [180, 1.8e3), giving range 2e3, resolution 0.1, error
                    // 0.002·1000 + 0.16·0.1 = 2.016. The top band, from 18e6 up, switches to 0.8 %
                    // and 24 % of resolution.
                    new Dictionary<Func<double, bool>, Action>()
                    {
                        { _ => measurmentValue < 180, () => { range = 200.0; resolution = 10e-3; error = 0.2 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180 && measurmentValue < 1.8e3, () => { range = 2e3; resolution = 100e-3; error = 0.2 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8e3 && measurmentValue < 18e3, () => { range = 20e3; resolution = 1; error = 0.2 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18e3 && measurmentValue < 180e3, () => { range = 200e3; resolution = 10; error = 0.2 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 180e3 && measurmentValue < 1.8e6, () => { range = 2e6; resolution = 100; error = 0.3 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 1.8e6 && measurmentValue < 18e6, () => { range = 20e6; resolution = 1000; error = 0.3 / 100 * measurmentValue + 16.0 / 100 * resolution; } },
                        { _ => measurmentValue >= 18e6, () => { range = 200e6; resolution = 10000; error = 0.8 / 100 * measurmentValue + 24.0 / 100 * resolution; } },
                    }.First(kv => kv.Key(measurmentValue)).Value();
                    break;

                default:
                    // Any function not listed above, including all generating functions, throws
                    // here, so only Gwinstek measuring functions may be passed.
                    throw new NotImplementedException();
            }

            // The resolution is taken as the full width of a uniform distribution; for resolution
            // 0.1 this gives 0.1/3.4641 ≈ 0.02887.
            uom.SigmaWx = resolution / (2 * Math.Sqrt(3));
            // Divides by √3, the standard deviation of a uniform distribution with half-width
            // equal to the error; for 2.016 this gives about 1.1639, unlike the Calmet method,
            // which divides by 2.
            uom.SigmaWw = error / Math.Sqrt(3);
            uom.Range = range;
            uom.ResolutionOnRange = resolution;
            uom.IntrinsicError = error;

            return uom;
        }
    }
}
