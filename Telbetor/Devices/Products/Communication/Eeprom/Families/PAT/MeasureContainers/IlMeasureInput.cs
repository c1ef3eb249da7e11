/*
 * Carries the time, limit and measure method for an Il measurement. The values are fixed at
 * construction because the setters are private.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia parametrów pomiaru Il
    /// </summary>
    public class IlMeasureInput
    {
        /// <summary>
        /// Stored without checks. Note that time comes before limit in the argument list.
        /// </summary>
        public IlMeasureInput(double time, double limit, MeasureMethod measureMethod)
        {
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

        public MeasureMethod MeasureMethod
        {
            get;
            private set;
        }
    }
}
