/*
 * Dictionary lookups that return a given fallback when the key is missing.
 */
using System.Collections.Generic;

namespace Telbetor.Utilities;

public static class DictionaryExtensions
{
    public static ValueAs GetValueOrDefault<ValueAs>(this IDictionary<string, object> dictionary, string key,
        ValueAs @default)
    {
        // The stored object is cast to ValueAs, so a stored value of another type throws
        // InvalidCastException.
        return dictionary.TryGetValue(key, out var val) ? (ValueAs)val : @default;
    }

    public static Val GetValueOrDefault<Key, Val>(this IDictionary<Key, Val> dict, Key key, Val @default)
    {
        return dict.TryGetValue(key, out var val) ? val : @default;
    }

    public static Val Get<Key, Val>(this IDictionary<Key, Val> dict, Key key)
    {
        // A missing key gives default(Val), such as null or 0.
        return dict.GetValueOrDefault(key, default(Val));
    }
}
