/*
 * Holds the RMS and peak voltage read from a welder's secondary winding, together with the limit
 * used.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje wynik pomiaru napięcia na wtórnym uzwojeniu spawarki
    /// </summary>
    public class WelderVoltageMeasureResult
    {
        /// <summary>
        /// NaN in all three values marks that there is no result.
        /// </summary>
        public WelderVoltageMeasureResult()
        {
            Urms = double.NaN;
            Upeak = double.NaN;
            Limit = double.NaN;
        }

        /// <summary>
        /// The argument order is RMS, peak, then limit.
        /// </summary>
        public WelderVoltageMeasureResult(double urms, double upeak, double limit)
        {
            Urms = urms;
            Upeak = upeak;
            Limit = limit;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Urms
        {
            get;
            private set;
        }

        public double Upeak
        {
            get;
            private set;
        }
    }
}
