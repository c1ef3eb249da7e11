/*
 * Measurement type codes with None at 0 and the other members numbered by position from 1.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Тип измерения.
    /// </summary>
    public enum MemoryMeasureType : int
    {
        /// <summary>
        /// Не определен .
        /// </summary>
        None,
        Visual,
        Rpe200mA,
        Rpe10A,
        Riso250V,
        Riso500V,
        ISUB,
        IDelta,
        IT,
        /// <summary>
        /// Value 9 is skipped, so IEC is 10 and the members after it run to Power at 14.
        /// </summary>
        IEC = 10,
        PRcd10mA,
        PRcd30mA,
        RLNVisual,
        Power
    }
}
