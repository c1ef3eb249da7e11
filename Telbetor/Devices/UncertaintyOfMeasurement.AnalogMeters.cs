/*
 * Computes measurement-uncertainty bounds for readings from analog test meters: resistance,
 * voltage, current, frequency, fault-loop, insulation and similar quantities. Most methods follow
 * one pattern. A chain of comparisons assigns each range's upper limit to a local as it tests the
 * reading. The first bracket that contains the reading fixes a resolution (one display count). The
 * result is a percentage of the reading plus a multiple of that resolution. A reading above the
 * last bracket, or a NaN reading, yields NaN because every comparison with NaN is false. The
 * methods do not call one another, so no call order is needed; the only shared state is the
 * class-level errorsResult, which calculateResistanceCalculated writes.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        #region  ES126ZAnalogMeter

        /// <summary>
        /// вычислить активную составляющую полного сопротивления линии при коротком замыкании на оды фазе проводников
        /// участка сети с изолированными нейтралями напряжением до 1000 в
        /// </summary>
        /// <param name="calculatedResistance">The parameters.</param>
        /// <returns></returns>
        public static double calculateResistance(double calculatedResistance)
        {
            // All three locals start as NaN, so a reading that matches no bracket leaves error at
            // NaN, and that NaN is what the method returns.
            var range = double.NaN;
            var resolution = double.NaN;
            var error = double.NaN;

            // Each key is a predicate that assigns the bracket's upper limit to range as a side
            // effect and then tests the reading against it. Each value is the action that computes
            // error for that bracket. The entries are listed from the narrowest range to the
            // widest.
            var sw = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x => (range = 19.99) >= x,
                    () =>
                    {
                        resolution = 0.01;
                        // Six percent of the reading plus ten counts. For a reading of 10 this
                        // gives 0.6 + 0.01 × 10 = 0.7.
                        error = calculatedResistance * 6.0 / 100.0 + resolution * 10.0;
                        // Only error leaves the lambda. The captured range and resolution are set
                        // back to NaN once the formula has used them.
                        resolution = double.NaN;
                        range = double.NaN;
                    }
                },
                {
                    x => (range = 199.9) >= x,
                    () =>
                    {
                        resolution = 0.1;
                        // From this bracket on, the fixed term drops to five counts. For a reading
                        // of 100 this gives 6 + 0.1 × 5 = 6.5.
                        error = calculatedResistance * 6.0 / 100.0 + resolution * 5.0;
                        resolution = double.NaN;
                        range = double.NaN;
                    }
                },
                {
                    x => (range = 1999) >= x,
                    () =>
                    {
                        resolution = 1;
                        // For a reading of 500 this gives 30 + 1 × 5 = 35.
                        error = calculatedResistance * 6.0 / 100.0 + resolution * 5.0;
                        resolution = double.NaN;
                        range = double.NaN;
                    }
                }
            };

            // определение диапазона и соответсвующего разрешения
            foreach (var (key, value) in sw.Select(p => (p.Key, p.Value)))
            {
                // Calling the key both sets range and tests the reading. A small reading also
                // satisfies every wider predicate, so the break after the first match keeps a
                // wider bracket's action from overwriting error.
                if (key(calculatedResistance))
                {
                    value();
                    break;
                }
            }

            // When the reading is above 1999 or is NaN, no action runs and the initial NaN is
            // returned.
            return error;
        }

        /// <summary>
        /// вычислить погрешность измерить частоты напряжения переменного тока U~
        /// </summary>
        /// <param name="measurmentValue">Average square value of AC voltaget measurment result.</param>
        /// <returns></returns>
        public static double calculateVoltageFrequency(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            double error;
            // Only the first bracket rejects negative readings. A negative value fails this test
            // but passes the 199.9 test, so it is given the 0.1 resolution.
            if (measurmentValue >= 0 && (range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
                // The fixed term is one hundred counts. For a reading of 10 this gives 0.6 + 0.01
                // × 100 = 1.6.
                error = measurmentValue * 6.0 / 100.0 + resolution * 100.0;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                // For a reading of 50 this gives 3 + 0.1 × 100 = 13.
                error = measurmentValue * 6.0 / 100.0 + resolution * 100.0;
            }
            else if ((range = 1999.0) >= measurmentValue)
            {
                resolution = 1.0;
                error = measurmentValue * 6.0 / 100.0 + resolution * 100.0;
            }
            else
            {
                // Readings above 1999, and NaN, end here with NaN.
                return double.NaN;
            }

            return error;
        }

        /// <summary>
        /// вычислить погрешность измерить сопротивления
        /// Значения, необходимые для расчёта погрешности могут быть переданы
        /// как через параметры конструктора, так и взяты из справочника по имени прибора
        /// </summary>
        /// <param name="measurmentValue">The measurment value.</param>
        /// <param name="range">The range.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="nominalError">The nominal error.</param>
        /// <param name="metod">The metod.</param>
        /// <param name="quite">The quite.</param>
        /// <returns></returns>
        public static double
            calculateResistanceCalculated(
                double measurmentValue,
                double range,
                double resolution,
                double nominalError,
                Localization.MeasurementsMethods metod,
                bool quite)
        {
            // This local stays NaN unless the final fallback at the end of the method assigns it.
            var calculatedResistance = double.NaN;
            // The warning is raised only when a range is given but both the reading and the
            // resolution are missing, and quiet mode is off. Execution continues after the message
            // is set.
            if (double.IsNaN(measurmentValue) && !double.IsNaN(range) && double.IsNaN(resolution) &&
                quite == false)
            {
                errorsResult = "Не введены значения измерений";
            }

            // определение точечного разрешения, если задан диапазон
            if (!double.IsNaN(range) && !double.IsNaN(measurmentValue))
            {
                // A resolution passed in is overwritten whenever both range and reading are
                // present. Thresholds of 2.5 % and 25 % of the range pick the step. With a range
                // of 100: a reading of 2 gives 0.0001, a reading of 20 gives 0.001, and a reading
                // of 50 gives 0.01.
                if (measurmentValue <= 0.025 * range)
                {
                    resolution = 0.0001; // нИжний диапазон
                }
                else if (measurmentValue <= 0.25 * range)
                {
                    resolution = 0.001; // средний диапазон
                }
                else
                {
                    resolution = 0.01; // Верхний диапазон
                }
            }

            // корректировка неопределённости, если выбран метод
            if (!double.IsNaN(range) && !double.IsNaN(nominalError) && !double.IsNaN(resolution) &&
                !double.IsNaN(measurmentValue))
            {
                // The two-terminal method raises the percentage error by 0.1 points. The
                // three-terminal case inside its value window and the default case both leave the
                // percentage unchanged.
                nominalError = metod switch
                {
                    // методическая ошибка
                    Localization.MeasurementsMethods.ИспользоватьДвухЗажимный => nominalError + 0.1,
                    Localization.MeasurementsMethods.ИспользоватьТрехЗажимный when measurmentValue is >= 1E-10 and <= 56000 => nominalError,
                    // возможный рост из-за паразитных наводок
                    _ => nominalError
                };

                // The full formula is a percentage of the reading, plus the resolution scaled by
                // range over 100, plus one resolution. Example: reading 50, range 100, nominal
                // error 1, two-terminal. The resolution is 0.01, so the result is 50 × 0.011 + 100
                // × 0.01 / 100 + 0.01 = 0.55 + 0.01 + 0.01 = 0.57.
                var res1 = measurmentValue * (nominalError / 100) +
                           range * resolution / 100 + resolution;
                return res1;
            }

            // Control reaches this point only when at least one of range, nominalError, resolution
            // or the reading is NaN.
            if (double.IsNaN(measurmentValue))
            {
                if (!quite)
                {
                    errorsResult = "Не задано измерение";
                }
            }
            else if (!double.IsNaN(nominalError) && !double.IsNaN(resolution))
            {
                // When there is no range, the range term is dropped. With a reading of 50, a
                // nominal error of 1 and a resolution of 0.01, the result is 0.5 + 0.01 = 0.51.
                return measurmentValue * (nominalError / 100) + resolution;
            }
            else if (!quite)
            {
                // This message is set only for a present reading that lacks a nominal error or a
                // resolution, and only when quiet mode is off.
                errorsResult = "Не задана неопределённость или разрешение";
            }

            // A NaN reading makes the comparison false, so this test rejects only a missing
            // nominal error or a missing resolution.
            if (0.0 > measurmentValue || double.IsNaN(nominalError) ||
                double.IsNaN(resolution))
            {
                return double.NaN;
            }

            // This line is reached only with a NaN reading and with both nominal error and
            // resolution given. Their plain sum is returned; for example 1 + 0.01 = 1.01.
            calculatedResistance = nominalError + resolution;
            return calculatedResistance;
        }

        /// <summary>
        /// вычислить среднеквадратичное значение напряжения переменного тока U~
        /// </summary>
        /// <param name="measurmentValue">Average square value of AC voltaget measurment result.</param>
        /// <returns></returns>
        public static double calculateVoltageAverage(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            double error;
            // Negative readings also satisfy this first test, so they use the 0.001 resolution.
            // For a reading of 0.2 the result is 0.004 + 0.002 = 0.006.
            if ((range = 0.3) >= measurmentValue)
            {
                resolution = 0.001;
                error = measurmentValue * 2.0 / 100.0 + resolution * 2.0;
                return error;
            }

            if ((range = 500) >= measurmentValue)
            {
                resolution = 1.0;
                // Half of 5 % of the reading plus five counts. For a reading of 230 this gives
                // 5.75 + 5 = 10.75.
                error = measurmentValue * 5.0 / 100.0 / 2.0 + resolution * 5.0;
                return error;
            }

            // Readings above 5000 return NaN; NaN input falls through to the formula below.
            if ((range = 5000) < measurmentValue)
            {
                return double.NaN;
            }

            resolution = 10;
            // Readings above 500 and up to 5000 land here. For a reading of 1000 this gives 1000 ×
            // 10 / 100 / 2 + 10 × 8 = 50 + 80 = 130.
            error = measurmentValue * 10.0 / 100.0 / 2.0 + resolution * 8.0;
            return error;
        }

        /// <summary>
        /// вычислить активное сопротивление заземляющего устройства
        /// </summary>
        /// <param name="measurmentValue">Metallic parts earthing device resistance measurment results.</param>
        /// <returns></returns>
        public static double calculateEarthingResistance(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            double error;
            // All three brackets use 2 % of the reading plus three counts and differ only in the
            // count size. Negative readings take the first bracket.
            if ((range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
                // For a reading of 10 this gives 0.2 + 0.03 = 0.23.
                error = measurmentValue * 2.0 / 100.0 + resolution * 3.0;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                error = measurmentValue * 2.0 / 100.0 + resolution * 3.0;
            }
            else if ((range = 400) >= measurmentValue)
            {
                resolution = 1.0;
                // For a reading of 300 this gives 6 + 3 = 9.
                error = measurmentValue * 2.0 / 100.0 + resolution * 3.0;
            }
            else
            {
                // Readings above 400, and NaN, return NaN.
                return double.NaN;
            }

            return error;
        }

        /// <summary>
        /// вычислить полное сопротивление петли фаза-нуль
        /// </summary>
        /// <param name="measurmentValue">Fault-loop measurement results.</param>
        /// <returns></returns>
        public static double calculateFaultLoopReal(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            double error;
            // Each bracket uses 5 % of the reading plus three counts. For a reading of 1.5 this
            // gives 0.075 + 0.03 = 0.105.
            if ((range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
                error = measurmentValue * 5.0 / 100.0 + resolution * 3.0;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                error = measurmentValue * 5.0 / 100.0 + resolution * 3.0;
            }
            else
            {
                // Inside the final else, the 1999 limit is tested negated, so any reading above
                // it, or NaN, returns NaN before a resolution is set.
                if (!((range = 1999) >= measurmentValue))
                {
                    return double.NaN;
                }

                resolution = 1.0;
                // For a reading of 1000 this gives 50 + 3 = 53.
                error = measurmentValue * 5.0 / 100.0 + resolution * 3.0;
            }

            return error;
        }

        /// <summary>
        /// Uses the same brackets and the same 5 %-plus-three-counts bound as
        /// calculateFaultLoopReal, but returns 230 divided by that bound instead of the bound
        /// itself. For an input of 10 the bound is 0.53, so the result is 230 / 0.53 ≈ 433.96. An
        /// input of 0 still leaves 0.03 in the denominator. Inputs above 1999, and NaN, return NaN.
        /// </summary>
        public static double calculateFaultLookForEarthingResistance(double calculatedResistance)
        {
            var range = double.NaN;
            double resolution;

            double error;
            if ((range = 19.99) >= calculatedResistance)
            {
                resolution = 0.01;
                error = 230.0 / (calculatedResistance * 5.0 / 100.0 + resolution * 3.0);
            }
            else if ((range = 199.9) >= calculatedResistance)
            {
                resolution = 0.1;
                error = 230.0 / (calculatedResistance * 5.0 / 100.0 + resolution * 3.0);
            }
            else if ((range = 1999) >= calculatedResistance)
            {
                resolution = 1.0;
                error = 230.0 / (calculatedResistance * 5.0 / 100.0 + resolution * 3.0);
            }
            else
            {
                return double.NaN;
            }

            return error;
        }

        /// <summary>
        /// вычислить энергосистем предсказая
        /// </summary>
        /// <param name="measurmentValue">A prediction.</param>
        /// <returns></returns>
        public static double calculateFaultLoopPrediction(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // In this cascade the brackets only choose a resolution, and the formula is applied
            // once afterwards. A negative reading fails the first test and lands in the 199.9
            // bracket.
            if (measurmentValue >= 0 && (range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
            }
            else if ((range = 1999) >= measurmentValue)
            {
                resolution = 1.0;
            }
            else if ((range = 19990) >= measurmentValue)
            {
                resolution = 10.0;
            }
            else if ((range = 40000) >= measurmentValue)
            {
                resolution = 100.0;
            }

            // resolution stays NaN only when no bracket matched, which happens for a reading above
            // 40000 or a NaN reading.
            if (double.IsNaN(resolution) || double.IsNaN(range))
            {
                return double.NaN;
            }

            // For a reading of 25000 (resolution 10) this gives 1500 + 100 = 1600.
            error = measurmentValue * 6.0 / 100.0 + resolution * 10.0;
            return error;
        }

        /// <summary>
        /// вычислить активную составляющую полного сопротивления линии при коротком замыкании на одной фазе проводников
        /// участка сети с изолированными нейтралями напряжением до 1000 в
        /// </summary>
        /// <param name="calculatedResistance">The value of fault-loop active resistance to line.</param>
        /// <returns></returns>
        public static double calculatefaultLoopActualResistanceAtInsulClose(double calculatedResistance)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // Uses the same brackets and coefficients as calculateResistance, written as an
            // if-chain. Ten counts apply in the first bracket and five counts above it. There is
            // no lower guard, so negative values use the first bracket.
            if ((range = 19.99) >= calculatedResistance)
            {
                resolution = 0.01;
                error = calculatedResistance * 6.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 199.9) >= calculatedResistance)
            {
                resolution = 0.1;
                error = calculatedResistance * 6.0 / 100.0 + resolution * 5.0;
            }
            else if ((range = 1999) >= calculatedResistance)
            {
                resolution = 1.0;
                // For a reading of 500 this gives 30 + 5 = 35. Readings above 1999 match no branch
                // and return the initial NaN.
                error = calculatedResistance * 6.0 / 100.0 + resolution * 5.0;
            }

            return error;
        }

        /// <summary>
        /// вычислить сопротивление изоляции
        /// </summary>
        /// <param name="calculatedResistance">The isolation resistance.</param>
        /// <returns></returns>
        public static double calculateIsolationResistance(double calculatedResistance)
        {
            var range = double.NaN;
            double resolution;

            // Returns the display step of the bracket rather than an error bound. For example, 50
            // returns 0.1 and 20000 returns 100.
            if ((range = 1.999) >= calculatedResistance)
            {
                resolution = 0.001;
            }
            else if ((range = 19.99) >= calculatedResistance)
            {
                resolution = 0.01;
            }
            else if ((range = 199.9) >= calculatedResistance)
            {
                resolution = 0.1;
            }
            else if ((range = 1999) >= calculatedResistance)
            {
                resolution = 1.0;
            }
            else if ((range = 19990) >= calculatedResistance)
            {
                resolution = 10.0;
            }
            else
            {
                // The 24000 limit is tested negated in the last else. Anything above it, and NaN,
                // returns NaN.
                if (!((range = 24000) >= calculatedResistance))
                {
                    return double.NaN;
                }

                resolution = 100.0;
            }

            return resolution;
        }

        /// <summary>
        /// вычислить полное сопротивление линии при коротком замыкании фаза – фаза
        /// </summary>
        /// <param name="measurmentValue">The measurment results.</param>
        /// <returns></returns>
        public static double calculateFaultLoopResistancePhaseToPhase(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // These brackets use strict less-than, so a reading of exactly 99.999 falls into the
            // 500 bracket. The error here is a fixed absolute value and does not scale with the
            // reading.
            if ((range = 99.999) > measurmentValue)
            {
                error = 0.002;
                resolution = 0.001;
            }
            else if ((range = 500.0) > measurmentValue)
            {
                error = 0.01;
                resolution = 0.001;
            }

            if (double.IsNaN(error) || double.IsNaN(resolution))
            {
                return double.NaN;
            }

            // The result is 0.002 + 0.001 = 0.003 below 99.999, and 0.01 + 0.001 = 0.011 from
            // there up to 500. A reading of 500 or more, or NaN, gives NaN.
            error += resolution;
            return error;
        }

        /// <summary>
        /// вычислить резистивность почвы
        /// </summary>
        /// <param name="measurmentValue">Ground resistance measurment result.</param>
        /// <returns></returns>
        public static double calculateGroundResistance(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            // Any reading below 67200, negatives included, passes this test.
            if ((range = 67200.0) > measurmentValue)
            {
                resolution = 0.00001;
            }
            else
            {
                return double.NaN;
            }

            // The bound is a flat 0.02 % of the reading, with no resolution term. A reading of
            // 1000 gives 0.2.
            return 0.0002 * measurmentValue;
        }

        /// <summary>
        /// вычислить полное сопротивление петли фаза-нуль в энергетических системах с глухозаземленной нейтралью напряжением 400В
        /// </summary>
        /// <param name="calculatedResistance">Fault-loop calculated resistance.</param>
        /// <returns></returns>
        public static double calculateFaultLoopInEnergySystems(double calculatedResistance)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // Same bracket layout as calculateFaultLoopPrediction, with the formula applied after
            // the cascade. A negative reading fails the first guard and gets the 0.1 resolution.
            if (calculatedResistance >= 0 && (range = 19.99) >= calculatedResistance)
            {
                resolution = 0.01;
            }
            else if ((range = 199.9) >= calculatedResistance)
            {
                resolution = 0.1;
            }
            else if ((range = 1999) >= calculatedResistance)
            {
                resolution = 1.0;
            }
            else if ((range = 19990) >= calculatedResistance)
            {
                resolution = 10.0;
            }
            else if ((range = 40000) >= calculatedResistance)
            {
                resolution = 100.0;
            }

            if (double.IsNaN(resolution) || double.IsNaN(range))
            {
                return double.NaN;
            }

            // For a reading of 150 this gives 9 + 0.1 × 10 = 10.
            error = calculatedResistance * 6.0 / 100.0 + resolution * 10.0;

            return error;
        }

        /// <summary>
        /// вычислить установленный во вторичной обмотке трансформатора ток (ток, возвращенный на сеть) в энергетических системах с глухозаземленной нейтралью напряжением 400 В
        /// </summary>
        /// <param name="measurmentValue">The return current not muted.</param>
        /// <returns></returns>
        public static double calculateReturnCurrentInEnergySystems(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            var error = double.NaN;
            // Each bracket uses 2 % of the reading plus ten counts. A reading above 40000, or NaN,
            // leaves error at its initial NaN.
            if (measurmentValue >= 0 && (range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
                // For a reading of 10 this gives 0.2 + 0.1 = 0.3.
                error = measurmentValue * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                // For a reading of 100 this gives 2 + 1 = 3.
                error = measurmentValue * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 1999) >= measurmentValue)
            {
                resolution = 1.0;
                error = measurmentValue * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 19990) >= measurmentValue)
            {
                resolution = 10.0;
                error = measurmentValue * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 40000) >= measurmentValue)
            {
                resolution = 100.0;
                error = measurmentValue * 2.0 / 100.0 + resolution * 10.0;
            }

            return error;
        }

        /// <summary>
        /// вычислить установленный во вторичной обмотке трансформатора ток (ток, возвращенный на сеть) в энергетических системах с глухозаземленной нейтралью напряжением 400 В
        /// </summary>
        /// <param name="calculatedResistance">The return current not muted calculated.</param>
        /// <returns></returns>
        public static double calculateReturnCurrentInEnergySystemsCalculated(double calculatedResistance)
        {
            var range = double.NaN;
            double resolution;

            var error = double.NaN;
            // The brackets and formula match calculateReturnCurrentInEnergySystems exactly; this
            // one is applied to a calculated value instead of a measured one.
            if (calculatedResistance >= 0 && (range = 19.99) >= calculatedResistance)
            {
                resolution = 0.01;
                error = calculatedResistance * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 199.9) >= calculatedResistance)
            {
                resolution = 0.1;
                error = calculatedResistance * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 1999) >= calculatedResistance)
            {
                resolution = 1.0;
                error = calculatedResistance * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 19990) >= calculatedResistance)
            {
                resolution = 10.0;
                // For a value of 5000 this gives 100 + 100 = 200.
                error = calculatedResistance * 2.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 40000) >= calculatedResistance)
            {
                resolution = 100.0;
                error = calculatedResistance * 2.0 / 100.0 + resolution * 10.0;
            }

            return error;
        }

        #endregion

        #region TelbetorReportsAnalogMeter

        /// <summary>
        /// вычислить погрешность измерить частоты сигнала ~U
        /// </summary>
        /// <param name="measurmentValue">Frequency measurment result.</param>
        /// <returns></returns>
        public static double calculateFrequency(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            double error;
            // Six percent of the reading plus ten counts in the first bracket, and five counts in
            // the wider ones. There is no lower guard, so negatives use the first bracket.
            if ((range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
                error = measurmentValue * 6.0 / 100.0 + resolution * 10.0;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                // For a reading of 50 this gives 3 + 0.5 = 3.5.
                error = measurmentValue * 6.0 / 100.0 + resolution * 5.0;
            }
            else if ((range = 1999) >= measurmentValue)
            {
                resolution = 1.0;
                error = measurmentValue * 6.0 / 100.0 + resolution * 5.0;
            }
            else
            {
                return double.NaN;
            }

            return error;
        }

        /// <summary>
        /// вычислить погрешность измерения тока
        /// </summary>
        /// <param name="resolution">The resolution - поля из MeasurementValueAndSiUnitControl.</param>
        /// <param name="range">The range - поля из MeasurementValueAndSiUnitControl.</param>
        /// <param name="nominalError">Nominal error - поля из MeasurementValueAndSiUnitControl.</param>
        /// <param name="measurmentValue">Current value measurment result.</param>
        /// <returns></returns>
        public static double calculateCurrentNominal(double resolution, double range, double nominalError, double measurmentValue)
        {
            var error = double.NaN;

            // The switch compares the double for exact equality against three constants. A
            // resolution that is only close to one of them, or any other value, returns NaN.
            var prec = 0.0001;
            switch (resolution)
            {
                case 0.0001:
                    prec = 0.0001;
                    break;
                case 0.001:
                    prec = 0.001;
                    break;
                case 1E-05:
                    prec = 1E-05;
                    break;
                default:
                    return double.NaN;
            }

            // The given percentage of the reading plus the range times the matched step. With a
            // resolution of 0.001, a range of 10, a nominal error of 2 and a reading of 5, the
            // result is 0.1 + 0.01 = 0.11.
            error = measurmentValue * nominalError / 100.0 + range * prec;

            return error;
        }

        /// <summary>
        /// Вычислить погрешность измерения тока нагрузки.
        /// </summary>
        /// <param name="measurmentValue">Load current measurment result.</param>
        /// <returns>Посчитанная погрешность измерения тока нагрузки.</returns>
        public static double calculateLoadCurrent(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            var error = double.NaN;
            // The 5F literal is a float and is widened to double for the comparison. Only the
            // first bracket rejects negatives; a negative reading falls into the 60 bracket.
            if (measurmentValue >= 0 && (range = 5F) >= measurmentValue)
            {
                error = 0.01;
                resolution = 0.001;
            }
            else if ((range = 60.0) >= measurmentValue)
            {
                error = 0.01;
                resolution = 0.01;
            }
            else if ((range = 500.0) >= measurmentValue)
            {
                error = 0.01;
                resolution = 0.1;
            }
            else if ((range = 3000.0) >= measurmentValue)
            {
                error = 0.01;
                resolution = 1.0;
            }
            else
            {
                return double.NaN;
            }

            // The bound is a fixed 0.01 plus the bracket's resolution. A reading of 30 gives 0.01
            // + 0.01 = 0.02. Readings above 3000, and NaN, end at the else with NaN.
            error += resolution;
            return error;
        }

        /// <summary>
        /// Вычислить погрешность измерения тока проводящих частей.
        /// </summary>
        /// <param name="measurmentValue">Current value measurment result.</param>
        /// <returns>Посчитанная погрешность измерения тока.</returns>
        public static double calculateMeasuredCurrent(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // The brackets use strict less-than. Each one takes 0.04 % of the reading plus 0.01 %
            // of its own upper limit, so the range term grows as the brackets widen.
            if ((range = 60.0) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.0001;
            }
            else if ((range = 130.0) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                // For a reading of 100 this gives 0.04 + 0.013 = 0.053. The resolution is then
                // added, giving 0.054.
                resolution = 0.001;
            }
            else if ((range = 250.0) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.001;
            }
            else if ((range = 560.0) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.001;
            }

            // A reading of 560 or more, or NaN, matches no bracket, so error is still NaN and the
            // method returns NaN.
            if (double.IsNaN(error) || double.IsNaN(resolution))
            {
                return double.NaN;
            }


            error += resolution;
            return error;
        }

        /// <summary>
        /// Вычислить погрешность измерения тока проводящих частей с клещами AC/DC.
        /// </summary>
        /// <param name="measurmentValue">Current value measurment result.</param>
        /// <returns>Посчитанная погрешность измерения тока с клещами AC/DC.</returns>
        public static double calculateMeasuredCurrentClemmes(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // Up to 6 the bound is 0.04 % of the reading; from 6 up to 100 it is 0.1 %. Each
            // bracket adds 0.01 % of its upper limit and later adds its own resolution.
            if ((range = 0.5) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.000001;
            }
            else if ((range = 6.0) > measurmentValue)
            {
                error = measurmentValue * 0.04 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.00001;
            }
            else if ((range = 20.0) > measurmentValue)
            {
                // For a reading of 10 this gives 0.01 + 0.002. The resolution of 0.0001 is added
                // later, giving 0.0121.
                error = measurmentValue * 0.1 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.0001;
            }
            else if ((range = 100.0) > measurmentValue)
            {
                error = measurmentValue * 0.1 / 100.0 + range * 0.01 / 100.0;
                resolution = 0.001;
            }

            // A reading of 100 or more, or NaN, leaves both values NaN, so the method returns NaN.
            if (double.IsNaN(error) || double.IsNaN(resolution))
            {
                return double.NaN;
            }


            error += resolution;
            return error;
        }

        /// <summary>
        /// вычислить пиковое значение постоянного напряжения + Upeak 
        /// </summary>
        /// <param name="measurmentValue">DC measurment result.</param>
        /// <returns></returns>
        public static double calculateVoltageDCMax(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            var error = double.NaN;
            // The brackets only choose a count size. The final bound is 4 % of the reading plus
            // three counts. A negative reading takes the 199.9 bracket.
            if (measurmentValue >= 0 && (range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
            }
            else if ((range = 1999.0) >= measurmentValue)
            {
                resolution = 1.0;
            }
            else
            {
                return double.NaN;
            }

            // For a reading of 100 this gives 4 + 0.3 = 4.3.
            error = measurmentValue * 4.0 / 100.0 + resolution * 3.0;
            return error;
        }

        /// <summary>
        /// вычислить пиковое значение постоянного напряжения - Upeak 
        /// </summary>
        /// <param name="measurmentValue">DC measurment result.</param>
        /// <returns></returns>
        public static double calculateVoltageDCMin(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            var error = double.NaN;
            // The brackets extend to 40000. Above that, or for NaN, resolution stays NaN.
            if (measurmentValue >= 0 && (range = 19.99) >= measurmentValue)
            {
                resolution = 0.01;
            }
            else if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
            }
            else if ((range = 1999.0) >= measurmentValue)
            {
                resolution = 1.0;
            }
            else if ((range = 19990.0) >= measurmentValue)
            {
                resolution = 10.0;
            }
            else if ((range = 40000.0) >= measurmentValue)
            {
                resolution = 100.0;
            }

            if (double.IsNaN(resolution))
            {
                return double.NaN;
            }


            // Three percent of the reading plus three counts. For a reading of 5000 (resolution
            // 10) this gives 150 + 30 = 180.
            error = measurmentValue * 3.0 / 100.0 + resolution * 3.0;
            return error;
        }

        #endregion

        #region ES506AnalogMeter

        /// <summary>
        /// вычислить энергию, рассеянную в эталонном резисторе
        /// </summary>
        /// <param name="measurmentValue">The measurment result.</param>
        /// <returns></returns>
        public static double calculateMeasurmentResistorPower(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            // The resolution steps from 1 directly to 100 at the second bracket, and then rises
            // tenfold per bracket. Only the first test rejects negatives.
            if (measurmentValue >= 0 && (range = 99999.0) >= measurmentValue)
            {
                resolution = 1.0;
            }
            else if ((range = 999900.0) >= measurmentValue)
            {
                resolution = 100.0;
            }
            else if ((range = 9999000.0) >= measurmentValue)
            {
                resolution = 1000.0;
            }
            else if ((range = 99990000.0) >= measurmentValue)
            {
                resolution = 10000.0;
            }
            else if ((range = 999900000.0) >= measurmentValue)
            {
                resolution = 100000.0;
            }
            else if ((range = 9999000000.0) >= measurmentValue)
            {
                // This bracket alone returns early and uses eight counts instead of six. For a
                // reading of 5E9 this gives 2E8 + 8E6 = 2.08E8.
                resolution = 1000000.0;
                return measurmentValue * 4.0 / 100.0 + resolution * 8.0;
            }
            else if ((range = 30000000000.0) >= measurmentValue)
            {
                resolution = 10000000.0;
            }

            if (double.IsNaN(resolution) || double.IsNaN(range))
            {
                return double.NaN;
            }

            // Every other bracket uses 4 % of the reading plus six counts. A reading of 50000
            // gives 2000 + 6 = 2006. Readings above 3E10, and NaN, returned NaN earlier.
            return measurmentValue * 4.0 / 100.0 + resolution * 6.0;
        }

        #endregion

        #region ES510AnalogMeter

        /// <summary>
        /// вычислить резистивность почвы
        /// </summary>
        /// <param name="measurmentValue">Ground resistance value measurment result.</param>
        /// <returns></returns>
        public static double calculateGrondResistance(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            double error;
            // Up to 9.9 the bound is half of 10 % of the reading plus a fixed 0.5. A reading of 5
            // gives 0.25 + 0.5 = 0.75.
            if ((range = 9.9) >= measurmentValue)
            {
                error = measurmentValue * 10.0 / 100.0 / 2.0 + 0.1 * 5.0;
            }
            else
            {
                if (!((range = 99.9) >= measurmentValue))
                {
                    return double.NaN;
                }

                // Above 9.9 and up to 99.9 the bound is 7.5 % of the reading with no fixed term. A
                // reading of 50 gives 3.75.
                error = measurmentValue * 15.0 / 100.0 / 2.0;
            }

            return error;
        }

        /// <summary>
        /// вычислить уровень вибрации
        /// </summary>
        /// <param name="measurmentValue">Vibration level measurment result.</param>
        /// <returns></returns>
        public static double calculateVibrationLevel(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            double error;
            // Both brackets take 2 % of the reading. The fixed term is 0.002 up to 0.3, and 2
            // above that.
            if ((range = 0.3) >= measurmentValue)
            {
                error = measurmentValue * 2.0 / 100.0 + 0.001 * 2.0;
            }
            else
            {
                if (!((range = 440.0) >= measurmentValue))
                {
                    return double.NaN;
                }

                // For a reading of 100 this gives 2 + 2 = 4. Readings above 440, and NaN, returned
                // NaN in the check just before.
                error = measurmentValue * 2.0 / 100.0 + 1.0 * 2.0;
            }

            return error;
        }

        #endregion

        #region ES522AnalogMeter

        /// <summary>
        /// вычислить уровень второй степени
        /// </summary>
        /// <param name="measurmentValue">Level of second degree measurment result.</param>
        /// <returns></returns>
        public static double calculateLevelOfTheSecondDegree(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            var error = double.NaN;
            // There is a single bracket. Anything above 65, and NaN, keeps the initial NaN.
            if ((range = 65.0) >= measurmentValue)
            {
                // One tenth of a percent of the reading plus 0.1. A reading of 50 gives 0.05 + 0.1
                // = 0.15.
                error = measurmentValue * 0.1 / 100.0 + 1.0 * 0.1;
            }

            return error;
        }

        #endregion

        #region TelbetorReportsAnalogMeter

        /// <summary>
        /// Вычислить погрешность измерения проводимости изоляции
        /// </summary>
        /// <param name="measurmentValue">Isolation conductivity measurment result.</param>
        /// <returns>Посчитанная погрешность измерения проводимости изоляции.</returns>
        public static double calculateIsolationConductivity(double measurmentValue)
        {
            var range = double.NaN;
            double resolution;

            double error;
            if ((range = 199.9) >= measurmentValue)
            {
                resolution = 0.1;
                // Half of 10 % of the reading plus 0.5. A reading of 100 gives 5 + 0.5 = 5.5.
                error = measurmentValue * 10.0 / 100.0 / 2.0 + 0.1 * 5.0;
            }
            else
            {
                if (!((range = 600.0) >= measurmentValue))
                {
                    return double.NaN;
                }

                resolution = 1.0;
                // 3 % plus a fixed 2: 300 gives 9 + 2 = 11.
                error = measurmentValue * 3.0 / 100.0 + 1.0 * 2.0;
            }

            return error;
        }

        #endregion

        #region ES506AnalogMeter

        /// <summary>
        /// вычислить сопротивление изоляции
        /// </summary>
        /// <param name="measurmentValue">Resistance of isolation measurment result.</param>
        /// <returns></returns>
        public static double calculateResistanceOfIsolation(double measurmentValue)
        {
            var range = double.NaN;
            var resolution = double.NaN;

            // The resolution rises tenfold per bracket, starting at 1 and reaching 10000000 at the
            // 3E9 limit. Only the first test rejects negatives.
            if (measurmentValue >= 0 && (range = 1999.0) >= measurmentValue)
            {
                resolution = 1.0;
            }
            else if ((range = 19990.0) >= measurmentValue)
            {
                resolution = 10.0;
            }
            else if ((range = 199900.0) >= measurmentValue)
            {
                resolution = 100.0;
            }
            else if ((range = 1999000.0) >= measurmentValue)
            {
                resolution = 1000.0;
                // This bracket returns early, but its formula is the same as the shared return
                // below. A reading of 500000 gives 7500 + 8000 = 15500.
                return measurmentValue * 3.0 / 100.0 / 2.0 + resolution * 8.0;
            }
            else if ((range = 19990000.0) >= measurmentValue)
            {
                resolution = 10000.0;
            }
            else if ((range = 199900000.0) >= measurmentValue)
            {
                resolution = 100000.0;
            }
            else if ((range = 1999000000.0) >= measurmentValue)
            {
                resolution = 1000000.0;
            }
            else if ((range = 3000000000.0) >= measurmentValue)
            {
                resolution = 10000000.0;
            }

            if (double.IsNaN(resolution) || double.IsNaN(range))
            {
                return double.NaN;
            }

            // The bound is half of 3 % of the reading plus eight counts. A reading of 1000 gives
            // 15 + 8 = 23. Readings above 3E9, and NaN, returned NaN earlier.
            return measurmentValue * 3.0 / 100.0 / 2.0 + resolution * 8.0;
        }

        #endregion
    }
}
