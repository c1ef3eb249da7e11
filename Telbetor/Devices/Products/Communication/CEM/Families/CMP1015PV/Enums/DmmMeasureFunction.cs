namespace Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;

/// <summary>
/// Measuring functions of the clamp meter (its knob positions), sent as one byte in the frames.
/// </summary>
public enum DmmMeasureFunction : byte
{
    None = 0,
    CurrentAc = 1,
    CurrentDc = 2,
    VoltageAc = 3,
    VoltageDc = 4,
    VoltageLoZ = 5,
    Frequency = 6,
    Resistance = 7,
    Capacitance = 8,
    Temperature = 9
}
