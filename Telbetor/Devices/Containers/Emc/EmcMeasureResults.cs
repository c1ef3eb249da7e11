/*
 * Collects repeated readings of several measurement channels and flags, with one EmcMeasures or
 * EmcFlag per list position. The first AddResult or AddFlags call, made while the list is empty,
 * sizes the list from the incoming values. Every later call must pass exactly that many values, or
 * ArgumentOutOfRangeException is thrown before anything is stored. Names are reassigned on each
 * call from the parallel name lists, and those lists and measuresText must be at least as long as
 * the value list.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Containers.Emc;

public class EmcMeasureResults
{
    public EmcMeasureResults()
    {
        Measures = new List<EmcMeasures>();
        Flags = new List<EmcFlag>();
        FunctionName = string.Empty;
    }

    public List<EmcMeasures> Measures { get; private set; }
    public List<EmcFlag> Flags { get; private set; }
    public string FunctionName { get; set; }

    public void AddResult(List<double> measures, List<string> measuresText, List<string> measuresNames, DateTime dateTime)
    {
        // Each channel's limits are fixed from its first reading as ±10%. For example, 50 gives
        // LimitUp 55 and LimitDown 45, and later readings never move the limits.
        if (Measures.Count == 0)
        {
            for (var i = 0; i < measures.Count; i++)
            {
                var up = measures[i] * 1.1;
                var down = measures[i] * 0.9;

                // For a negative reading the products come out reversed. For example, −50 gives up
                // −55 and down −45, which are swapped here to LimitUp −45 and LimitDown −55. A
                // first reading of 0 sets both limits to 0.
                if (up < down)
                {
                    var tmp = up;
                    up = down;
                    down = tmp;
                }

                Measures.Add(new EmcMeasures(up, down));
            }
        }

        if (measures.Count != Measures.Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        // Names are written before each value is appended, so the most recent call's names win.
        for (var counter = 0; counter < measures.Count; counter++)
        {
            Measures[counter].MeasureName = measuresNames[counter];
            Measures[counter].AddMeasure(measures[counter], measuresText[counter], dateTime);
        }
    }

    public void AddFlags(List<bool> flags, List<string> flagsNames)
    {
        if (Flags.Count == 0)
        {
            Flags.Clear();
            for (var i = 0; i < flags.Count; i++)
            {
                Flags.Add(new EmcFlag());
            }
        }

        if (flags.Count != Flags.Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        // Each flag's name is refreshed and its state appended at the same index as the incoming
        // value.
        for (var i = 0; i < flags.Count; i++)
        {
            Flags[i].FlagName = flagsNames[i];
            Flags[i].AddState(flags[i]);
        }
    }
}
