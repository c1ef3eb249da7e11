namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    /// <summary>
    /// ID функций для работы с BCM и генераторами RISO/RCONT/RX
    /// </summary>
    public interface IGeneratorRx
    {
        /// <summary>
        /// The method takes no arguments, so it only switches the Rx generator on.
        /// </summary>
        void SetGeneratorRxOn();
    }
}
