namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    /// <summary>
    /// Диапазоны измерений пульсаций сварочных устройств
    /// </summary>
    public enum UWeldLimits : int
    {
        /// <summary>
        /// None is 0 and is the default. The others are indices 1–5, not voltages.
        /// </summary>
        None,
        AC68V48V,
        AC113V80V,
        AC141V100V,
        DC113V,
        DC141V
    }
}
