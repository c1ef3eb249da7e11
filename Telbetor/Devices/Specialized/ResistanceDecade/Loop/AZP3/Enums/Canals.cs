/*
 * CurrentPeak is 18, after Coils.Coil0 at 17 and before MeasureConsts, which starts at 19.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
    public enum Canals
    {
        CurrentPeak = 18
    }
}
