/*
 * Builds the command frames for the AUTOISO2511 upgrade exchange. Each method puts an opcode byte
 * first, appends any 16-bit argument low byte first, and passes the payload to the inherited
 * ResultFrameCreator. The two address overrides supply the addresses that the base builder uses.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;

public class Autoiso2511FrameBuilder : ElvaLixFrameBuilder
{
	protected override byte IBProtocolNodeOwnAddress => 1;

	protected override byte IBProtocolReceiverAddress => 2;

	public override byte[] CreateUpgradeEraseMemoryEnterCalibrationModeFrame()
	{
		return ResultFrameCreator(new byte[1] { 102 });
	}

	public byte[] CreateCheckBootloaderModeFrame()
	{
		return ResultFrameCreator(new byte[1] { 103 });
	}

	/// <summary>
	/// Layout is opcode, page number low byte, page number high byte, then the page bytes
	/// unchanged. For example, pageNumber 0x0102 with 16 page bytes gives 19 bytes: 104, 0x02,
	/// 0x01, then the page. A null page throws before any frame is built.
	/// </summary>
	public override byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] page)
	{
		byte[] array = new byte[3 + page.Length];
		array[0] = 104;
		array[1] = (byte)(pageNumber & 0xFF);
		array[2] = (byte)((pageNumber >> 8) & 0xFF);
		Array.Copy(page, 0, array, 3, page.Length);
		return ResultFrameCreator(array);
	}

	/// <summary>
	/// The CRC is split the same way as the page number. For example, crc 0xABCD gives 113, 0xCD,
	/// 0xAB.
	/// </summary>
	public override byte[] CreateUpgradeSendCrcAndCompleteFrame(ushort crc)
	{
		byte[] array = new byte[3];
		array[0] = 113;
		array[1] = (byte)(crc & 0xFF);
		array[2] = (byte)((crc >> 8) & 0xFF);
		return ResultFrameCreator(array);
	}
}
