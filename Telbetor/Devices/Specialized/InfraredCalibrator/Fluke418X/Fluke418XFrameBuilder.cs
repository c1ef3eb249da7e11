namespace Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X
{
	using System;
	using System.Text;
	using Telbetor.Devices.Communication;

	/// <summary>
	/// Used for serial communication control providing frame creation
	/// </summary>
	public class Fluke418XFrameBuilder : DeviceCommunicationFrameBuilder
	{
		/// <summary>
		/// Create identification frame
		/// </summary>
		/// <returns>return identification frame command</returns>
		internal byte[] CreateIdentificationFrame()
		{
			return CreateCompleteFrame("*IDN?");
		}

		/// <summary>
		/// Create clear all errors frame
		/// </summary>
		/// <returns>return clear all errors frame command</returns>
		internal byte[] CreateClearAllErrorFrame()
		{
			return CreateCompleteFrame("*CLS");
		}

		/// <summary>
		/// Create check errors frame
		/// </summary>
		/// <returns>Vreturn check errors frame command</returns>
		internal byte[] CreateCheckErrorFrame()
		{
			return CreateCompleteFrame("SYST:ERR?");
		}

		/// <summary>
		/// Create set temperature frame
		/// </summary>
		/// <param name="temperature">temperature for deivce set</param>
		/// <returns>set temperature frame command</returns>
		internal byte[] SetTemperature(double temperature)
		{
			// The "0.00" format uses the current culture, and the comma is replaced afterwards.
			// For example, 35.678 is sent as "SOUR:SPO 35.68", even under a comma-decimal culture.
			var frame = string.Format("SOUR:SPO {0:0.00}", temperature).Replace(',', '.');
			return CreateCompleteFrame(frame);
		}

		/// <summary>
		/// Create get setteled temperature frame
		/// </summary>
		/// <returns>get settled temperature frame command</returns>
		internal byte[] GetSettledTemperature()
		{
			return CreateCompleteFrame("SOUR:SPO?");
		}

		/// <summary>
		/// Create read temperature frame
		/// </summary>
		/// <returns>read temperature frame command</returns>
		internal byte[] ReadTemperature()
		{
			return CreateCompleteFrame("SOUR:SENS:DATA?");
		}	

		/// <summary>
		/// Create set emissivity frame
		/// </summary>
		/// <param name="emissivity">emissivity for deivce set</param>
		/// <returns>set emissivity frame command</returns>
		internal byte[] SetEmissivity(double emissivity)
		{
			// The emissivity is likewise rounded to two decimals with a dot separator. For
			// example, 0.954 is sent as "SOUR:EMIS 0.95".
			var frame = string.Format("SOUR:EMIS {0:0.00}", emissivity).Replace(',', '.');
			return CreateCompleteFrame(frame);
		}

		/// <summary>
		/// Create read emissivity frame
		/// </summary>
		/// <returns>read emissivity frame command</returns>
		internal byte[] ReadEmissivity()
		{
			return CreateCompleteFrame("SOUR:EMIS?");
		}

		/// <summary>
		/// Create set enable frame
		/// </summary>
		/// <param name="enable">enalbe</param>
		/// <returns>set enanbe frame command</returns>
		internal byte[] SetEnalbe(bool enable)
		{
			return CreateCompleteFrame("OUTP:STAT " + (enable ? "1" : "0"));
		}

		/// <summary>
		/// Create read device state frame
		/// </summary>
		/// <returns>read device state frame command</returns>
		internal byte[] ReadDeviceState()
		{
			return CreateCompleteFrame("OUTP:STAT?");
		}

		/// <summary>
		/// Create read main heat output percent frame
		/// </summary>
		/// <returns> return read main output percent frame command</returns>
		internal byte[] ReadMainHeatOutputPercent()
		{
			return CreateCompleteFrame("OUTP1:DATA?");
		}

		/// <summary>
		/// Create read stability test frame
		/// </summary>
		/// <returns>read stability test frame command</returns>
		internal byte[] ReadStabilityTest()
		{
			return CreateCompleteFrame("SOUR:STAB:TEST?");
		}

		/// <summary>
		/// Create complete frame wich contains message and frame end character
		/// </summary>
		/// <param name="command">command you need to execute</param>
		/// <returns>created frame with constants in message</returns>
		private byte[] CreateCompleteFrame(string command)
		{
			var messageBytes = new byte[command.Length]; // длина сообщения
			// The copy length is command.Length. This matches the ASCII byte count, because ASCII
			// encoding yields one byte per character and replaces non-ASCII characters with '?'.
			Array.Copy(Encoding.ASCII.GetBytes(command), 0, messageBytes, 0, command.Length);
			var fullFrameBytes = new byte[messageBytes.Length + 1]; // длина полного кадра
			Array.Copy(messageBytes, 0, fullFrameBytes, 0, messageBytes.Length);
			// Each command ends with a line feed (byte 10) as the terminator. For example, "*CLS"
			// becomes five bytes.
			fullFrameBytes[fullFrameBytes.Length - 1] = 10; // конец фрейма
			return fullFrameBytes;
		}
	}
}
