/*
 * Each value is the relay's K number minus one: REL_K_1 is 0 and REL_K_7 is 6.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum RelayId
{
    REL_K_1 = 0x00,
    REL_K_2,
    REL_K_3,
    REL_K_4,
    REL_K_5,
    REL_K_6,
    REL_K_7
}
