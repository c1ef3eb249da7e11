using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telbetor.Utilities;

public static class HexSequenceConveter
{
    /// <summary>
    ///     Converts a hexadecimal string sequence into a byte array.
    /// </summary>
    /// <param name="sequence">String sequence</param>
    /// <returns>Byte array</returns>
    public static byte[] ConvertToArrayFromContinousHexes(string sequence)
    {
        // Needs an even number of hex digits with no separators, since an odd final character is
        // dropped. "0A1f" gives {0x0A, 0x1F}.
        return Enumerable.Range(0, sequence.Length / 2).Select(i => sequence.Substring(i * 2, 2)).ToArray()
            .Select(x => (byte)Convert.ToInt32(x, 16)).ToArray();
    }

    /// <summary>
    ///     Converts a hexadecimal string sequence separated by any character into a byte array.
    /// </summary>
    /// <param name="sequence">String sequence</param>
    /// <param name="separator">Separator character</param>
    /// <returns>Byte array</returns>
    public static byte[] ConvertToArray(string sequence, char separator)
    {
        // An empty part, for example from a trailing separator, makes Convert.ToInt32 throw.
        // Values above 0xFF are truncated to their low byte.
        return sequence.Split(separator).Select(x => (byte)Convert.ToInt32(x, 16)).ToArray();
    }

    /// <summary>
    ///     Converts a hexadecimal string sequence separated by any character into a byte collection.
    /// </summary>
    /// <param name="sequence">String sequence</param>
    /// <param name="separator">Separator character</param>
    /// <returns>Byte collection</returns>
    public static Collection<byte> ConvertToCollection(string sequence, char separator)
    {
        var result = new Collection<byte>();
        foreach (var item in ConvertToArray(sequence, separator)) result.Add(item);
        return result;
    }
}
