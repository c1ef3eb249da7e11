using System;

using Telbetor.Security;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720;

/// <summary>
/// Построитель фреймов сообщений
/// </summary>
public class LKN720FrameBuilder : EepromDeviceFrameBuilder
{
	/// <summary>
	/// Создать кадр команды для считывания информации об устройстве
	/// </summary>
	public override Byte[] CreateIdentificationFrame()
	{
		// This family uses the same frame layout: 0x24, a count covering the opcode, the payload
		// and the checksum, 0x00, the opcode, the payload, then two checksum bytes.
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x56, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды для чтения данных из EEPROM
	/// </summary>
	public override Byte[] CreateReadEepromFrame(UInt16 address)
	{
		// The address is sent low byte first, with a count of 5.
		var frame = new Byte[] 
		{	0x24, 0x05, 0x00, 0x6f,
			(Byte)(address & 0xff), (Byte)((address>>0x08) & 0xff), 0x00, 0x00};

		return StandardCrcHelper.AppendCrc(frame);
	}

	/// <summary>
	/// Создать кадр команды для записи данных в EEPROM
	/// </summary>
	public override Byte[] CreateWriteEepromFrame(UInt16 address, Byte[] data)
	{
		// Only data[0] and data[1] are sent, so data must hold at least two bytes.
		var frame = new Byte[] 
		{ 0x24, 0x07, 0x00, 0x7a, 
			(Byte)(address & 0xff), (Byte)((address >> 0x08) & 0xff),
			data[0], data[1], 0x00, 0x00 };

		return StandardCrcHelper.AppendCrc(frame);
	}

	/// <summary>
	/// Создать кадр команды запроса на вкл/выкл каналов ацп
	/// </summary>
	internal Byte[] CreateRequestAdcChannel(Byte channelId)
	{
		// One byte selects the channel, which gives a count of 4.
		var retVal = new Byte[] { 0x24, 0x04, 0x00, 0x41, channelId, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса начала последовательности калибровки источника тока
	/// </summary>
	internal Byte[] CreateRequestStartCurrentSourceCalibrationSequence(UInt16 dacValue)
	{
		// The DAC value is sent low byte first. For example, 0x0102 becomes 0x02, 0x01.
		var retVal = new Byte[] { 0x24, 0x05, 0x00, 0x54, (Byte)dacValue, (Byte)(dacValue >> 8), 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса начала переключения режима на калибровку источника тока 2
	/// </summary>
	internal Byte[] CreateRequestStartCurrentSourceCalibrationUISequence(UInt16 dacValue)
	{
		// This frame differs from the 0x54 frame only by its opcode. The DAC value is again sent
		// low byte first.
		var retVal = new Byte[] { 0x24, 0x05, 0x00, 0x55, (Byte)dacValue, (Byte)(dacValue >> 8), 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса прекращения последовательности калибровки источника тока
	/// </summary>
	internal Byte[] CreateRequestStopCurrentSourceCalibrationSequence()
	{
		var retVal = new Byte[] { 0x24, 0x03, 0x00, 0x51, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса перехода в режим измерений тока
	/// </summary>
	internal Byte[] CreateRequestEnterIntoCurrentMeasurmentMode(Byte level)
	{
		// The level byte is the only payload, so the count is 4.
		var retVal = new Byte[] { 0x24, 0x04, 0x00, 0x43, level, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса перехода в режим измерений тока 2
	/// </summary>
	internal Byte[] CreateRequestEnterIntoCurrentMeasurmentUIMode(Byte level)
	{
		var retVal = new Byte[] { 0x24, 0x04, 0x00, 0x44, level, 0x00, 0x00 };

		StandardCrcHelper.AppendCrc(retVal);
		return retVal;
	}

	/// <summary>
	/// Создать кадр команды запроса входа в режим калибровки по UART
	/// </summary>
	internal Byte[] CreateRequestEnterUartCalibrationModeFrame()
	{
		return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x03, 0x00, 0x42, 0x00, 0x00 });
	}
}
