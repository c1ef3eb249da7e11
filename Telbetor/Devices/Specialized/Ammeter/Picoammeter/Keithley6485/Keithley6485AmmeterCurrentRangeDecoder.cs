/*
 * Wraps a Keithley 6485 current range enum value so that device-neutral ammeter code can carry it
 * as a plain byte index.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Using


    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;

    #endregion Using




    /// <summary>
    /// Decoder for current range
    /// </summary>
    public class Keithley6485AmmeterCurrentRangeDecoder : AmmeterCurrentRangeDecoder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="currentRangeEnum">Share</param>
        public Keithley6485AmmeterCurrentRangeDecoder
            (Keithley6485CurrentRangeEnum currentRangeEnum)
        {
            // The serial controller passes this number unchanged to SetRange.
            Index = (byte)currentRangeEnum;
        }
    }
}
