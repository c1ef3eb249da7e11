namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

/// <summary>
/// The values start at 1, so default(IntegrationModeEnum), which is 0, matches no named mode.
/// </summary>
public enum IntegrationModeEnum
{
    NORM_16_66_HZ = 1,
    EXT_16_66_HZ,
    NORM_50_HZ,
    EXT_50_HZ,
    NORM_60_HZ,
    EXT_60_HZ,
    SYMCHRONIZE_WITH_GENERATOR
}
