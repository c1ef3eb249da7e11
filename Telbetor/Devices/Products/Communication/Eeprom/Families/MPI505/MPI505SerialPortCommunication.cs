/*
 * Describes the MPI505 device's memory for the shared EEPROM base class: memory size, serial
 * number address, low-byte-first values and one CRC entry. GenerateTestRcdCurrent turns the
 * current range and signal type into numeric codes. MPI505FrameBuilder packs them into a frame
 * with a CRC appended. The frame is sent without waiting for a reply.
 */
using System;
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI505;

public class MPI505SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MPI505FrameBuilder, new()
{
	/// <summary>
	/// Static, so all instances share it; EepromSize returns it widened to uint.
	/// </summary>
	internal static readonly ushort s_EEPROMSize = 32768; // 32768 (max 32K)

    #region Свойства

    /// <summary>
    /// MPI505SerialController reads and writes the serial number as two words, at 0x00F0 and
    /// 0x00F2.
    /// </summary>
    public override ushort SerialNumberAddress => 0x00F0;

    public override uint EepromSize => s_EEPROMSize;
	
	public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

    protected override int ObtaintDeviceNameReceiveLength => 18;
    #endregion

    #region Методы
    #region Вспомогательные

    public override Collection<CrcInfo> InitCrcInfo() =>
        new()
		{
			new CrcInfo(0, 0x06FD, 0x06FE)
		};

	/// <summary>
	/// The range becomes a current in milliamperes, e.g. Current03A gives 300; an unlisted range or
	/// signal throws before anything is sent.
	/// </summary>
	internal void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, ushort generateTime)
	{
		// Both starting values are always replaced by the switches below, or the method throws
		// first.
		ushort current = 0;
		byte signal = 1;
		switch (currentRange)
		{
		case RcdCurrentRange.Current001A:
			current = 10;
			break;
		case RcdCurrentRange.Current003A:
			current = 30;
			break;
		case RcdCurrentRange.Current01A:
			current = 100;
			break;
		case RcdCurrentRange.Current03A:
			current = 300;
			break;
		case RcdCurrentRange.Current05A:
			current = 500;
			break;
		case RcdCurrentRange.Current1A:
			current = 1000;
			break;
		default:
			throw new ArgumentOutOfRangeException(nameof(currentRange));
		}
		// The signal code 1 to 4 becomes the sixth frame byte, right after the correction byte.
		switch (signalType)
		{
			case SignalType.SinusPlus:
				signal = 1;
				break;
			case SignalType.SinusMinus:
				signal = 2;
				break;
			case SignalType.PulseDCPlus:
				signal = 3;
				break;
			case SignalType.PulseDCMinus:
				signal = 4;
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(signalType));
		}
        // Correction is always 1 here; nothing is read back.
        CommunicateWithoutReceive(FrameBuilder.CreateGenerateTestRcdCurrentFrame(current, signal, 1, generateTime));
	}

    #endregion

    #endregion
}
