/*
 * Holds a fixed table that pairs each PAT86 calibration setting with the measurement range enum
 * value used for it. The constructor fills the table with 55 pairs through Dictionary.Add, and
 * callers read it through the Measures property to turn a calibration setting into its range. No
 * other state or call order is involved: an instance is ready to use as soon as it is constructed.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

using System.Collections.Generic;

/// <summary>
/// Carries no fields of its own; the only state is the dictionary behind Measures, built once per
/// instance.
/// </summary>
public class CalibrationRangeMeasureConverter
{
	#region [.fields.]

	#endregion [.fields.]

	#region [.ctor.]

	/// <summary>
	/// Each instance builds its own dictionary, so two converters never share one table, and a
	/// change made to one instance's Measures does not reach another.
	/// </summary>
	public CalibrationRangeMeasureConverter()
	{
		{
			// Measures must exist before the first Add; the target-typed new creates an empty
			// Dictionary that compares the enum keys with the default equality.
			this.Measures = new();
			// Add, unlike the indexer setter, throws ArgumentException when the key is already
			// present, so a setting listed twice would make the constructor fail instead of
			// silently keeping only the last range.
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLN, Enums.Ranges.RANGE_U_MAINS_LN);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsLPe, Enums.Ranges.RANGE_U_MAINS_LPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.PreVoltageMainsNPe, Enums.Ranges.RANGE_U_MAINS_NPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.Idelta0, Enums.Ranges.RANGE_I_DELTA_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.Idelta1, Enums.Ranges.RANGE_I_DELTA_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IPe0, Enums.Ranges.RANGE_I_PE_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IPe1, Enums.Ranges.RANGE_I_PE_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IT0, Enums.Ranges.RANGE_I_IT_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IT1, Enums.Ranges.RANGE_I_IT_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IT2, Enums.Ranges.RANGE_I_IT_2);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IT3, Enums.Ranges.RANGE_I_IT_3);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IL0, Enums.Ranges.RANGE_I_IL_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IL1, Enums.Ranges.RANGE_I_IL_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IL2, Enums.Ranges.RANGE_I_IL_2);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps0, Enums.Ranges.RANGE_I_CLAMPS_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps1, Enums.Ranges.RANGE_I_CLAMPS_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps2, Enums.Ranges.RANGE_I_CLAMPS_2);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps3, Enums.Ranges.RANGE_I_CLAMPS_3);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps4, Enums.Ranges.RANGE_I_CLAMPS_4);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IClamps5, Enums.Ranges.RANGE_I_CLAMPS_5);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IN0, Enums.Ranges.RANGE_I_N_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.IN1, Enums.Ranges.RANGE_I_N_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.INAux, Enums.Ranges.RANGE_AUX_IN);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISub0, Enums.Ranges.RANGE_I_SUB_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISub1, Enums.Ranges.RANGE_I_SUB_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISub2, Enums.Ranges.RANGE_I_SUB_2);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISub3, Enums.Ranges.RANGE_I_SUB_3);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RisoUhv, Enums.Ranges.RANGE_U_HV_3_RISO);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RisoI0, Enums.Ranges.RANGE_I_RISO_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RisoI1, Enums.Ranges.RANGE_I_RISO_1);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RisoI2, Enums.Ranges.RANGE_I_RISO_2);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RisoI3, Enums.Ranges.RANGE_I_RISO_3);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeI0, Enums.Ranges.RANGE_I_RPE_0);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeI1, Enums.Ranges.RANGE_I_RPE_1);
			// Example lookup: Measures[CalibrationSetting.ISubULN0] returns
			// Ranges.RANGE_U_HV_LN_0_PREVOLTAGE, the value paired with it on this line.
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubULN0, Enums.Ranges.RANGE_U_HV_LN_0_PREVOLTAGE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubULN1, Enums.Ranges.RANGE_U_HV_LN_1_PREVOLTAGE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubULN2, Enums.Ranges.RANGE_U_HV_LN_2_PREVOLTAGE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubUNPe, Enums.Ranges.RANGE_U_HV_NPE_2_PREVOLTAGE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUT2UPE0, Enums.Ranges.RANGE_U_LV_T2U_PIGPE_0_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUT2UPE1, Enums.Ranges.RANGE_U_LV_T2U_PIGPE_1_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUIecPe0, Enums.Ranges.RANGE_U_LV_IEC_PE_PIGPE_0_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUIecPe1, Enums.Ranges.RANGE_U_LV_IEC_PE_PIGPE_1_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUT2UT1U0, Enums.Ranges.RANGE_U_LV_T1U_T2U_0_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.RpeUT2UT1U1, Enums.Ranges.RANGE_U_LV_T1U_T2U_1_RPE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.Acu, Enums.Ranges.RANGE_U_ACU);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.UTestLPe, Enums.Ranges.RANGE_U_HV_LPE_2_PREVOLTAGE);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.UT2IConPe, Enums.Ranges.RANGE_U_LV_T2I_PIGPE_2_MAINS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.UU1I1, Enums.Ranges.RANGE_U_LV_T1U_T1I_2_MAINS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.WelderUPeakFastPlus, Enums.Ranges.RANGE_U_UWELD_PEAK_FAST_PLUS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.WelderUPeakFastMinus, Enums.Ranges.RANGE_U_UWELD_PEAK_FAST_MINUS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.WelderUPeakNormPlus, Enums.Ranges.RANGE_U_UWELD_PEAK_NORM_PLUS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.WelderUPeakNormMinus, Enums.Ranges.RANGE_U_UWELD_PEAK_NORM_MINUS);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.WelderUrms, Enums.Ranges.RANGE_I_UWELD_RMS);
			// ISubHv_1 is added before ISubHv_0, but lookups go by key, so the order of these Add
			// calls changes no result returned through Measures.
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubHv_1, Enums.Ranges.RANGE_U_HV_1_I_SUB);
			this.Measures
				.Add(PAT.Enums.CalibrationSetting.ISubHv_0, Enums.Ranges.RANGE_U_HV_0_I_SUB);
		}
	}

	#endregion [.ctor.]

	#region [.properties.]

	/// <summary>
	/// The private setter stops callers from replacing the dictionary, yet the Dictionary it
	/// returns stays writable, so a caller's Add or Remove changes this instance's table. Reading a
	/// setting with no entry through the indexer throws KeyNotFoundException, while TryGetValue
	/// returns false instead.
	/// </summary>
	public Dictionary<PAT.Enums.CalibrationSetting, Enums.Ranges> Measures { get; private set; }

	#endregion [.properties.]
}
