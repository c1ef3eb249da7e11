namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums
{
    /// <summary>
    /// The values are implicit, from Value10mA = 0 up to Error = 5. The number is an index, not the
    /// current in mA.
    /// </summary>
    public enum CurrentRcd : int
    {
        /// <summary>
        /// 10 mA
        /// </summary>
        Value10mA,

        /// <summary>
        /// 15 mA
        /// </summary>
        Value15mA,

        /// <summary>
        /// 30 mA
        /// </summary>
        Value30mA,

        /// <summary>
        /// 100 mA
        /// </summary>
        Value100mA,

        /// <summary>
        /// 150 mA
        /// </summary>
        Value150mA,

        /// <summary>
        /// Значение 15 mA является ошибкой измерения
        /// </summary>
        Error
    }
}
