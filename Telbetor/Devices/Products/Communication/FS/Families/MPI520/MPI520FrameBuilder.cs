/*
 * Builds the two integrator-measurement request frames: each method writes three fixed header
 * bytes, its arguments and a trailing zero UInt16 into a memory stream, reads the bytes back from
 * the start and returns them with a CRC appended by StandardCrcHelper.
 */
using Telbetor.Security;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520
{
    //# Класс: MPI520FrameBuilder
    //# Группа: Построение кадров
    //# Описание: Класс для построения кадров обмена с МПИ
    public class MPI520FrameBuilder : FSDeviceFrameBuilder
    {
        internal byte[] CreateMeasureIntegratorFrame(byte mode, byte count, UInt16 time, byte calibrate, UInt16 coeffID)
		{
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)9);
            writer.Write((byte)75);
            writer.Write((byte)99);
            writer.Write(mode);
            writer.Write(count);
            // BinaryWriter writes UInt16 values little-endian, so a time of 500 goes out as 0xF4
            // 0x01; the whole frame is twelve bytes before the CRC.
            writer.Write(time);
            writer.Write(calibrate);
            writer.Write(coeffID);
            writer.Write((UInt16)0);

            memoryStream.Position = 0;

            return StandardCrcHelper.AppendCrc(reader.ReadBytes((Int32)memoryStream.Length));
        }

        internal byte[] CreateMeasureIntegratorReFrame(byte mode)
		{
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)4);
            writer.Write((byte)75);
            writer.Write((byte)51);
            // The char is written through the writer's default UTF-8 encoding as the single byte
            // of 'c', giving seven bytes before the CRC.
            writer.Write('c');
            writer.Write(mode);
            writer.Write((UInt16)0);

            memoryStream.Position = 0;

            return StandardCrcHelper.AppendCrc(reader.ReadBytes((Int32)memoryStream.Length));
        }
	}
}
