/*
 * Holds a measured Itouch value, its limit and a Udet error flag. All are fixed once built,
 * because the setters are private.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru Itouch
    /// </summary>
    public class ItouchMeasureResult
    {
        /// <summary>
        /// The default marks both numbers as NaN, meaning no result, and sets the flag to false.
        /// </summary>
        public ItouchMeasureResult()
        {
            Itouch = double.NaN;
            Limit = double.NaN;
            UdetError = false;
        }

        public ItouchMeasureResult(double itouch, double limit, bool udetError)
        {
            Itouch = itouch;
            Limit = limit;
            UdetError = udetError;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Itouch
        {
            get;
            private set;
        }

        public bool UdetError
        {
            get;
            private set;
        }
    }
}
