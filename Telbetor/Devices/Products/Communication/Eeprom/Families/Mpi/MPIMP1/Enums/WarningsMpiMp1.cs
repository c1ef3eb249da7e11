/*
 * Warning codes with explicit values, where WARNING_NO is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    /// <summary>
    /// Список возможных предупреждений
    /// </summary>
    public enum WarningsMpiMp1 : int
    {
        WARNING_NO = 0,
        WARNING_INTERRUPTED = 1,
        WARNING_TEMPERATURE = 2,
        /// <summary>
        /// The codes have gaps between 2 and 6 and between 6 and 16.
        /// </summary>
        WARNING_NO_MAINS = 6,
        WARNING_ERROR_U = 16,
        WARNING_ERROR_F = 17,
        WARNING_Z_ERR_0 = 18,
        WARNING_INCORRECT_ADAPTER = 19,
        WARNING_Z_ERR_1 = 20,
    }
}
