/*
 * Function codes numbered by position from FunctionIdle at 0, with one jump in the sequence.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Функции используемые для измерения.
    /// </summary>
    public enum FunctionTypeEnum : int
    {
        FunctionIdle,
        FunctionIT,
        FunctionIDelta,
        FunctionISub,
        FunctionRLNVisual,
        FunctionRpe10A,
        FunctionRpe200mA,
        FunctionRiso250V,
        FunctionRiso500V,
        /// <summary>
        /// Values 9 to 11 are skipped, so FunctionCLI is 12 and the members after it run to
        /// FunctionMemory at 20.
        /// </summary>
        FunctionCLI = 12,
        FunctionCLIBattery,
        FunctionCLII,
        FunctionCLIIBattery,
        FunctionIEC,
        FunctionIECBattery,
        FunctionPrcd10mA,
        FunctionPrcd30mA,
        FunctionMemory
    }
}
