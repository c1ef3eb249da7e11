/*
 * Nine explicit positions take 1 to 9. Names shared with CMP1010 carry different values, for
 * example KnobOff is 4 here against 7.
 */
namespace Telbetor.Devices.Products.Major.Offline.CMP1015PV;
public enum CMP1015PVKnobPosition
{
    None = 0,
    KnobCurrent60A = 1,
    KnobCurrent600A = 2,
    KnobCurrent1000A = 3,
    KnobOff = 4,
    KnobVoltage = 5,
    KnobVoltageLoZ = 6,
    KnobFrequency = 7,
    KnobResistanceAndCapacity = 8,
    KnobTemperature = 9
}
