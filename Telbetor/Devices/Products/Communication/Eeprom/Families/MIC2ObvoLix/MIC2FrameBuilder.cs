/*
 * Builds the command frames for the MIC2ObvoLix controller. Each method puts a command byte, its
 * arguments and trailing zero bytes into an array of fixed size, then passes that array to
 * StandardCrcHelper.AppendCrc, whose result is the frame. Numbers wider than one byte are written
 * low byte first. The methods keep no state, so they can be called in any order.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
using Telbetor.Security;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;

public class MIC2FrameBuilder : EepromDeviceFrameBuilder
{
	public byte[] CreateReadMemoryFrame(byte blockAddress, byte blockSize)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 79, blockAddress, 0, blockSize, 0, 0 });
	}

	public byte[] CreateDeleteMemoryBlockFrame(byte blockNumber)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 75, blockNumber, 0, 0 });
	}

	public byte[] CreateSaveMemoryFrame(byte[] memory, byte blockAddress)
	{
		// The layout is command byte, block address, a zero, the data length, the data, then two
		// zero bytes. A 4-byte block gives the 10-byte array [90, address, 0, 4, d0, d1, d2, d3,
		// 0, 0]. The length is cast to a byte, so only its low 8 bits reach the frame, and a null
		// array throws when its Length is read.
		var toSend = new byte[6 + memory.Length];
		toSend[0] = 90;
		toSend[1] = blockAddress;
		toSend[2] = 0;
		toSend[3] = (byte)memory.Length;
		System.Array.Copy(memory, 0, toSend, 4, memory.Length);
		return StandardCrcHelper.AppendCrc(toSend);
	}

	public byte[] CreateRead4BytesFrormMemoryFrame(ushort address)
	{
		// The address goes in low byte first: 0x1234 becomes 0x34, 0x12.
		return StandardCrcHelper.AppendCrc(new byte[] { 111, (byte)address, (byte)(address >> 8), 0, 0 });
	}

	public byte[] CreateReadFromAdcFrame(byte channel)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 65, channel, 0, 0 });
	}

	public byte[] CreateSetGateFrame(byte mux1, byte mux2)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 98, mux1, mux2, 0, 0 });
	}

	public byte[] CreateSetVoltageDacFrame(ushort value)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 68, (byte)value, (byte)(value >> 8), 0, 0 });
	}

	public byte[] CreateMeasFrame(byte param1, byte param2)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 66, param1, param2, 0, 0 });
	}

	public byte[] CreateSetVoltageHvFrame(float voltage)
	{
		// BinaryWriter writes little-endian, so the stream holds the command byte, the 4 bytes of
		// the float and 2 zero bytes. The position is reset to 0 so that the reader gets exactly
		// those 7 bytes back.
		using var os = new MemoryStream();
		using var br = new BinaryReader(os);
		using var bw = new BinaryWriter(os);

		bw.Write((byte)82);
		bw.Write(voltage);
		bw.Write((ushort)0);
		os.Position = 0;
		return StandardCrcHelper.AppendCrc(br.ReadBytes(7));
	}

	public byte[] CreateSelectAutorangeModeFrame(AutoRangeType type)
	{
		// These three frames share command byte 80, and the second byte picks the setting: 1 for
		// autorange, 2 for capacity mode, 3 for measure type.
		return StandardCrcHelper.AppendCrc(new byte[] { 80, 0x01, (byte)type, 0, 0 });
	}

	public byte[] CreateSelectModeFrame(MeasureType type)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 80, 0x03, (byte)type, 0, 0 });
	}

	public byte[] CreateSetCapacityModeFrame(bool onOff)
	{
		// Convert.ToByte turns true into 1 and false into 0.
		return StandardCrcHelper.AppendCrc(new byte[] { 80, 0x02, Convert.ToByte(onOff), 0, 0 });
	}

	public byte[] CreateStartMeasureFrame(MeasureMode mode)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 77, (byte)mode, 0, 0 });
	}

	public byte[] CreateStopMeasureFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 83, 0x01, 0, 0 });
	}

	public byte[] CreateGetMeasureFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 84, 0, 0 });
	}

	public byte[] CreateReadCapacityMeasureFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 85, 0, 0 });
	}

	/// <summary>
	/// The attribute's message says the controller does not implement this command.
	/// </summary>
	[Obsolete("Не реализовано в контроллере.")]
	public byte[] CreateIOReadWriteFrame(byte param)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 100, param, 0, 0 });
	}
}
