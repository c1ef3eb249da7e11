/*
 * Enumerates the tester's named port lines by numeric index, from 0 through 48.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
    public enum Ports
    { 
        /// <summary>
        /// Values run contiguously from 0 to 48 with no gaps, so each value equals the member's
        /// position in the list. Any code that treats these numbers as indexes depends on that, so
        /// inserting or removing a member would shift every later value.
        /// </summary>
        Closed_Det = 0,
        Open_Det = 1,
        Hv_Out_En = 2,
        _3F_PhDir = 3,
        _3F_En = 4,
        Hv_Pwr_En = 5,
        E6 = 6,
        Vd_On = 7,
        AdcDrdy = 8,
        AdcFreq = 9,
        Adc10x = 10,
        Buzzer = 11,
        In1 = 12,
        Dir0 = 13,
        HvOc = 14,
        HvOcReset = 15,
        AdcPwDown = 16,
        S1 = 17,
        S2 = 18,
        S3 = 19,
        S4 = 20,
        S5 = 21,
        Free_PCA0_P05 = 22,
        K1 = 23,
        K2 = 24,
        K30 = 25,
        K31 = 26,
        K32 = 27,
        K33 = 28,
        K34 = 29,
        K35 = 30,
        K36 = 31,
        K37 = 32,
        K01 = 33,
        K02 = 34,
        K03 = 35,
        K04 = 36,
        K05 = 37,
        K06 = 38,
        K07 = 39,
        K08 = 40,
        K09 = 41,
        K10 = 42,
        K11 = 43,
        Free_PCA1_P13 = 44,
        Free_PCA1_P14 = 45,
        Free_PCA1_P15 = 46,
        Free_PCA1_P16 = 47,
        Free_PCA1_P17 = 48
    }
}
