/*
 * PE resistance channel codes, with None as 0.
 */
using System;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum ResistancePEChannel
    {
        None                = 0,

        /// <summary>
        /// 16*16+5 is 261 and 16*16+6 is 262, while the 2000R pair below is 5 and 6.
        /// </summary>
        LPE20R              = 16*16+5,
        NPE20R              = 16*16+6,

        LPE2000R            = 04+1,
        NPE2000R            = 04+2,
    }
}
