/*
 * Coil0 is 17, the number right after the last Ports member, S17 at 16.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
    public enum Coils
    {
        Coil0 = 17
    }
}
