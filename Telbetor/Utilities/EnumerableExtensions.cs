using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Utilities;

public static class EnumerableExtensions
{
    /// <summary>
    /// Returns the first match or null; ToArray runs the predicate on every element, even after a
    /// match.
    /// </summary>
    public static T? FindOrNull<T>(this IEnumerable<T> list, Func<T, bool> predicate) where T : struct
    {
        var res = list.Where(x => predicate(x)).ToArray();
        return res.Any() ? res[0] : null;
    }
}
