using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telbetor.Devices
{
    /// <summary>
    /// Перфиксы SI: https://neerc.ifmo.ru/wiki/index.php?title=%D0%9F%D1%80%D0%B5%D1%84%D0%B8%D0%BA%D1%81%D1%8B_SI
    /// G. Т. Гига Giga (109) 1000000000
    /// M. Мега Mega (106) 1000000
    /// k K кило kilo (103) 1000
    /// d Д деци deci (10-1) 0.1
    /// c С санти centi (10-2 ) 0.01
    /// m М милли milli (10-3) 0.001
    /// μ мк микро micro (10-6) 0.000001
    /// n Н нано nano (10-9) 0.000000001
    /// p П пико pico (10-12) 0.000000000001
    /// f Ф фемто femto (10-15) 0.000000000000001
    /// a А атто atto (10-18) 0.000000000000000001
    /// f . фемто femto (10-15) 0.000000000000001
    /// z З зепто zepto (10-21) 0.000000000000000000001
    /// y . иокто yocto (10-24) 0.000000000000000000000001
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Вычислить неопределённость измерения прибора Азарон (Дэкада)
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyAzp3HVDecade(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // The result is filled only after one range entry has run, so the error and resolution
            // are always taken from the same range.
            var result = new UncertaintyOfMeasurementResult();

            // These start as NaN and are overwritten by the matching range entry. If no entry
            // runs, the method throws before they are read, so NaN never reaches the result.
            var StandardUncertaintyOfIntrinsicError = double.NaN;
            var StandardUncertaintyResolutionSwitch = double.NaN;
            var ResolutionOnRange = double.NaN;
            var IntrinsicError = double.NaN;


            // Only resistance generation is covered. Any other function throws
            // NotImplementedException.
            if (measurementFunction == MeasurementFunction.GenerateResistance)
            {
                // Генератор
                new Dictionary<Func<double, bool>, Action>
               {
                    {
                        // The ranges are tried in the order written and the first true predicate
                        // wins. This relies on the dictionary listing entries in the order they
                        // were added. A reading below 1e8 would also satisfy the second predicate,
                        // so reordering the entries changes the result. Negative and zero readings
                        // fall into this first range.
                        x => x < 100000000,
                        () =>
                        {
                            // The error is 1.5 % of the reading. For example, 5e7 gives 750000.
                            IntrinsicError = measurmentValue * 1.5 / 100.0 ;
                            ResolutionOnRange = 0.1;
                        }
                    },
                    {
                        // Readings at or above 1e11, and NaN, match no predicate. First() then
                        // throws InvalidOperationException.
                        x => x < 100000000000,
                        () =>
                        {
                            IntrinsicError = measurmentValue * 1.0 / 100.0 ;
                            ResolutionOnRange = 0.1;
                        }
                    },
               }.Where(sw => sw.Key.Invoke(measurmentValue)).First().Value.Invoke();


            }
            else
            {
                throw new NotImplementedException();
            }

            {
                // The intrinsic error is treated as the half-width of a rectangular distribution,
                // so it is divided by √3. For example, 750000 / 1.732 ≈ 433013.
                StandardUncertaintyOfIntrinsicError = IntrinsicError / Math.Sqrt(3);
                // The resolution is the full width of the rectangle, so its half-width is divided
                // by √3, which is the same as dividing by 2√3. For example, 0.1 / 3.464 ≈ 0.0289.
                StandardUncertaintyResolutionSwitch = ResolutionOnRange / (2 * Math.Sqrt(3));

                // SigmaWw takes the intrinsic-error component and SigmaWx takes the resolution
                // component. Swapping them changes the meaning of the result.
                result.SigmaWw = StandardUncertaintyOfIntrinsicError;
                result.SigmaWx = StandardUncertaintyResolutionSwitch;
                result.ResolutionOnRange = ResolutionOnRange;
                result.IntrinsicError = IntrinsicError;
            }

            return result;

        }
    }
}
