/*
 * Each value is the voltage in the name divided by ten, which keeps RISO_1000V within a byte at
 * 100, while RISO_250V is 25.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum RisoVoltage : byte
{
    RISO_40V = 40 / 10,
    RISO_50V = 50 / 10,
    RISO_100V = 100 / 10,
    RISO_250V = 250 / 10,
    RISO_500V = 500 / 10,
    RISO_1000V = 1000 / 10
}
