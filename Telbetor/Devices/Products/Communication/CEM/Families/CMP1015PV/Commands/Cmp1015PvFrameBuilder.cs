using System;
using System.Linq;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;

namespace Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Commands;

/// <summary>
/// Frames of the clamp meter's Bluetooth link: header 0xAB 0xCD, a command or function byte, its
/// data, and a checksum byte (sum of all bytes before it, modulo 256).
/// </summary>
public class Cmp1015PvFrameBuilder
{
    public const byte Header1 = 0xAB;
    public const byte Header2 = 0xCD;
    public const byte PingCommand = 0x50;

    /// <summary>
    /// Asks the meter to send its current reading.
    /// </summary>
    public byte[] CreatePingFrame() => WithChecksum(new[] { Header1, Header2, PingCommand });

    /// <summary>
    /// A measurement frame: function byte and the main value as a little-endian float.
    /// </summary>
    public byte[] CreateMeasurementFrame(DmmMeasureFunction function, float value) =>
        WithChecksum(new[] { Header1, Header2, (byte)function }.Concat(BitConverter.GetBytes(value)).ToArray());

    public static byte Checksum(byte[] frame, int length) => (byte)frame.Take(length).Sum(x => x);

    private static byte[] WithChecksum(byte[] frame) => frame.Concat(new[] { Checksum(frame, frame.Length) }).ToArray();
}
