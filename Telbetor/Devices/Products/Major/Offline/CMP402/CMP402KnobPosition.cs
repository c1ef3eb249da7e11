/*
 * Eight explicit positions take 1 to 8. CMP403 uses overlapping names in a different order, and
 * KnobOff is 8 here.
 */
namespace Telbetor.Devices.Products.Major.Offline.CMP402;
public enum CMP402KnobPosition
{
    None = 0,
    KnobCurrent400A = 1,
    KnobCurrent40A = 2,
    KnobTemperature = 3,
    KnobResistanceCapacity = 4,
    KnobBeeperDiode = 5,
    KnobVotlage = 6,
    KnobVoltageFreqencyVFD = 7,
    KnobOff = 8
}
