/*
 * Parameter enums for this meter: voltage channels, pre-voltage channels, Rpe ranges, an on/off
 * state and relay bit masks. The relay mask members are bit unions of K1 to K5, and the Rpe ranges
 * use bit 7 to tell the LPe entries from the NPe entries.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

public static class MZC305Parameters
{
    public enum VoltageMeasure_1pChannel : byte
    {
        ULN = 0,
        UNL = 1,
        ULPE = 2,
        UNPE = 3,
    }

    public enum VoltageMeasure_2pChannel : byte
    {
        /// <summary>
        /// These keep the same values, 2 and 3, as ULPE and UNPE in VoltageMeasure_1pChannel, so a
        /// value cast between the two enums keeps these names.
        /// </summary>
        ULPE = 2,
        UNPE = 3,
    }


    public enum PreVoltageMeasureChannel : byte
    {
        H1_LN_ULNPE_EXT = 0,
        H1_LPE_ULNPE_EXT = 6,
        H1_NPE_ULNPE_EXT = 9,
        H1_THUMBTACK_INT_CH7 = 12,
        BATT = 13,
    }


    public enum RpeRange : byte
    {
        /// <summary>
        /// &lt;&lt; binds tighter than |, so 1 &lt;&lt; 7 | 1 is 128|1 = 129; the LPe entries are
        /// 129, 130 and 132, and each is its NPe twin plus 128.
        /// </summary>
        LPe_20_Ohm = 1 << 7 | 1,
        LPe_200_Ohm = 1 << 7 | 2,
        LPe_2000_Ohm = 1 << 7 | 4,
        NPe_20_Ohm = 1,
        NPe_200_Ohm = 2,
        NPe_2000_Ohm = 4,

    }

    public enum State : byte
    {
        Off = 0,
        On = 1,
    }

    public enum RelayMask : byte
    {
        None = 0,        //K1 K2 K3 K4 K5 
        K1 = 1 << 0,     // 1  0  0  0  0
        K2 = 1 << 1,     // 0  1  0  0  0
        K3 = 1 << 2,     // 0  0  1  0  0
        K4 = 1 << 3,     // 0  0  0  1  0
        K5 = 1 << 4,     // 0  0  0  0  1
        K1K3 = K1 | K3,  //1  0  1  0  0
        K1K4 = K1 | K4,  //1  0  0  1  0
        K2K4 = K2 | K4,  //0  1  0  1  0
        /// <summary>
        /// RPE_NPE is 1|8|16 = 25, RPE_LPE is 2|8|16 = 26, and All is 31.
        /// </summary>
        RPE_NPE = K1 | K4 | K5,  //1  0  0  1  1
        RPE_LPE = K2 | K4 | K5,  //0  1  0  1  1
        All = K1 | K2 | K3 | K4 | K5,
    }
}
