using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Base of the PAT flag types: a value, its name and the mask of bits it is compared under (the
/// value itself when no mask is given).
/// </summary>
public abstract class Flag<T> : IFlag where T : Flag<T>
{
    protected Flag(ulong value, string name, ulong? mask = null)
    {
        Value = value;
        Name = name;
        Mask = mask ?? value;
    }

    public ulong Value { get; }

    public string Name { get; }

    public string FullName => $"{Name} (0x{Value:X})";

    public ulong Mask { get; }

    /// <summary>
    /// A flag holding no bit; Is matches it against any value.
    /// </summary>
    public static T ZeroValueFlag => (T)Activator.CreateInstance(typeof(T), 0UL, nameof(ZeroValueFlag), null);

    /// <summary>
    /// True when the bits of value under the flag's mask equal the flag's value.
    /// </summary>
    public static bool Is(IFlag flag, ulong value) => (value & flag.Mask) == flag.Value;

    public bool Is(ulong value) => Is(this, value);

    public override string ToString() => Name;
}
