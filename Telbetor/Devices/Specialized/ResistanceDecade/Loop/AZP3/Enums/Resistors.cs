/*
 * Numbers start at 3, not 0, so default(Resistors) matches no member; they run to 16 and overlap
 * the Ports values 3 to 16.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums
{
    public enum Resistors
    {
        Loop_0_1Ohm = 3,
        Loop_0_22Ohm = 4,
        Loop_0_47Ohm = 5,
        Loop_1Ohm = 6,
        Loop_2Ohm = 7,
        Loop_5Ohm = 8,
        Loop_9_9Ohm = 9,
        Loop_20Ohm = 10,
        Loop_44Ohm = 11,
        Loop_100Ohm = 12,
        Loop_220Ohm = 13,
        Loop_470Ohm = 14,
        Loop_1kOhm = 15,
        Loop_2kOhm = 16
    }
}
