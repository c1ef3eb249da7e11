using System;

using Telbetor.Security;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

/// <summary>
/// Построитель фреймов сообщений
/// </summary>
public class MIC15k1FrameBuilder : MIC5010FrameBuilder
{
	/// <summary>
	/// Создать кадр команды для установки диапазона измерений напряжения
	/// </summary>
	internal Byte[] CreateVolatageRangeFrame(Byte range)
	{
		// The second byte 0x63 selects the voltage-range command. The bytes after the range are
		// the payload and the room used by the checksum.
		return StandardCrcHelper.AppendCrc(new Byte[] { 0x46, 0x63, range, 0, 0, 0 });
	}

	/// <summary>
	/// Создать кадр команды для калибровки ВНЗ
	/// </summary>
	internal Byte[] CreateWznCalibrationFrame()
	{
		// The second byte 0x66 selects the calibration command. The two trailing zeros are filled
		// by the checksum helper.
		return StandardCrcHelper.AppendCrc(new Byte[] { 0x46, 0x66, 0, 0 });
	}
}
