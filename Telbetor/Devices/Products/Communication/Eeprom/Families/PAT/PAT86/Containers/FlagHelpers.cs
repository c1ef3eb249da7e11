using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

public static class FlagHelpers
{
    /// <summary>
    /// ORs the values of the flags into one word; no flags give 0.
    /// </summary>
    public static ulong OrAsUlong<T>(IEnumerable<T> flags) where T : IFlag =>
        flags.Aggregate(0UL, (word, flag) => word | flag.Value);
}
