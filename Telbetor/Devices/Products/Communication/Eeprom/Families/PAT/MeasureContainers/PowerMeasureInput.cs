/*
 * Settings for a Power measurement: a time plus either a clamp choice or an auxiliary current
 * choice.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje ustawienia parametrów pomiaru Power
    /// </summary>
    public class PowerMeasureInput
    {
        /// <summary>
        /// Choosing clamps sets the auxiliary current option to None.
        /// </summary>
        public PowerMeasureInput(double time, UseClamps useClamps)
        {
            Time = time;
            UseClamps = useClamps;
            UseCurrentAux = UseCurrentAux.None;
        }

        /// <summary>
        /// Choosing the auxiliary current sets clamps to None, so neither constructor turns both
        /// options on.
        /// </summary>
        public PowerMeasureInput(double time, UseCurrentAux useCurrentAux)
        {
            Time = time;
            UseCurrentAux = useCurrentAux;
            UseClamps = UseClamps.None;
        }

        public double Time
        {
            get;
            private set;
        }

        public UseClamps UseClamps
        {
            get;
            private set;
        }

        public UseCurrentAux UseCurrentAux
        {
            get;
            private set;
        }
    }
}
