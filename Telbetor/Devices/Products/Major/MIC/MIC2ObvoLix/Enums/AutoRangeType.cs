/*
 * Three auto-range choices are numbered 0 to 2, so Off is the default value.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
public enum AutoRangeType
{
    Off,
    RIso,
    RcontAndRiso
}
