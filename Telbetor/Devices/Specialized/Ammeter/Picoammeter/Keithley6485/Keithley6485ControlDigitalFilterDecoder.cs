/*
 * Wraps a Keithley 6485 digital filter control enum value as a byte index, which the serial
 * controller sends with SetControlDigitalFilter.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Using


    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;

    #endregion Using




    /// <summary>
    /// Decoder for control digital filter
    /// </summary>
    public class Keithley6485ControlDigitalFilterDecoder : AmmeterControlDigitalFilterDecoder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controlDigitalFilterEnum">Share</param>
        public Keithley6485ControlDigitalFilterDecoder
            (Keithley6485ControlDigitalFilterEnum controlDigitalFilterEnum)
        {
            // The enum's numeric value is the index, so the enum's numbering must match what the
            // instrument expects.
            Index = (byte)controlDigitalFilterEnum;
        }
    }
}
