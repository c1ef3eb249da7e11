/*
 * Wraps a ulong value as a battery flag so flags combine with | and &, turn into a ulong
 * implicitly, and come back from a ulong only through an explicit cast.
 */
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

public class BatteryFlag : Flag<BatteryFlag>
{
    public BatteryFlag(ulong value, [CallerMemberName] string name = "", ulong? mask = null) : base(value, name, mask)
    {
    }

    /// <summary>
    /// The combined flag gets only the merged value, so it carries no mask.
    /// </summary>
    public static BatteryFlag operator |(BatteryFlag left, BatteryFlag right) =>
        new BatteryFlag(left.Value | right.Value);

    public static BatteryFlag operator &(BatteryFlag left, BatteryFlag right) =>
        new BatteryFlag(left.Value & right.Value);

    public static implicit operator ulong(BatteryFlag flag) => flag.Value;

    public static explicit operator BatteryFlag(ulong value) => new BatteryFlag(value);
}
