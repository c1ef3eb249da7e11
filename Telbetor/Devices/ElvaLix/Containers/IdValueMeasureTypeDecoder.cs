/*
 * Static lookup from each IdValueMeasureTypeEnum member to its IdValueEnum counterpart. Each pair
 * joins members with the same suffix, such as RISO to ID_VALUE_MEASURE_TYPE_RISO. No two keys
 * share a value, so a reverse search by value also gives exactly one key. There is no reverse
 * table, so going from an IdValueEnum back to its measure type means scanning the entries.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
	/// <summary>
	/// Has no methods, so callers read the shared dictionary field directly.
	/// </summary>
	public static class IdValueMeasureTypeDecoder
	{
		/// <summary>
		/// Reading a measure type that has no entry through the indexer throws
		/// KeyNotFoundException, so a new IdValueMeasureTypeEnum member also needs a pair here, or
		/// callers must use TryGetValue. The static initializer builds the table once. A duplicate
		/// key added to it would make the first use of this class fail with a
		/// TypeInitializationException. The readonly modifier protects only the reference, so any
		/// change to the entries is seen by every caller.
		/// </summary>
		public static readonly Dictionary<IdValueMeasureTypeEnum, IdValueEnum> KeyValuePairs = new Dictionary<IdValueMeasureTypeEnum, IdValueEnum>()
		{
			{ IdValueMeasureTypeEnum.RISO, IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO },
			{ IdValueMeasureTypeEnum.EPA, IdValueEnum.ID_VALUE_MEASURE_TYPE_EPA},
			{ IdValueMeasureTypeEnum.RAMPTEST, IdValueEnum.ID_VALUE_MEASURE_TYPE_RAMPTEST},
			{ IdValueMeasureTypeEnum.PREMEASURE, IdValueEnum.ID_VALUE_MEASURE_TYPE_PREMEASURE},
			{ IdValueMeasureTypeEnum.RX , IdValueEnum.ID_VALUE_MEASURE_TYPE_RX},
			{ IdValueMeasureTypeEnum.PRE_RCONT , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_RCONT},
			{ IdValueMeasureTypeEnum.RCONT_MINUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_RCONT_MINUS},
			{ IdValueMeasureTypeEnum.RCONT_PLUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_RCONT_PLUS},
			{ IdValueMeasureTypeEnum.PRE_AUTOZERO , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_AUTOZERO},
			{ IdValueMeasureTypeEnum.AUTOZERO_RX , IdValueEnum.ID_VALUE_MEASURE_TYPE_AUTOZERO_RX},
			{ IdValueMeasureTypeEnum.AUTOZERO_RCONT_MINUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_AUTOZERO_RCONT_MINUS},
			{ IdValueMeasureTypeEnum.AUTOZERO_RCONT_PLUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_AUTOZERO_RCONT_PLUS},
			{ IdValueMeasureTypeEnum.PRE_IU_CURVE , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_IU_CURVE},
			{ IdValueMeasureTypeEnum.IU_CURVE , IdValueEnum.ID_VALUE_MEASURE_TYPE_IU_CURVE},
			{ IdValueMeasureTypeEnum.ISC , IdValueEnum.ID_VALUE_MEASURE_TYPE_ISC},
			{ IdValueMeasureTypeEnum.RISO_PV_MINUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO_PV_MINUS},
			{ IdValueMeasureTypeEnum.RISO_PV_PLUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO_PV_PLUS},
			{ IdValueMeasureTypeEnum.I_CLAMP , IdValueEnum.ID_VALUE_MEASURE_TYPE_I_CLAMP },
			{ IdValueMeasureTypeEnum.I_CLAMP_AUTOZERO , IdValueEnum.ID_VALUE_MEASURE_TYPE_I_CLAMP_AUTOZERO },
			{ IdValueMeasureTypeEnum.POWER_REAL , IdValueEnum.ID_VALUE_MEASURE_TYPE_POWER_REAL },
			{ IdValueMeasureTypeEnum.PRE_DIODE_TEST , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_DIODE_TEST },
			{ IdValueMeasureTypeEnum.DIODE_TEST_FORWARD_PLUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_DIODE_TEST_FORWARD_PLUS },
			{ IdValueMeasureTypeEnum.DIODE_TEST_FORWARD_MINUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_DIODE_TEST_FORWARD_MINUS },
			{ IdValueMeasureTypeEnum.SPD , IdValueEnum.ID_VALUE_MEASURE_TYPE_SPD },
			{ IdValueMeasureTypeEnum.PRE_IRRADIANCE , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_IRRADIANCE },
			{ IdValueMeasureTypeEnum.FAST_LOG , IdValueEnum.ID_VALUE_MEASURE_TYPE_FAST_LOG },
			{ IdValueMeasureTypeEnum.DIODE_TEST_REVERSE_PLUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_DIODE_TEST_REVERSE_PLUS },
			{ IdValueMeasureTypeEnum.DIODE_TEST_REVERSE_MINUS , IdValueEnum.ID_VALUE_MEASURE_TYPE_DIODE_TEST_REVERSE_MINUS },
			{ IdValueMeasureTypeEnum.RISO_PV_COMP , IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO_PV_COMP },
			{ IdValueMeasureTypeEnum.PRE_RISO_PV , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_RISO_PV },
			{ IdValueMeasureTypeEnum.RISO_PV_COMP_GFI , IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO_PV_COMP_GFI },
			{ IdValueMeasureTypeEnum.PRE_FLASHTEST , IdValueEnum.ID_VALUE_MEASURE_TYPE_PRE_FLASHTEST },
			{ IdValueMeasureTypeEnum.FLASHTEST_FAST , IdValueEnum.ID_VALUE_MEASURE_TYPE_FLASHTEST_FAST },
			{ IdValueMeasureTypeEnum.FLASHTEST_RAMP , IdValueEnum.ID_VALUE_MEASURE_TYPE_FLASHTEST_RAMP },
			{ IdValueMeasureTypeEnum.EMC_PV , IdValueEnum.ID_VALUE_MEASURE_TYPE_EMC_PV },
			{ IdValueMeasureTypeEnum.EMC_ISC , IdValueEnum.ID_VALUE_MEASURE_TYPE_EMC_ISC },
		};
	}
}
