/*
 * Names MPI520 generator modes: GENERATE_OFF is 0 and four generating modes follow.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum ReGenerationModesEnum
{
    GENERATE_OFF,
    GENERATE_25V_125HZ,
    GENERATE_25V_150HZ,
    GENERATE_50V_125HZ,
    GENERATE_50V_150HZ
}
