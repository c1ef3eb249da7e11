/*
 * Eight knob positions take explicit values 1 to 8, with KnobOff at 7 and KnobVoltageLoZ at 8.
 */
namespace Telbetor.Devices.Products.Major.Offline.CMP1010;
public enum CMP1010KnobPosition
{
    None = 0,
    KnobCurrent1000A = 1,
    KnobCurrent600A = 2,
    KnobTemperature = 3,
    KnobResistanceAndCapacity = 4,
    KnobVoltage = 5,
    KnobFrequency = 6,
    KnobOff = 7,
    KnobVoltageLoZ = 8
}
