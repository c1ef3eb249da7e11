/*
 * Earth-resistance channel codes set explicitly from 0 to 4.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum RcdREChannel
    {
        /// <summary>
        /// These numbers do not line up with Mpi's RcdReRange, where RcdRe1660 is 2, so casting
        /// between the two enums by value maps to different names.
        /// </summary>
        RcdRE5000                                               = 0,
        RcdRE1660                                               = 1,
        RcdRE500                                                = 2,
        RcdRE166                                                = 3,
        RcdRE100                                                = 4,
    }
}
