/*
 * Relay identifiers are numbered from 0, so each value is one less than the number in its name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    /// <summary>
    /// Идентификаторы реле
    /// </summary>
    public enum RelayId : int
    {
        REL_K_1 = 0,
        REL_K_2 = 1,
        REL_K_3 = 2,
        REL_K_4 = 3,
        REL_K_5 = 4,
        REL_K_6 = 5,
        REL_K_7 = 6,
        REL_K_8 = 7,
        REL_K_9 = 8,
        REL_K_10 = 9,
        REL_K_11 = 10,
        REL_K_12 = 11,
        REL_K_13 = 12,
        REL_K_14 = 13,
        REL_K_15 = 14,
        REL_K_16 = 15,
        /// <summary>
        /// This single value, 16, covers three relays, so REL_K_20 takes 17 rather than 19.
        /// </summary>
        REL_K_17_18_19 = 16,
        REL_K_20 = 17,
    }
}
