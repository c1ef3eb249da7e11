/*
 * Runs ADN1 commands over the serial port. Each method takes a frame from ADN1FrameBuilder,
 * exchanges it through CommunicateWithCRCConfirmation and reads its result straight out of the
 * port's input buffer. The expected reply length is shared state in m_NumberOfBytesToRead, so
 * every command must set it before the exchange. The single-argument overload restarts the port
 * and retries on port errors, while the two-argument overload writes, reads and checks the CRC.
 * Commands that only acknowledge call CheckCofirmation afterwards to require an ACK as the first
 * reply byte.
 */
using System;
using System.IO;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1
{
	public class ADN1SerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<ADN1FrameBuilder>
	{
		/// <summary>
		/// Byte count passed to SerialPort.Read for the next reply, CRC included; for example 4 for
		/// a reply holding one 16-bit value.
		/// </summary>
		private int m_NumberOfBytesToRead = 200;

		protected int RepairPortsAttempts => 5;

		internal string GetDeviceName()
		{
			m_NumberOfBytesToRead = 200;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateIdentificationFrame());

			// The reply is the ASCII name followed by two CRC bytes, so BytesRead - 2 characters
			// are decoded. 200 is only an upper bound because the name length varies.
			return Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 0, base.SerialPort.BytesRead - 2);
		}

		internal void ClearAll()
		{
			m_NumberOfBytesToRead = 3;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateClearAllFrame());
			CheckCofirmation();
		}

		/// <summary>
		/// Reads a float as two 16-bit words, at memoryAddress and at memoryAddress + 2. The two
		/// data bytes of each 4-byte reply are appended in that order, so the first word becomes
		/// the low half of the little-endian float.
		/// </summary>
		internal float MemoryReadFloat(ushort memoryAddress)
		{
			m_NumberOfBytesToRead = 4;
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryReadFrame(memoryAddress));
			binaryWriter.Write(base.SerialPort.GetInputBuffer(), 0, 2);
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryReadFrame((ushort)(memoryAddress + 2)));
			binaryWriter.Write(base.SerialPort.GetInputBuffer(), 0, 2);
			memoryStream.Position = 0L;
			return binaryReader.ReadSingle();
		}

		internal ushort MemoryReadUShort(ushort memoryAddress)
		{
			m_NumberOfBytesToRead = 4;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryReadFrame(memoryAddress));
			return ReceiveUInt16();
		}

		internal void MemoryWriteUShort(ushort memoryAddress, ushort memoryValue)
		{
			m_NumberOfBytesToRead = 4;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryWriteUShortFrame(memoryAddress, memoryValue));
			CheckCofirmation();
		}

		/// <summary>
		/// Splits the float into its low and high 16-bit words through BinaryWriter. The low word
		/// goes to memoryAddress and the high word to memoryAddress + 2, and each write must be
		/// acknowledged separately.
		/// </summary>
		internal void MemoryWriteFloat(ushort memoryAddress, float memoryValue)
		{
			m_NumberOfBytesToRead = 3;
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			binaryWriter.Write(memoryValue);
			memoryStream.Position = 0L;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryWriteUShortFrame(memoryAddress, binaryReader.ReadUInt16()));
			CheckCofirmation();
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateMemoryWriteUShortFrame((ushort)(memoryAddress + 2), binaryReader.ReadUInt16()));
			CheckCofirmation();
		}

		internal void SetResistance(ref double resistance, ref double imax, float maxError, byte settings)
		{
			// The reply carries the resistance and current actually set as two floats plus the
			// CRC: 4 + 4 + 2 = 10 bytes.
			m_NumberOfBytesToRead = 10;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateSetResistanceFrame((float)resistance, (float)imax, maxError, settings));
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			// With any other length the two floats can't be read, so the reply is rejected even
			// though its CRC passed.
			if (base.SerialPort.BytesRead != 10)
			{
				throw new AnswerIncorrectException(base.Device);
			}
			binaryWriter.Write(base.SerialPort.GetInputBuffer(), 0, 8);
			memoryStream.Position = 0L;
			// The device's values overwrite the requested ones, so callers see what was really
			// set.
			resistance = binaryReader.ReadSingle();
			imax = binaryReader.ReadSingle();
		}

		internal void SetPrecisionResistors(Decades decade, PrecisionResistors resistor)
		{
			m_NumberOfBytesToRead = 3;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateSetPrecisionResistorsFrame(decade, resistor));
			CheckCofirmation();
		}

		internal void SetPowerResistors(PowerResistors resistor)
		{
			m_NumberOfBytesToRead = 3;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateSetPowerResistorsFrame(resistor));
			CheckCofirmation();
		}

		internal void ClearCrcFlagInMemory()
		{
			m_NumberOfBytesToRead = 3;
			CommunicateWithCRCConfirmation(base.FrameBuilder.CreateClearCrcFlagInMemoryFrame());
			CheckCofirmation();
		}

		/// <summary>
		/// Makes one inner attempt per port attempt. NoResponseException and
		/// AnswerIncorrectException are not caught here and end the call at once.
		/// </summary>
		private void CommunicateWithCRCConfirmation(byte[] initalFrame)
		{
			// Restarts the port after a port failure and tries again, up to RepairPortsAttempts
			// times. If every attempt fails, the last port exception is thrown.
			for (int i = 0; i < RepairPortsAttempts; i++)
			{
				try
				{
					CommunicateWithCRCConfirmation(initalFrame, 1);
				}
				catch (PortClosedException) when (i < RepairPortsAttempts - 1)
				{
					base.SerialPort.RestartPort();
					continue;
				}
				catch (PortOperationException) when (i < RepairPortsAttempts - 1)
				{
					base.SerialPort.RestartPort();
					continue;
				}
				// Reached only when the exchange returned normally, which ends the retries.
				break;
			}
		}

		/// <summary>
		/// Loops until a reply passes the CRC check or communicationAttempts runs out. An empty or
		/// bad reply throws only on the last attempt, so with one attempt the first failure throws.
		/// Write or Read failures throw PortOperationException at once, for the caller to retry.
		/// </summary>
		private void CommunicateWithCRCConfirmation(byte[] initialFrame, int communicationAttempts)
		{
			if (initialFrame is null)
			{
				throw new ArgumentNullException();
			}
			base.SerialPort.SetOutputBuffer(initialFrame);
			bool crcCorrect = false;
			int attemptsLeft = communicationAttempts;
			while (!crcCorrect && attemptsLeft > 0)
			{
				attemptsLeft--;
				if (!base.SerialPort.Write(initialFrame.Length))
				{
					throw new PortOperationException();
				}
				if (!base.SerialPort.Read(m_NumberOfBytesToRead))
				{
					throw new PortOperationException();
				}
				// An empty reply counts as no response. Otherwise the CRC is checked over every
				// byte except the last two, which carry it.
				if (base.SerialPort.BytesRead <= 0)
				{
					if (attemptsLeft == 0)
					{
						throw new NoResponseException(base.Device);
					}
				}
				else if (!Security.StandardCrcHelper.DataCorrect(base.SerialPort.GetInputBuffer(), base.SerialPort.BytesRead - 2))
				{
					if (attemptsLeft == 0)
					{
						throw new AnswerIncorrectException(base.Device);
					}
				}
				else
				{
					crcCorrect = true;
				}
			}
		}

		private void CheckCofirmation()
		{
			if (base.SerialPort.InputBufferBytes[0] != Constans.SIGNAL_ACK)
			{
				throw new AnswerIncorrectException(base.Device);
			}
		}

		private ushort ReceiveUInt16()
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			// Copies the 4-byte reply (two data bytes, two CRC bytes) and decodes the first two as
			// a little-endian ushort.
			binaryWriter.Write(base.SerialPort.GetInputBuffer(), 0, 4);
			memoryStream.Position = 0L;

			return binaryReader.ReadUInt16();
		}
	}
}
