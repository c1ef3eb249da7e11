using System;
using System.IO;
using System.Collections.ObjectModel;

using Telbetor.Utilities;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

/// <summary>
/// Реализация последовательного порта коммуникации прибора
/// </summary>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public class MIC15k1SerialPortCommunication<TFrameBuilder> : MIC5010SerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : MIC15k1FrameBuilder, new()
{
	public override UInt16 SerialNumberAddress => 0x18F4;

	/// <summary>
	/// Инициализация регистра контрольных сумм
	/// </summary>
	public override Collection<CrcInfo> InitCrcInfo()
	{
		// This family has a single checksum area, starting at 0x1800 and containing the serial
		// number at 0x18F4.
		return new Collection<CrcInfo> { new CrcInfo(0x1800, 0x197D, 0x197E) };
	}

	/// <summary>
	/// Установить диапазон измерений напряжения
	/// </summary>
	internal void SetMeasureVoltageRange(Byte range)
	{
		// A 3-byte reply is expected, and it must carry a confirmation or the call throws.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateVolatageRangeFrame(range), 3);
		CheckConfirmation();
	}

	/// <summary>
	/// Провести калибровку ВНЗ
	/// </summary>
	internal MakeMeasuresWnzResult WnzCalibration()
	{
		var outputStream = new MemoryStream();
		var outputWriter = new BinaryWriter(outputStream);
		var outputReader = new BinaryReader(outputStream);

		var result = new MakeMeasuresWnzResult();

		// A 10-byte reply is expected. Its first 8 bytes are taken as two little-endian 32-bit
		// floats: capacity first, then the rate.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateWznCalibrationFrame(), 10);
		outputWriter.Write(SerialPort.GetInputBuffer(), 0, 8);
		outputStream.Position = 0;

		result.Capacity = outputReader.ReadSingle();
		result.QuantityOfWnzPerSec = outputReader.ReadSingle();
		result.OperationResult = true;

		return result;
	}
}
