/*
 * Builds lookup tables that map calibration settings to text coefficient names and to combined
 * measurement ranges, all filled once in constructors, with no other methods.
 * CalibrationCoeffNameConverter holds two parallel dictionaries that give each setting an "_A"
 * name and a "_B" name. CalibrationRangeCombinedMeasureConverter maps a few current settings,
 * grouped by index suffix, to one shared Ranges value per group. Both classes are plain containers
 * that callers read after construction. A setting that was never added is absent, so indexing it
 * throws KeyNotFoundException, while TryGetValue returns false.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    /// <summary>
    /// Every setting is added to CoeffNameA and CoeffNameB in adjacent pairs, so both dictionaries
    /// end up with the same key set. A setting's two names differ only in the trailing "_A" or
    /// "_B"; for example, Idelta0 yields "IDelta_0_A" and "IDelta_0_B".
    /// </summary>
    public class CalibrationCoeffNameConverter
    {
        /// <summary>
        /// Has a public setter, so a caller can replace this table after construction. The
        /// equal-keys pairing with CoeffNameB then holds only if that caller keeps it.
        /// </summary>
        public Dictionary<CalibrationSetting, string> CoeffNameA { get; set; }
        public Dictionary<CalibrationSetting, string> CoeffNameB { get; set; }
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so adding a setting twice
        /// here makes the constructor itself fail. New entries must use a setting not yet listed.
        /// </summary>
        public CalibrationCoeffNameConverter()
        {
            CoeffNameA = new Dictionary<CalibrationSetting, string>();
            CoeffNameB = new Dictionary<CalibrationSetting, string>();
            CoeffNameA.Add(CalibrationSetting.PreVoltageMainsLN, "U_MAINS_LN_A");
            CoeffNameB.Add(CalibrationSetting.PreVoltageMainsLN, "U_MAINS_LN_B");
            CoeffNameA.Add(CalibrationSetting.PreVoltageMainsLPe, "U_MAINS_LPE_A");
            CoeffNameB.Add(CalibrationSetting.PreVoltageMainsLPe, "U_MAINS_LPE_B");
            CoeffNameA.Add(CalibrationSetting.PreVoltageMainsNPe, "U_MAINS_NPE_A");
            CoeffNameB.Add(CalibrationSetting.PreVoltageMainsNPe, "U_MAINS_NPE_B");
            CoeffNameA.Add(CalibrationSetting.Idelta0, "IDelta_0_A");
            CoeffNameB.Add(CalibrationSetting.Idelta0, "IDelta_0_B");
            CoeffNameA.Add(CalibrationSetting.Idelta1, "IDelta_1_A");
            CoeffNameB.Add(CalibrationSetting.Idelta1, "IDelta_1_B");
            CoeffNameA.Add(CalibrationSetting.IPe0, "IPe_0_A");
            CoeffNameB.Add(CalibrationSetting.IPe0, "IPe_0_B");
            CoeffNameA.Add(CalibrationSetting.IPe1, "IPe_1_A");
            CoeffNameB.Add(CalibrationSetting.IPe1, "IPe_1_B");
            CoeffNameA.Add(CalibrationSetting.IT0, "IT_0_A");
            CoeffNameB.Add(CalibrationSetting.IT0, "IT_0_B");
            CoeffNameA.Add(CalibrationSetting.IT1, "IT_1_A");
            CoeffNameB.Add(CalibrationSetting.IT1, "IT_1_B");
            CoeffNameA.Add(CalibrationSetting.IT2, "IT_2_A");
            CoeffNameB.Add(CalibrationSetting.IT2, "IT_2_B");
            CoeffNameA.Add(CalibrationSetting.IT3, "IT_3_A");
            CoeffNameB.Add(CalibrationSetting.IT3, "IT_3_B");
            CoeffNameA.Add(CalibrationSetting.IN0, "IN_0_A");
            CoeffNameB.Add(CalibrationSetting.IN0, "IN_0_B");
            CoeffNameA.Add(CalibrationSetting.IN1, "IN_1_A");
            CoeffNameB.Add(CalibrationSetting.IN1, "IN_1_B");
            CoeffNameA.Add(CalibrationSetting.ISub0, "ISUB_0_A");
            CoeffNameB.Add(CalibrationSetting.ISub0, "ISUB_0_B");
            CoeffNameA.Add(CalibrationSetting.ISub1, "ISUB_1_A");
            CoeffNameB.Add(CalibrationSetting.ISub1, "ISUB_1_B");
            CoeffNameA.Add(CalibrationSetting.ISub2, "ISUB_2_A");
            CoeffNameB.Add(CalibrationSetting.ISub2, "ISUB_2_B");
            CoeffNameA.Add(CalibrationSetting.ISub3, "ISUB_3_A");
            CoeffNameB.Add(CalibrationSetting.ISub3, "ISUB_3_B");
            // Casing of the base text varies between entries, such as "Riso_I_0" beside
            // "U_HV_3_RISO", so each string must be copied exactly; default string equality in
            // .NET is case-sensitive.
            CoeffNameA.Add(CalibrationSetting.RisoUhv, "U_HV_3_RISO_A");
            CoeffNameB.Add(CalibrationSetting.RisoUhv, "U_HV_3_RISO_B");
            CoeffNameA.Add(CalibrationSetting.RisoI0, "Riso_I_0_A");
            CoeffNameB.Add(CalibrationSetting.RisoI0, "Riso_I_0_B");
            CoeffNameA.Add(CalibrationSetting.RisoI1, "Riso_I_1_A");
            CoeffNameB.Add(CalibrationSetting.RisoI1, "Riso_I_1_B");
            CoeffNameA.Add(CalibrationSetting.RisoI2, "Riso_I_2_A");
            CoeffNameB.Add(CalibrationSetting.RisoI2, "Riso_I_2_B");
            CoeffNameA.Add(CalibrationSetting.RisoI3, "Riso_I_3_A");
            CoeffNameB.Add(CalibrationSetting.RisoI3, "Riso_I_3_B");
            CoeffNameA.Add(CalibrationSetting.RpeI0, "RPE_I_0_A");
            CoeffNameB.Add(CalibrationSetting.RpeI0, "RPE_I_0_B");
            CoeffNameA.Add(CalibrationSetting.RpeI1, "RPE_I_1_A");
            CoeffNameB.Add(CalibrationSetting.RpeI1, "RPE_I_1_B");
            // The name text is not derived from the enum member name: ISubULN0 maps to
            // "U_HV_LN_0_PREVOLTAGE_A" and Acu to "Battery_A". These strings therefore cannot be
            // rebuilt with ToString and must be kept by hand beside each setting.
            CoeffNameA.Add(CalibrationSetting.ISubULN0, "U_HV_LN_0_PREVOLTAGE_A");
            CoeffNameB.Add(CalibrationSetting.ISubULN0, "U_HV_LN_0_PREVOLTAGE_B");
            CoeffNameA.Add(CalibrationSetting.ISubULN1, "U_HV_LN_1_PREVOLTAGE_A");
            CoeffNameB.Add(CalibrationSetting.ISubULN1, "U_HV_LN_1_PREVOLTAGE_B");
            CoeffNameA.Add(CalibrationSetting.ISubULN2, "U_HV_LN_2_PREVOLTAGE_A");
            CoeffNameB.Add(CalibrationSetting.ISubULN2, "U_HV_LN_2_PREVOLTAGE_B");
            CoeffNameA.Add(CalibrationSetting.ISubUNPe, "U_HV_NPE_2_PREVOLTAGE_A");
            CoeffNameB.Add(CalibrationSetting.ISubUNPe, "U_HV_NPE_2_PREVOLTAGE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUT2UPE0, "U_LV_T2U_PIGPE_0_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUT2UPE0, "U_LV_T2U_PIGPE_0_RPE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUT2UPE1, "U_LV_T2U_PIGPE_1_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUT2UPE1, "U_LV_T2U_PIGPE_1_RPE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUIecPe0, "U_LV_IEC_PE_PIGPE_0_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUIecPe0, "U_LV_IEC_PE_PIGPE_0_RPE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUIecPe1, "U_LV_IEC_PE_PIGPE_1_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUIecPe1, "U_LV_IEC_PE_PIGPE_1_RPE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUT2UT1U0, "U_LV_T1U_T2U_0_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUT2UT1U0, "U_LV_T1U_T2U_0_RPE_B");
            CoeffNameA.Add(CalibrationSetting.RpeUT2UT1U1, "U_LV_T1U_T2U_1_RPE_A");
            CoeffNameB.Add(CalibrationSetting.RpeUT2UT1U1, "U_LV_T1U_T2U_1_RPE_B");
            CoeffNameA.Add(CalibrationSetting.Acu, "Battery_A");
            CoeffNameB.Add(CalibrationSetting.Acu, "Battery_B");
            CoeffNameA.Add(CalibrationSetting.UTestLPe, "U_HV_LPE_2_PREVOLTAGE_A");
            CoeffNameB.Add(CalibrationSetting.UTestLPe, "U_HV_LPE_2_PREVOLTAGE_B");
            CoeffNameA.Add(CalibrationSetting.UT2IConPe, "U_LV_T2I_CONPE_2_MAINS_A");
            CoeffNameB.Add(CalibrationSetting.UT2IConPe, "U_LV_T2I_CONPE_2_MAINS_B");
            CoeffNameA.Add(CalibrationSetting.UU1I1, "U_LV_T1U_T1I_2_MAINS_A");
            CoeffNameB.Add(CalibrationSetting.UU1I1, "U_LV_T1U_T1I_2_MAINS_B");
            CoeffNameA.Add(CalibrationSetting.IL0, "IL_0_A");
            CoeffNameB.Add(CalibrationSetting.IL0, "IL_0_B");
            CoeffNameA.Add(CalibrationSetting.IL1, "IL_1_A");
            CoeffNameB.Add(CalibrationSetting.IL1, "IL_1_B");
            CoeffNameA.Add(CalibrationSetting.IL2, "IL_2_A");
            CoeffNameB.Add(CalibrationSetting.IL2, "IL_2_B");
            CoeffNameA.Add(CalibrationSetting.IClamps0, "IClamps_0_A");
            CoeffNameB.Add(CalibrationSetting.IClamps0, "IClamps_0_B");
            CoeffNameA.Add(CalibrationSetting.IClamps1, "IClamps_1_A");
            CoeffNameB.Add(CalibrationSetting.IClamps1, "IClamps_1_B");
            CoeffNameA.Add(CalibrationSetting.IClamps2, "IClamps_2_A");
            CoeffNameB.Add(CalibrationSetting.IClamps2, "IClamps_2_B");
            CoeffNameA.Add(CalibrationSetting.IClamps3, "IClamps_3_A");
            CoeffNameB.Add(CalibrationSetting.IClamps3, "IClamps_3_B");
            CoeffNameA.Add(CalibrationSetting.IClamps4, "IClamps_4_A");
            CoeffNameB.Add(CalibrationSetting.IClamps4, "IClamps_4_B");
            CoeffNameA.Add(CalibrationSetting.IClamps5, "IClamps_5_A");
            CoeffNameB.Add(CalibrationSetting.IClamps5, "IClamps_5_B");
            CoeffNameA.Add(CalibrationSetting.INAux, "INAux_A");
            CoeffNameB.Add(CalibrationSetting.INAux, "INAux_B");
            CoeffNameA.Add(CalibrationSetting.WelderUPeakFastPlus, "U_UWELD_PEAK_FAST_PLUS_A");
            CoeffNameB.Add(CalibrationSetting.WelderUPeakFastPlus, "U_UWELD_PEAK_FAST_PLUS_B");
            CoeffNameA.Add(CalibrationSetting.WelderUPeakFastMinus, "U_UWELD_PEAK_FAST_MINUS_A");
            CoeffNameB.Add(CalibrationSetting.WelderUPeakFastMinus, "U_UWELD_PEAK_FAST_MINUS_B");
            CoeffNameA.Add(CalibrationSetting.WelderUPeakNormPlus, "U_UWELD_PEAK_NORM_PLUS_A");
            CoeffNameB.Add(CalibrationSetting.WelderUPeakNormPlus, "U_UWELD_PEAK_NORM_PLUS_B");
            CoeffNameA.Add(CalibrationSetting.WelderUPeakNormMinus, "U_UWELD_PEAK_NORM_MINUS_A");
            CoeffNameB.Add(CalibrationSetting.WelderUPeakNormMinus, "U_UWELD_PEAK_NORM_MINUS_B");
            CoeffNameA.Add(CalibrationSetting.WelderUrms, "U_UWELD_RMS_A");
            CoeffNameB.Add(CalibrationSetting.WelderUrms, "U_UWELD_RMS_B");
            // ISubHv_1 is added before ISubHv_0. Since each name is looked up by its key, this
            // order has no effect on which name a setting gets.
            CoeffNameA.Add(CalibrationSetting.ISubHv_1, "U_HV_1_I_SUB_A");
            CoeffNameB.Add(CalibrationSetting.ISubHv_1, "U_HV_1_I_SUB_B");
            CoeffNameA.Add(CalibrationSetting.ISubHv_0, "U_HV_0_I_SUB_A");
            CoeffNameB.Add(CalibrationSetting.ISubHv_0, "U_HV_0_I_SUB_B");
        }
    }
    /// <summary>
    /// Only twelve settings get an entry, spread over three range values. The Idelta and IPe
    /// indices share RANGE_U_HV_LPE_2_PREVOLTAGE, the ISub indices share
    /// RANGE_U_HV_NPE_2_PREVOLTAGE, and the RisoI indices share RANGE_U_HV_3_RISO.
    /// </summary>
    public class CalibrationRangeCombinedMeasureConverter
    {
        /// <summary>
        /// The private setter keeps the dictionary instance fixed once constructed, though any
        /// holder of the reference can still Add or Remove entries.
        /// </summary>
        public Dictionary<CalibrationSetting, Ranges> Measures { get; private set; }
        public CalibrationRangeCombinedMeasureConverter() 
        {
            Measures = new Dictionary<CalibrationSetting, Ranges>();
            // The range name's text matches the coefficient base name that the other converter
            // uses for UTestLPe, "U_HV_LPE_2_PREVOLTAGE".
            Measures.Add (CalibrationSetting.Idelta0, Ranges.RANGE_U_HV_LPE_2_PREVOLTAGE);
            // Reads the value just stored for Idelta0 rather than repeating the constant, so each
            // group's range is set in one place. The source key must be added on an earlier line,
            // or the indexer throws KeyNotFoundException during construction.
            Measures.Add(CalibrationSetting.Idelta1, Measures[CalibrationSetting.Idelta0]);
            // IPe0 repeats the same literal range as Idelta0 instead of copying from it, so
            // changing the Idelta line would leave the IPe pair unchanged.
            Measures.Add(CalibrationSetting.IPe0, Ranges.RANGE_U_HV_LPE_2_PREVOLTAGE );
            Measures.Add(CalibrationSetting.IPe1, Measures[CalibrationSetting.IPe0]);
            // ISub1 to ISub3 below all read from ISub0, so changing this one line moves all four
            // indices to the new range.
            Measures.Add(CalibrationSetting.ISub0, Ranges.RANGE_U_HV_NPE_2_PREVOLTAGE);
            Measures.Add(CalibrationSetting.ISub1, Measures[CalibrationSetting.ISub0]);
            Measures.Add(CalibrationSetting.ISub2, Measures[CalibrationSetting.ISub0]);
            Measures.Add(CalibrationSetting.ISub3, Measures[CalibrationSetting.ISub0]);
            // Follows the ISub pattern: RisoI1 to RisoI3 copy from RisoI0. Settings such as
            // RisoUhv or IT0 have no entry in this table at all.
            Measures.Add(CalibrationSetting.RisoI0, Ranges.RANGE_U_HV_3_RISO);
            Measures.Add(CalibrationSetting.RisoI1, Measures[CalibrationSetting.RisoI0]);
            Measures.Add(CalibrationSetting.RisoI2, Measures[CalibrationSetting.RisoI0]);
            Measures.Add(CalibrationSetting.RisoI3, Measures[CalibrationSetting.RisoI0]);
        }
    }
}
