using Telbetor.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x
{
	/// <summary>
	/// Represents an object responsible for building up request and response frames for MRU-10x equipment meant for checking countings of energy meters
	/// </summary>
    public class MRU10xFrameBuilder : Telbetor.Devices.Eeprom.EepromDeviceFrameBuilder
    {
		#region Methods
		/// <summary>
		/// The method creates the request identification frame
		/// </summary>
		/// <returns>This method returns the identification frame</returns>
		public override byte[] CreateIdentificationFrame()
		{
			return CreatePRPFrame(base.CreateIdentificationFrame());
		}
		/// <summary>
		/// Creates the request reading eeprom frame
		/// </summary>
		/// <param name="address">The address in an eeprom memory from which the value has to be read</param>
		/// <returns>This method returns the frame</returns>
		public override byte[] CreateReadEepromFrame(ushort address)
		{
			// The address goes low byte first; the two trailing zero bytes are placeholders that
			// AppendCrc fills.
			byte[] frameRaw = { 0x6f, 0x04, (byte)(address & 0xFF), (byte)(address >> 8), 0x00, 0x00 /*CRC Low, CRC High*/ };
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the eeprom writing request frame
		/// </summary>
		/// <param name="address">The address in an eeprom memory to which the value has to be write</param>
		/// <param name="data">The data to be written to the eeprom memory</param>
		/// <returns>This method returns the frame</returns>
		public override byte[] CreateWriteEepromFrame(ushort address, byte[] data)
		{
			// Only data[0] and data[1] are sent, so data must hold at least two bytes; one write
			// covers one 16-bit word.
			byte[] frameRaw = { 0x7A, 0x02, (byte)(address & 0xFF), (byte)(address >> 8), data[0], data[1], 0x00, 0x00 /*CRC Low, CRC High*/ };
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates read digital value frame
		/// </summary>
		/// <param name="measureChannel">The description of measurement channel</param>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateReadDigitalValueFrame(byte measureChannel)
		{
			// Byte 0 is the command, byte 1 the argument, and bytes 2..3 are left for the
			// checksum.
			byte[] frameRaw = new byte[4];
			frameRaw[0] = 0x41;
			frameRaw[1] = measureChannel;
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the frame tells MRU-10* measure the value of voltage
		/// </summary>
		/// <param name="control">Control byte describing which voltage and charactristics of the voltage MRU-10* has to measure  </param>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateMeasureUIFrame(byte control)
		{
			byte[] frameRaw = new byte[4];
			frameRaw[0] = 0x70;
			frameRaw[1] = control;
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the frame tells MRU-10* set the output relays
		/// </summary>
		/// <param name="relay">byte describing which relay has to be switched on and others to be switched off</param>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateSetRelaysFrame(byte relay)
		{
			byte[] frameRaw = new byte[4];
			frameRaw[0] = 0x50;
			frameRaw[1] = relay;
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the frame tells MRU-10* set the processors port line value
		/// </summary>
		/// <param name="port">Processor port which has to manage the "line" port line</param>
		/// <param name="line">Number of port line</param>
		/// <param name="active">Line state</param>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateSetProcessorPortLine(ProcessorPorts port, byte line, bool active)
		{
			byte[] frameRaw = new byte[4];
			byte portCode = 0;
			byte activeState = Convert.ToByte(active);
			// The line goes into the low 3 bits of the argument, so only 0..7 are allowed.
			if (line > 7)
			{
				throw new ArgumentOutOfRangeException("line", "Line number out of range");
			}
			switch (port)
			{
				case ProcessorPorts.XE0: portCode = 0x02; break;
				case ProcessorPorts.XE1: portCode = 0x01; break;
				case ProcessorPorts.XE2: portCode = 0x03; break;
				default: throw new ArgumentException("Port number is out of range", "port");
			}
			frameRaw[0] = 0x4C;
			// High nibble is the port code, bit 3 the state, bits 0..2 the line; e.g. XE1, active,
			// line 5 gives 1*16+8+5 = 0x1D.
			frameRaw[1] = (byte)(portCode * 16 + activeState * 8 + line);
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the frame tells MRU-10* measure the value of AC voltage 50/60Hz
		/// </summary>
		/// <param name="control">Parameter UAC specifying which branch to measure</param>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateMeasureUacFrame(byte control)
		{
			byte[] frameRaw = new byte[4];
			frameRaw[0] = 0x55;
			frameRaw[1] = control;
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}
		/// <summary>
		/// Creates the frame tells MRU-10* cyclicly send the actual and additionally values
		/// </summary>
		/// <returns>Returns the frame</returns>
		internal byte[] CreateTimeMeasurementFrame()
		{
			// Only the command byte is sent; bytes 1..2 take the checksum.
			byte[] frameRaw = new byte[3];
			frameRaw[0] = 0x54;
			return CreatePRPFrame(StandardCrcHelper.AppendCrc(frameRaw));
		}

		/// <summary>
		/// Splits each byte into two nibble bytes, high nibble first; only the first output byte
		/// has bit 7 set to mark the frame start. E.g. {0x54, 0xAB} becomes 0x85, 0x04, 0x0A, 0x0B.
		/// </summary>
		private byte[] CreatePRPFrame(byte[] frame)
		{
			List<byte> lstPrpFrame = new List<byte>();
			// Runs twice per input byte, so the output is always twice as long as the input.
			while (lstPrpFrame.Count / 2 < frame.Length)
			{
				lstPrpFrame.Add((byte)((lstPrpFrame.Count == 0 ? 0x80 : 0x00) | (frame[lstPrpFrame.Count / 2] >> 4)));
				// The Add above has already grown the list by one, so Count/2 still points at the
				// same input byte here.
				lstPrpFrame.Add((byte)(frame[lstPrpFrame.Count / 2] & 0x0F));
			}
			return lstPrpFrame.ToArray();
		}

		#endregion
	}
}
