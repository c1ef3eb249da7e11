using System;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

/// <summary>
/// Реализация последовательного контроллера прибора
/// </summary>
/// <typeparam name="TSerialPortCommunication">Тип реализации коммуникационного последовательного объекта</typeparam>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public abstract class MIC15k1SerialController<TSerialPortCommunication, TFrameBuilder>
	: MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>
	where TSerialPortCommunication : MIC15k1SerialPortCommunication<TFrameBuilder>, new()
	where TFrameBuilder : MIC15k1FrameBuilder, new()
{
	/// <summary>
	/// Хранение в EEPROM диапазона измерений напряжения
	/// </summary>
	public void SetMeasureVoltageRange(Byte range)
	{
		// The device stores the range itself. The call throws if the device does not confirm.
		SerialCommunication.SetMeasureVoltageRange(range);
	}

	/// <summary>
	/// Произвести калибровку ВНЗ
	/// </summary>
	public MakeMeasuresWnzResult WznCalibration()
	{
		// This instance is kept only when the device call throws. On success it is replaced by the
		// returned result.
		var result = new MakeMeasuresWnzResult();
		try
		{
			result = SerialCommunication.WnzCalibration();
			result.OperationResult = true;
			result.MessageText = $"[{Device.Name}]{Telbetor.Devices.Properties.Resources.M_OperationComplete}";
		}
		catch(Exception ex)
		{
			result.OperationResult = false;
			result.MessageText = $"[{Device.Name}]{ex.Message}";
		}

		return result;
	}
}
