/*
 * Three measurement kinds with implicit values 0, 1 and 2, in declaration order.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum MeasTypeIaTaTai
    {
        Ia,
        Ta,
        Tai,
    }
}
