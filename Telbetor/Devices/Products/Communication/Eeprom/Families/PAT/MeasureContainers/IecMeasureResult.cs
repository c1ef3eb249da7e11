/*
 * Groups the Rpe and Riso results of one combined test with a flag for swapped L and N. Only the
 * constructors set them, because all setters are private.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru IEC
    /// </summary>
    public class IecMeasureResult
    {
        /// <summary>
        /// The default holds fresh sub-results whose numeric values are NaN and sets the flag to
        /// false, so neither part is null here.
        /// </summary>
        public IecMeasureResult()
        {
            RpeMeasureResult = new RpeMeasureResult();
            RisoMeasureResult = new RisoMeasureResult();
            SwapedLandN = false;
        }

        /// <summary>
        /// The given objects are stored as they are, with no null check.
        /// </summary>
        public IecMeasureResult(RpeMeasureResult rpeMeasureResult, RisoMeasureResult risoMeasureResult, bool swapedLandN)
        {
            RpeMeasureResult = rpeMeasureResult;
            RisoMeasureResult = risoMeasureResult;
            SwapedLandN = swapedLandN;
        }

        public RpeMeasureResult RpeMeasureResult
        {
            get;
            private set;
        }

        public RisoMeasureResult RisoMeasureResult
        {
            get;
            private set;
        }

        public bool SwapedLandN
        {
            get;
            private set;
        }
    }
}
