/*
 * Handles the MIC30 exchanges. It declares the memory layout: a 32768-byte EEPROM, the serial
 * number at 0x0080 and values stored LSB first. It turns controller calls into frames from the
 * frame builder and sends them through the base class communicate methods, each with a fixed
 * expected reply length. Most commands then call CheckConfirmation, while measurements decode
 * floats from the reply instead.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

public class MIC30SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
	where TFrameBuilder : MIC30FrameBuilder, new()
{
	internal static readonly ushort s_EEPROMSize = 32768;

	public override uint EepromSize => s_EEPROMSize;

	public override ushort SerialNumberAddress => 0x0080;

	public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

	protected override int ObtaintDeviceNameReceiveLength => 18;

	public override Collection<CrcInfo> InitCrcInfo()
	{
		// A single checksum region is declared, built from the addresses 0x0000, 0x0099 and
		// 0x009A.
		return new Collection<CrcInfo>
		{
			new CrcInfo(0x0000, 0x0099, 0x009A)
		};
	}

	internal void HVSetVoltageCurrentCalibration(ushort hvVoltage)
	{
		// Expects a 1-byte reply without CRC confirmation. SwitchHVOff sends the same frame with
		// voltage 0, but waits for a 3-byte reply with CRC confirmation.
		CommunicateWithoutCrcConfirmation(FrameBuilder.CreateHVSetVoltageCurrentCalibrationFrame(hvVoltage), 1);
		CheckConfirmation();
	}

	internal void SwitchHVOff()
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchHVOffFrame(), 3);
		CheckConfirmation();
	}

	internal void SwitchCurrentSourceRCONTOff()
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchCurrentSourceRCONTOffFrame(), 3);
		CheckConfirmation();
	}

	internal void SwitchCurrentSourceRCONT()
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchCurrentSourceRCONTFrame(), 3);
		CheckConfirmation();
	}

	internal void CheckMeasure(byte channel, out float measuredValue)
	{
		// Expects a 10-byte reply and reads one float from it.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckMeasureFrame(channel), 10);
		measuredValue = ExtractReceivedSingle();
	}

	// Измерение постоянного напряжения на канале без масштабирования
	internal void VoltageNoScaleMeasure(byte channel, out float value)
	{
		value = float.NaN;

		byte[] measureNoScaleFrame;
		measureNoScaleFrame = FrameBuilder.CreateMeasureNoScaleFrame(channel); // channel: 0-7 (49/50 = U/I измерение батарейки, 90 = V DC+, 91 = I DC+, 35/36 = V/I измерение напряжения/тока калибровки)
		CommunicateWithCrcConfirmation(measureNoScaleFrame, 6);
		value = ExtractReceivedSingle();
	}

	internal void MeasureVerifyCalibration(byte channel, out float measureValueAverage, out float measureValueRMS)
	{
		measureValueAverage = float.NaN;
		measureValueRMS = float.NaN;

		// Uses the same frame as CheckMeasure, but reads two floats from the 10-byte reply: the
		// average first, then the RMS.
		var measureVerifyCalibrationFrame = FrameBuilder.CreateCheckMeasureFrame(channel);

		CommunicateWithCrcConfirmation(measureVerifyCalibrationFrame, 10);
		var receivedArray = ExtractReceivedSingle(2);
		measureValueAverage = receivedArray[0];
		measureValueRMS = receivedArray[1];
	}

	internal void ResetDiagnosticTimers()
	{
		var resetDiagnosticTimersFrame = FrameBuilder.CreateResetDiagnosticTimersFrame();
		// Reads a 1-byte reply without CRC confirmation and does not call CheckConfirmation, so
		// the reply content is not inspected here.
		CommunicateWithoutCrcConfirmation(resetDiagnosticTimersFrame, 1);
	}
}
