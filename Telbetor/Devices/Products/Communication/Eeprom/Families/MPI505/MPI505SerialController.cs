/*
 * Serial controller for devices that use MPI505 frames. It reads and writes the serial number as
 * two consecutive 16-bit EEPROM words, sets the port's line settings and timeouts, and runs the
 * test RCD current command as a background procedure. Both battery coefficients are reported as
 * empty strings.
 */
using System;
using System.IO;
using Telbetor.ComponentModel;
using Telbetor.Devices.Domain;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI505;

public abstract class MPI505SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder> where TSerialPortCommunication : MPI505SerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : MPI505FrameBuilder, new()
{
    public override string CoeffABattery => string.Empty;

    public override string CoeffBBattery => string.Empty;

    public override string ObtainSerialNumber()
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
        BinaryReader binaryReader = new BinaryReader(memoryStream);
        try
        {
            // The two words are written to the stream low word first and read back as one
            // little-endian UInt32. Words 0x0001 then 0x0002 give 0x00020001, which is returned as
            // "131073"; any exception while reading yields an empty string.
            ushort controllerValue = ReadUInt16(SerialCommunication.SerialNumberAddress);
            binaryWriter.Write(controllerValue);
            controllerValue = ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2));
            binaryWriter.Write(controllerValue);
        }
        catch (Exception)
        {
            return string.Empty;
        }
        memoryStream.Position = 0L;
        return Convert.ToString(binaryReader.ReadUInt32());
    }

    public override void SetSerialNumber(string serialNumber)
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
		BinaryReader binaryReader = new BinaryReader(memoryStream);
		// BinaryWriter.Write(string) puts a length prefix before the UTF-8 text, and the ReadByte
		// skips that prefix, which is one byte for strings under 128 bytes. The next four text
		// bytes become two words, so "1234" stores 0x3231 and 0x3433; fewer than four bytes makes
		// ReadUInt16 throw EndOfStreamException.
		binaryWriter.Write(serialNumber);
		memoryStream.Position = 0L;
		binaryReader.ReadByte();
        WriteUInt16(SerialCommunication.SerialNumberAddress, binaryReader.ReadUInt16());
        WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2), binaryReader.ReadUInt16());
	}

	public override bool ConfigureSerialPortInitialParameters()
	{
		// If the current properties cannot be imported the method returns false, but a failure to
		// apply the new ones throws InvalidPortSettingsException.
		if (!SerialPort.ImportPortProperties())
		{
			return false;
		}

		DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
		CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;
		CommunicationDelays communicationDelays = SerialPort.Delays;
        dcb.BaudRate = Baudrate.Bauds19200;
        dcb.Parity = Parity.NoParity;
        dcb.StopBits = StopBits.OneStopBit;
        dcb.ByteSize = 8;
        dcb.EofCharacter = 0xC8;
		dcb.RtsControl = RtsControl.Enable;
		dcb.DtrControl = DtrControl.Disable;
		dcb.OutXCtsFlow = false;
		dcb.OutXDsrFlow = false;
		dcb.InX = false;
		dcb.OutX = false;
		communicationTimeouts.ReadIntervalTimeout = 50u;
		communicationTimeouts.ReadTotalTimeoutConstant = 20000u;
		communicationTimeouts.ReadTotalTimeoutMultiplier = 50u;
		communicationTimeouts.WriteTotalTimeoutConstant = 1000u;
		communicationTimeouts.WriteTotalTimeoutMultiplier = 10u;
		SerialPort.SetDeviceControlBlock(dcb);
		SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);
		SerialPort.Purge(true, true, true, true);
		if (!SerialPort.SetPortProperties())
		{
			throw new InvalidPortSettingsException();
		}

		return true;
	}

	public void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, ushort generateTime)
	{

        // The delegate returns null because the command produces no result; Resources.M_Operating
        // is handed to the background run along with it.
        BackgroundProcedureController.Run(() =>
        {
            SerialCommunication.GenerateTestRcdCurrent(signalType, currentRange, generateTime);
            return null;
        }, Resources.M_Operating);
    }
}
