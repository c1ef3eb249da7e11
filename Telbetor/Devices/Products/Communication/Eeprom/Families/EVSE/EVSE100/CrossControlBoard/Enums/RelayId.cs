/*
 * Relay indices run from 0 to 50 with no gaps, so they fit a 51-entry table. Index order does not
 * follow the relay numbers: K8 sits last, K20 to K31 do not appear, and K5X and K6X sit among the
 * numbered relays.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum RelayId
{
    REL_K1 = 0,
    REL_K2 = 1,
    REL_K3 = 2,
    REL_K4 = 3,
    REL_K5 = 4,
    REL_K6 = 5,
    REL_K7 = 6,
    REL_K9 = 7,
    REL_K10 = 8,
    REL_K11 = 9,
    REL_K12 = 10,
    REL_K13 = 11,
    REL_K14 = 12,
    REL_K15 = 13,
    REL_K16 = 14,
    REL_K17 = 15,
    REL_K18 = 16,
    REL_K19 = 17,
    REL_K32 = 18,
    REL_K33 = 19,
    REL_K34 = 20,
    REL_K35 = 21,
    REL_K36 = 22,
    REL_K37 = 23,
    REL_K38 = 24,
    REL_K39 = 25,
    REL_K42 = 26,
    REL_K5X = 27,
    REL_K50 = 28,
    REL_K52 = 29,
    REL_K54 = 30,
    REL_K56 = 31,
    REL_K58 = 32,
    REL_K6X = 33,
    /// <summary>
    /// From here on, relays are named by CP or PP function rather than by number, taking indices 34
    /// to 49.
    /// </summary>
    REL_K_IN_CP = 34,
    REL_K_IN_PP = 35,
    REL_K_CP_HYST = 36,
    REL_K_KPE1M = 37,
    REL_K_CP_CON = 38,
    REL_K_CP_SC = 39,
    REL_K_CP_D_SC = 40,
    REL_K_CP_B = 41,
    REL_K_CP_C = 42,
    REL_K_CP_D = 43,
    REL_K_PP_SC = 44,
    REL_K_PP_13A = 45,
    REL_K_PP_20A = 46,
    REL_K_PP_32A = 47,
    REL_K_PP_63A = 48,
    REL_K_PP_80A = 49,
    REL_K8 = 50
}
