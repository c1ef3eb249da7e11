namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    /// <summary>
    /// Использовать вспомогательный канал измерения тока Iaux
    /// </summary>
    public enum UseCurrentAux : int
    {
        /// <summary>
        /// Yes = 0 comes first, so default(UseCurrentAux) is Yes, not None.
        /// </summary>
        Yes,
        No,
        None
    }
}
