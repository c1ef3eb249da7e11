/*
 * Command codes for the continuity and beep circuits: relay, DAC, generator and measure steps,
 * plus two calibration offsets.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum RContRBeepChannel
    {

        SetRelayOn                                              = 0,

        /// <summary>
        /// SetDacValue is declared before the generator codes but has the highest value in this
        /// group, 9; values 1 and 2 are unused.
        /// </summary>
        SetDacValue                                             = 9,


        SetGeneratorOff                                         = 5,
        SetGeneratorRBeep                                       = 3,
        SetGeneratorRCont                                       = 4,

        SetMeasureRBeep                                         = 6,
        SetMeasureRContForward                                  = 7,
        SetMeasureRContBackward                                 = 8,

        // do kalibracji
        SetRBeepGeneratorOffset                                 = 128+1,
        /// <summary>
        /// The calibration codes sit above 128: 128+1 is 129 and 128+2 is 130.
        /// </summary>
        SetRContGeneratorOffset                                 = 128+2,
    }
}
