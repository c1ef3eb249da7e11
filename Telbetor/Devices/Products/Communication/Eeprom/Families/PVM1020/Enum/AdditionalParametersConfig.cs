/*
 * Maps four AdditionalParameters keys to tables that turn a raw integer code into a text label.
 * Every getter builds new dictionaries on each read, so changes a caller makes to a returned table
 * are not seen by later reads.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum
{
    public static class AdditionalParametersConfig
    {
        /// <summary>
        /// A key missing from this map, or a code missing from an inner table, throws
        /// KeyNotFoundException on indexing, so callers should use TryGetValue for codes read from
        /// a device.
        /// </summary>
        public static Dictionary<AdditionalParameters, Dictionary<int, string>> Config
        {
            get
            {return  new Dictionary<AdditionalParameters, Dictionary<int, string>>
            {
                { AdditionalParameters.PCB01_CONFIG, PCB01_CONFIG},
                { AdditionalParameters.PCB02_VERSION, PCB02_VERSION},
                { AdditionalParameters.PCB02_CONFIG, PCB02_CONFIG},
                { AdditionalParameters.PCB03_CONFIG, PCB03_CONFIG},
            };        }
        }

        private static Dictionary<int, string> PCB01_CONFIG
        {
            get { return new Dictionary<int, string>{{0, "PCB01_NOTCONNECTED" }, {1, "PCB01_CONNECTED_MCU_PIN55ANDPIN77"}}; }
        }
        private static Dictionary<int, string> PCB02_VERSION
        {
            // Codes 0 to 2 are known here, so a reported 3 has no label.
            get { return new Dictionary<int, string>{{0, "PCB02_HWRev_EQUAL_LESS_2215" }, {1, "PCB02_HWRev_2238"}, {2, "PCB02_HWRev_2339"}}; }
        }
        private static Dictionary<int, string> PCB02_CONFIG
        {
            // This table and the PCB03 table hold only code 0, so any other code has no label.
            get { return new Dictionary<int, string>{{0, "PCB02_NOTCONNECTED" }};  }
        }
        private static Dictionary<int, string> PCB03_CONFIG
        {
            get { return new Dictionary<int, string>{{0, "PCB03_NOTCONNECTED" }};  }
        }
    }
}
