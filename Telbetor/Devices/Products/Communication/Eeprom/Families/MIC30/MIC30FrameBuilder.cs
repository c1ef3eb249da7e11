using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

/// <summary>
/// Frames start with a command byte, carry arguments and end in trailing bytes that AppendCrc fills
/// with the checksum.
/// </summary>
public class MIC30FrameBuilder : EepromDeviceFrameBuilder
{
	internal byte[] CreateHVSetVoltageCurrentCalibrationFrame(ushort HV_Voltage)
	{
		var output = new MemoryStream();
		var bw = new BinaryWriter(output);
		var br = new BinaryReader(output);

		// Добавляем заголовок
		bw.Write((byte)0x55);
		// Добавляем запрашиваемое напряжение
		bw.Write(HV_Voltage);
		// Данные для рассчёта контрольной суммы
		output.Position = 0;
		// Two extra bytes are reserved here for the checksum; this frame is 0x55 plus the voltage
		// as a little-endian ushort.
		byte[] toSend = new byte[output.Length + 2];
		for (int i = 0; i < output.Length; i++) toSend[i] = br.ReadByte();
		// Добавляем контрольную сумму
		return StandardCrcHelper.AppendCrc(toSend);
	}

	internal byte[] CreateSwitchHVOffFrame()
	{
		// Turning high voltage off is the calibration command with a voltage of zero.
		return CreateHVSetVoltageCurrentCalibrationFrame(0);
	}

	internal byte[] CreateSwitchCurrentSourceRCONTOffFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 81, 0, 0 });
	}

	internal byte[] CreateSwitchCurrentSourceRCONTFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 89, 0, 0 });
	}

	internal byte[] CreateMeasureNoScaleFrame(byte channel)
	{
		//channel: value 0-7 (value 49/50 = U/I measure battery, value 90 = V plus DC, value 91 = I plus DC, 35/36 = V/I calibration voltage/current measure)
		return StandardCrcHelper.AppendCrc(new byte[] { 65, channel, 0, 0 });
	}

	internal byte[] CreateCheckMeasureFrame(byte channel)
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 66, channel, 0, 0 });
	}

	internal byte[] CreateResetDiagnosticTimersFrame()
	{
		return StandardCrcHelper.AppendCrc(new byte[] { 75, 0x31, 0, 0 });
	}
}
