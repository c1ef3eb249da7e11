/*
 * Bit flags for connected inputs that combine with |, so L1 | N = 12 and None = 0.
 */
using System;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV
{
    [Flags]
    public enum ConnectInputFlagsEnum
    {
        None = 0,
        General = 1,
        PE = 2,
        N = 4,
        L1 = 8,
        L2 = 16,
        L3 = 32,
        OPEN = 64,
        RCONT = 128
    }
}
