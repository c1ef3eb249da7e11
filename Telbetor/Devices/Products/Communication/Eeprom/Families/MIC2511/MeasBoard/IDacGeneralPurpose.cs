namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    /// <summary>
    /// ID функций для DAC общего назначения
    /// </summary>
    public interface IDacGeneralPurpose
    {
        /// <summary>
        /// All three methods take or clear a raw 16-bit DAC code, not a value in volts or amperes.
        /// </summary>
        void SetDacRisoI(ushort dacValue);

        void SetDacGeneralPurpose(ushort dacValue);

        void SetDacGeneralPurposeOff();
    }
}
