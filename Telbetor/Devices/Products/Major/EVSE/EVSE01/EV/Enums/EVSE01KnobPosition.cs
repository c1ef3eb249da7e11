/*
 * Lists knob positions numbered 1 to 12 in order, with None at 0.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV.Enums;
public enum EVSE01KnobPosition
{
    None = 0,
    PP_NC = 1,
    PP_13A = 2,
    PP_20A = 3,
    PP_32A = 4,
    PP_63A = 5,
    CP_E1 = 6,
    CP_C = 7,
    CP_B1 = 8,
    CP_A = 9,
    CP_B2 = 10,
    CP_D = 11,
    CP_E2 = 12
}
