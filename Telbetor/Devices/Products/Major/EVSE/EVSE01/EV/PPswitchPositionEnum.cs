/*
 * Values run downward from PP_UNKNOWN at 7 to PP_63A at 0. PP_POS_cnt equals 6, the number of
 * entries below it.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
public enum PPswitchPositionEnum
{
    PP_UNKNOWN = 7,
    PP_POS_cnt = 6,
    PP_PP = 5,
    PP_NC = 4,
    PP_13A = 3,
    PP_20A = 2,
    PP_32A = 1,
    PP_63A = 0,
}
