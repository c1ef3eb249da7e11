/*
 * Wraps a Keithley 6485 median filter enum value so that code written against the base median
 * filter decoder can carry it as a byte index.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Using


    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;

    #endregion Using




    /// <summary>
    /// Decoder for median filter
    /// </summary>
    public class Keithley6485MedianFilterDecoder : AmmeterMedianFilterDecoder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="medianFilterEnum">Share</param>
        public Keithley6485MedianFilterDecoder(Keithley6485MedianFilterEnum medianFilterEnum)
        {
            // The enum's underlying number becomes the index unchanged.
            Index = (byte)medianFilterEnum;
        }
    }
}
