/*
 * Settings for a welder voltage measurement: RMS and peak limits and a no-load flag. All are fixed
 * at construction.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje ustawienia pomiaru napięcia spawania
    /// </summary>
    public class WelderVoltageMeasureInput
    {
        /// <summary>
        /// The arguments come in the order RMS limit, peak limit, then the flag.
        /// </summary>
        public WelderVoltageMeasureInput(double limitRms, double limitPeak, bool noLoad)
        {
            LimitRms = limitRms;
            LimitPeak = limitPeak;
            NoLoad = noLoad;
        }

        public double LimitRms
        {
            get;
            private set;
        }

        public double LimitPeak
        {
            get;
            private set;
        }

        public bool NoLoad
        {
            get;
            private set;
        }
    }
}
