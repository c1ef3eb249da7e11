/*
 * Builds a fixed table that maps each of 30 calibration settings to one measurement range, filled
 * once in the constructor and read through Measures. It uses the same 30 settings, in the same
 * order, as the relay table in CalibrationRangeSettingListConverter, so a setting found in one can
 * be looked up in the other.
 */
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;
public class CalibrationRangeMeasureConverter
{
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, so listing a setting twice here
	/// makes construction fail rather than silently overwrite its range.
	/// </summary>
	public CalibrationRangeMeasureConverter()
	{
		Measures = new Dictionary< CalibrationSetting, Ranges >();

		// Each pre-voltage mains setting is tied to a single range for its conductor pair.
		// Settings not added here have no entry, and reading them with the indexer throws
		// KeyNotFoundException.
		Measures.Add( CalibrationSetting.PreVoltageMainsLN	, Ranges.RANGE_U_MAINS_LN_3					);
		Measures.Add( CalibrationSetting.PreVoltageMainsLPe	, Ranges.RANGE_U_MAINS_LPE_1				);
		Measures.Add( CalibrationSetting.PreVoltageMainsNPe	, Ranges.RANGE_U_MAINS_NPE_1				);
		Measures.Add( CalibrationSetting.Idelta0			, Ranges.RANGE_I_DELTA_0					);
		Measures.Add( CalibrationSetting.Idelta1			, Ranges.RANGE_I_DELTA_1					);
		Measures.Add( CalibrationSetting.IT0				, Ranges.RANGE_I_IT_0						);
		Measures.Add( CalibrationSetting.IT1				, Ranges.RANGE_I_IT_1						);
		Measures.Add( CalibrationSetting.IT2				, Ranges.RANGE_I_IT_2						);
		Measures.Add( CalibrationSetting.IT3				, Ranges.RANGE_I_IT_3						);
		Measures.Add( CalibrationSetting.IN0				, Ranges.RANGE_I_IN_0						);
		Measures.Add( CalibrationSetting.IN1				, Ranges.RANGE_I_IN_1						);
		Measures.Add( CalibrationSetting.ISub0				, Ranges.RANGE_I_SUB_0						);
		Measures.Add( CalibrationSetting.ISub1				, Ranges.RANGE_I_SUB_1						);
		Measures.Add( CalibrationSetting.ISub2				, Ranges.RANGE_I_SUB_2						);
		Measures.Add( CalibrationSetting.ISub3				, Ranges.RANGE_I_SUB_3						);
		Measures.Add( CalibrationSetting.RisoUhv			, Ranges.RANGE_U_HV_NPE_1_RISO				);
		Measures.Add( CalibrationSetting.RisoI0				, Ranges.RANGE_I_RISO_0						);
		Measures.Add( CalibrationSetting.RisoI1				, Ranges.RANGE_I_RISO_1						);
		Measures.Add( CalibrationSetting.RisoI2				, Ranges.RANGE_I_RISO_2						);
		Measures.Add( CalibrationSetting.RisoI3				, Ranges.RANGE_I_RISO_3						);
		Measures.Add( CalibrationSetting.RpeI0				, Ranges.RANGE_I_RPE_0						);
		Measures.Add( CalibrationSetting.RpeI1				, Ranges.RANGE_I_RPE_1						);
		Measures.Add( CalibrationSetting.ISubULN0			, Ranges.RANGE_U_HV_LN_0_I_SUB				);
		Measures.Add( CalibrationSetting.ISubUNPe			, Ranges.RANGE_U_HV_NPE_0_I_SUB				);
		Measures.Add( CalibrationSetting.RpeUT2UPE0			, Ranges.RANGE_U_LV_BAN_CONPE_0_RPE			);
		Measures.Add( CalibrationSetting.RpeUIecPe0			, Ranges.RANGE_U_LV_IECPE_CONPE_0_RPE		);
		Measures.Add( CalibrationSetting.Acu				, Ranges.RANGE_U_ACU		);
		Measures.Add( CalibrationSetting.UTestLPe			, Ranges.RANGE_U_HV_LPE_1_PREVOLTAGE		);
		Measures.Add( CalibrationSetting.UBanPe				, Ranges.RANGE_U_LV_BAN_CONPE_2_MAINS		);
		Measures.Add( CalibrationSetting.UIecPeConPe		, Ranges.RANGE_U_LV_IECPE_CONPE_2_MAINS		);
	}

    /// <summary>
    /// The setter is private, but the dictionary itself is handed out as is, so callers can still
    /// add or remove entries and change what every later lookup returns.
    /// </summary>
    public Dictionary< CalibrationSetting, Ranges > Measures { get; private set; }
}
