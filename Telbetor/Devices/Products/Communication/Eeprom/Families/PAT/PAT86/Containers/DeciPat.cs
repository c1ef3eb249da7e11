using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// A value in the meter's DeciPAT form, 6 bytes little-endian:
/// |-4 mantissa (int)-|-1 unit (high nibble) | prefix (low nibble)-|-1 multiplier (low nibble, signed) | 0x40 too low | 0x80 too high-|
/// The value is mantissa * 10^multiplier in prefix units; a frame of six zero bytes holds no value (Empty).
/// </summary>
[Serializable]
public class DeciPat
{
    public const int FrameLength = 6;

    private const byte TooLowBit = 0x40;
    private const byte TooHighBit = 0x80;

    public DeciPat()
    {
        Empty = true;
        DeciPatPrefix = DeciPatPrefix.none;
        DeciPatUnit = DeciPatUnit.None;
    }

    public DeciPat(byte[] frame)
    {
        if (frame.Length != FrameLength) throw new ArgumentOutOfRangeException(nameof(frame));
        Empty = Array.TrueForAll(frame, x => x == 0);
        Mantissa = BitConverter.ToInt32(frame, 0);
        DeciPatUnit = (DeciPatUnit)(frame[4] & 0xF0);
        DeciPatPrefix = (DeciPatPrefix)(frame[4] & 0x0F);
        Multiplier = (short)(((frame[5] & 0x0F) ^ 0x08) - 0x08);
        IsTooLow = (frame[5] & TooLowBit) != 0;
        IsTooHigh = (frame[5] & TooHighBit) != 0;
    }

    /// <param name="value">Value in base units, e.g. 0.0125 for 12.5 mA.</param>
    /// <param name="prefix">Prefix the value is shown with.</param>
    /// <param name="unit">Unit of the value.</param>
    /// <param name="multiplier">Power of ten of the last shown digit in prefix units, e.g. -1 for 12.5 mA.</param>
    public DeciPat(double value, DeciPatPrefix prefix, DeciPatUnit unit, int multiplier)
        : this((decimal)value, prefix, unit, multiplier, false, false)
    {
    }

    public DeciPat(decimal value, DeciPatPrefix prefix, DeciPatUnit unit, int multiplier, bool isTooLow, bool isTooHigh)
    {
        DeciPatPrefix = prefix;
        DeciPatUnit = unit;
        Multiplier = (short)multiplier;
        IsTooLow = isTooLow;
        IsTooHigh = isTooHigh;
        var mantissa = Math.Round(value / (decimal)DeciPrefixDecoder.Decode(prefix) / Scale(multiplier));
        Mantissa = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, mantissa));
    }

    public bool Empty { get; }

    public int Mantissa { get; }

    public DeciPatPrefix DeciPatPrefix { get; }

    public DeciPatUnit DeciPatUnit { get; }

    public short Multiplier { get; }

    public bool IsTooLow { get; }

    public bool IsTooHigh { get; }

    /// <summary>
    /// The value in base units; NaN when Empty.
    /// </summary>
    public double Value => Empty ? double.NaN : (double)(Mantissa * Scale(Multiplier)) * DeciPrefixDecoder.Decode(DeciPatPrefix);

    /// <summary>
    /// The value as the meter shows it, e.g. "12.5 mA" or "&gt;1000 V"; empty text when Empty.
    /// </summary>
    public string TextValue
    {
        get
        {
            if (Empty) return string.Empty;
            var number = (Mantissa * Scale(Multiplier)).ToString("F" + Math.Max(0, -(int)Multiplier));
            var limit = IsTooHigh ? ">" : IsTooLow ? "<" : string.Empty;
            var unit = UnitsConverter.ConvertUnitPrefixToString(DeciPrefixDecoder.Normalize(DeciPatPrefix)) +
                       DeciUnitDecoder.Decode(DeciPatUnit);
            return $"{limit}{number} {unit}".TrimEnd();
        }
    }

    public byte[] Frame
    {
        get
        {
            if (Empty) return new byte[FrameLength];
            var frame = new byte[FrameLength];
            BitConverter.GetBytes(Mantissa).CopyTo(frame, 0);
            frame[4] = (byte)((byte)DeciPatUnit | (byte)DeciPatPrefix);
            frame[5] = (byte)((Multiplier & 0x0F) | (IsTooLow ? TooLowBit : 0) | (IsTooHigh ? TooHighBit : 0));
            return frame;
        }
    }

    private static decimal Scale(int multiplier)
    {
        var scale = 1m;
        for (var i = 0; i < Math.Abs(multiplier); i++) scale *= 10;
        return multiplier < 0 ? 1 / scale : scale;
    }

    public override string ToString() => TextValue;
}
