/*
 * Socket configuration codes run from 0x00 to 0x32 without gaps. Related tests share consecutive
 * blocks, so the offset within a block identifies the conductor or the state.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum SocketOptions
{
    //socket id parameters, bit 7 - socket id flag
    SOCKET_NONE = 0x00,

    //270k or 1500, loop resistance set in  parameters
    SOCKET_CHARGER_OUT = 0x01,

    //270k or 1500, loop resistance set in  parameters
    SOCKET_CHARGER_IN_OUT_MAINS = 0x02,

    //270k or 1500, loop resistance set in  parameters
    SOCKET_CHARGER_IN_OUT_RCD = 0x03,

    /// <summary>
    /// Continuity codes, one per conductor from L1 to CP, at 0x04–0x09.
    /// </summary>
    SOCKET_CHARGER_IN_OUT_RCONT_L1 = 0x04,
    SOCKET_CHARGER_IN_OUT_RCONT_L2 = 0x05,
    SOCKET_CHARGER_IN_OUT_RCONT_L3 = 0x06,
    SOCKET_CHARGER_IN_OUT_RCONT_N = 0x07,
    SOCKET_CHARGER_IN_OUT_RCONT_PE = 0x08,
    SOCKET_CHARGER_IN_OUT_RCONT_CP = 0x09,

    /// <summary>
    /// Inverted-line and phase-on-PE error cases at 0x0A–0x0D.
    /// </summary>
    SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L1PE = 0x0A,
    SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L2PE = 0x0B,
    SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L3PE = 0x0C,
    SOCKET_CHARGER_IN_OUT_ERRORS_PHASE_ON_PE = 0x0D,

    /// <summary>
    /// Open-conductor errors, one per conductor from PE to L3, at 0x0E–0x12.
    /// </summary>
    SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_PE = 0x0E,
    SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_N = 0x0F,
    SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L1 = 0x10,
    SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L2 = 0x11,
    SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L3 = 0x12,

    //1500
    SOCKET_CHARGER_OUT_RCONT_PEPP = 0x13,

    //value given in ohm
    SOCKET_CHARGER_OUT_RISO_NPE = 0x14,
    /// <summary>
    /// Insulation pairs are ordered L1 with L2, L3, N and PE, then L2 with L3, N and PE, then L3
    /// with N and PE. This gives codes 0x15–0x1D after NPE at 0x14.
    /// </summary>
    SOCKET_CHARGER_OUT_RISO_L1L2 = 0x15,
    SOCKET_CHARGER_OUT_RISO_L1L3 = 0x16,
    SOCKET_CHARGER_OUT_RISO_L1N = 0x17,
    SOCKET_CHARGER_OUT_RISO_L1PE = 0x18,
    SOCKET_CHARGER_OUT_RISO_L2L3 = 0x19,
    SOCKET_CHARGER_OUT_RISO_L2N = 0x1A,
    SOCKET_CHARGER_OUT_RISO_L2PE = 0x1B,
    SOCKET_CHARGER_OUT_RISO_L3N = 0x1C,
    SOCKET_CHARGER_OUT_RISO_L3PE = 0x1D,
    SOCKET_CHARGER_OUT_RISO_CONTROL = 0x1E,

    SOCKET_CHARGER_IN_RCONT_PEPP = 0x1F,
    SOCKET_CHARGER_IN_RISO_CONTROL = 0x20,

    /// <summary>
    /// Fault codes form two four-member sets in the same order: OUT at 0x21–0x24 and IN_OUT at
    /// 0x25–0x28. Each IN_OUT code equals its OUT code plus 4.
    /// </summary>
    SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_DIODE = 0x21,
    SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_TO_PE = 0x22,
    SOCKET_CHARGER_OUT_ERRORS_PP_SHORT_TO_PE = 0x23,
    SOCKET_CHARGER_OUT_ERRORS_CP_OPEN_PE = 0x24,

    SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_DIODE = 0x25,
    SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_TO_PE = 0x26,
    SOCKET_CHARGER_IN_OUT_ERRORS_PP_SHORT_TO_PE = 0x27,
    SOCKET_CHARGER_IN_OUT_ERRORS_CP_OPEN_PE = 0x28,

    /// <summary>
    /// CP timing for states A to D. IN_OUT repeats the four codes 4 higher, at 0x2D–0x30.
    /// </summary>
    SOCKET_CHARGER_OUT_CP_TIME_A = 0x29,
    SOCKET_CHARGER_OUT_CP_TIME_B = 0x2A,
    SOCKET_CHARGER_OUT_CP_TIME_C = 0x2B,
    SOCKET_CHARGER_OUT_CP_TIME_D = 0x2C,

    SOCKET_CHARGER_IN_OUT_CP_TIME_A = 0x2D,
    SOCKET_CHARGER_IN_OUT_CP_TIME_B = 0x2E,
    SOCKET_CHARGER_IN_OUT_CP_TIME_C = 0x2F,
    SOCKET_CHARGER_IN_OUT_CP_TIME_D = 0x30,

    SOCKET_CHARGER_OUT_RCONT_L1N = 0x31,
    SOCKET_DISCONNECT_MODULE_WITH_SUPPLY = 0x32
}
