/*
 * Settings-word flags that combine and convert like the other PAT flag types, each result masked
 * by its own value.
 */
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Flag of the settings word shared by all measurements (see MeasureFlagsGlobal).
/// </summary>
public class GlobalFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : Flag<GlobalFlag>(value, name, mask)
{
    public static GlobalFlag operator |(GlobalFlag left, GlobalFlag right) => new(left.Value | right.Value);

    /// <summary>
    /// Flags with no shared bit give value 0 and mask 0, which Is matches against any word.
    /// </summary>
    public static GlobalFlag operator &(GlobalFlag left, GlobalFlag right) => new(left.Value & right.Value);

    public static implicit operator ulong(GlobalFlag flag) => flag.Value;

    public static explicit operator GlobalFlag(ulong value) => new(value);
}
