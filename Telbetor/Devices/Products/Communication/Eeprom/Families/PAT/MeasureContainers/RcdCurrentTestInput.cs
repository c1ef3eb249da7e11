/*
 * Settings for an RCD test: time, RCD current, current multiplier, measure method and shunt
 * resistance. All are fixed at construction.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje ustawienia pomiaru RCD (IN, czas zaniku)
    /// </summary>
    public class RcdCurrentTestInput
    {
        /// <summary>
        /// Stored without checks. The argument order is time, current, multiplier, method, then
        /// shunt resistance, while the assignments follow a different order.
        /// </summary>
        public RcdCurrentTestInput(double time, CurrentRcd currentRcd, MultiplierCurrentRcd multiplierCurrentRcds, MeasureMethod measureMethod, double shuntResistance)
        {
            Time = time;
            MeasureMethod = measureMethod;
            CurrentRcd = currentRcd;
            MultiplierCurrentRcd = multiplierCurrentRcds;
            ShuntResistance = shuntResistance;
        }

        /// <summary>
        /// Gets the shunt resistance.
        /// </summary>
        /// <value>The shunt resistance.</value>
        public double ShuntResistance
        {
            get;
            private set;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Time
        {
            get;
            private set;
        }

        public MeasureMethod MeasureMethod
        {
            get;
            private set;
        }

        public CurrentRcd CurrentRcd
        {
            get;
            private set;
        }

        public MultiplierCurrentRcd MultiplierCurrentRcd
        {
            get;
            private set;
        }
    }
}
