/*
 * Holds a measured Rpe resistance together with the limit it is compared against.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru RPE
    /// </summary>
    public class RpeMeasureResult
    {
        /// <summary>
        /// NaN marks a missing result; check it with double.IsNaN.
        /// </summary>
        public RpeMeasureResult()
        {
            RpeR = double.NaN;
            Limit = double.NaN;
        }

        public RpeMeasureResult(double rpeR, double limit)
        {
            RpeR = rpeR;
            Limit = limit;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double RpeR
        {
            get;
            private set;
        }
    }
}
