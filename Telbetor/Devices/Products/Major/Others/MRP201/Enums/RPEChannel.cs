/*
 * Each 20R code is the matching 2000R code plus 0x100, so 5 becomes 261 and 6 becomes 262.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RPEChannel
{
    U_LPE_20R = 0x100 + 5,
    U_NPE_20R = 0x100 + 6,
    U_LPE_2000R = 5,
    U_NPE_2000R = 6
}
