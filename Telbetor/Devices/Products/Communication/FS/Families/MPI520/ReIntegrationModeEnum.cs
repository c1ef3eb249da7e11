/*
 * Names four MPI520 integration modes, numbered 0 to 3 in declaration order.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum ReIntegrationModeEnum
{
    NORM_50_HZ,
    EXT_50_HZ,
    NORM_60_HZ,
    EXT_60_HZ
}
