/*
 * Names five MPI520 RMS modes, valued 0 to 4 in declaration order.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum RMSModeEnum
{
    RMS_16_66_HZ,
    RMS_50_HZ,
    RMS_60_HZ,
    RMS_400_HZ,
    CLAMPS_CORRECTION_ON
}
