/*
 * Holds a measured Isub value together with the limit it is compared against.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru Isub
    /// </summary>
    public class IsubMeasureResult
    {
        /// <summary>
        /// NaN marks a missing result; check it with double.IsNaN, because NaN never equals itself.
        /// </summary>
        public IsubMeasureResult()
        {
            Isub = double.NaN;
            Limit = double.NaN;
        }

        public IsubMeasureResult(double isub, double limit)
        {
            Isub = isub;
            Limit = limit;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Isub
        {
            get;
            private set;
        }
    }
}
