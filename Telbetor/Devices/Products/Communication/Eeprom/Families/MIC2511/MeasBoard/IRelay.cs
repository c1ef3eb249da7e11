namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    /// <summary>
    /// ID методов для работы с реле
    /// </summary>
    public interface IRelay
    {
        /// <summary>
        /// The relayId is a zero-based byte, so RelayId.K1 is 0.
        /// </summary>
        void RelayOn(byte relayId);
        
        void RelayOff(byte relayId);

        void RelayAllOff();
    }
}
