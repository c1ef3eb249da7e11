/*
 * Numbers the high-voltage resistors 0 to 20 in increasing order of the value in each name, from
 * Hv_50kOhm to Hv_40GOhm. These numbers are positions, not resistances: Hv_1GOhm is 15.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3.Enums
{
    public enum Resistors
    {
        Hv_50kOhm = 0,
        Hv_100kOhm = 1,
        Hv_200kOhm = 2,
        Hv_400kOhm = 3,
        Hv_800kOhm = 4,
        Hv_1M5Ohm = 5,
        Hv_3MOhm = 6,
        Hv_6MOhm = 7,
        Hv_10MOhm = 8,
        Hv_20MOhm = 9,
        Hv_40MOhm = 10,
        Hv_75MOhm = 11,
        Hv_150MOhm = 12,
        Hv_300MOhm = 13,
        Hv_500MOhm = 14,
        Hv_1GOhm = 15,
        Hv_2GOhm = 16,
        Hv_4GOhm = 17,
        Hv_8GOhm = 18,
        Hv_15GOhm = 19,
        Hv_40GOhm = 20

    }
}
