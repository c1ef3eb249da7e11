/*
 * Holds a measured Rln resistance and a Udet error flag.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje wynik Rln
    /// </summary>
    public class RlnMeasureResult
    {
        /// <summary>
        /// NaN marks that no value has been measured yet; check it with double.IsNaN.
        /// </summary>
        public RlnMeasureResult()
        {
            RlnR = double.NaN;
            UdetError = false;
        }

        public RlnMeasureResult(double rlnR, bool udetError)
        {
            RlnR = rlnR;
            UdetError = udetError;
        }

        public double RlnR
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
