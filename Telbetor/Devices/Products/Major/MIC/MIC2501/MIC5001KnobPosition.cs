/*
 * Holds the same values as MIC5001FunctionPosition, from Knob_MEM at 1 to Knob_U at 4.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2501;
public enum MIC5001KnobPosition
{
    None = 0,
    Knob_MEM,
    Knob_Riso,
    Knob_Ramp,
    Knob_U
}
