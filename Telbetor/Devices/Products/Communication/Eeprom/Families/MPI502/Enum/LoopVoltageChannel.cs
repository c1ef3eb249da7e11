/*
 * Loop voltage channel codes, with None as 0.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum LoopVoltageChannel
    {
        None                                                    = 0,
        
        /// <summary>
        /// 8*1024 is 8192, so the three loop channels are 8192, 8193 and 8194.
        /// </summary>
        LoopLN                                                  = 8*1024,
        LoopLPE                                                 = 8*1024+1,
        LoopNPE                                                 = 8*1024+2,
    }
}
