/*
 * Builds two parallel lookup tables that give each calibration setting a text label for its A
 * coefficient and for its B coefficient, which the summary says go into the calibration XML file.
 * Both tables are filled in the constructor with the same keys in the same order, so a setting
 * found in one is also found in the other. Callers read labels through the two properties, whose
 * public setters also let a whole table be swapped out.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers
{
    /// <summary>
    /// Установка соответствия параметра калибровки и имени для добавления в XML-файл калибровок
    /// </summary>
    public class CalibrationCoeffNameConverter
    {
        /// <summary>
        /// Labels for the A coefficient, each ending in "_A"; looking up a setting that was never
        /// added throws KeyNotFoundException through the indexer, while TryGetValue returns false
        /// instead.
        /// </summary>
        public Dictionary<PAT.Enums.CalibrationSetting, string> CoeffNameA { get; set; }
        /// <summary>
        /// Labels for the B coefficient; it has exactly the keys of CoeffNameA, and each value is
        /// the A label with its trailing "_A" replaced by "_B".
        /// </summary>
        public Dictionary<PAT.Enums.CalibrationSetting, string> CoeffNameB { get; set; }

        public CalibrationCoeffNameConverter()
        {
            // Each instance gets its own pair of dictionaries, so editing one converter's tables
            // leaves other instances untouched.
            CoeffNameA = new Dictionary<PAT.Enums.CalibrationSetting, string>();
            CoeffNameB = new Dictionary<PAT.Enums.CalibrationSetting, string>();

            // Entries are added in A/B pairs to keep both tables in step; Dictionary.Add throws
            // ArgumentException on a repeated key, so listing a setting twice makes the
            // constructor fail.
            CoeffNameA.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLN, "U_MAINS_LN_3_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLN, "U_MAINS_LN_3_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLPe, "U_MAINS_LPE_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLPe, "U_MAINS_LPE_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsNPe, "U_MAINS_NPE_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsNPe, "U_MAINS_NPE_1_B");

            // For example, Idelta0 resolves to "I_DELTA_0_A" in one table and "I_DELTA_0_B" in the
            // other.
            CoeffNameA.Add(PAT.Enums.CalibrationSetting.Idelta0, "I_DELTA_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.Idelta0, "I_DELTA_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.Idelta1, "I_DELTA_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.Idelta1, "I_DELTA_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IT0, "I_IT_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IT0, "I_IT_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IT1, "I_IT_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IT1, "I_IT_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IT2, "I_IT_2_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IT2, "I_IT_2_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IT3, "I_IT_3_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IT3, "I_IT_3_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IN0, "I_N_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IN0, "I_N_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.IN1, "I_N_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.IN1, "I_N_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISub0, "I_SUB_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISub0, "I_SUB_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISub1, "I_SUB_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISub1, "I_SUB_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISub2, "I_SUB_2_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISub2, "I_SUB_2_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISub3, "I_SUB_3_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISub3, "I_SUB_3_B");

            // Labels do not follow the enum member names (RisoUhv becomes "U_HV_NPE_1_RISO_A"), so
            // a new setting needs its label written out here rather than derived from its name.
            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RisoUhv, "U_HV_NPE_1_RISO_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RisoUhv, "U_HV_NPE_1_RISO_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RisoI0, "I_RISO_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RisoI0, "I_RISO_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RisoI1, "I_RISO_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RisoI1, "I_RISO_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RisoI2, "I_RISO_2_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RisoI2, "I_RISO_2_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RisoI3, "I_RISO_3_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RisoI3, "I_RISO_3_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RpeI0, "I_RPE_0_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RpeI0, "I_RPE_0_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RpeI1, "I_RPE_1_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RpeI1, "I_RPE_1_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISubULN0, "U_HV_LN_0_I_SUB_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISubULN0, "U_HV_LN_0_I_SUB_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.ISubUNPe, "U_HV_NPE_0_I_SUB_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.ISubUNPe, "U_HV_NPE_0_I_SUB_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RpeUT2UPE0, "U_LV_BAN_CONPE_0_RPE_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RpeUT2UPE0, "U_LV_BAN_CONPE_0_RPE_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.RpeUIecPe0, "U_LV_IECPE_CONPE_0_RPE_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.RpeUIecPe0, "U_LV_IECPE_CONPE_0_RPE_B");

            // Acu maps to "BATTERY_A" and "BATTERY_B", another label that cannot be worked out
            // from the member name.
            CoeffNameA.Add(PAT.Enums.CalibrationSetting.Acu, "BATTERY_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.Acu, "BATTERY_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.UTestLPe, "U_HV_LPE_1_PREVOLTAGE_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.UTestLPe, "U_HV_LPE_1_PREVOLTAGE_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.UBanPe, "U_LV_BAN_CONPE_2_MAINS_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.UBanPe, "U_LV_BAN_CONPE_2_MAINS_B");

            CoeffNameA.Add(PAT.Enums.CalibrationSetting.UIecPeConPe, "U_LV_IECPE_CONPE_2_MAINS_A");
            CoeffNameB.Add(PAT.Enums.CalibrationSetting.UIecPeConPe, "U_LV_IECPE_CONPE_2_MAINS_B");
        }
    }
}
