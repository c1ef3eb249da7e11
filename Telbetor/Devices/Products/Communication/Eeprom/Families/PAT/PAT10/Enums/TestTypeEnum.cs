namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Тип теста.
    /// </summary>
    public enum TestTypeEnum : int
    {
        /// <summary>
        /// No test type (an empty record); the test types are numbered from 1.
        /// </summary>
        None = 0,
        Manual = 1,
        CLI,
        CLII,
        Iec,
        Prcd10mA,
        Prcd30mA
    }
}
