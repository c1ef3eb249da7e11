/*
 * Maps each relay and LED line to a port number. The numbers do not follow name order, e.g. D_K7
 * is 0 while D_K1 is 28, and 16, 18 to 21 and 24 to 26 are unused.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3.Enums
{
    public enum Ports
    {
        D_K7 = 0,
        D_K6 = 1,
        D_K5 = 2,
        D_K8 = 3,
        D_K4 = 4,
        D_K9 = 5,
        D_K3 = 6,
        D_K10 = 7,
        D_K20 = 8,
        D_K18 = 9,
        D_K17 = 10,
        D_K16 = 11,
        D_K15 = 12,
        D_K19 = 13,
        D_K14 = 14,
        D_K13 = 15,
        /// <summary>
        /// The LED lines sit at 17, 22 and 23, between relay numbers.
        /// </summary>
        LED_B = 17,
        LED_G = 22,
        LED_R = 23,
        D_K12 = 27,
        D_K1 = 28,
        D_K11 = 29,
        D_K2 = 30,
        D_K21 = 31
    }
}
