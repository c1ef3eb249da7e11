/*
 * Explicit positions run from Knob_MEM at 1 to Knob_U at 4, and None is 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC5001;
public enum MIC5001FunctionPosition
{
    None = 0,
    Knob_MEM = 1,
    Knob_Riso = 2,
    Knob_Ramp = 3,
    Knob_U = 4,
}
