/*
 * Six decades numbered 0 to 5 by implicit increment from Decade0_01O_hm.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums
{
    public enum Decades
    {
        Decade0_01O_hm = 0,
        Decade1_1O_hm,
        Decade2_10_Ohm,
        Decade3_100_Ohm,
        Decade4_1k_Ohm,
        Decade5_10k_Ohm
    }
}
