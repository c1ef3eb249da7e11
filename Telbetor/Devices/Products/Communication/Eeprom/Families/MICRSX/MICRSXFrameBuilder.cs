/*
 * Builds the byte frames sent to this meter family for identification, mode changes and firmware
 * upgrade. Most upgrade frames pass a short payload, a leading code byte plus arguments, to the
 * inherited ResultFrameCreator. The identification, boot/user mode and flash-page frames are
 * assembled here with a leading length byte and handed to CreateFinalFrame, which places the
 * module address in the first byte. Two frames are fixed byte literals returned as they are.
 * Multi-byte numbers are written low byte first.
 */
using System;
using System.IO;
using Telbetor.Devices.CrossDevice.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX
{
	public class MICRSXFrameBuilder : MIC2501.MIC2501FrameBuilder
	{
		public virtual byte[] CreateUpgradeEraseMemoryEnterCalibrationModeFrame()
		{
			var frameContent = new byte[] { 0x065 };
			return ResultFrameCreator(frameContent);
		}
		
		/// <summary>
		/// Bytes per half page accepted by CreateFlashPageSendFrame.
		/// </summary>
		private readonly ushort FlashPageSize = 128;
		/// <summary>
		/// 112 pages, so half-page indices run from 0 to 223, which still fits the single index
		/// byte written into the flash frame.
		/// </summary>
		private readonly uint FlashPageCount = 128 - 16;

		public virtual byte[] CreateUpgradeSendCrcAndCompleteFrame(ushort crc)
		{
			// The CRC goes low byte first: 0x1234 gives the payload 0x5A, 0x34, 0x12.
			var frameContent = new byte[] { 0x5A, (byte)(crc & 0xFF), (byte)((crc >> 8) & 0xFF) };
			return ResultFrameCreator(frameContent);
		}

		public virtual byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] page)
		{
			if (page.Length != 16) throw new ArgumentOutOfRangeException(nameof(page) + " length must be 16. Actual " + page.Length);

			// The page number is split into a 16-page block and a position inside it: page 37
			// gives block 2 and position 5, so the payload is 0x6C, 0x02, 0x00, 0x05 followed by
			// the 16 data bytes, 20 bytes in all.
			ushort blockNumber = (ushort)(pageNumber / 16);
			byte blockPageNumber = (byte)(pageNumber % 16);

			var frameContent = new byte[4 + page.Length];
			
			frameContent[0] = 0x06C;
			frameContent[1] = (byte)(blockNumber & 0xFF);
			frameContent[2] = (byte)((blockNumber >> 8) & 0xFF);
			frameContent[3] = blockPageNumber;

			Array.Copy(page, 0, frameContent, 4, page.Length);

			return ResultFrameCreator(frameContent);
		}

		public static byte[] CreateFinalFrame(byte[] frame, ModulesAdresses moduleAddress)
		{
			var result = new byte[frame.Length + 1];

			frame = Telbetor.Security.StandardCrcHelper.AppendCrc(frame);
			Array.Copy(frame, 0, result, 1, frame.Length);
			result[0] = (byte)moduleAddress;
			return result;
		}

		internal byte[] CreateFlashPageSendFrame(ushort halfPageIndex, byte[] halfPageContent)
		{
			if (halfPageContent.Length != FlashPageSize || halfPageIndex >= FlashPageCount * 2) // valid indices are 0 .. 223
				throw new ArgumentOutOfRangeException(halfPageContent.Length.ToString());

			var memoryStream = new MemoryStream();
			var writer = new BinaryWriter(memoryStream);
			var reader = new BinaryReader(memoryStream);

			// The length byte counts the three header bytes plus the data: 3 + 128 = 131.
			writer.Write((byte)(3 + FlashPageSize));
			writer.Write((byte)0x06D);
			writer.Write((byte)0x066);
			// Only the low byte of the index is written, which is enough because the check above
			// rejects anything at or above 224.
			writer.Write((byte)halfPageIndex);
			writer.Write(halfPageContent);

			// The stream is rewound so the reader, which shares it with the writer, copies the
			// frame from its start.
			memoryStream.Position = 0;

			var frame = new byte[memoryStream.Length + 2];
			for (var i = 0; i < memoryStream.Length; i++) frame[i] = reader.ReadByte();
			return CreateFinalFrame(frame, ModulesAdresses.MicRsX);
		}

		internal byte[] CreateChangeBootUserModeFrame(BootUserMode bootUserMode)
		{
			var frame = CreateEmptyFrame(5);
			frame[1] = 0x42;
			frame[2] = (byte)bootUserMode;
			return CreateFinalFrame(frame, ModulesAdresses.MicRsX);
		}

		internal byte[] CreateIdentificationFrame()
		{
			var frame = CreateEmptyFrame(4);
			frame[1] = 0x56;
			return CreateFinalFrame(frame, ModulesAdresses.MicRsX);
		}

		internal byte[] CreateUpdateSuccessFrame()
		{
			var frameContent = new byte[] { 0x056 };
			return ResultFrameCreator(frameContent);
		}

		internal byte[] CreateEnterLegacyCommunicationModeFrame()
		{
			// Returned verbatim, without passing through ResultFrameCreator or CreateFinalFrame.
			return new byte[] { 0x05, 0x06, 0x02, 0x26, 0x00, 0x80, 0x69, 0x9D };
		}

		internal byte[] CreateEnterBootModeFrame()
		{
			return new byte[] { 0x05, 0x06, 0x02, 0x26, 0x00, 0x20, 0x69, 0xE5 };
		}

		private byte[] CreateEmptyFrame(byte length)
		{
			var frame = new byte[length];
			// The first byte holds the length minus three: 5 gives 2 and 4 gives 1.
			frame[0] = (byte)(frame.Length - 3);
			return frame;
		}
	}
}
