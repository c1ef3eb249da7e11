/*
 * Code tables for PQ vector channels and plug-in module operations, nested in the partial static
 * class OID. Each vector code is group × 100 + channel, and channel 0 of a group means all
 * channels of that group. Each module enum starts again at zero, so a bare number such as 0 only
 * has meaning together with its enum. The module enum names parallel the subgroups in
 * GID.SubGroupPqModules.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    public static partial class OID
    {
        public enum PqLiveVector
        {
            /// <summary>
            /// Code 0 stands alone for the basic vector set, with no channel codes from 1 to 99
            /// after it.
            /// </summary>
            OID_FN_PQ_VECTOR_BASIC = 0,

            /// <summary>
            /// Voltage harmonic channels use ten positions in this order: 1E, 2E, 3E, NE, 1N, 2N,
            /// 3N, 12, 23, 31. For example, U2N = 100 + 6 = 106. The voltage angle group (300s) and
            /// the voltage interharmonic group (800s) repeat this order.
            /// </summary>
            OID_FN_PQ_VECTOR_HARMONICS_U_ALL = 100,
            OID_FN_PQ_VECTOR_HARMONICS_U1E = 101,
            OID_FN_PQ_VECTOR_HARMONICS_U2E = 102,
            OID_FN_PQ_VECTOR_HARMONICS_U3E = 103,
            OID_FN_PQ_VECTOR_HARMONICS_UNE = 104,
            OID_FN_PQ_VECTOR_HARMONICS_U1N = 105,
            OID_FN_PQ_VECTOR_HARMONICS_U2N = 106,
            OID_FN_PQ_VECTOR_HARMONICS_U3N = 107,
            OID_FN_PQ_VECTOR_HARMONICS_U12 = 108,
            OID_FN_PQ_VECTOR_HARMONICS_U23 = 109,
            OID_FN_PQ_VECTOR_HARMONICS_U31 = 110,

            /// <summary>
            /// Current groups use five positions: 1 to 3 for the phases, 4 for N and 5 for the last
            /// member. For example, I3 = 200 + 3 = 203.
            /// </summary>
            OID_FN_PQ_VECTOR_HARMONICS_I_ALL = 200,
            OID_FN_PQ_VECTOR_HARMONICS_I1 = 201,
            OID_FN_PQ_VECTOR_HARMONICS_I2 = 202,
            OID_FN_PQ_VECTOR_HARMONICS_I3 = 203,
            OID_FN_PQ_VECTOR_HARMONICS_IN = 204,
            OID_FN_PQ_VECTOR_HARMONICS_IP = 205,

            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U_ALL = 300,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U1E = 301,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U2E = 302,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U3E = 303,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_UNE = 304,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U1N = 305,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U2N = 306,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U3N = 307,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U12 = 308,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U23 = 309,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U31 = 310,

            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_I_ALL = 400,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_I1 = 401,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_I2 = 402,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_I3 = 403,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_IN = 404,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_IE = 405,

            /// <summary>
            /// The pair groups (500s, 600s and 700s) have four positions, and the fourth pairs the
            /// NE voltage with a current.
            /// </summary>
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_UI_ALL = 500,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U1_I1 = 501,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U2_I2 = 502,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_U3_I3 = 503,
            OID_FN_PQ_VECTOR_HARMONICS_ANGLE_UNE_IE = 504,

            OID_FN_PQ_VECTOR_HARMONICS_ACTIVEPOWER_ALL = 600,
            OID_FN_PQ_VECTOR_HARMONICS_ACTIVEPOWER_U1_I1 = 601,
            OID_FN_PQ_VECTOR_HARMONICS_ACTIVEPOWER_U2_I2 = 602,
            OID_FN_PQ_VECTOR_HARMONICS_ACTIVEPOWER_U3_I3 = 603,
            OID_FN_PQ_VECTOR_HARMONICS_ACTIVEPOWER_UNE_IN = 604,

            OID_FN_PQ_VECTOR_HARMONICS_REACTIVEPOWER_ALL = 700,
            OID_FN_PQ_VECTOR_HARMONICS_REACTIVEPOWER_U1_I1 = 701,
            OID_FN_PQ_VECTOR_HARMONICS_REACTIVEPOWER_U2_I2 = 702,
            OID_FN_PQ_VECTOR_HARMONICS_REACTIVEPOWER_U3_I3 = 703,
            OID_FN_PQ_VECTOR_HARMONICS_REACTIVEPOWER_UNE_IN = 704,

            OID_FN_PQ_VECTOR_INTERHARMONICS_U_ALL = 800,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U1E = 801,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U2E = 802,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U3E = 803,
            OID_FN_PQ_VECTOR_INTERHARMONICS_UNE = 804,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U1N = 805,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U2N = 806,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U3N = 807,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U12 = 808,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U23 = 809,
            OID_FN_PQ_VECTOR_INTERHARMONICS_U31 = 810,

            OID_FN_PQ_VECTOR_INTERHARMONICS_I_ALL = 900,
            OID_FN_PQ_VECTOR_INTERHARMONICS_I1 = 901,
            OID_FN_PQ_VECTOR_INTERHARMONICS_I2 = 902,
            OID_FN_PQ_VECTOR_INTERHARMONICS_I3 = 903,
            OID_FN_PQ_VECTOR_INTERHARMONICS_IN = 904,
            OID_FN_PQ_VECTOR_INTERHARMONICS_IP = 905,

            /// <summary>
            /// The two HF emission groups have four voltage positions, 1 to 3 and NE, so 1004 and
            /// 1104 are the last codes.
            /// </summary>
            OID_FN_PQ_VECTOR_HF_LOW_EMISSIONS_U_ALL = 1000,
            OID_FN_PQ_VECTOR_HF_LOW_EMISSIONS_U1 = 1001,
            OID_FN_PQ_VECTOR_HF_LOW_EMISSIONS_U2 = 1002,
            OID_FN_PQ_VECTOR_HF_LOW_EMISSIONS_U3 = 1003,
            OID_FN_PQ_VECTOR_HF_LOW_EMISSIONS_UNE = 1004,

            OID_FN_PQ_VECTOR_HF_HIGH_EMISSIONS_U_ALL = 1100,
            OID_FN_PQ_VECTOR_HF_HIGH_EMISSIONS_U1 = 1101,
            OID_FN_PQ_VECTOR_HF_HIGH_EMISSIONS_U2 = 1102,
            OID_FN_PQ_VECTOR_HF_HIGH_EMISSIONS_U3 = 1103,
            OID_FN_PQ_VECTOR_HF_HIGH_EMISSIONS_UNE = 1104
        }

        public enum PqModulesCommon
        {
            OID_FN_PQ_MODULES_COMMON_HELLO = 0x000000
        }

        /// <summary>
        /// GPS codes 0 to 2 each give their record layout in a trailing comment: date-time text, a
        /// set of navigation status fields, and a position in radians and metres.
        /// </summary>
        public enum PqModulesGps
        {
            OID_FN_PQ_MODULES_GPS_DATE_TIME = 0x000000, // YYYY-MM-DD HH-MM-SS
            OID_FN_PQ_MODULES_GPS_NAV_STATUS = 0x000001, // fix, altitude, heading, speed, time
            OID_FN_PQ_MODULES_GPS_LLH_POSITION = 0x000002, // latitude[rad], longitude[rad], height[m]        
        }

        /// <summary>
        /// The GSM and IO enums each hold only a reserved 0 code.
        /// </summary>
        public enum PqModulesGsm
        {
            OID_FN_PQ_MODULES_GSM_RSVD = 0x000000, // rezerve
        }

        public enum PqModulesIo
        {
            OID_FN_PQ_MODULES_IO_RSVD = 0x000000, // rezerves
        }

        /// <summary>
        /// Update codes run from 0 to 4 in the order listed. The enum itself puts no order on calls
        /// that use them.
        /// </summary>
        public enum PqModulesUpdate
        {
            OID_FN_PQ_MODULES_UPDATE_GOTO_BOOT = 0x000000,
            OID_FN_PQ_MODULES_UPDATE_FIRMWARE_DATA = 0x000001,
            OID_FN_PQ_MODULES_UPDATE_UPGRADE_START = 0x000002,
            OID_FN_PQ_MODULES_UPDATE_STATUS = 0x000003,
            OID_FN_PQ_MODULES_UPDATE_GOTO_APP = 0x000004
        }
    }
}
