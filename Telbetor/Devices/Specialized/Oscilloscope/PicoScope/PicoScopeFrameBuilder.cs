namespace Telbetor.Devices.Specialized.Oscilloscope.PicoScope
{
    /// <summary>
    /// classe permettant de construire les frames HID pour la communication des PicoScopes
    /// </summary>
    public class PicoScopeFrameBuilder : Telbetor.Devices.Communication.DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Adds nothing to its base; it supplies the frame builder type for
        /// PicoScopeHidCommunication.
        /// </summary>
        public PicoScopeFrameBuilder() : base() { }
    }
}
