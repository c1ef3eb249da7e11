/*
 * Holds a measured Ipe value together with the limit it is compared against.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru Ie
    /// </summary>
    public class IpeMeasureResult
    {
        /// <summary>
        /// NaN marks a missing result; check it with double.IsNaN, because NaN never equals itself.
        /// </summary>
        public IpeMeasureResult()
        {
            Ipe = double.NaN;
            Limit = double.NaN;
        }

        public IpeMeasureResult(double ipe, double limit)
        {
            Ipe = ipe;
            Limit = limit;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Ipe
        {
            get;
            private set;
        }
    }
}
