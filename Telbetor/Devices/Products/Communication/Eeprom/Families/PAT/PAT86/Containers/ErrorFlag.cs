/*
 * Error-word flags that combine with | and & and convert to and from the raw ulong word.
 */
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Flag of the meter's error word (see ErrorFlags).
/// </summary>
public class ErrorFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : Flag<ErrorFlag>(value, name, mask)
{
    /// <summary>
    /// The result gets no mask, so it is compared under all combined bits: 0x1 | 0x4 matches 0x7
    /// but not 0x1.
    /// </summary>
    public static ErrorFlag operator |(ErrorFlag left, ErrorFlag right) => new(left.Value | right.Value);

    public static ErrorFlag operator &(ErrorFlag left, ErrorFlag right) => new(left.Value & right.Value);

    public static implicit operator ulong(ErrorFlag flag) => flag.Value;

    public static explicit operator ErrorFlag(ulong value) => new(value);
}
