/*
 * Three short-circuit choices, 0 to 2; Zw is 0 and so is the default.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
    public enum ShortCircuits
    {
        Zw = 0,
        Zw_0_2_Ohm = 1,
        Zw_2_INF_Ohm = 2
    }
}
