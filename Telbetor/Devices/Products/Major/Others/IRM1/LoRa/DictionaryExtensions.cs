namespace Telbetor.Devices.Products.Major.Others.IRM1.LoRa;

/// <summary>
/// The dictionary members of newer frameworks that the IRM-1 LoRa classes use, for .NET Framework.
/// </summary>
internal static class DictionaryExtensions
{
    /// <summary>
    /// Adds the pair only when the key is absent; returns whether it was added.
    /// </summary>
    public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        if (dictionary.ContainsKey(key))
        {
            return false;
        }

        dictionary.Add(key, value);
        return true;
    }

    public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) =>
        dictionary.TryGetValue(key, out var value) ? value : default;
}
