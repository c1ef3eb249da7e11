/*
 * Builds the request frames for the MPI525 integrator measurements. Each method writes its fields
 * with a BinaryWriter into a MemoryStream, copies the bytes out and passes them to
 * StandardCrcHelper.AppendCrc. Both frames have the same 15-byte body: 12, 'K', 'c', mode, count,
 * two little-endian ushorts, two single bytes, then two more ushorts.
 */
using System;
using System.IO;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI525;

/// <summary>
/// Класс формирователь кадров для связи с прибором
/// </summary>
public class MPI525FrameBuilder : FSDeviceFrameBuilder
{
    internal byte[] CreateMeasureIntegratorFrame(byte mode, byte count, ushort time, ushort zeroTime, byte shots,
        byte calibrate, ushort coeffID)
    {
        using var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write((byte)12);
        writer.Write((byte)'K');
        writer.Write((byte)'c');
        writer.Write(mode);
        writer.Write(count);
        writer.Write(time);
        writer.Write(zeroTime);
        writer.Write(shots);
        writer.Write(calibrate);
        writer.Write(coeffID);
        writer.Write((ushort)0);
        // Rewinding is required because the writes leave the position at the end, where ReadBytes
        // would return an empty array.
        stream.Position = 0;
        var frame = new BinaryReader(stream).ReadBytes((int)stream.Length);
        return StandardCrcHelper.AppendCrc(frame);
    }

    internal byte[] CreateMeasureIntegratorReFrame(byte mode, byte count, ushort IntTime, ushort ZeroTime, byte Shots)
    {
        using var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write((byte)12);
        writer.Write((byte)'K');
        writer.Write((byte)'c');
        writer.Write(mode);
        writer.Write(count);
        writer.Write(IntTime);
        writer.Write(ZeroTime);
        writer.Write(Shots);
        // The calibrate and coefficient slots of the full frame are sent here as zeros, which
        // keeps this body at the same 15 bytes.
        writer.Write((byte)0);
        writer.Write((UInt16)0);
        writer.Write((UInt16)0);
        stream.Position = 0;
        var frame = new BinaryReader(stream).ReadBytes((int)stream.Length);
        return StandardCrcHelper.AppendCrc(frame);
    }
}
