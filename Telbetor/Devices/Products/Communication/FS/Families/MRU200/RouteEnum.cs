/*
 * Numbers the signal routes. Values run from 0 to 54 with no gaps, and ROUTE_UNDEF sits apart at
 * 255, so a 0–54 range check does not cover it.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum RouteEnum : int
    {
        ROUTE_RE2P_RE_U = 0,
        ROUTE_RE3P_RS_U = 1,
        ROUTE_RE2P_RE_I = 2,
        ROUTE_RE3P_RE_U = 3,
        ROUTE_RE3P_RE_I = 4,
        ROUTE_RE4P_RE_I = 5,
        ROUTE_RE3P_RH_U = 6,
        ROUTE_RE4P_RH_U = 7,
        ROUTE_DOUBLE_CLAMPS_RH_U = 8,
        ROUTE_RE3P_RH_I = 9,
        ROUTE_RE4P_RH_I = 10,
        ROUTE_DOUBLE_CLAMPS_RH_I = 11,
        ROUTE_RE3P_RS_I = 12,
        ROUTE_RE4P_RE_U = 13,
        ROUTE_RE4P_RS_U = 14,
        ROUTE_RE4P_RS_I = 15,
        ROUTE_RE3P_CLAMPS_RE_I_NORMAL = 16,
        ROUTE_RE3P_CLAMPS_RE_I_INVERTED = 17,
        /// <summary>
        /// Offset, impact, battery, clamp, integrator, pre-measure and relay routes follow from 18
        /// up to 41.
        /// </summary>
        ROUTE_OFFSET_U = 18,
        ROUTE_OFFSET_I = 19,
        ROUTE_IMPACT_U = 20,
        ROUTE_IMPACT_I = 21,
        ROUTE_IMPACT_OFFSET = 22,
        ROUTE_BATTERY = 23,
        ROUTE_BATTERY_OFFSET = 24,
        ROUTE_FLEX_CLAMPS = 25,
        ROUTE_HARD_CLAMPS = 26,
        ROUTE_DOUBLE_HARD_CLAMPS_NORMAL = 27,
        ROUTE_DOUBLE_HARD_CLAMPS_INVERTED = 28,
        ROUTE_ADDITIONAL_INTEGRATOR_CAPACITOR = 29,
        ROUTE_NO_ADDITIONAL_INTEGRATOR_CAPACITOR = 30,
        ROUTE_PRE_MEASURE_U_SE = 31,
        ROUTE_PRE_MEASURE_U_SES = 32,
        ROUTE_PRE_MEASURE_U_HE = 33,
        ROUTE_PRE_MEASURE_U_HES = 34,
        ROUTE_PRE_MEASURE_I = 35,
        ROUTE_OFF = 36,
        ROUTE_INPUT_RELAY_H_S_E = 37,
        ROUTE_INPUT_RELAY_H_S_ES = 38,
        ROUTE_voltageES_E = 39,
        ROUTE_SE = 40,
        ROUTE_PRE_MEASURE_U_ESE = 41,






        /// <summary>
        /// Values 42 to 53 are the generator variants: first the 3P set and then the 4P set, each
        /// running Re, Rh, Rs with U before I.
        /// </summary>
        ROUTE_RE_3P_RE_U_GENERATOR = 42,
        ROUTE_RE_3P_RE_I_GENERATOR = 43,
        ROUTE_RE_3P_RH_U_GENERATOR = 44,
        ROUTE_RE_3P_RH_I_GENERATOR = 45,
        ROUTE_RE_3P_RS_U_GENERATOR = 46,
        ROUTE_RE_3P_RS_I_GENERATOR = 47,
        ROUTE_RE_4P_RE_U_GENERATOR = 48,
        ROUTE_RE_4P_RE_I_GENERATOR = 49,
        ROUTE_RE_4P_RH_U_GENERATOR = 50,
        ROUTE_RE_4P_RH_I_GENERATOR = 51,
        ROUTE_RE_4P_RS_U_GENERATOR = 52,
        ROUTE_RE_4P_RS_I_GENERATOR = 53,

        /// <summary>
        /// ROUTE_NONE takes the next free value after the generator routes, 54.
        /// </summary>
        ROUTE_NONE = 54,
        ROUTE_UNDEF = 255,

    }
}
