/*
 * Settings for a Riso measurement: generator voltage choice, time, limit and measure method. All
 * are fixed at construction because the setters are private.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia parametrów pomiaru RISO
    /// </summary>
    public class RisoMeasureInput
    {
        /// <summary>
        /// Stored without checks. Note that time comes before limit.
        /// </summary>
        public RisoMeasureInput(RisoGeneratorVoltage risoUn, double time, double limit, MeasureMethod measureMethod)
        {
            RisoUn = risoUn;
            Time = time;
            Limit = limit;
            MeasureMethod = measureMethod;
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

        public RisoGeneratorVoltage RisoUn
        {
            get;
            private set;
        }

        public MeasureMethod MeasureMethod
        {
            get;
            private set;
        }
    }
}
