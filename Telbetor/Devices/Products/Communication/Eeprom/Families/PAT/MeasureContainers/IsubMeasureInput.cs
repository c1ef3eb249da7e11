/*
 * Groups the settings of one Isub measurement (a nominal voltage, a time, a limit and a
 * measurement method) into a single object that its constructor fills once. The private setters
 * leave no way to change these values from outside the class.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia parametrów pomiaru Isub
    /// </summary>
    public class IsubMeasureInput
    {
        /// <summary>
        /// Values are stored as given and cannot change afterwards.
        /// </summary>
        public IsubMeasureInput(double voltageUn, double time, double limit, MeasureMethod measureMethod)
        {
            // Arguments are kept exactly as passed, with no range or NaN checks.
            VoltageUn = voltageUn;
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

        public double VoltageUn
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
