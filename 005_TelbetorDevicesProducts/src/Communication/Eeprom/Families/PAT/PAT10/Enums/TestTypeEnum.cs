namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Тип теста.
    /// </summary>
    public enum TestTypeEnum : int
    {
        /// <summary>
        /// Numbering starts at 1, so default(TestTypeEnum) = 0 matches no member.
        /// </summary>
        Manual = 1,
        CLI,
        CLII,
        Iec,
        Prcd10mA,
        Prcd30mA
    }
}
