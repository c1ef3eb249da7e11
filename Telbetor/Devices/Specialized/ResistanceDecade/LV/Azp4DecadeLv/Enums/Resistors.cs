/*
 * Numbers every selectable resistor setting with consecutive values starting at 0. The members
 * fall into blocks for R4P, R3P and R2P, then R4P_PK, R3P_PK and R2P_PK, then four R_ members.
 * Only the first member has an explicit value, so inserting or reordering any member shifts every
 * value after it.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv.Enums
{
    public enum Resistors
    {
        /// <summary>
        /// R4P_R1 to R4P_R17 take 0 to 16.
        /// </summary>
        R4P_R1_1_52_Ohm = 0, R4P_R2_3_05_Ohm, R4P_R3_6_1_Ohm, R4P_R4_12_2_Ohm, R4P_R5_24_4_Ohm,
        R4P_R6_48_82_Ohm, R4P_R7_97_65_Ohm, R4P_R8_195_Ohm, R4P_R9_390_6_Ohm, R4P_R10_781_Ohm,
        R4P_R11_1562_5_Ohm, R4P_R12_3125_Ohm, R4P_R13_6250_Ohm, R4P_R14_12500_Ohm, R4P_R15_25000_Ohm,
        R4P_R16_50000_Ohm, R4P_R17_100000_Ohm,

        /// <summary>
        /// The eleven members R4P_0_00 to R4P_0_10 take 17 to 27.
        /// </summary>
        R4P_0_00_Ohm, R4P_0_01_Ohm, R4P_0_02_Ohm, R4P_0_03_Ohm, R4P_0_04_Ohm, R4P_0_05_Ohm,
        R4P_0_06_Ohm, R4P_0_07_Ohm, R4P_0_08_Ohm, R4P_0_09_Ohm, R4P_0_10_Ohm,

        /// <summary>
        /// R4P_0_1 to R4P_1_0 take 28 to 37, closing a 38-member block.
        /// </summary>
        R4P_0_1_Ohm, R4P_0_2_Ohm, R4P_0_3_Ohm, R4P_0_4_Ohm, R4P_0_5_Ohm, R4P_0_6_Ohm,
        R4P_0_7_Ohm, R4P_0_8_Ohm, R4P_0_9_Ohm, R4P_1_0_Ohm,

        /// <summary>
        /// Each later non-PK block repeats the same 38-member layout, so R3P_R1 is 38 and R2P_R1 is
        /// 76.
        /// </summary>
        R3P_R1_1_52_Ohm, R3P_R2_3_05_Ohm, R3P_R3_6_1_Ohm, R3P_R4_12_2_Ohm, R3P_R5_24_4_Ohm,
        R3P_R6_48_82_Ohm, R3P_R7_97_65_Ohm, R3P_R8_195_Ohm, R3P_R9_390_6_Ohm, R3P_R10_781_Ohm,

        R3P_R11_1562_5_Ohm, R3P_R12_3125_Ohm, R3P_R13_6250_Ohm, R3P_R14_12500_Ohm, R3P_R15_25000_Ohm, R3P_R16_50000_Ohm, R3P_R17_100000_Ohm,

        R3P_0_00_Ohm, R3P_0_01_Ohm, R3P_0_02_Ohm, R3P_0_03_Ohm, R3P_0_04_Ohm, R3P_0_05_Ohm, R3P_0_06_Ohm,
        R3P_0_07_Ohm, R3P_0_08_Ohm, R3P_0_09_Ohm, R3P_0_10_Ohm,

        R3P_0_1_Ohm, R3P_0_2_Ohm, R3P_0_3_Ohm, R3P_0_4_Ohm, R3P_0_5_Ohm, R3P_0_6_Ohm, R3P_0_7_Ohm,
        R3P_0_8_Ohm, R3P_0_9_Ohm, R3P_1_0_Ohm,

        R2P_R1_1_52_Ohm, R2P_R2_3_05_Ohm, R2P_R3_6_1_Ohm, R2P_R4_12_2_Ohm, R2P_R5_24_4_Ohm, R2P_R6_48_82_Ohm, R2P_R7_97_65_Ohm, R2P_R8_195_Ohm, R2P_R9_390_6_Ohm,
        R2P_R10_781_Ohm, R2P_R11_1562_5_Ohm, R2P_R12_3125_Ohm, R2P_R13_6250_Ohm, R2P_R14_12500_Ohm, R2P_R15_25000_Ohm, R2P_R16_50000_Ohm, R2P_R17_100000_Ohm,

        R2P_0_00_Ohm, R2P_0_01_Ohm, R2P_0_02_Ohm, R2P_0_03_Ohm, R2P_0_04_Ohm, R2P_0_05_Ohm, R2P_0_06_Ohm, R2P_0_07_Ohm, R2P_0_08_Ohm, R2P_0_09_Ohm, R2P_0_10_Ohm,

        R2P_0_1_Ohm, R2P_0_2_Ohm, R2P_0_3_Ohm, R2P_0_4_Ohm, R2P_0_5_Ohm, R2P_0_6_Ohm, R2P_0_7_Ohm, R2P_0_8_Ohm, R2P_0_9_Ohm, R2P_1_0_Ohm,


        /// <summary>
        /// The PK blocks have 17 members each: R4P_PK_R1 is 114, R3P_PK_R1 is 131 and R2P_PK_R1 is
        /// 148.
        /// </summary>
        R4P_PK_R1_1_52_Ohm, R4P_PK_R2_3_05_Ohm, R4P_PK_R3_6_1_Ohm, R4P_PK_R4_12_2_Ohm, R4P_PK_R5_24_4_Ohm, R4P_PK_R6_48_82_Ohm, R4P_PK_R7_97_65_Ohm, R4P_PK_R8_195_Ohm,
        R4P_PK_R9_390_6_Ohm, R4P_PK_R10_781_Ohm, R4P_PK_R11_1562_5_Ohm, R4P_PK_R12_3125_Ohm, R4P_PK_R13_6250_Ohm, R4P_PK_R14_12500_Ohm, R4P_PK_R15_25000_Ohm, R4P_PK_R16_50000_Ohm, R4P_PK_R17_100000_Ohm,

        R3P_PK_R1_1_52_Ohm, R3P_PK_R2_3_05_Ohm, R3P_PK_R3_6_1_Ohm, R3P_PK_R4_12_2_Ohm, R3P_PK_R5_24_4_Ohm, R3P_PK_R6_48_82_Ohm, R3P_PK_R7_97_65_Ohm, R3P_PK_R8_195_Ohm, R3P_PK_R9_390_6_Ohm,
        R3P_PK_R10_781_Ohm, R3P_PK_R11_1562_5_Ohm, R3P_PK_R12_3125_Ohm, R3P_PK_R13_6250_Ohm, R3P_PK_R14_12500_Ohm, R3P_PK_R15_25000_Ohm, R3P_PK_R16_50000_Ohm, R3P_PK_R17_100000_Ohm,

        R2P_PK_R1_1_52_Ohm, R2P_PK_R2_3_05_Ohm, R2P_PK_R3_6_1_Ohm, R2P_PK_R4_12_2_Ohm, R2P_PK_R5_24_4_Ohm, R2P_PK_R6_48_82_Ohm, R2P_PK_R7_97_65_Ohm, R2P_PK_R8_195_Ohm, R2P_PK_R9_390_6_Ohm,
        R2P_PK_R10_781_Ohm, R2P_PK_R11_1562_5_Ohm, R2P_PK_R12_3125_Ohm, R2P_PK_R13_6250_Ohm, R2P_PK_R14_12500_Ohm, R2P_PK_R15_25000_Ohm, R2P_PK_R16_50000_Ohm, R2P_PK_R17_100000_Ohm,

        /// <summary>
        /// R_H, R_S, R_E and R_ES take 165 to 168.
        /// </summary>
        R_H, R_S, R_E, R_ES
    }
}
