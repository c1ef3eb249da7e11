/*
 * Maps each BatmanInfoEnum value to an int-to-text table. The getter builds a new, empty
 * dictionary on every access, so changes a caller makes are not kept.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums
{
    public static class AdditionalBatmanInfoConfig
    {
        public static Dictionary<BatmanInfoEnum, Dictionary<int, string>> Config
        {
            get
            {
                return new Dictionary<BatmanInfoEnum, Dictionary<int, string>>
                {
                };
            }
        }

    }
}
