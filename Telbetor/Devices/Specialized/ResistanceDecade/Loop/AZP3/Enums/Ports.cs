/*
 * Switch numbers run 0 to 16 with no gaps but not in name order: S16 is 0, S7 is 15 and S17 is 16.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
    public enum Ports
    {
        S16 = 0,
        S1 = 1,
        S2 = 2,
        S3 = 3,
        S4 = 4,
        S5 = 5,
        S6 = 6,
        S8 = 7,
        S9 = 8,
        S10 = 9,
        S11 = 10,
        S12 = 11,
        S13 = 12,
        S14 = 13,
        S15 = 14,
        S7 = 15,
        S17 = 16
    }
}
