/*
 * Handles the serial exchanges with MIC5010 devices. It fixes the memory layout: a 32768-byte
 * EEPROM with the serial number at 0x10D0. It allows five communication attempts and runs EEPROM
 * reads under shorter temporary timeouts. Calibration and measurement commands become frames from
 * the frame builder. Each reply is either checked with CheckConfirmation or copied from the port's
 * input buffer into a MemoryStream and read with BinaryReader, which decodes little-endian floats
 * and ushorts. Service counters are named by pairing enum names with reply values by position.
 */
using Telbetor.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

public class MIC5010SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : MIC5010FrameBuilder, new()
{
	internal static readonly ushort s_EEPROMSize = 32768;

	public override uint EepromSize => s_EEPROMSize;

	public override ushort SerialNumberAddress => 0x10D0;

	public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

	public enum ServiceCountersDescriptions
	{
		/// <summary>
		/// These 15 names follow the order of the counters in the reply, because GetServiceCounters
		/// gives the i-th value the i-th name. Adding or reordering members therefore relabels the
		/// counters. The reserved entries keep their slots, and the count must stay equal to
		/// ServiceCountersNumberOf.
		/// </summary>
		NumberOfPowersUp,
		NumberOfRisoMeasurements,
		NumberOfRisoDDMeasurements,
		NumberOfRisoSVMeasurements,
		reserved_1,
		reserved_2,
		NumberOfRcontMeasurements,
		NumberOfBTRCstarts,
		NumberOfOverTempHVConv,
		NumberOfPcConnections,
		NumberOfBatteryCharges,
		NumberOfBatteryDischargeOverTemp,
		NumberOfBatteryDischargeUnderTemp,
		NumberOfBatteryChargeOverTemp,
		NumberOfBatteryChargeUnderTemp,
	}

	protected ushort ServiceCountersNumberOf => 15;

	protected ushort ServiceCountersFrameLength => 72;

	protected ushort ServiceCountersResetFrameLength => 3;

	protected override int CommunicationAttempts => 5;

	protected override int ObtaintDeviceNameReceiveLength => 18;

	public override Collection<CrcInfo> InitCrcInfo()
	{
		return new Collection<CrcInfo>
		{
			new CrcInfo(0x1000, 0x10FD, 0x10FE)
		};
	}

	public override byte[] ReadEeprom(ushort address, uint length)
	{
		// The five current timeout values are copied into a separate object. The port then gets an
		// 800 ms read limit, a 100 ms write limit and a 300 ms delay before each write. The
		// finally block puts the saved timeouts back whether the base read returns or throws.
		CommunicationTimeouts oldCommunicationTimeouts = new();
		CommunicationTimeouts newCommunicationTimeouts = new();
		CommunicationDelays newCommunicationDelays = new();

		oldCommunicationTimeouts.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
		oldCommunicationTimeouts.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
		oldCommunicationTimeouts.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
		oldCommunicationTimeouts.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
		oldCommunicationTimeouts.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

		newCommunicationTimeouts.ReadIntervalTimeout = 0;
		newCommunicationTimeouts.ReadTotalTimeoutConstant = 800;
		newCommunicationTimeouts.ReadTotalTimeoutMultiplier = 0;
		newCommunicationTimeouts.WriteTotalTimeoutConstant = 100;
		newCommunicationTimeouts.WriteTotalTimeoutMultiplier = 0;

		newCommunicationDelays.DelayMsBeforeSerialPortWrite = 300;

		SerialPort.SetTimeouts(newCommunicationTimeouts, newCommunicationDelays);
		SerialPort.SetPortProperties();

		byte[] result;
		try
		{
			result = base.ReadEeprom(address, length);
		}
		finally
		{
			SerialPort.SetTimeouts(oldCommunicationTimeouts, newCommunicationDelays);
			SerialPort.SetPortProperties();
		}
		return result;
	}

	internal void SetMeasureVoltageChannel(byte range, byte track)
	{
		var toSend = FrameBuilder.CreateSetMeasureVoltageChannelFrame(range, track);

		CommunicateWithCrcConfirmation(toSend, 3);
		CheckConfirmation();
	}

	internal void SetMeasureCurrentChannel(byte range, byte track)
	{
		var toSend = FrameBuilder.CreateSetMeasureCurrentChannelFrame(range, track);

		CommunicateWithCrcConfirmation(toSend, 3);
		CheckConfirmation();
	}

	internal MakeMeasuresVoltageCurrentMeasurementResult MakeMeasuresVoltageCurrent()
	{
		var byteStream = new MemoryStream();
		var bw = new BinaryWriter(byteStream);
		var br = new BinaryReader(byteStream);

		var toRet = new MakeMeasuresVoltageCurrentMeasurementResult();

		var toSend = FrameBuilder.CreateMakeMeasuresVoltageCurrentFrame();

		CommunicateWithCrcConfirmation(toSend, 18);

		// Only a reply of exactly 18 bytes is decoded. Its first 16 bytes are four floats, read in
		// the order VoltageAvg, DAC, IuPavg, IADSavg. A reply of any other length throws
		// AnswerIncorrectException.
		if (SerialPort.BytesRead == 18)
		{
			bw.Write(SerialPort.GetInputBuffer(), 0, 16);
			// 16 значащих байт (остальные не значащие, для согласования с посылкой)

			byteStream.Position = 0;

			toRet.VoltageAvg = br.ReadSingle(); // напряжение
			toRet.DAC = br.ReadSingle();        // DAC
			toRet.IuPavg = br.ReadSingle();     // ток РТ
			toRet.IADSavg = br.ReadSingle();     // ток МТ

		}
		else
		{
			toRet.VoltageAvg = float.NaN;
			toRet.DAC = float.NaN;
			toRet.IuPavg = float.NaN;
			toRet.IADSavg = float.NaN;

			throw new AnswerIncorrectException(Device);
		}
		return toRet;
	}

