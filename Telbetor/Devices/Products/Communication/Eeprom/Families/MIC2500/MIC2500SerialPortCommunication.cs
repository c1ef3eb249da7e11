using System;
using System.Collections.ObjectModel;

using Telbetor.Utilities;
using Telbetor.Security;

using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2500;

/// <summary>
/// Реализация последовательного порта коммуникации прибора
/// </summary>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public class MIC2500SerialPortCommunication<TFrameBuilder> : Devices.Eeprom.EepromDeviceSerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : MIC2500FrameBuilder, new()
{
	/// <summary>
	/// Размер EEPROM
	/// </summary>
	internal static readonly UInt16 s_EEPROMSize = 32768;

	/// <summary>
	/// Размер EEPROM
	/// </summary>
	public override UInt32 EepromSize => s_EEPROMSize;

	public override UInt16 SerialNumberAddress => 112;

	/// <summary>
	/// Порядок байт в слове памяти EEPROM 
	/// </summary>
	public override MemoryValueRepresentation MemoryValueRepresentation
		=> MemoryValueRepresentation.BigEndian;

	protected override Int32 ObtaintDeviceNameReceiveLength => 25;          // name and version

	/// <summary>
	/// Инициализация регистра контрольных сумм
	/// </summary>
	public override Collection<CrcInfo> InitCrcInfo()
	{
		// Each entry describes one EEPROM area covered by a checksum. The four areas must match
		// the device's memory layout.
		return new Collection<CrcInfo>
		{
			new CrcInfo(0x0000, 0x007D, 0x007E),
			new CrcInfo(0x0080, 0x00FD, 0x00FE),
			new CrcInfo(0x0100, 0x02ED, 0x02EE),
			new CrcInfo(0x0300, 0x04ED, 0x04EE)
		};
	}
}
