/*
 * Builds a fixed lookup from each PAT-86 calibration setting to the list of relays tied to it,
 * filled once in the constructor and exposed through Settings. Many settings reuse another
 * setting's list by looking it up instead of creating a new one, so those keys share a single List
 * instance. For that reason the source entry must already be in the dictionary when the alias is
 * added. Settings whose list is empty, such as the clamp ranges and Acu, name no relays.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    using System.Collections.Generic;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
    using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.RelayId;

    /// <summary>
    /// PAT-86 specific calibration relays configuration.
    /// </summary>
    public class CalibrationRangeSettingListConverter
    {
        public CalibrationRangeSettingListConverter()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each
            // CalibrationSetting may be added only once, and a duplicate makes construction fail.
            this.Settings = new Dictionary<CalibrationSetting, List<RelayId>>();

            this.Settings.Add(CalibrationSetting.PreVoltageMainsLN, new List<RelayId> { RelayId.Relay30 });
            this.Settings.Add(CalibrationSetting.PreVoltageMainsLPe, new List<RelayId> { RelayId.Relay30 });
            this.Settings.Add(CalibrationSetting.PreVoltageMainsNPe, new List<RelayId> { RelayId.Relay30 });

            this.Settings.Add(CalibrationSetting.Idelta0, new List<RelayId> { RelayId.Relay20, RelayId.Relay29, RelayId.Relay19 });
            // Idelta1 gets the same List object as Idelta0, not a copy, so adding or removing a
            // relay through either key changes both, and also INAux, which points to this list
            // too.
            this.Settings.Add(CalibrationSetting.Idelta1, this.Settings[CalibrationSetting.Idelta0]);

            this.Settings.Add(CalibrationSetting.IPe0, new List<RelayId> { RelayId.Relay20, RelayId.Relay29, RelayId.Relay19, RelayId.Relay3 });
            this.Settings.Add(CalibrationSetting.IPe1, this.Settings[CalibrationSetting.IPe0]);

            // IT0 to IT3 all end up sharing this one four-relay list; the lookups below would
            // throw KeyNotFoundException if they ran before this line.
            this.Settings.Add(CalibrationSetting.IT0, new List<RelayId> { RelayId.Relay10, RelayId.Relay20, RelayId.Relay29, RelayId.Relay19 });
            this.Settings.Add(CalibrationSetting.IT1, this.Settings[CalibrationSetting.IT0]);
            this.Settings.Add(CalibrationSetting.IT2, this.Settings[CalibrationSetting.IT0]);
            this.Settings.Add(CalibrationSetting.IT3, this.Settings[CalibrationSetting.IT0]);

            this.Settings.Add(CalibrationSetting.IL0, new List<RelayId> { RelayId.Relay10, RelayId.Relay20, RelayId.Relay29, RelayId.Relay19, RelayId.Relay25 });
            this.Settings.Add(CalibrationSetting.IL1, this.Settings[CalibrationSetting.IL0]);
            this.Settings.Add(CalibrationSetting.IL2, this.Settings[CalibrationSetting.IL0]);

            // Each clamp range gets its own empty list, so a caller finds zero relays for these
            // settings rather than a missing key.
            this.Settings.Add(CalibrationSetting.IClamps0, new List<RelayId>());
            this.Settings.Add(CalibrationSetting.IClamps1, new List<RelayId>());
            this.Settings.Add(CalibrationSetting.IClamps2, new List<RelayId>());
            this.Settings.Add(CalibrationSetting.IClamps3, new List<RelayId>());
            this.Settings.Add(CalibrationSetting.IClamps4, new List<RelayId>());
            this.Settings.Add(CalibrationSetting.IClamps5, new List<RelayId>());

            this.Settings.Add(CalibrationSetting.IN0, new List<RelayId> { RelayId.Relay20, RelayId.Relay29, RelayId.Relay19 });
            this.Settings.Add(CalibrationSetting.IN1, this.Settings[CalibrationSetting.IN0]);

            // INAux reuses the Idelta0 list rather than IN0's, even though both hold Relay20,
            // Relay29 and Relay19 in the same order; only INAux and the Idelta keys share that
            // instance.
            this.Settings.Add(CalibrationSetting.INAux, this.Settings[CalibrationSetting.Idelta0]);

            this.Settings.Add(CalibrationSetting.ISub0, new List<RelayId> { RelayId.Relay0, RelayId.Relay2 });
            this.Settings.Add(CalibrationSetting.ISub1, this.Settings[CalibrationSetting.ISub0]);
            this.Settings.Add(CalibrationSetting.ISub2, this.Settings[CalibrationSetting.ISub0]);
            this.Settings.Add(CalibrationSetting.ISub3, this.Settings[CalibrationSetting.ISub0]);

            // RisoUhv and RisoI0 hold equal relay lists as two separate instances, so changing one
            // leaves the other alone; RisoI1 to RisoI3 follow RisoI0 only.
            this.Settings.Add(CalibrationSetting.RisoUhv, new List<RelayId> { RelayId.Relay9, RelayId.Relay0, RelayId.Relay2 });
            this.Settings.Add(CalibrationSetting.RisoI0, new List<RelayId> { RelayId.Relay9, RelayId.Relay0, RelayId.Relay2 });
            this.Settings.Add(CalibrationSetting.RisoI1, this.Settings[CalibrationSetting.RisoI0]);
            this.Settings.Add(CalibrationSetting.RisoI2, this.Settings[CalibrationSetting.RisoI0]);
            this.Settings.Add(CalibrationSetting.RisoI3, this.Settings[CalibrationSetting.RisoI0]);

            // RpeI0 and RpeI1 name different relay pairs and are not shared.
            this.Settings.Add(CalibrationSetting.RpeI0, new List<RelayId> { RelayId.Relay13, RelayId.Relay15 });
            this.Settings.Add(CalibrationSetting.RpeI1, new List<RelayId> { RelayId.Relay14, RelayId.Relay27 });

            this.Settings.Add(CalibrationSetting.ISubULN0, new List<RelayId> { RelayId.Relay0, RelayId.Relay1 });
            this.Settings.Add(CalibrationSetting.ISubULN1, this.Settings[CalibrationSetting.ISubULN0]);
            this.Settings.Add(CalibrationSetting.ISubULN2, this.Settings[CalibrationSetting.ISubULN0]);

            // ISubUNPe holds the same relays as ISub0, but in a list of its own that is
            // independent of the ISub keys.
            this.Settings.Add(CalibrationSetting.ISubUNPe, new List<RelayId> { RelayId.Relay0, RelayId.Relay2 });

            this.Settings.Add(CalibrationSetting.RpeUT2UPE0, new List<RelayId> { RelayId.Relay13, RelayId.Relay15 });
            this.Settings.Add(CalibrationSetting.RpeUT2UPE1, this.Settings[CalibrationSetting.RpeUT2UPE0]);

            this.Settings.Add(CalibrationSetting.RpeUIecPe0, new List<RelayId> { RelayId.Relay13, RelayId.Relay16 });
            this.Settings.Add(CalibrationSetting.RpeUIecPe1, this.Settings[CalibrationSetting.RpeUIecPe0]);

            this.Settings.Add(CalibrationSetting.RpeUT2UT1U0, new List<RelayId> { RelayId.Relay13, RelayId.Relay15, RelayId.Relay3 });
            this.Settings.Add(CalibrationSetting.RpeUT2UT1U1, this.Settings[CalibrationSetting.RpeUT2UT1U0]);

            // Acu maps to an empty list, with the same effect as the clamp entries above.
            this.Settings.Add(CalibrationSetting.Acu, new List<RelayId> { });

            this.Settings.Add(CalibrationSetting.WelderUPeakFastPlus, new List<RelayId> { RelayId.Relay17, RelayId.Relay23 });
            this.Settings.Add(CalibrationSetting.WelderUPeakFastMinus, this.Settings[CalibrationSetting.WelderUPeakFastPlus]);
            this.Settings.Add(CalibrationSetting.WelderUPeakNormPlus, this.Settings[CalibrationSetting.WelderUPeakFastPlus]);
            this.Settings.Add(CalibrationSetting.WelderUPeakNormMinus, this.Settings[CalibrationSetting.WelderUPeakFastPlus]);

            this.Settings.Add(CalibrationSetting.WelderUrms, new List<RelayId> { RelayId.Relay17 });

            this.Settings.Add(CalibrationSetting.ISubHv_0, new List<RelayId> { RelayId.Relay0, RelayId.Relay1 });
            this.Settings.Add(CalibrationSetting.ISubHv_1, this.Settings[CalibrationSetting.ISubHv_0]);
        }

        /// <summary>
        /// The setter is private, but the dictionary and its lists are mutable, so callers can
        /// still change the mapping; reading a setting that is not present throws
        /// KeyNotFoundException from the indexer.
        /// </summary>
        public Dictionary<CalibrationSetting, List<RelayId>> Settings { get; private set; }
    }
}
