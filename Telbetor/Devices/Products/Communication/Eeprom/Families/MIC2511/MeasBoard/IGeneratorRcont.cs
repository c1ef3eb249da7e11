namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    /// <summary>
    /// ID функций для работы с BCM и генераторами RISO/RCONT/RX
    /// </summary>
    public interface IGeneratorRcont
    {
        /// <summary>
        /// The method takes no arguments, so it only switches the Rcont generator on.
        /// </summary>
        void SetGeneratorRcontOn();
    }
}
