/*
 * Uses the same divide-by-ten encoding as the MPI506 RisoVoltage, so RISO_40V is 4 and RISO_500V
 * is 50.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

public enum RisoVoltage : byte
{
    RISO_40V = 40 / 10,
    RISO_50V = 50 / 10,
    RISO_100V = 100 / 10,
    RISO_250V = 250 / 10,
    RISO_500V = 500 / 10,
    RISO_1000V = 1000 / 10
}
