using System.Linq;
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Flag of one measure type's option word; the same bit means different options for different
/// measure types (see MeasureFlagsType).
/// </summary>
public class MeasureFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : Flag<MeasureFlag>(value, name, mask)
{
    public static MeasureFlag operator |(MeasureFlag left, MeasureFlag right) => new(left.Value | right.Value);

    public static MeasureFlag operator &(MeasureFlag left, MeasureFlag right) => new(left.Value & right.Value);

    public static implicit operator ulong(MeasureFlag flag) => flag.Value;

    public static explicit operator MeasureFlag(ulong value) => new(value);

    public static implicit operator MeasureFlag((ulong value, string name) flag) => new(flag.value, flag.name);

    public static implicit operator MeasureFlag((ulong value, string name, ulong mask) flag) =>
        new(flag.value, flag.name, flag.mask);

    /// <summary>
    /// Joins flag lists into one new array, in the order given.
    /// </summary>
    public static MeasureFlag[] Add(params MeasureFlag[][] flags) => flags.SelectMany(x => x).ToArray();
}
