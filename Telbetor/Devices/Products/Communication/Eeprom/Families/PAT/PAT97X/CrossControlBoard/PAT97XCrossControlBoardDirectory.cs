/*
 * Turns the RelayId and StateId enums into tables from integer value to member name. Each getter
 * builds a new dictionary on every read, so callers may change the result freely.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public static class PAT97XCrossControlBoardDirectory
{
    public static Dictionary<int,string> RelaysDictionary
    {
        get
        {
            var dictionaryResult = new Dictionary<int, string>();
            foreach (var item in Enum.GetValues(typeof(Enums.RelayId)))
            {
                // Add throws ArgumentException if two enum members share one value.
                dictionaryResult.Add((int)item, Enum.GetName(typeof(Enums.RelayId),item));
            }

            return dictionaryResult;
        }
    }

    public static Dictionary<int, string> StatesDictionary
    {
        get
        {
            var dictionaryResult = new Dictionary<int, string>();
            foreach (var item in Enum.GetValues(typeof(Enums.StateId)))
            {
                dictionaryResult.Add((int)item, Enum.GetName(typeof(Enums.StateId), item));
            }

            return dictionaryResult;
        }
    }
}
