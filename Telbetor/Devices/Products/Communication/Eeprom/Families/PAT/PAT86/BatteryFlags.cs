/*
 * Defines the battery status flags as named static values and turns a raw status word into
 * readable text. Values 0 to 6 run in sequence, while Charging and Disconnected sit apart at 16
 * and 32. ResultsText finds the flags by reflection rather than through List, so a new public
 * static readonly BatteryFlag field shows up in the text even if it is never added to List.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class BatteryFlags
    {
        public static readonly BatteryFlag Idle = new BatteryFlag(0, "Idle");
        public static readonly BatteryFlag Dead = new BatteryFlag(1, "Dead");
        public static readonly BatteryFlag Bargraph0 = new BatteryFlag(2, "Bargraph0");
        public static readonly BatteryFlag Bargraph25 = new BatteryFlag(3, "Bargraph25");
        public static readonly BatteryFlag Bargraph50 = new BatteryFlag(4, "Bargraph50");
        public static readonly BatteryFlag Bargraph75 = new BatteryFlag(5, "Bargraph75");
        public static readonly BatteryFlag Bargraph100 = new BatteryFlag(6, "Bargraph100");
        public static readonly BatteryFlag Charging = new BatteryFlag(16, "Charging");
        public static readonly BatteryFlag Disconnected = new BatteryFlag(32, "Disconnected");

        public static List<BatteryFlag> List
        {
            get
            {
                // A new list is built on every read, so a caller can change its copy without
                // affecting what other callers get.
                return new List<BatteryFlag>
                {
                    Idle,
                    Dead,
                    Bargraph0,
                    Bargraph25,
                    Bargraph50,
                    Bargraph75,
                    Bargraph100,
                    Charging,
                    Disconnected
                };
            }
        }

        public static string ResultsText(uint results)
        {
            // Matching names are joined in declaration order with " ;" between them, and an empty
            // string is returned when no flag matches.
            return typeof(BatteryFlags)
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(x => x.IsInitOnly)
                .Where(x =>
                {
                    // GetValue ignores its instance argument for a static field, so passing the
                    // FieldInfo itself works; the as-cast plus null check skip any readonly field
                    // that is not a BatteryFlag.
                    var value = x.GetValue(x) as BatteryFlag;
                    return value != null && Flag<BatteryFlag>.Is(value, results);
                })
                .Select(x => x.Name)
                .Map(x => x.Any() ? x.Aggregate((y, z) => y + " ;" + z) : string.Empty);
        }
    }
}