	internal MakeMeasuresResistanceMeasurementResult MakeMeasuresResistance()
	{
		var byteStream = new MemoryStream();
		var bw = new BinaryWriter(byteStream);
		var br = new BinaryReader(byteStream);

		var toRet = new MakeMeasuresResistanceMeasurementResult();

		var toSend = FrameBuilder.CreateMakeMeasuresResistanceFrame();

		// 8 значащих байт
		CommunicateWithCrcConfirmation(toSend, 10);

		// The reply length is not checked here. The first 8 bytes of the input buffer are read as
		// RContPlus and then RContMinus.
		bw.Write(SerialPort.GetInputBuffer(), 0, 8);

		byteStream.Position = 0;
		toRet.RContPlus = br.ReadSingle();
		toRet.RContMinus = br.ReadSingle();

		return toRet;
	}

	internal void SetHV(UInt16 voltage, bool trim)
	{
		var toSend = FrameBuilder.CreateSetHVFrame(voltage, trim);

		// Обрабатываем 1-й и 2-й байты, 3-й - не показывает ничего дополнительного:
		CommunicateWithCrcConfirmation(toSend, 3);
		// The 3-byte reply is checked by CheckConfirmation, which the relay, generator and
		// coefficient-reload commands below also do.
		CheckConfirmation();
	}

	internal void ResetRelays()
	{
		var toSend = FrameBuilder.CreateResetRelaysFrame();

		// Обрабатыаем 1-й и 2-й байты, 3-й - не показывает ничего дополнительного:
		CommunicateWithCrcConfirmation(toSend, 3);
		CheckConfirmation();
	}

	internal void SetRcontGenerator(byte State)
	{
		var toSend = FrameBuilder.CreateSetRcontGeneratorFrame(State);
		CommunicateWithCrcConfirmation(toSend, 3);
		CheckConfirmation();
	}

	internal void ReloadCoefficientsInRAM()
	{
		var toSend = FrameBuilder.CreateReloadCoefficientsInRAMFrame();
		// Обрабатыаем 1-й и 2-й байты, 3-й - не показывает ничего дополнительного:
		CommunicateWithCrcConfirmation(toSend, 3);
		CheckConfirmation();
	}

	internal bool EnterCalibration()
	{
		var toSend = FrameBuilder.CreateEnterCalibrationFrame();

		CommunicateWithCrcConfirmation(toSend, 3);
		// Обрабатываем 1-й и 2-й байты, 3-й - не показывает ничего дополнительного
		if ((SerialPort.InputBufferBytes[0] == SignalAck)
			||
			(SerialPort.InputBufferBytes[0] == 37)
			)
			return true;
		return false;
	}

	internal UInt16 GetTemperatureDegree()
	{
		var toSend = FrameBuilder.CreateGetTemperatureDegreesFrame();

		CommunicateWithCrcConfirmation(toSend, 4);

		// The first two reply bytes form a little-endian value, so 0x19, 0x00 gives 25. The shift
		// binds tighter than the OR, so the high byte is shifted before the two are combined.
		return (ushort)(SerialPort.InputBufferBytes[0] | SerialPort.InputBufferBytes[1] << 8);
	}

	internal List<ServiceCountersContainer> GetServiceCounters()
	{
		var byteStream = new MemoryStream();
		var bw = new BinaryWriter(byteStream);
		var br = new BinaryReader(byteStream);

		var result = new List<ServiceCountersContainer>();
		var toSend = FrameBuilder.CreateReadServiceCountersFrame();

		// The reply is 72 bytes long, but only its first 30 bytes, 15 counters of 2 bytes each,
		// are decoded.
		CommunicateWithCrcConfirmation(toSend, ServiceCountersFrameLength);

		bw.Write(SerialPort.GetInputBuffer(), 0, ServiceCountersNumberOf * 2);

		byteStream.Position = 0;  // Пробуем распаковать результат в любом случае.
		var counterDescriptions = Enum.GetNames(typeof(ServiceCountersDescriptions)).ToList();

		for (ushort i = 0; i < ServiceCountersNumberOf; i++)
		{
			// Each value is a little-endian ushort turned into text. Bytes 0x0A, 0x00 in the first
			// slot give "10" under the name NumberOfPowersUp.
			result.Add(new ServiceCountersContainer(counterDescriptions[i],
				br.ReadUInt16().ToString()));
		}

		return result;
	}

	internal void ResetDiagnosticTimers()
	{
		// Sends the counter-reset frame and expects a 3-byte reply before CheckConfirmation.
		var toSend = FrameBuilder.CreateResetDiagnosticCountersFrame();

		// Обрабатываем 1-й байт:
		CommunicateWithCrcConfirmation(toSend, ServiceCountersResetFrameLength);
		CheckConfirmation();
	}
}
