/*
 * Numeric codes for the PAT815 board: function states, start-test monitoring results, RISO and RPE
 * measurement methods, RCD kinds, relay indexes and L-N results.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums
{
    public enum Status2FunctionEnum
    {
        /// <summary>
        /// Numbering is implicit from 0, so FUNC_IDLE is 0 and FUNC_STOPPED is 9, and inserting a
        /// member shifts every later value.
        /// </summary>
        FUNC_IDLE,
        FUNC_BUSY,
        FUNC_INITING,
        FUNC_INIT_ERROR,
        FUNC_READY,
        FUNC_STARTING,
        FUNC_NOT_STARTED,
        FUNC_STARTED,
        FUNC_STOPPING,
        FUNC_STOPPED,
    }

    public enum Status2MonitoringEnum
    {
        START_TEST_INVALID = 1,
        START_TEST_ULN_INVALID,
        START_TEST_F_INVALID,
        START_TEST_UNPE_INVALID,
        START_TEST_IPE_INVALID,
        START_TEST_COEFS_CRC_INVALID,
        /// <summary>
        /// Numbering jumps from 6 to 14, so the values 7 to 13 have no name.
        /// </summary>
        START_TEST_VALID_LN_CROSS = 14,
        START_TEST_VALID_LN_STRAIGHT
    }

    public enum RisoMeasureMethod
    {
        ProbeToProbe = 0,
        IEC = 4,
        ProbeToSocket = 0x10
    }

    public enum RpeMeasureMethod
    {
        ProbeToProbe = 1,
        IEC = 8,
        ProbeToSocket = 0
    }

    public enum RcdCvType
    {
        /// <summary>
        /// Several names share 0 and 1, so ToString or Enum.GetName returns only one of the aliases
        /// for each value.
        /// </summary>
        RcdGen0 = 0,
        RcdGen1 = 1,
        RcdIecGen0 = 0,
        RcdIecGen1 = 1,
        RcdRpe = 0
    }

    public enum RcdMeasureTypeEnum
    {
        UbRe,
        ta,
        Iatai,
        RcdGenerate
    }

    public enum RelaysEnum
    {
        /// <summary>
        /// Counting starts at 1 in declaration order, so a value is not its relay number: REL14 is
        /// 8 and REL24_RSVD is 24.
        /// </summary>
        REL5 = 1,
        REL7,
        REL8,
        REL9,
        REL10,
        REL11,
        REL12,
        REL14,
        REL15,
        REL16,
        REL17,
        REL18,
        REL19,
        REL20,
        REL21,
        REL22,
        REL23,
        REL25_REL26,
        REL27,
        REL28,
        REL29,
        REL6_RSVD,
        REL13_RSVD,
        REL24_RSVD

    }

    public enum RlnResult
    {
        L_N_OK = 1,
        /// <summary>
        /// Failure codes continue from 0x14: N_Open is 21, L_N_SHORT 22 and L_N_SWAP 23.
        /// </summary>
        L_Open = 0x14,
        N_Open,
        L_N_SHORT,
        L_N_SWAP
    }
}
