/*
 * Three RCD kinds with implicit values 0, 1 and 2.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum RcdType
    {
        Normal,
        Delay_G,
        Selective_S,
    }
}
