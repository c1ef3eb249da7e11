/*
 * Three values, 19 to 21, continuing after Canals.CurrentPeak at 18.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
     public enum MeasureConsts
    {
        TimeOverload = 19,
        TimeClearOverload = 20,
        CurrentOverloadTrigger = 21
    }
}
