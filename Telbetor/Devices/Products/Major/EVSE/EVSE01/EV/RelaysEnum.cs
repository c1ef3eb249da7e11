/*
 * Numbers ten relays from 1 to 10, and each name starts with its matching REL number.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
public enum RelaysEnum
{
    REL1__PE_x_N = 1,
    REL2__PE_x_L1 = 2,
    REL3__N_PE_L1 = 3,
    REL4__N_PE_L2 = 4,
    REL5__N_PE_L3 = 5,
    REL6__L1_x_L2 = 6,
    REL7__L1_x_L3 = 7,
    REL8__L2_x_L3 = 8,
    REL9__PE_x_L2 = 9,
    REL10__PE_x_L3 = 10,
}
