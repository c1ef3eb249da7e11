/*
 * Each member is one bit, from ByPass at 0x0001 to Resistor10 at 0x0400, so several can be ORed,
 * e.g. Resistor1 | Resistor3 = 0x000A; None is 0.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums
{
    public enum PrecisionResistors
    {
        None = 0,
        ByPass = 0x0001,
        Resistor1 = 0x0002,
        Resistor2 = 0x0004,
        Resistor3 = 0x0008,
        Resistor4 = 0x0010,
        Resistor5 = 0x0020,
        Resistor6 = 0x0040,
        Resistor7 = 0x0080,
        Resistor8 = 0x0100,
        Resistor9 = 0x0200,
        Resistor10 = 0x0400
    }
}
