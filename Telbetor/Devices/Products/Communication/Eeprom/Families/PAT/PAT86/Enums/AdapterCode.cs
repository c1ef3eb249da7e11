namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums
{
    /// <summary>
    /// Перечисление всех возможных кодов адаптеров
    /// </summary>
    public enum AdapterCode
    {
        /// <summary>
        /// адаптер не выбран
        /// </summary>
        NO = 0,
        /// <summary>
        /// адаптер PVA N1
        /// </summary>
        N1_PVA = 1,
        /// <summary>
        /// адаптеры PVA WS1&WS5
        /// </summary>
        WS1_WS5 = 2,
        /// <summary>
        /// адаптер PVA WS9
        /// </summary>
        WS9 = 3,
        /// <summary>
        /// адаптер PVA AUTOISO1000
        /// </summary>
        AUTOISO1000 = 4,
        /// <summary>
        /// адаптер PVA WS2
        /// </summary>
        WS2 = 5,
        /// <summary>
        /// адаптер PVA WS3 и WS4
        /// </summary>
        WS3_WS4 = 6,
        /// <summary>
        /// адаптер WS7
        /// </summary>
        WS7 = 7,
        /// <summary>
        /// адаптер LUX
        /// </summary>
        LUX = 8,
        /// <summary>
        /// адаптер DIGIT
        /// </summary>
        DIGIT = 9,
        /// <summary>
        /// адаптер none
        /// </summary>
        NONE = 10,
        /// <summary>
        /// адаптер для щупа
        /// </summary>
        PISTOL_PROBE = 11,
        /// <summary>
        /// нет адаптера. Код, соответствующий разомкнутому резистору адаптера
        /// </summary>
        ADAPTER_CODE_UNDEFINED = 0xFF
    }
}
