/*
 * Turns the PAT86 enums into lookup tables that map each member's numeric value to its name, and
 * exposes a list of state ids. Every property builds a fresh collection on each read, so a caller
 * can change what it gets without affecting other callers, and each read costs one scan of the
 * enum.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class PAT86Directory
    {
        /// <summary>
        /// Keys are the relay values narrowed to byte and then widened to int; Dictionary.Add
        /// throws if two RelayId members share a value.
        /// </summary>
        public static Dictionary<int, string> RelaysDictionary
        {
            get
            {
                var dictionary = new Dictionary<int, string>();
                foreach (RelayId value in Enum.GetValues(typeof(RelayId)))
                    dictionary.Add((byte)value, Enum.GetName(typeof(RelayId), value));
                return dictionary;
            }
        }

        /// <summary>
        /// Built the same way as RelaysDictionary, over StateId, but keyed by the full int value
        /// without narrowing.
        /// </summary>
        public static Dictionary<int, string> StatesDictionary
        {
            get
            {
                var dictionary = new Dictionary<int, string>();
                foreach (StateId value in Enum.GetValues(typeof(StateId)))
                    dictionary.Add((int)value, Enum.GetName(typeof(StateId), value));
                return dictionary;
            }
        }

        public static Dictionary<int, string> RangesDictionary
        {
            get
            {
                var dictionary = new Dictionary<int, string>();
                foreach (Ranges value in Enum.GetValues(typeof(Ranges)))
                    dictionary.Add((int)value, Enum.GetName(typeof(Ranges), value));
                return dictionary;
            }
        }

        public static Dictionary<int, string> RisoUnDictionary
        {
            get
            {
                var dictionary = new Dictionary<int, string>();
                foreach (RisoGeneratorVoltage value in Enum.GetValues(typeof(RisoGeneratorVoltage)))
                    dictionary.Add((int)value, Enum.GetName(typeof(RisoGeneratorVoltage), value));
                return dictionary;
            }
        }

        /// <summary>
        /// Holds only state id 11, and a new list is created on every read.
        /// </summary>
        public static List<int> StatesReadOnly => new List<int>() { 11 };
    }
}
