/*
 * Gives each MPI506 coefficient a fixed number. Most come as _A/_B pairs whose stem repeats a
 * Ranges name, as U_SD1_MAINS_LN_2_A/_B does for Ranges.U_SD1_MAINS_LN_2. Every value is explicit,
 * so reordering lines changes nothing, but a new member needs a value no other member uses. Values
 * climb in steps of four up to 0x1E0. Because they pass 255, the enum keeps its default int type,
 * unlike the byte enums beside it.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums
{
    /// <summary>
    /// Описывает список параметров, которые таражуются для мультиметра
    /// </summary>
    public enum Coefficients
    {
        /// <summary>
        /// In every pair _A takes the lower value and _B the value four above it, here 0x00 and
        /// 0x04.
        /// </summary>
        U_SD1_MAINS_LN_2_A = 0x00,
        U_SD1_MAINS_LN_2_B = 0x04,
        U_SD1_MAINS_LN_3_A = 0x08,
        U_SD1_MAINS_LN_3_B = 0x0C,
        U_SD1_MAINS_LPE_0_A = 0x10,
        U_SD1_MAINS_LPE_0_B = 0x14,
        U_SD1_MAINS_LPE_1_A = 0x18,
        U_SD1_MAINS_LPE_1_B = 0x1C,
        U_SD1_MAINS_LPE_2_A = 0x20,
        U_SD1_MAINS_LPE_2_B = 0x24,
        U_SD1_MAINS_LPE_3_A = 0x28,
        U_SD1_MAINS_LPE_3_B = 0x2C,
        U_SD1_MAINS_NPE_0_A = 0x30,
        U_SD1_MAINS_NPE_0_B = 0x34,
        U_SD1_MAINS_NPE_1_A = 0x38,
        U_SD1_MAINS_NPE_1_B = 0x3C,
        U_SD1_MAINS_NPE_2_A = 0x40,
        U_SD1_MAINS_NPE_2_B = 0x44,
        U_SD1_MAINS_NPE_3_A = 0x48,
        U_SD1_MAINS_NPE_3_B = 0x4C,
        U_SD1_MAINS_TOUCH_A = 0x50,
        U_SD1_MAINS_TOUCH_B = 0x54,
        U_SD1_RCONT_0_PLUS_A = 0x58,
        U_SD1_RCONT_0_PLUS_B = 0x5C,
        /// <summary>
        /// No member has 0x60 or 0x64, so this pair starts at 0x68 instead of right after 0x5C.
        /// </summary>
        U_SD1_RCONT_1_PLUS_A = 0x68,
        U_SD1_RCONT_1_PLUS_B = 0x6C,
        /// <summary>
        /// The values 0x70 through 0x7C are also unused, so the RISO_4 pair resumes at 0x80.
        /// </summary>
        U_SD1_RISO_4_A = 0x80,
        U_SD1_RISO_4_B = 0x84,
        I_SD2_RCONT_A = 0x88,
        I_SD2_RCONT_B = 0x8C,
        I_SD2_RISO_0_A = 0x90,
        I_SD2_RISO_0_B = 0x94,
        I_SD2_RISO_1_A = 0x98,
        I_SD2_RISO_1_B = 0x9C,
        I_SD2_RISO_2_A = 0xA0,
        I_SD2_RISO_2_B = 0xA4,
        I_SD2_RISO_3_A = 0xA8,
        I_SD2_RISO_3_B = 0xAC,
        U_SD1_LOOP_LN_A = 0xB0,
        U_SD1_LOOP_LN_B = 0xB4,
        U_SD1_LOOP_LPE_A = 0xB8,
        U_SD1_LOOP_LPE_B = 0xBC,
        U_SD1_LOOP_NPE_A = 0xC0,
        U_SD1_LOOP_NPE_B = 0xC4,
        U_SD2_LOOP_UP_A = 0xC8,
        U_SD2_LOOP_UP_B = 0xCC,
        I_SD2_RE_16kS_INT_A = 0xD0,
        I_SD2_RE_16kS_INT_B = 0xD4,
        U_SD0_BATTERY_A = 0xD8,
        U_SD0_BATTERY_B = 0xDC,
        /// <summary>
        /// From here, singles without an _A/_B suffix mix with pairs, and each single still takes
        /// one step of four: Rzw is 0xE0 and Ukey is 0xE4.
        /// </summary>
        Rzw = 0xE0,
        Ukey = 0xE4,
        XlCorrection = 0xE8,
        Z_Loop_Mul = 0xEC,
        R_Loop_Offset = 0xF0,
        Z_LoopRcd_Mul = 0xF4,
        R_LoopRcd_Offset = 0xF8,
        ConstWire_1_20m = 0xFC,
        ConstWire_5_00m = 0x100,
        ConstWire_10_0m = 0x104,
        ConstWire_20_0m = 0x108,
        ConstWire_WS01_WS05 = 0x10C,
        ConstWire_WS03_WS04 = 0x110,
        ConstWire_WS07 = 0x114,
        ConstWire_WS09 = 0x118,
        GeneratorRcd_A = 0x11C,
        GeneratorRcd_B = 0x120,
        RcdRe5000_A = 0x124,
        RcdRe5000_B = 0x128,
        RcdRe3333_A = 0x12C,
        RcdRe3333_B = 0x130,
        RcdRe1660_A = 0x134,
        RcdRe1660_B = 0x138,
        RcdRe500_A = 0x13C,
        RcdRe500_B = 0x140,
        RcdRe166_A = 0x144,
        RcdRe166_B = 0x148,
        RcdRe100_A = 0x14C,
        RcdRe100_B = 0x150,
        RxCorrection_A = 0x154,
        RxCorrection_B = 0x158,
        RContCorrection_A = 0x15C,
        RContCorrection_B = 0x160,
        DacRiso0_A = 0x164,
        DacRiso0_B = 0x168,
        DacRiso1_A = 0x16C,
        DacRiso1_B = 0x170,
        /// <summary>
        /// Re3pAutoZero at 0x174 ends the gapless run. The next value is 0x1CC, so the 21 values
        /// 0x178 through 0x1C8 have no member.
        /// </summary>
        Re3pAutoZero = 0x174,
        /// <summary>
        /// сохранение коэффициентов на интегральные измерения
        /// </summary>
        MaxIntLFZ50HzMul = 0x1CC,
        MaxIntLFZ50HzOffset = 0x1D0,
        MaxIntLFRMul = 0x1D4,
        MaxIntLFROffset = 0x1D8,
        MaxIntHFDev = 0x1DC,
        MaxIntLFDev = 0x1E0,
    }
}
