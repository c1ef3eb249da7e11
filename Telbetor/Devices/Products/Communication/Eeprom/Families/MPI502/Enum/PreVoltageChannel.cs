/*
 * Channel codes for pre-measurement voltage, each an explicit int.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum PreVoltageChannel
    {
        PreAC500LN                                              = 0,
        /// <summary>
        /// The declaration order is not the numeric order, because 96 sits between 0 and 32, so
        /// iterating by casting consecutive ints does not follow these members.
        /// </summary>
        PreAC12LN                                               = 96,

        /// <summary>
        /// Not every DC code is its AC code plus 16: PreDC500LN is 32, while the LPE and NPE DC
        /// codes are 17 and 18.
        /// </summary>
        PreDC500LN                                              = 32,

        PreAC500LPE                                             = 1,
        PreDC500LPE                                             = 17,   //16+1

        PreAC500NPE                                             = 2,
        PreDC500NPE                                             = 18,   //16+2

        PreACThumbTack                                          = 3,
    }
}
