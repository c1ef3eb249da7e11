/*
 * Mixes codes and plain numbers. SetRelayOn and SetGeneratorOn are both 1 * 0x1000, which is 4096,
 * so they compare equal, while SetGeneratorOFF is 8192.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RContRBeepDACValue
{
    SetRelayOn = 1 * 0x1000,
    FQA11N90C_RBeepGeneratorDefault = 10095,
    FS10SM_16A_RBeepGeneratorDefault = 8440,
    FQA11N90C_RContGeneratorDefault = 12510,
    FS10SM_16A_RContGeneratorDefault = 11150,
    SetGeneratorOFF = 2 * 0x1000,
    SetGeneratorOn = 1 * 0x1000,
    SetGeneratorOffset = 0x40
}
