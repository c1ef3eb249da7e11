/*
 * Holds a measured Il value together with the limit it is compared against.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru Il
    /// </summary>
    public class IlMeasureResult
    {
        /// <summary>
        /// NaN marks a missing result. NaN never equals itself, so test these values with
        /// double.IsNaN rather than ==.
        /// </summary>
        public IlMeasureResult()
        {
            Il = double.NaN;
            Limit = double.NaN;
        }

        public IlMeasureResult(double il, double limit)
        {
            Il = il;
            Limit = limit;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Il
        {
            get;
            private set;
        }        
    }
}
