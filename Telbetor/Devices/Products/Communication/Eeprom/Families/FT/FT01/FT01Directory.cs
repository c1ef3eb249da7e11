/*
 * Lookup tables for the FT01 enums: which state ids are read-only, and maps from number to name
 * for relays, states and ranges. Each property builds a new collection on every access, so a
 * caller can change a result without affecting later reads, and every read repeats the work.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public static class FT01Directory
    {
        /// <summary>
        /// SetState checks membership in this list and refuses to write these states.
        /// </summary>
        public static List<int> StatesReadOnly => new List<int>
        (
            [
                (int)StateId.ME_BOARD_UI_12V,
                (int)StateId.ME_BOARD_UI_SL,
                (int)StateId.ME_BOARD_MULTI_CHANNEL_GEN,
                (int)StateId.ME_BOARD_RLY_STATES,
                (int)StateId.ME_BOARD_OPTOS_STATES,
                (int)StateId.ME_BOARD_OTHER_HARDWARE,
                (int)StateId.BATT_OFF,
                (int)StateId.BATT_CHARGING_ERRORS,
                (int)StateId.BATT_CALIBRATION,
            ]
        );

        /// <summary>
        /// Keys are the enum numbers and values are the member names. The unboxing cast to int
        /// requires an int-based enum, and two members that share a number would make Add throw.
        /// </summary>
        public static Dictionary<int, string> RelaysDictionary
        {
            get
            {
                Dictionary<int, string> dictionary = new Dictionary<int, string>();

                foreach (var item in Enum.GetValues(typeof(RelayId)))
                {
                    dictionary.Add((int)item, Enum.GetName(typeof(RelayId), item));
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Built the same way as RelaysDictionary, over StateId.
        /// </summary>
        public static Dictionary<int, string> StatesDictionary
        {
            get
            {
                Dictionary<int, string> dictionary = new Dictionary<int, string>();

                foreach (var item in Enum.GetValues(typeof(StateId)))
                {
                    dictionary.Add((int)item, Enum.GetName(typeof(StateId), item));
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Built the same way as RelaysDictionary, over Ranges.
        /// </summary>
        public static Dictionary<int, string> RangesDictionary
        {
            get
            {
                Dictionary<int, string> dictionary = new Dictionary<int, string>();

                foreach (var item in Enum.GetValues(typeof(Ranges)))
                {
                    dictionary.Add((int)item, Enum.GetName(typeof(Ranges), item));
                }

                return dictionary;
            }
        }
    }
}
