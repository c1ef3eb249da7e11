/*
 * Reads and writes a device serial number and configures the serial link for the MIC2500 family.
 * The serial number lives in two consecutive 16-bit EEPROM words, at SerialNumberAddress and
 * SerialNumberAddress + 2. Reading joins them through a shared memory stream into one UInt32 and
 * returns it as a decimal string. Port setup imports the current port properties, changes the
 * control block and timeouts, purges the port, then commits the changes.
 */
using System;
using System.IO;

using Telbetor.Utilities;
using Telbetor.Security;

using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

using Telbetor.Devices.Communication.Exceptions;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2500;

/// <summary>
/// Реализация последовательного контроллера прибора
/// </summary>
/// <typeparam name="TSerialPortCommunication">Тип реализации коммуникационного последовательного объекта</typeparam>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public abstract class MIC2500SerialController<TSerialPortCommunication, TFrameBuilder>
	: Devices.Eeprom.EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
	where TSerialPortCommunication : MIC2500SerialPortCommunication<TFrameBuilder>, new()
	where TFrameBuilder : MIC2500FrameBuilder, new()
{
	/// <summary>
	/// Коэффициент «а» для программного вычисления напряжения батареи
	/// </summary>
	public override string CoeffABattery => string.Empty;

	/// <summary>
	/// Коэффициент «b» для программного вычисления напряжения батареи
	/// </summary>
	public override string CoeffBBattery => string.Empty;

	public override double GetSupplyVoltageBit()
	{
		throw new NotImplementedException();
	}
	
	/// <summary>
	/// Считать серийный номер
	/// </summary>
	public override string ObtainSerialNumber()
	{
		// The writer and reader share one stream. BinaryWriter writes little-endian, so the first
		// word becomes the low half. Example: words 0x0001 and 0x0002 give bytes 01 00 02 00,
		// which read back as 0x00020001 = 131073.
		var batStream = new MemoryStream();
		var batWriter = new BinaryWriter(batStream);
		var batReader = new BinaryReader(batStream);

		// Only the exceptions listed below turn into an empty string. Any other exception reaches
		// the caller.
		try
		{
		    var tmpUInt = ReadUInt16(SerialCommunication.SerialNumberAddress);
			batWriter.Write(tmpUInt); // ltrSerialNumber

		    tmpUInt = ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2));
			batWriter.Write(tmpUInt); // ltrSerialNumber
		}
		catch (AnswerIncorrectException)
		{
			return string.Empty;
		}
		catch (NoResponseException)
		{
			return string.Empty;
		}
		catch (PortOperationException)
		{
			return string.Empty;
		}
		catch (ArgumentNullException)
		{
			return string.Empty;
		}
		catch (ArgumentOutOfRangeException)
		{
			return string.Empty;
		}

	    // The two writes leave the position at 4. Without rewinding, ReadUInt32 would run past the
	    // end of the stream.
	    batStream.Position = 0;
	    return Convert.ToString(batReader.ReadUInt32());
	}
    
	/// <summary>
	/// Записать серийный номер
	/// </summary>
	public override void SetSerialNumber(string serialNumber)
	{
		var batStream = new MemoryStream();
		var batWriter = new BinaryWriter(batStream);
		var batReader = new BinaryReader(batStream);
        
		batWriter.Write(serialNumber);
		batStream.Position = 0;
		// This skips BinaryWriter's length prefix, which is one byte only for strings shorter than
		// 128 UTF-8 bytes. The next four bytes become the two words. With only two or three bytes,
		// the first word is written before the second read throws EndOfStreamException.
		batReader.ReadByte();

		WriteUInt16(SerialCommunication.SerialNumberAddress, batReader.ReadUInt16());
		WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2), batReader.ReadUInt16());
	} 

	/// <summary>
	/// Конфигурация последовательного порта
	/// </summary>
	public override bool ConfigureSerialPortInitialParameters()
	{
		// If the import fails, this returns false before any setting is changed.
		if(!SerialPort.ImportPortProperties())
		{
			return false;
		}

		var deviceControlBlock = SerialPort.DeviceControlBlock;
		var communicationTimeouts = SerialPort.Timeouts;
		var communicationDelays = SerialPort.Delays;
		
		deviceControlBlock.BaudRate = Baudrate.Bauds2400;
		deviceControlBlock.Parity = Parity.Even;
		deviceControlBlock.StopBits = StopBits.TwoStopBits;
		deviceControlBlock.ByteSize = 8;
		deviceControlBlock.EofCharacter = 0xC8;
		deviceControlBlock.RtsControl = RtsControl.Toggle;
		deviceControlBlock.DtrControl = DtrControl.Disable;
		deviceControlBlock.OutXCtsFlow = false;
		deviceControlBlock.OutXDsrFlow = false;
		deviceControlBlock.InX = false;
		deviceControlBlock.OutX = false;
			
		// The total read timeout is the constant plus the multiplier for each byte, so 10 bytes
		// allow 20000 + 50 × 10 = 20500.
		communicationTimeouts.ReadIntervalTimeout = 50;
		communicationTimeouts.ReadTotalTimeoutConstant = 20000;
		communicationTimeouts.ReadTotalTimeoutMultiplier = 50;
 
		communicationTimeouts.WriteTotalTimeoutConstant = 1000;
		communicationTimeouts.WriteTotalTimeoutMultiplier = 10;
			
		SerialPort.SetDeviceControlBlock(deviceControlBlock);
		SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);
		SerialPort.Purge(true, true, true, true);

		// A failed commit throws, while a failed import only returns false.
		if(!(SerialPort.SetPortProperties()))
		{
			throw new InvalidPortSettingsException();
		}

		return true;
	}
}
