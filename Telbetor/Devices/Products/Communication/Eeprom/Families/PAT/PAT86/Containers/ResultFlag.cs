/*
 * Result-word flags built from or turned into the raw ulong, with | and & giving new flags.
 */
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Flag of a measurement's result word (see ResultsFlags).
/// </summary>
public class ResultFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : Flag<ResultFlag>(value, name, mask)
{
    public static ResultFlag operator |(ResultFlag left, ResultFlag right) => new(left.Value | right.Value);

    public static ResultFlag operator &(ResultFlag left, ResultFlag right) => new(left.Value & right.Value);

    public static implicit operator ulong(ResultFlag flag) => flag.Value;

    /// <summary>
    /// The cast word keeps no separate mask: (ResultFlag)0x6 then matches only words with both 0x2
    /// and 0x4 set.
    /// </summary>
    public static explicit operator ResultFlag(ulong value) => new(value);
}
