/*
 * Gives each MPIMP1 coefficient a fixed number in the style of the MPI506 Coefficients enum. It
 * adds L2 and L3 channels, L1L2, L2L3 and L1L3 pairs, and ConstWire entries for CableEv and
 * SocketEv. Shared names carry different values here, such as Rzw at 0x1A0 against 0xE0 in MPI506,
 * so converting a member between the two enums by its number lands on another entry. Every value
 * is explicit, and each _A sits four below its _B.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums;

public enum Coefficients
{
    /// <summary>
    /// From 0x00 to 0x254 the values run without a gap, each four above the last, which leaves no
    /// free value below 0x258 for a new member.
    /// </summary>
    U_SD1_MAINS_LN_2_A = 0x00, U_SD1_MAINS_LN_2_B = 0x04,
    U_SD1_MAINS_LN_3_A = 0x08, U_SD1_MAINS_LN_3_B = 0x0C,
    U_SD1_MAINS_L2N_2_A = 0x10, U_SD1_MAINS_L2N_2_B = 0x14,
    U_SD1_MAINS_L2N_3_A = 0x18, U_SD1_MAINS_L2N_3_B = 0x1C,
    U_SD1_MAINS_L3N_2_A = 0x20, U_SD1_MAINS_L3N_2_B = 0x24,
    U_SD1_MAINS_L3N_3_A = 0x28, U_SD1_MAINS_L3N_3_B = 0x2C,
    U_SD1_MAINS_LPE_0_A = 0x30, U_SD1_MAINS_LPE_0_B = 0x34,
    U_SD1_MAINS_LPE_1_A = 0x38, U_SD1_MAINS_LPE_1_B = 0x3C,
    U_SD1_MAINS_LPE_2_A = 0x40, U_SD1_MAINS_LPE_2_B = 0x44,
    U_SD1_MAINS_LPE_3_A = 0x48, U_SD1_MAINS_LPE_3_B = 0x4C,
    U_SD1_MAINS_L2PE_2_A = 0x50, U_SD1_MAINS_L2PE_2_B = 0x54,
    U_SD1_MAINS_L2PE_3_A = 0x58, U_SD1_MAINS_L2PE_3_B = 0x5C,
    U_SD1_MAINS_L3PE_2_A = 0x60, U_SD1_MAINS_L3PE_2_B = 0x64,
    U_SD1_MAINS_L3PE_3_A = 0x68, U_SD1_MAINS_L3PE_3_B = 0x6C,
    U_SD1_MAINS_NPE_0_A = 0x70, U_SD1_MAINS_NPE_0_B = 0x74,
    U_SD1_MAINS_NPE_1_A = 0x78, U_SD1_MAINS_NPE_1_B = 0x7C,
    U_SD1_MAINS_NPE_2_A = 0x80, U_SD1_MAINS_NPE_2_B = 0x84,
    U_SD1_MAINS_NPE_3_A = 0x88, U_SD1_MAINS_NPE_3_B = 0x8C,
    U_SD1_MAINS_L1L2_2_A = 0x90, U_SD1_MAINS_L1L2_2_B = 0x94,
    U_SD1_MAINS_L1L2_3_A = 0x98, U_SD1_MAINS_L1L2_3_B = 0x9C,
    U_SD1_MAINS_L2L3_2_A = 0xA0, U_SD1_MAINS_L2L3_2_B = 0xA4,
    U_SD1_MAINS_L2L3_3_A = 0xA8, U_SD1_MAINS_L2L3_3_B = 0xAC,
    U_SD1_MAINS_L1L3_2_A = 0xB0, U_SD1_MAINS_L1L3_2_B = 0xB4,
    U_SD1_MAINS_L1L3_3_A = 0xB8, U_SD1_MAINS_L1L3_3_B = 0xBC,
    U_SD1_MAINS_TOUCH_A = 0xC0, U_SD1_MAINS_TOUCH_B = 0xC4,
    U_SD1_RCONT_0_A = 0xC8, U_SD1_RCONT_0_B = 0xCC,
    U_SD1_RCONT_1_A = 0xD0, U_SD1_RCONT_1_B = 0xD4,
    /// <summary>
    /// The continuity pairs for L1L2, L2L3 and NPE fill 0xD8 through 0x104, while the L3L1 pairs
    /// sit apart at the end.
    /// </summary>
    U_SD1_L1L2_RCONT_0_A = 0xD8, U_SD1_L1L2_RCONT_0_B = 0xDC,
    U_SD1_L1L2_RCONT_1_A = 0xE0, U_SD1_L1L2_RCONT_1_B = 0xE4,
    U_SD1_L2L3_RCONT_0_A = 0xE8, U_SD1_L2L3_RCONT_0_B = 0xEC,
    U_SD1_L2L3_RCONT_1_A = 0xF0, U_SD1_L2L3_RCONT_1_B = 0xF4,
    U_SD1_NPE_RCONT_0_A = 0xF8, U_SD1_NPE_RCONT_0_B = 0xFC,
    U_SD1_NPE_RCONT_1_A = 0x100, U_SD1_NPE_RCONT_1_B = 0x104,
    U_SD1_RISO_0_A = 0x108, U_SD1_RISO_0_B = 0x10C,
    U_SD1_RISO_1_A = 0x110, U_SD1_RISO_1_B = 0x114,
    I_SD2_RCONT_A = 0x118, I_SD2_RCONT_B = 0x11C,
    I_SD2_RISO_0_A = 0x120, I_SD2_RISO_0_B = 0x124,
    I_SD2_RISO_1_A = 0x128, I_SD2_RISO_1_B = 0x12C,
    I_SD2_RISO_2_A = 0x130, I_SD2_RISO_2_B = 0x134,
    I_SD2_RISO_3_A = 0x138, I_SD2_RISO_3_B = 0x13C,
    U_SD1_LOOP_LN_A = 0x140, U_SD1_LOOP_LN_B = 0x144,
    U_SD1_LOOP_L2N_A = 0x148, U_SD1_LOOP_L2N_B = 0x14C,
    U_SD1_LOOP_L3N_A = 0x150, U_SD1_LOOP_L3N_B = 0x154,
    U_SD1_LOOP_LPE_A = 0x158, U_SD1_LOOP_LPE_B = 0x15C,
    U_SD1_LOOP_L2PE_A = 0x160, U_SD1_LOOP_L2PE_B = 0x164,
    U_SD1_LOOP_L3PE_A = 0x168, U_SD1_LOOP_L3PE_B = 0x16C,
    U_SD1_LOOP_NPE_A = 0x170, U_SD1_LOOP_NPE_B = 0x174,
    U_SD1_LOOP_L1L2_A = 0x178, U_SD1_LOOP_L1L2_B = 0x17C,
    U_SD1_LOOP_L2L3_A = 0x180, U_SD1_LOOP_L2L3_B = 0x184,
    U_SD1_LOOP_L1L3_A = 0x188, U_SD1_LOOP_L1L3_B = 0x18C,
    U_SD2_LOOP_UP_A = 0x190, U_SD2_LOOP_UP_B = 0x194,
    I_SD2_RE_16kS_INT_A = 0x198, I_SD2_RE_16kS_INT_B = 0x19C,
    /// <summary>
    /// Singles without _A/_B take one step each: Rzw 0x1A0, Ukey 0x1A4, XlCorrection 0x1A8.
    /// </summary>
    Rzw = 0x1A0, Ukey = 0x1A4, XlCorrection = 0x1A8,
    Z_Loop_Mul = 0x1AC, R_Loop_Offset = 0x1B0,
    Z_LoopRcd_Mul = 0x1B4, R_LoopRcd_Offset = 0x1B8,
    ConstWire_1_20m = 0x1BC, ConstWire_5_00m = 0x1C0, ConstWire_10_0m = 0x1C4, ConstWire_20_0m = 0x1C8,
    ConstWire_WS01_WS05 = 0x1CC, ConstWire_WS03_WS04 = 0x1D0, ConstWire_WS07 = 0x1D4, ConstWire_WS09 = 0x1D8,
    /// <summary>
    /// Two generator pairs stand where MPI506 has one GeneratorRcd pair, which puts RcdRe5000_A at
    /// 0x1EC.
    /// </summary>
    GeneratorRcd0_A = 0x1DC, GeneratorRcd0_B = 0x1E0, GeneratorRcd1_A = 0x1E4, GeneratorRcd1_B = 0x1E8,
    RcdRe5000_A = 0x1EC, RcdRe5000_B = 0x1F0, RcdRe3333_A = 0x1F4, RcdRe3333_B = 0x1F8, RcdRe1660_A = 0x1FC, RcdRe1660_B = 0x200,
    RcdRe500_A = 0x204, RcdRe500_B = 0x208, RcdRe166_A = 0x20C, RcdRe166_B = 0x210, RcdRe100_A = 0x214, RcdRe100_B = 0x218,
    RxCorrection_A = 0x21C, RxCorrection_B = 0x220, RContCorrection_A = 0x224, RContCorrection_B = 0x228,
    DacRiso0_A = 0x22C, DacRiso0_B = 0x230, DacRiso1_A = 0x234, DacRiso1_B = 0x238, Re3pAutoZero = 0x23C,
    ConstWire_CableEv_2_2m = 0x240, ConstWire_SocketEv = 0x244,
    RContCorrectionCableEvIccb_A = 0x248, RContCorrectionCableEvIccb_B = 0x24C,
    RcCorrectionCableEvIn_A = 0x250, RcCorrectionCableEvIn_B = 0x254,
    /// <summary>
    /// U_SD0_BATTERY is a single member where MPI506 has an _A/_B pair. The next value, 0x260,
    /// skips 0x25C.
    /// </summary>
    U_SD0_BATTERY = 0x258, // 8 bytes - один раз устанавливается при настройке
    /// <summary>
    /// The L3L1 continuity pairs hold the highest values, ending at 0x26C.
    /// </summary>
    U_SD1_L3L1_RCONT_0_A = 0x260, U_SD1_L3L1_RCONT_0_B = 0x264, U_SD1_L3L1_RCONT_1_A = 0x268, U_SD1_L3L1_RCONT_1_B = 0x26C
}
