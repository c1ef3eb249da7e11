/*
 * Three consecutive codes start at 2 * 0x1000, giving 8192 to 8194.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum LoopVoltageChannel
{
    LOOP_U_LN = 2 * 0x1000,
    LOOP_U_LPE = 2 * 0x1000 + 1,
    LOOP_U_NPE = 2 * 0x1000 + 2
}
