/*
 * Wraps a Keithley 6485 display resolution enum value so that code written against the base
 * ammeter decoder can carry it as a byte index.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Using


    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;

    #endregion Using




    /// <summary>
    /// Decoder for display resolution
    /// </summary>
    public class Keithley6485DisplayResolutionDecoder : AmmeterDisplayResolutionDecoder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayResolutionEnum">Share</param>
        public Keithley6485DisplayResolutionDecoder
            (Keithley6485DisplayResolutionEnum displayResolutionEnum)
        {
            // The enum's underlying number is stored unchanged as the index.
            Index = (byte)displayResolutionEnum;
        }
    }
}
