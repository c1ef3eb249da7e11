/*
 * Maps numeric coefficient codes to the text XmlSerializer writes for them. Stored XML holds each
 * member's XmlEnum string rather than its C# name, so renaming a member leaves saved files
 * readable, but editing a string stops files already saved from matching it. Codes run from 0 to
 * 46, with gaps only at the odd numbers from 9 to 19.
 */
using System;
using System.Xml.Serialization;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums
{
    [Serializable]
    public enum ParameterName
    {
        /// <summary>
        /// Paired members end in _A or _B, which matches a last index of [0] or [1] in the XML
        /// text. For example, VoltLF_2_B = 5 is pair 2, second slot.
        /// </summary>
        [XmlEnum("usrced ruen k[0][0]")]
        VoltLF_0_A = 0,

        [XmlEnum("usrced ruen k[0][1]")]
        VoltLF_0_B = 1,

        [XmlEnum("usrced ruen k[1][0]")]
        VoltLF_1_A = 2,

        [XmlEnum("usrced ruen k[1][1]")]
        VoltLF_1_B = 3,

        [XmlEnum("usrced ruen k[2][0]")]
        VoltLF_2_A = 4,

        [XmlEnum("usrced ruen k[2][1]")]
        VoltLF_2_B = 5,

        [XmlEnum("usrced ruen k[3][0]")]
        VoltLF_3_A = 6,

        [XmlEnum("usrced ruen k[3][1]")]
        VoltLF_3_B = 7,

        /// <summary>
        /// These six codes step by two, which leaves 9, 11, 13, 15, 17 and 19 unnamed. Such a value
        /// cast to this enum has no XML text to serialize to.
        /// </summary>
        [XmlEnum("usrced ruch k[0/1/2][0][0]")]
        VoltHF_refE_0_A = 8,

        [XmlEnum("usrced ruch k[0/1/2][1][0]")]
        VoltHF_refE_1_A = 10,

        [XmlEnum("usrced ruch k[0/1/2][2][0]")]
        VoltHF_refE_2_A = 12,

        [XmlEnum("usrced rtpq k[0/1/2][0][0]")]
        VoltHF_refN_0_A = 14,

        [XmlEnum("usrced rtpq k[0/1/2][1][0]")]
        VoltHF_refN_1_A = 16,

        [XmlEnum("usrced rtpq k[0/1/2][2][0]")]
        VoltHF_refN_2_A = 18,      

        /// <summary>
        /// Current pairs cover the five indexes 0 to 4, so they use codes 20 to 29.
        /// </summary>
        [XmlEnum("usrced cu k[0][0]")]
        Curr_0_A = 20,

        [XmlEnum("usrced cu k[0][1]")]
        Curr_0_B = 21,

        [XmlEnum("usrced cu k[1][0]")]
        Curr_1_A = 22,

        [XmlEnum("usrced cu k[1][1]")]
        Curr_1_B = 23,

        [XmlEnum("usrced cu k[2][0]")]
        Curr_2_A = 24,

        [XmlEnum("usrced cu k[2][1]")]
        Curr_2_B = 25,

        [XmlEnum("usrced cu k[3][0]")]
        Curr_3_A = 26,

        [XmlEnum("usrced cu k[3][1]")]
        Curr_3_B = 27,

        [XmlEnum("usrced cu k[4][0]")]
        Curr_4_A = 28,

        [XmlEnum("usrced cu k[4][1]")]
        Curr_4_B = 29,

        /// <summary>
        /// PotU and Angle members have no A/B pair. PotU_0 to PotU_3 take codes 30 to 33, and
        /// Angle_0 to Angle_4 take codes 34 to 38.
        /// </summary>
        [XmlEnum("usrced poten [0]")]
        PotU_0 = 30,

        [XmlEnum("usrced poten [1]")]
        PotU_1 = 31,

        [XmlEnum("usrced poten [2]")]
        PotU_2 = 32,

        [XmlEnum("usrced poten [3]")]
        PotU_3 = 33,

        [XmlEnum("usrced kent")]
        Angle_0 = 34,

        [XmlEnum("usrced kent1")]
        Angle_1 = 35,

        [XmlEnum("usrced kent2")]
        Angle_2 = 36,

        [XmlEnum("usrced kent3")]
        Angle_3 = 37,

        [XmlEnum("usrced kent4")]
        Angle_4 = 38,

        /// <summary>
        /// The last group returns to A/B pairs from 39, so VoltTR_3_B = 46 is the highest code.
        /// </summary>
        [XmlEnum("usrced rctp k[0][0]")]
        VoltTR_0_A = 39,

        [XmlEnum("usrced rctp k[0][1]")]
        VoltTR_0_B = 40,

        [XmlEnum("usrced rctp k[1][0]")]
        VoltTR_1_A = 41,

        [XmlEnum("usrced rctp k[1][1]")]
        VoltTR_1_B = 42,

        [XmlEnum("usrced rctp k[2][0]")]
        VoltTR_2_A = 43,

        [XmlEnum("usrced rctp k[2][1]")]
        VoltTR_2_B = 44,

        [XmlEnum("usrced rctp k[3][0]")]
        VoltTR_3_A = 45,

        [XmlEnum("usrced rctp k[3][1]")]
        VoltTR_3_B = 46,
    }
}
