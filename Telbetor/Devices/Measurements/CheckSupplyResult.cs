/*
 * Classifies a measured supply voltage against minimal, warning and maximal thresholds in the
 * constructor, and keeps all four inputs for display. The thresholds are checked first, so bad
 * thresholds take precedence over a bad reading. The first test that matches sets the state.
 */
using Telbetor.Utilities;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Telbetor.Devices.Measurements
{
    public class CheckSupplyResult
    {
        public CheckSupplyResult(double minimalSupplyVoltage, double warningSupplyVoltage, double maximalSupplyVoltage, double supplyVoltage)
        {
            SupplyVoltage = supplyVoltage;
            MinimalSupplyVoltage = minimalSupplyVoltage;
            WarningSupplyVoltage = warningSupplyVoltage;
            MaximalSupplyVoltage = maximalSupplyVoltage;

            // Thresholds must be positive numbers, and minimal must not be above warning or
            // maximal; warning and maximal are not compared with each other.
            if (double.IsNaN(minimalSupplyVoltage) ||
                double.IsNaN(warningSupplyVoltage) ||
                double.IsNaN(maximalSupplyVoltage) ||
                minimalSupplyVoltage <= 0 ||
                warningSupplyVoltage <= 0 ||
                maximalSupplyVoltage <= 0 ||
                minimalSupplyVoltage > warningSupplyVoltage ||
                minimalSupplyVoltage > maximalSupplyVoltage)
            {
                SupplyVoltageState = SupplyVoltageStateEnum.IncorrectVoltageConditions;
                return;
            }

            // NaN, zero and negative readings are rejected before any comparison, because NaN
            // fails every < and > test and would otherwise fall through to CorrectSupply.
            if (double.IsNaN(supplyVoltage) ||
                supplyVoltage <= 0)
            {
                SupplyVoltageState = SupplyVoltageStateEnum.IncorrectVoltageSupply;
                return;
            }

            // Comparisons are strict: with thresholds of 10, 11 and 14 V, 9.9 gives TooLowVoltage,
            // 10 and 10.9 give WarningVoltage, 11 and 14 give CorrectSupply, and 14.1 gives
            // TooHighVoltage.
            if (supplyVoltage < minimalSupplyVoltage)
            {
                SupplyVoltageState = SupplyVoltageStateEnum.TooLowVoltage;
                return;
            }

            if (supplyVoltage < warningSupplyVoltage)
            {
                SupplyVoltageState = SupplyVoltageStateEnum.WarningVoltage;
                return;
            }

            if (supplyVoltage > maximalSupplyVoltage)
            {
                SupplyVoltageState = SupplyVoltageStateEnum.TooHighVoltage;
                return;
            }
            SupplyVoltageState = SupplyVoltageStateEnum.CorrectSupply;
        }

        public double MinimalSupplyVoltage { get; private set; }

        /// <summary>
        /// Formats a leading space, up to two decimals with the current culture's separator, a
        /// space and then Units.Volt, so 12.456 becomes " 12.46 " followed by the unit.
        /// </summary>
        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Approved")]
        public string MinimalSupplyVoltageText =>
            string.Format(CultureInfo.CurrentCulture, " {0:0.##} " + Units.Volt, MinimalSupplyVoltage);

        public double WarningSupplyVoltage { get; private set; }

        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Approved")]
        public string WarningSupplyVoltageText =>
            string.Format(CultureInfo.CurrentCulture, " {0:0.##} " + Units.Volt, WarningSupplyVoltage);

        public double MaximalSupplyVoltage { get; private set; }

        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Approved")]
        public string MaximalSupplyVoltageText =>
            string.Format(CultureInfo.CurrentCulture, " {0:0.##} " + Units.Volt, MaximalSupplyVoltage);

        public double SupplyVoltage { get; private set; }

        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Approved")]
        public string SupplyVoltageText =>
            string.Format(CultureInfo.CurrentCulture, " {0:0.##} " + Units.Volt, SupplyVoltage);

        public SupplyVoltageStateEnum SupplyVoltageState { get; private set; }
    }
}
