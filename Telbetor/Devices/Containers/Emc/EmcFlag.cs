/*
 * Records the history of one named boolean flag across repeated readings. The on and off counts
 * are recomputed over the whole history on every read. GetLastState returns false when no state
 * was added, because LastOrDefault of an empty bool sequence is false.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Telbetor.Devices.Containers.Emc;

public class EmcFlag
{
    public EmcFlag()
    {
        States = new Collection<bool>();
    }

    public int GetStatesOffCount => States.Where(x => !x).Count();

    public int GetStatesOnCount => States.Where(x => x).Count();

    public bool GetLastState => States.LastOrDefault();

    public string FlagName { get; set; }
    private Collection<bool> States { get; set; }

    public void AddState(bool state)
    {
        States.Add(state);
    }
}
