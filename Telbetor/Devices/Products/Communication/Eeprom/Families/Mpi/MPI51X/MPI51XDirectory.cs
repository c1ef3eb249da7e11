/*
 * Turns several enums into lookup tables that map each member's numeric value to its name, and
 * adds a fixed list of read-only state ids. Every property builds a fresh Dictionary or List on
 * each access, so callers may modify the result without affecting others. Repeated access in a
 * loop repeats the enum scan each time. Four tables come from RelayId, StateId, Ranges and
 * RisoVoltage, and the fifth comes from ReGeneratorSettings.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums;
using MpiEnums = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.RelayId;
using RisoVoltage = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.RisoVoltage;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.StateId;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;

public static class MPI51XDirectory
{
    /// <summary>
    /// Gets a dictionary of relay ids and their corresponding textual interpretation
    /// </summary>
    public static Dictionary<Int32, String> RelaysDictionaryMPI
    {
        get
        {
            var dictionary = new Dictionary<Int32, String>();

            foreach (RelayId e in Enum.GetValues(typeof(RelayId)))
            {
                // Dictionary.Add throws ArgumentException if two RelayId members share one numeric
                // value, so each member value must be unique; the same holds for the other four
                // tables.
                dictionary.Add((Int32)e, Enum.GetName(typeof(RelayId), e));
            }

            return dictionary;
        }
    }

    /// <summary>
    /// Gets a dictionary of state ids and their corresponding textual interpretation
    /// </summary>
    public static Dictionary<Int32, String> StatesDictionaryMPI
    {
        get
        {
            var dictionary = new Dictionary<Int32, String>();

            foreach (StateId e in Enum.GetValues(typeof(StateId)))
            {
                dictionary.Add((Int32)e, Enum.GetName(typeof(StateId), e));
            }

            return dictionary;
        }
    }

    public static Dictionary<Int32, String> RangesDictionaryMPI
    {
        get
        {
            var dictionary = new Dictionary<Int32, String>();

            foreach (Ranges e in Enum.GetValues(typeof(Ranges)))
            {
                dictionary.Add((Int32)e, Enum.GetName(typeof(Ranges), e));
            }

            return dictionary;
        }
    }

    public static Dictionary<Int32, String> RisoUnDictionary
    {
        get
        {
            var dictionary = new Dictionary<Int32, String>();

            foreach (RisoVoltage e in Enum.GetValues(typeof(RisoVoltage)))
            {
                // The value is cast to Byte before Int32, so only its low eight bits form the key.
                // A member with value 0x105 would map to key 5, and two members that differ only
                // above bit 7 would collide and make Add throw.
                dictionary.Add((Int32)(Byte)e, Enum.GetName(typeof(RisoVoltage), e));
            }

            return dictionary;
        }
    }

    public static Dictionary<Int32, String> ReUnDictionary
    {
        get
        {
            var dictionary = new Dictionary<Int32, String>();

            foreach (MpiEnums.ReGeneratorSettings e in Enum.GetValues(typeof(MpiEnums.ReGeneratorSettings)))
            {
                dictionary.Add((Int32)e, Enum.GetName(typeof(MpiEnums.ReGeneratorSettings), e));
            }

            return dictionary;
        }
    }

    /// <summary>
    /// Each access returns a new list of seven StateId values, from ReadError through
    /// InternalLveAc, so editing it changes nothing for later callers.
    /// </summary>
    public static List<Int32> StatesReadOnlyMpi =>
        new()
        {
            (Int32)StateId.ReadError,
            (Int32)StateId.ReadSuccess,
            (Int32)StateId.WriteError,
            (Int32)StateId.WriteSuccess,
            (Int32)StateId.PAError,
            (Int32)StateId.InternalLve,
            (Int32)StateId.InternalLveAc
        };
}
