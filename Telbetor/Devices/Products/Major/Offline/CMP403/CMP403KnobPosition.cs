/*
 * Eight explicit positions take 1 to 8. KnobOff is 1 here but 8 in CMP402, so the values are not
 * interchangeable.
 */
namespace Telbetor.Devices.Products.Major.Offline.CMP403;
public enum CMP403KnobPosition
{
    None = 0,
    KnobOff = 1,
    KnobVoltageFreqencyVFD = 2,
    KnobFrequency = 3,
    KnobBeeprDiode = 4,
    KnobResistanceCapacity = 5,
    KnobTemperature = 6,
    KnobCurrent40A = 7,
    KnobCurrent400A = 8
}
