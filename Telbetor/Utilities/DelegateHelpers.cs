/*
 * Extension helpers for chaining: they run an action or function on a value and return it, put a
 * value in front of a sequence, or OR flags together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Utilities;

public static class DelegateHelpers
{
    /// <summary>
    /// The action never sees input; this only runs a side effect partway through a chain.
    /// </summary>
    public static T Also<T>(this T input, Action act)
    {
        act();
        return input;
    }

    public static T And<T>(this T input, Action<T> act)
    {
        act(input);
        return input;
    }

    public static IEnumerable<T> Tot<T>(this T @in, params T[] ts)
    {
        return new List<T> { @in }.Concat(ts);
    }

    public static IEnumerable<T> Tot<T>(this T @in, IEnumerable<T> ts)
    {
        return new List<T> { @in }.Concat(ts);
    }

    public static TOut Map<TIn, TOut>(this TIn input, Func<TIn, TOut> func)
    {
        return func(input);
    }

    public static uint OrUints(this IEnumerable<uint> flags)
    {
        uint result = 0;
        // An empty sequence gives 0.
        foreach (var flag in flags) result = result | flag;
        return result;
    }
}
