/*
 * Turns a requested generator output into a signal, a voltage range and a potentiometer wiper
 * byte. GeneratorRange picks the signal from the current kind and the left/right flags, then calls
 * VoltageToRange, which finds the first range whose inclusive bounds hold the absolute voltage.
 * RangeMid and WiperValue then work inside that range's bounds. Every table is an
 * expression-bodied property, so each read builds a fresh collection: a caller's edits are lost on
 * the next read, and no state is shared between calls. The port tables and the forbidden
 * signal/range pairs are lookups for callers and are not consulted by the methods here.
 */
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

/// <summary>
/// Контейнер с методами тестера для управления генераторами
/// </summary>
public static class GeneratorHelper
    {
        /// <summary>
        /// Запрещенные для установки сигналы при заданном диапазоне напряжений
        /// </summary>
        public static List<(GeneratorSignals, GeneratorRanges)> ForbiddenRanges => new List<(GeneratorSignals, GeneratorRanges)>()
        {
            (GeneratorSignals.DcPlus, GeneratorRanges.U_500V_580V), (GeneratorSignals.DcPlus, GeneratorRanges.U_600V_750V),
            (GeneratorSignals.DcMinus, GeneratorRanges.U_500V_580V), (GeneratorSignals.DcMinus, GeneratorRanges.U_600V_750V),
            (GeneratorSignals.DcPlus, GeneratorRanges.U_330V_420V), (GeneratorSignals.DcMinus, GeneratorRanges.U_330V_420V),
            (GeneratorSignals.AcConsistent, GeneratorRanges.U_330V_420V), (GeneratorSignals.AcOpposite, GeneratorRanges.U_330V_420V),
            (GeneratorSignals.AcL, GeneratorRanges.U_9V_13V), (GeneratorSignals.AcL, GeneratorRanges.U_18V_26V),
            (GeneratorSignals.AcL, GeneratorRanges.U_40V_55V),
            (GeneratorSignals.AcL, GeneratorRanges.U_100V_130V), (GeneratorSignals.AcL, GeneratorRanges.U_190V_240V),
            (GeneratorSignals.AcL, GeneratorRanges.U_500V_580V), (GeneratorSignals.AcL, GeneratorRanges.U_600V_750V),
            (GeneratorSignals.AcR, GeneratorRanges.U_9V_13V), (GeneratorSignals.AcR, GeneratorRanges.U_18V_26V),
            (GeneratorSignals.AcR, GeneratorRanges.U_40V_55V),
            (GeneratorSignals.AcR, GeneratorRanges.U_100V_130V), (GeneratorSignals.AcR, GeneratorRanges.U_190V_240V),
            (GeneratorSignals.AcR, GeneratorRanges.U_500V_580V), (GeneratorSignals.AcR, GeneratorRanges.U_600V_750V),
        };

        /// <summary>
        /// Отображение диапазонов в напряжения. Минимальное значение.
        /// </summary>
        public static Dictionary<GeneratorRanges, double> RangeMin => new Dictionary<GeneratorRanges, double>()
        {
            { GeneratorRanges.U_9V_13V, 9 }, { GeneratorRanges.U_18V_26V, 18 }, { GeneratorRanges.U_40V_55V, 40 },
            {GeneratorRanges.U_100V_130V, 100}, {GeneratorRanges.U_190V_240V, 190}, { GeneratorRanges.U_330V_420V, 330 },
            { GeneratorRanges.U_500V_580V, 500 }, { GeneratorRanges.U_600V_750V, 600 }
        };

        /// <summary>
        /// Отображение диапазонов в напряжения. Максимальное значение.
        /// </summary>
        public static Dictionary<GeneratorRanges, double> RangeMax => new Dictionary<GeneratorRanges, double>()
        {
            { GeneratorRanges.U_9V_13V, 13 }, { GeneratorRanges.U_18V_26V, 26 }, { GeneratorRanges.U_40V_55V, 55 },
            { GeneratorRanges.U_100V_130V, 130 }, { GeneratorRanges.U_190V_240V, 240 }, { GeneratorRanges.U_330V_420V, 420 },
            { GeneratorRanges.U_500V_580V, 580 }, { GeneratorRanges.U_600V_750V, 750 }
        };

        /// <summary>
        /// Конвертер сигнала в диапазон
        /// </summary>
        /// <param name="voltage">Напряжение</param>
        /// <param name="unit">Род тока</param>
        /// <param name="left">Фаза/ноль левый</param>
        /// <param name="right">Фаза/ноль правый</param>
        /// <returns>Сигнал, диапазон</returns>
        /// <exception cref="ArgumentException">Неверное положение проводов</exception>
        /// <exception cref="ArgumentOutOfRangeException">Неверный сигнал или напряжение вне диапазонов</exception>
        public static (GeneratorSignals, GeneratorRanges) GeneratorRange(double voltage, UnitsEnum unit, bool left, bool right)
        {
            // This is only a starting value: both handled units reassign it and every other unit
            // throws, so this initial signal never reaches the result.
            var signal = GeneratorSignals.AcConsistent;
            switch (unit)
            {
                case UnitsEnum.VoltAc:
                    signal = GeneratorSignals.AcConsistent;
                    // Left takes effect only when right is false, and with neither flag set the
                    // signal stays AcConsistent: left=false, right=false gives AcConsistent and
                    // left=true, right=false gives AcL; AcOpposite is never chosen here.
                    signal = left ? GeneratorSignals.AcL : signal;
                    signal = right ? GeneratorSignals.AcR : signal;
                    // The check runs after the assignments, so with both flags set the AcR value
                    // is dropped by the throw; & on two bools gives the same result as && here.
                    if (right & left)
                        throw new ArgumentException("Voltage generator AC invalid direction");
                    break;
                case UnitsEnum.VoltDc:
                    // Polarity follows the sign of the voltage, with zero counting as DcPlus; for
                    // DC the flags matter only for the both-set check below.
                    signal = voltage >= 0 ? GeneratorSignals.DcPlus : GeneratorSignals.DcMinus;
                    if (right & left)
                        throw new ArgumentException("Voltage generator DC direction settings not valid");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Voltage generator unit " + unit.ToString());
            }
            // The range search ignores the sign, so -12 V DC yields (DcMinus, U_9V_13V), while
            // voltages below 9 V, above 750 V or in a gap between ranges, such as 15 V or 300 V,
            // reach the throw.
            var (found, range) = VoltageToRange(voltage);
            if (!found)
                throw new ArgumentOutOfRangeException("Cannot find generator range for voltage " + voltage.ToString());
            return (signal, range);
        }

        /// <summary>
        /// Диапазон для значения напряжения
        /// </summary>
        /// <param name="value">Напряжение</param>
        /// <returns>Диапазон</returns>
        public static (bool, GeneratorRanges) VoltageToRange(double value)
        {
            var absValue = Math.Abs(value);
            // Zip pairs the two tables by enumeration position and takes the key from RangeMin, so
            // both tables must list the ranges in the same order; bounds are inclusive, so 13 V
            // matches U_9V_13V, and the first matching pair wins.
            foreach (var (found, range) in RangeMin.Zip(RangeMax, (min, max) =>
           (absValue >= min.Value && max.Value >= absValue, min.Key)))
            {
                if (found)
                    return (true, range);
            }
            // The range returned here is only a filler, so callers must test the flag first, as
            // GeneratorRange does.
            return (false, GeneratorRanges.U_9V_13V);
        }

        /// <summary>
        /// Середина диапазона
        /// </summary>
        /// <param name="range">Диапазон</param>
        /// <returns>Значение</returns>
        public static double RangeMid(GeneratorRanges range)
        {
            // For U_100V_130V: 100 + (130 - 100) / 2 = 115. A range missing from either table
            // makes the dictionary indexer throw KeyNotFoundException.
            return RangeMin[range] + (RangeMax[range] - RangeMin[range]) / 2;
        }

        /// <summary>
        /// Соответсвие диапазонов и выходных линий генераторов
        /// </summary>
        public static Dictionary<GeneratorRanges, List<Ports>> PortRanges => new Dictionary<GeneratorRanges, List<Ports>>()
        {
            {GeneratorRanges.U_9V_13V, new List<Ports>{Ports.K01, Ports.K03}},
            {GeneratorRanges.U_18V_26V, new List<Ports>{Ports.K01, Ports.K04}},
            {GeneratorRanges.U_40V_55V, new List<Ports>{Ports.K01, Ports.K05}},
            {GeneratorRanges.U_100V_130V, new List<Ports>{Ports.K01, Ports.K06}},
            {GeneratorRanges.U_190V_240V, new List<Ports>{Ports.K01, Ports.K07}},
            {GeneratorRanges.U_330V_420V, new List<Ports>{Ports.K02}},
            {GeneratorRanges.U_500V_580V, new List<Ports>{Ports.K01, Ports.K09}},
            {GeneratorRanges.U_600V_750V, new List<Ports>{Ports.K02, Ports.K09}},
        };

        /// <summary>
        /// Соответсвие сигналов и портов
        /// </summary>
        public static Dictionary<GeneratorSignals, List<Ports>> PortSignals => new Dictionary<GeneratorSignals, List<Ports>>()
        {
            {GeneratorSignals.AcConsistent, new List<Ports>() },
            {GeneratorSignals.AcOpposite, new List<Ports> { Ports._3F_PhDir } },
            {GeneratorSignals.DcPlus, new List<Ports>{Ports.K10}},
            {GeneratorSignals.DcMinus, new List<Ports>{Ports.K10, Ports.K11}},
            {GeneratorSignals.AcL, new List<Ports>{Ports.K08}},
            {GeneratorSignals.AcR, new List<Ports>{Ports.K07}},
        };

        /// <summary>
        /// Управление реле генераторов
        /// </summary>
        public static List<Ports> GeneratorRelays => new List<Ports>() { Ports.K01, Ports.K02, Ports.K03, Ports.K04, Ports.K05, Ports.K06, Ports.K07, Ports.K08, Ports.K09, Ports.K10, Ports.K11, Ports.Free_PCA1_P13, Ports.Free_PCA1_P14 };

        /// <summary>
        /// Значение для движка потенциометра исходя из диапазона и напряжения
        /// </summary>
        public static byte WiperValue(GeneratorRanges range, double voltage)
        {
            // This is the linear position of the voltage inside the range on a 0..255 scale: 115 V
            // in U_100V_130V gives 15 * 255 / 30 = 127.5. The signed voltage is used, not its
            // absolute value, so a negative voltage ends up clamped to 0.
            double value = (voltage - RangeMin[range]) * 255 / (RangeMax[range] - RangeMin[range]);
            // The two clamps keep the cast within byte range: voltages below the range minimum
            // give 0 and voltages above the maximum give 255.
            value = value < 0 ? 0 : value;
            value = value > 255 ? 255 : value;
            // The cast truncates toward zero, so 127.5 becomes 127.
            return (byte)value;
        }
    }
