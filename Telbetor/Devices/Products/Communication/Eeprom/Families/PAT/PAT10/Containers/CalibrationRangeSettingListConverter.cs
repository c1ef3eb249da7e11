/*
 * Builds a table from each of 30 calibration settings to the list of relays it uses, filled once
 * in the constructor and read through Settings. Numbered settings of one group, such as IT0 to
 * IT3, reuse the first member's list object rather than a copy. The three pre-voltage settings and
 * the last four get empty lists.
 */
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers
{
    public class CalibrationRangeSettingListConverter
    {
        public CalibrationRangeSettingListConverter()
        {
            Settings = new Dictionary< CalibrationSetting, List< RelayId >>();
            Settings.Add( CalibrationSetting.PreVoltageMainsLN,     new List< RelayId >()   );
            Settings.Add( CalibrationSetting.PreVoltageMainsLPe,    new List< RelayId >()   );
            Settings.Add( CalibrationSetting.PreVoltageMainsNPe,    new List< RelayId >()   );
            Settings.Add( CalibrationSetting.Idelta0,               new List< RelayId >() { RelayId.REL_K_PE, RelayId.REL_K_LN }    );
            // This reads the Idelta0 entry added on the line before, so it must stay after it;
            // moved above, the indexer throws KeyNotFoundException. Idelta1 then holds the very
            // same list, so adding a relay to one changes both.
            Settings.Add( CalibrationSetting.Idelta1,               Settings[ CalibrationSetting.Idelta0 ]  );
            Settings.Add( CalibrationSetting.IT0,                   new List< RelayId >() { RelayId.REL_K_PE, RelayId.REL_K_IT, RelayId.REL_K_LN }  );
            Settings.Add( CalibrationSetting.IT1,                   Settings[ CalibrationSetting.IT0 ]  );
            Settings.Add( CalibrationSetting.IT2,                   Settings[ CalibrationSetting.IT0 ]  );
            Settings.Add( CalibrationSetting.IT3,                   Settings[ CalibrationSetting.IT0 ]  );
            Settings.Add( CalibrationSetting.IN0,                   new List< RelayId >() { RelayId.REL_K_PE, RelayId.REL_K_LN }    );
            Settings.Add( CalibrationSetting.IN1,                   Settings[ CalibrationSetting.IN0 ]  );
            Settings.Add( CalibrationSetting.ISub0,                 new List< RelayId >() { RelayId.REL_K_1, RelayId.REL_K_3 }  );
            Settings.Add( CalibrationSetting.ISub1,                 Settings[ CalibrationSetting.ISub0 ]    );
            Settings.Add( CalibrationSetting.ISub2,                 Settings[ CalibrationSetting.ISub0 ]    );
            Settings.Add( CalibrationSetting.ISub3,                 Settings[ CalibrationSetting.ISub0 ]    );
            Settings.Add( CalibrationSetting.RisoUhv,               new List< RelayId >() { RelayId.REL_K_1, RelayId.REL_K_3, RelayId.REL_K_ISO }   );
            // RisoUhv and RisoI0 hold equal relays but separate list objects, so a change to
            // RisoI0 reaches RisoI1 to RisoI3 and not RisoUhv.
            Settings.Add( CalibrationSetting.RisoI0,                new List< RelayId >() { RelayId.REL_K_1, RelayId.REL_K_3, RelayId.REL_K_ISO }   );
            Settings.Add( CalibrationSetting.RisoI1,                Settings[ CalibrationSetting.RisoI0 ]    );
            Settings.Add( CalibrationSetting.RisoI2,                Settings[ CalibrationSetting.RisoI0 ]    );
            Settings.Add( CalibrationSetting.RisoI3,                Settings[ CalibrationSetting.RisoI0 ]    );
            Settings.Add( CalibrationSetting.RpeI0,                 new List< RelayId >() { RelayId.REL_K_4, RelayId.REL_K_RPE }    );
            Settings.Add( CalibrationSetting.RpeI1,                 Settings[ CalibrationSetting.RpeI0 ]    );
            Settings.Add( CalibrationSetting.ISubULN0,              new List< RelayId >() { RelayId.REL_K_1, RelayId.REL_K_2 }  );
            // ISubUNPe repeats the relays of ISub0 in a new list, so changes made through the
            // ISub0 to ISub3 entries do not reach it; RpeUT2UPE0 below likewise copies RpeI0's
            // relays into its own list.
            Settings.Add( CalibrationSetting.ISubUNPe,              new List< RelayId >() { RelayId.REL_K_1, RelayId.REL_K_3 }  );
            Settings.Add( CalibrationSetting.RpeUT2UPE0,            new List< RelayId >() { RelayId.REL_K_4, RelayId.REL_K_RPE }    );
            Settings.Add( CalibrationSetting.RpeUIecPe0,            new List< RelayId >() { RelayId.REL_K_5, RelayId.REL_K_RPE }    );
            // An empty list is still an entry, so lookups for these settings succeed and return no
            // relays, unlike a missing key.
            Settings.Add( CalibrationSetting.Acu,                   new List< RelayId >() );
            Settings.Add( CalibrationSetting.UTestLPe,              new List< RelayId >() );
            Settings.Add( CalibrationSetting.UBanPe,                new List< RelayId >() );
            Settings.Add( CalibrationSetting.UIecPeConPe,           new List< RelayId >() );
        }

        /// <summary>
        /// The returned dictionary and its lists can be changed by callers. Because several keys
        /// share one list, editing one entry's relays can change others.
        /// </summary>
        public Dictionary< CalibrationSetting, List< RelayId >> Settings { get; private set; }
    }
}
