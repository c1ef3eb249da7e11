/*
 * Device models are numbered 1 to 11, with None at 0, so an unset or default DeviceType reads as
 * None.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums
{
    public enum DeviceType
    {
        None = 0,
        Device100K5T = 1,
        Device100K1T5 = 2,
        Device100K0T5 = 3,
        Device50K5T = 4,
        Device50K1T5 = 5,
        Device50K0T5 = 6,
        Device50K10G0 = 7,
        Device50K100G0 = 8,
        Device10G10T0 = 9,
        Device100G20T0 = 10,
        Device50K300G0 = 11
    }
}
