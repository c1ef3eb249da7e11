/*
 * Returns the stored value cast to T when the key is present, and @default otherwise.
 */
using System.Collections;

namespace Telbetor.Utilities;

public static class HashTableExtensions
{
    public static T GetValueOrDefault<T>(this Hashtable hashtable, object key, T @default)
    {
        return hashtable.ContainsKey(key) ? (T)hashtable[key] : @default;
    }
}
