/*
 * Builds the ASCII command frames sent to the calibrator. Each public builder puts together a
 * command string, copies its ASCII bytes into an array, and passes that array to
 * CreateCompleteFrame, which appends a line feed as the terminator. Numeric arguments go through
 * CreateValueString, which gives a fixed eight-decimal invariant number followed by a unit word.
 * The builders share no state apart from the static format holder, so they can be called in any
 * order.
 */
using Telbetor.Devices.Communication;
using System;
using System.Globalization;
using System.Text;

namespace Telbetor.Devices.Specialized.Calibrator.Fluke5502A;

public class Fluke5502AFrameBuilder : DeviceCommunicationFrameBuilder
{
	/// <summary>
	/// Shared by every instance and exposed through Format; no builder in this class reads it,
	/// because they format numbers with CultureInfo.InvariantCulture.
	/// </summary>
	private static readonly Fluke5502ADecimalFormatInfo s_Format = new Fluke5502ADecimalFormatInfo();
	internal static Fluke5502ADecimalFormatInfo Format => s_Format;

	internal byte[] CreateSetDeviceFrame()
	{
		string command = "SP_SET COMP,LF";
		// ASCII encoding gives one byte per character, so an array sized to the string length
		// takes the whole command. Any non-ASCII character would be sent as '?'.
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	/// <summary>
	/// *IDN? is the standard IEEE 488.2 identification query; the reply is read back by
	/// Fluke5502ASerialCommunication.CheckIdentification.
	/// </summary>
	internal byte[] CreateIdentificationFrame()
	{
		string command = "*IDN?";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateClearAllErrorFrame()
	{
		string command = "*CLS";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateResetFrame()
	{
		// Several IEEE 488.2 common commands are chained with semicolons, so one frame with a
		// single terminator clears status, resets the unit and loads both enable registers.
		string command = "*CLS; *RST; *SRE 8; *ESE 1";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateOperationFrame()
	{
		string command = "OPER";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}
	internal byte[] CreateOperationStatusFrame()
	{
		string command = "OPER?";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateStandbyFrame()
	{
		string command = "STBY";
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	/// <summary>
	/// For 1.5 V at 50 Hz the command becomes "Out 1.50000000 V, 50.00000000 Hz". A frequency of 0
	/// is how the controller requests DC.
	/// </summary>
	internal byte[] CreateSetVACFrame(double voltage, double frequency)
	{
		string command = "Out " + CreateVoltageString(voltage) + ", " + CreateFrequencyString(frequency);
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateSetIACFrame(double current, double frequency)
	{
		string command = "Out " + CreateCurrentString(current) + ", " + CreateFrequencyString(frequency);
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateSetHarmonicsVoltages(double voltage1, double voltage2, double frequency)
	{
		// Sends two voltages and one shared frequency in one OUT command, for example "OUT
		// 1.00000000 V, 0.50000000 V, 60.00000000 Hz".
		string command = "OUT " + CreateVoltageString(voltage1) + ", " + CreateVoltageString(voltage2) + ", " + CreateFrequencyString(frequency);
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateSetHarmonicsWaves(Fluke5502AHarmonicWaveTypeEnum wavePrimary, Fluke5502AHarmonicWaveTypeEnum waveSecondary)
	{
		// Enum ToString gives the member name, so the names of Fluke5502AHarmonicWaveTypeEnum are
		// the tokens sent on the wire. Renaming a member changes the command.
		string command = "WAVE " + wavePrimary.ToString() + ", " + waveSecondary.ToString();
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateSetHarmonicsNumber(int harmonic, Fluke5502AHarmonicOutputTerminal outputTerminal)
	{
		// The harmonic number is written as a plain integer, and the terminal enum is written by
		// its member name, in the same way as the wave types.
		string command = "HARMONIC " + harmonic.ToString() + ", " + outputTerminal.ToString();
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	internal byte[] CreateSetHarmonicsPhase(double phase)
	{
		string command = "PHASE " + CreatePhaseString(phase);
		byte[] frameData = new byte[command.Length];
		Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameData, 0, command.Length);
		return CreateCompleteFrame(ref frameData);
	}

	private string CreateVoltageString(double value)
	{
		return CreateValueString(value, "V");
	}

	private string CreateCurrentString(double value)
	{
		return CreateValueString(value, "A");
	}

	private string CreateFrequencyString(double value)
	{
		return CreateValueString(value, "Hz");
	}

	private string CreatePhaseString(double value)
	{
		return CreateValueString(value, "deg");
	}

	/// <summary>
	/// F8 with the invariant culture always uses a period and exactly eight decimals, whatever the
	/// machine locale. For example, 230 with "V" gives "230.00000000 V" and -0.25 with "A" gives
	/// "-0.25000000 A".
	/// </summary>
	private string CreateValueString(double value, string unit)
	{
		return value.ToString("F8", CultureInfo.InvariantCulture) + " " + unit;
	}

	/// <summary>
	/// Copies the payload into an array one byte longer and sets the last byte to 10, the ASCII
	/// line feed that ends each command. The caller's array is left as it was.
	/// </summary>
	private byte[] CreateCompleteFrame(ref byte[] frameData)
	{
		byte[] completeFrame = new byte[frameData.Length + 1];
		Array.Copy(frameData, 0, completeFrame, 0, frameData.Length);
		completeFrame[completeFrame.Length - 1] = 10;
		return completeFrame;
	}
}
