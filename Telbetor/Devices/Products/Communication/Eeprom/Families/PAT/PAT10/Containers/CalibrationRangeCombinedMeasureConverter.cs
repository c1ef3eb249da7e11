/*
 * Maps the composite calibration settings to the range each one is measured in, and holds ten
 * entries in all. Both Idelta settings share the LPE prevoltage range, the four ISub settings
 * share one I_SUB range, and the four RisoI settings share the RISO range. A setting not listed
 * has no entry, so the indexer throws for it.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers
{
    /// <summary>
    /// Установка соответствия параметра калибровки и диапазона для составных параметров
    /// </summary>
    public class CalibrationRangeCombinedMeasureConverter
    {
        /// <summary>
        /// The private setter means only the constructor assigns the table, but callers can still
        /// add or remove entries through the dictionary itself.
        /// </summary>
        public Dictionary<PAT.Enums.CalibrationSetting, PAT10.Enums.Ranges> Measures { get; private set; }

        public CalibrationRangeCombinedMeasureConverter()
        {
            Measures = new Dictionary<CalibrationSetting, Ranges>();

            // Several settings share one range, so the table cannot be inverted into a
            // range-to-setting lookup.
            Measures.Add(CalibrationSetting.Idelta0, Ranges.RANGE_U_HV_LPE_1_PREVOLTAGE);
            Measures.Add(CalibrationSetting.Idelta1, Ranges.RANGE_U_HV_LPE_1_PREVOLTAGE);

            Measures.Add(CalibrationSetting.ISub0, Ranges.RANGE_U_HV_NPE_0_I_SUB);
            Measures.Add(CalibrationSetting.ISub1, Ranges.RANGE_U_HV_NPE_0_I_SUB);
            Measures.Add(CalibrationSetting.ISub2, Ranges.RANGE_U_HV_NPE_0_I_SUB);
            Measures.Add(CalibrationSetting.ISub3, Ranges.RANGE_U_HV_NPE_0_I_SUB);

            Measures.Add(CalibrationSetting.RisoI0, Ranges.RANGE_U_HV_NPE_1_RISO);
            Measures.Add(CalibrationSetting.RisoI1, Ranges.RANGE_U_HV_NPE_1_RISO);
            Measures.Add(CalibrationSetting.RisoI2, Ranges.RANGE_U_HV_NPE_1_RISO);
            Measures.Add(CalibrationSetting.RisoI3, Ranges.RANGE_U_HV_NPE_1_RISO);
        }
    }
}
