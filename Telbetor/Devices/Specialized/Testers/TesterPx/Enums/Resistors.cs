/*
 * Resistor choices, implicitly numbered 0 through 6 in declaration order.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
    public enum Resistors
    {
        R0Ohm,
        R5Ohm,
        R10Ohm,
        R150Ohm,
        R1_9kOhm,
        R375kOhm,
        R525kOhm
    }
}
