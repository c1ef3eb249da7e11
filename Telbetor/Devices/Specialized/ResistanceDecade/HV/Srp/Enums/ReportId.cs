/*
 * Report identifiers: after None at 0 they run from 5 to 10, leaving 1 to 4 unused.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums
{
    public enum ReportId
    {
        None = 0,
        Unlock = 5,
        DeviceModelStates = 6,
        DeviceInformations = 7,
        Settings = 8,
        CommandToExecute = 9,
        UpdateModeData = 10
    }
}
