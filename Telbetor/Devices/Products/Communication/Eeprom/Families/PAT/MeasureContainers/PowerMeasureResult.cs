/*
 * Holds PowerS, PowerP, the power factor, current, auxiliary current and voltage from one Power
 * measurement. The values are read-only outside the class.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje wynik pomiaru Power
    /// </summary>
    public class PowerMeasureResult
    {
        /// <summary>
        /// PowerP, PowerS, PowerFactor, Current and Voltage start as NaN to mark that there is no
        /// result.
        /// </summary>
        public PowerMeasureResult()
        {
            PowerP = double.NaN;
            PowerS = double.NaN;
            PowerFactor = double.NaN;
            Current = double.NaN;
            Voltage = double.NaN;
        }

        /// <summary>
        /// PowerS comes before PowerP in the argument list, while the assignments list P first. A
        /// call that swaps them would silently exchange the two values.
        /// </summary>
        public PowerMeasureResult(double powerS, double powerP, double powerFactor, double current, double currentAux, double voltage)
        {
            PowerP = powerP;
            PowerS = powerS;
            PowerFactor = powerFactor;
            Current = current;
            CurrentAux = currentAux;
            Voltage = voltage;
        }

        public double PowerS
        {
            get;
            private set;
        }

        public double PowerP
        {
            get;
            private set;
        }

        public double PowerFactor
        {
            get;
            private set;
        }

        public double Current
        {
            get;
            private set;
        }

        public double CurrentAux
        {
            get;
            private set;
        }

        public double Voltage
        {
            get;
            private set;
        }
    }
}
