/*
 * DAC values paired with the continuity and beep commands, with None as 0 and one calibration
 * offset of 64.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum
{
    public enum RContRBeepDacValue
    {
        None                                            = 0,

        SetRelayOn                                      = 4096,//1000


        FQA11N90CRBeepGeneratorDefault                  = 10091,
        FS10SM16ARBeepGeneratorDefault                  = 9217,
        FQA11N90CRContGeneratorDefault                  = 12510,
        FS10SM16ARContGeneratorDefault                  = 11150,

        SetGeneratorOff                                 = 8192,//2000

        /// <summary>
        /// SetGeneratorOn has the same value, 4096, as SetRelayOn, so the two compare equal and
        /// formatting 4096 may print either name.
        /// </summary>
        SetGeneratorOn                                  = 4096,//1000


        // do kalibracji
        SetGeneratorOffset                              = 64,//40
    }
}
