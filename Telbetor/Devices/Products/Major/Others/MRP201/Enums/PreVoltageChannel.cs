/*
 * Codes fall into two blocks: four codes at 0 to 3, and three RCD codes at 16 to 18.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum PreVoltageChannel
{
    PRE_AC_500_U_LN = 0,
    PRE_AC_500_U_LPE = 1,
    PRE_AC_500_U_NPE = 2,
    PRE_AC_THUMB_TACK = 3,
    RCD_U_LN = 16,
    RCD_U_LPE = 17,
    RCD_U_NPE = 18
}
