/*
 * Settings for an Ie measurement: test voltage, time, limit, polarity change, clamp use and
 * measure method. All are set once in the constructor and cannot change outside the class.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia parametrów pomiaru Ie
    /// </summary>
    public class IpeMeasureInput
    {
        /// <summary>
        /// The arguments come in the order voltage, time, limit, then the three enum choices. The
        /// assignments run in a different order, but each value goes unchecked to its own property.
        /// </summary>
        public IpeMeasureInput(double voltageUn, double time, double limit, ChangePolarity changePolarity, UseClamps useClamps, MeasureMethod measureMethod)
        {
            VoltageUn = voltageUn;
            Limit = limit;
            Time = time;
            MeasureMethod = measureMethod;
            ChangePolarity = changePolarity;
            UseClamps = useClamps;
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

        public double VoltageUn
        {
            get;
            private set;
        }

        public ChangePolarity ChangePolarity
        {
            get;
            private set;
        }

        public UseClamps UseClamps
        {
            get;
            private set;
        }
    }
}
