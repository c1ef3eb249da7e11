/*
 * Talks to an MRU10x-family device over a serial port: frames from the frame builder go out, and
 * replies arrive as two bytes per data byte, which ConvertFromPRP packs before CRC checks and
 * decoding. EEPROM writes go one two-byte word per frame and reads go in four-byte packets, with
 * the range shifted back when padding would pass the end of the 32 KB memory. Measurement methods
 * decode voltage and current either as raw integers or as floats with swapped 16-bit halves.
 * SetMeasureUI and GetMeasureUI split one measurement into a send and a later read, linked through
 * a static field.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public class MRU10xSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MRU10xFrameBuilder, new()
{
	/// <summary>
	/// Upper bound for every EEPROM range check below: an address plus its rounded-up length may
	/// reach 32768 but not pass it.
	/// </summary>
	internal static readonly ushort s_EEPROMSize = 32768; // 32768 (max 32K)

	/// <summary>
	/// This field is static, so all instances share it. 0xFF means no measurement is pending;
	/// SetMeasureUI stores the control byte, and GetMeasureUI reads it and resets it to 0xFF.
	/// </summary>
	private static byte m_LastControlUI = 0xFF;

    #region Свойства

    public override uint EepromSize => s_EEPROMSize;
	
	public override ushort SerialNumberAddress => 0x07FA;
	
	public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

    protected override int ObtaintDeviceNameReceiveLength => 36;
    #endregion

    #region Методы
    #region Вспомогательные

    public override Collection<CrcInfo> InitCrcInfo() =>
		new()
		{
			new CrcInfo(0x07A0, 0x07FC, 0x07FD)
		};

    /// <summary>
    /// The current timeouts are copied, shorter ones are applied for the identification exchange,
    /// and the copy is restored before the reply is decoded from the input buffer. The 36 received
    /// bytes pack into 18, and the first 14 of those are taken as ASCII text.
    /// </summary>
    public override string ObtainDeviceName()
    {
		CommunicationTimeouts timeoutsDefault = new CommunicationTimeouts();
		CommunicationTimeouts previousTimeouts = new CommunicationTimeouts();
		previousTimeouts.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
		previousTimeouts.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
		previousTimeouts.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
		previousTimeouts.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
		previousTimeouts.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;
		timeoutsDefault.ReadIntervalTimeout = 0;
		timeoutsDefault.ReadTotalTimeoutConstant = 100;
		timeoutsDefault.ReadTotalTimeoutMultiplier = 6;
		timeoutsDefault.WriteTotalTimeoutConstant = 100;
		timeoutsDefault.WriteTotalTimeoutMultiplier = 10;
		SerialPort.SetTimeouts(timeoutsDefault, SerialPort.Delays);
        SerialPort.SetPortProperties();
        CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
        SerialPort.SetTimeouts(previousTimeouts, SerialPort.Delays);
        SerialPort.SetPortProperties();
        return Encoding.ASCII.GetString(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, ObtaintDeviceNameReceiveLength / 2 - 4);
    }

    public override void WriteEeprom(ushort address, byte[] data, ushort length)
    {
        uint eepromLength = EepromSize;
        ushort cutNeededLettersFromLeft = 0;
        // The device is written one two-byte word per frame, so count rounds length up to even;
        // for example, 5 becomes 6.
        ushort count = (ushort)(length % 2 == 0 ? length : 2 * (length / 2 + 1));
        // When the data fits but the rounded count would run past the end, the start moves back by
        // the pad byte. For address 32767 and length 1, count is 2, writing starts at 32766, and
        // the byte is placed at index 1.
        if (address + length <= eepromLength && address + count > eepromLength)
        {
            cutNeededLettersFromLeft = (ushort)(count - length);
            address -= cutNeededLettersFromLeft;
        }

        if (address + count <= eepromLength)
        {
            byte[] achBuffer;
            byte[] achSubBuffer = new byte[2];
            ushort sent = 0;
            // For odd lengths the existing bytes are read first, so the extra byte in the padded
            // word is written back unchanged.
            if (length % 2 > 0)
            {
                achBuffer = ReadEeprom(address, count);
                if (cutNeededLettersFromLeft > 0)
                {
                    Array.Copy(data, 0, achBuffer, 1, data.Length);
                }
                else
                {
                    Array.Copy(data, 0, achBuffer, 0, data.Length);
                }
            }
            else
            {
                achBuffer = data;
            }

            while (sent < count)
            {
                Array.Copy(achBuffer, sent, achSubBuffer, 0, 2);
                CommunicateWithoutCrcConfirmation(FrameBuilder.CreateWriteEepromFrame((ushort)(address + sent), achSubBuffer), 2);
                sent += 2;
            }
        }
        else
        {
            throw new ArgumentOutOfRangeException(nameof(address));
        }
    }

    public override byte[] ReadEeprom(ushort address, uint length)
    {
        uint eepromLength = EepromSize;
        ushort received = 0;
        ushort cutNeededLettersFromLeft = 0;
        // Reads go in four-byte packets, so countPacket rounds length up to a multiple of four;
        // for example, 6 becomes 8.
        uint countPacket = length % 4u == 0u ? length : 4 * (length / 4 + 1);
        byte[] result = new byte[length];
        // Near the end of memory the start moves back by the padding and the first packet's
        // leading bytes are dropped. Address 32762 with length 6 gives countPacket 8 and a start
        // of 32760; bytes 2 and 3 of the first packet fill result[0..1] and the second packet
        // fills result[2..5].
        if (address + length <= eepromLength && address + countPacket > eepromLength)
        {
            cutNeededLettersFromLeft = (ushort)(countPacket - length);
            address = (ushort)(address - cutNeededLettersFromLeft);
        }

        if (address + countPacket <= eepromLength)
        {
            while (received < countPacket)
            {
                 // Each request waits for 12 bytes plus FrameReceiveAdditionalsBytes, and the
                 // first four decoded bytes are the data.
                 CommunicateWithCrcConfirmation(FrameBuilder.CreateReadEepromFrame((ushort)(address + received)), 2 * (2 + 2 + 2));
                if (cutNeededLettersFromLeft > 0)
                {
                    if (received == 0)
                    {
                        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), cutNeededLettersFromLeft, result, 0, 4 - cutNeededLettersFromLeft);
                    }
                    else
                    {
                        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, result, received - cutNeededLettersFromLeft, 4);
                    }
                }
                else
                {
                    // Without a shift the last packet is trimmed to what remains, so length 5
                    // copies 4 bytes and then 1.
                    Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, result, received + cutNeededLettersFromLeft, Math.Min(length - received, 4));
                }

                received += 4;
            }
        }
        else
        {
            throw new ArgumentOutOfRangeException(nameof(address));
        }

        return result;
    }

    public override float ReadSingleFromEeprom(ushort memoryAddress)
    {
        byte[] data = ReadEeprom(memoryAddress, 4);
                
        return Conversion.BytesMspFloatToSingle(ConvertToMspFloat(data));
    }

    /// <summary>
    /// Swapping the halves twice restores the original order, so the same reordering prepares the
    /// bytes for writing.
    /// </summary>
    public override void WriteSingleToEeprom(ushort memoryAddress, float memoryValue) => WriteEeprom(memoryAddress, ConvertToMspFloat(Conversion.SingleToByteMspFloat(memoryValue)), 4);

    /// <summary>
    /// Reversing all four bytes and then swapping each pair exchanges the two 16-bit halves, so [1,
    /// 2, 3, 4] becomes [3, 4, 1, 2]. The array is changed in place and returned, and it must hold
    /// at least four bytes.
    /// </summary>
    internal byte[] ConvertToMspFloat(byte[] data)
    {
        Array.Reverse(data, 0, 4);

        byte tempPower = data[0];
        data[0] = data[1];
        data[1] = tempPower;

        tempPower = data[2];
        data[2] = data[3];
        data[3] = tempPower;
        return data;
    }

    internal void SetRelays(byte relay) => CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetRelaysFrame(relay), 4);

    internal void SetProcessorPortLine(ProcessorPorts port, byte line, bool active) => CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetProcessorPortLine(port, line, active), 4);

    internal int ReadDigitalValue(byte measureChannel)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateReadDigitalValueFrame(measureChannel), 8);
        byte[] achMeasureData = new byte[8];
        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, achMeasureData, 0, 8);
        // The first two decoded bytes form a little-endian 16-bit code; for example, 0x34, 0x12
        // gives 4660.
        return achMeasureData[0] + (achMeasureData[1] << 8);  //Qкод
    }

    /// <summary>
    /// Sends the measurement command without waiting for a reply and records the control byte, so
    /// that GetMeasureUI can later choose the decoding.
    /// </summary>
    internal void SetMeasureUI(byte control)
    {
        //Старт измерения
        CommunicateWithoutReceive(FrameBuilder.CreateMeasureUIFrame(control));
        m_LastControlUI = control;
    }

    internal ResultMeasurementUI GetMeasureUI()
    {
        byte[] achMeasureData = new byte[9];
        ResultMeasurementUI result = new ResultMeasurementUI();

        // Calling this without a preceding SetMeasureUI, or again after a completed read, throws
        // here.
        if (m_LastControlUI == 0xFF)
        {
            throw new ArgumentOutOfRangeException("ControlUI");
        }

        Thread.Sleep(1500);

        //Получение ответа
        if (!SerialPort.Read(22, 0))
        {
            return result;
        }

        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, achMeasureData, 0, 9);

        try
        {
            // Status keeps the top four flag bits, bits 3-2 give ScopeU and bits 1-0 give ScopeI.
            // A status byte of 0xA6 gives Status 0xA0, OFL_U and OFL_I set, ScopeU 1 and ScopeI 2.
            result.Status = (byte)(achMeasureData[8] & 0xF0);
            result.OFL_U = Conversion.BitTest(achMeasureData[8], 7);
            result.PAT_U = Conversion.BitTest(achMeasureData[8], 6);
            result.OFL_I = Conversion.BitTest(achMeasureData[8], 5);
            result.PAT_I = Conversion.BitTest(achMeasureData[8], 4);
            result.ScopeU = (byte)((achMeasureData[8] >> 2) & 0x03);
            result.ScopeI = (byte)(achMeasureData[8] & 0x03);
            // Control bit 2 or 7 selects raw integer readings. Otherwise each value is a float
            // with its two 16-bit halves swapped, the same order ConvertToMspFloat produces.
            result.BitMeasure = Conversion.BitTest(m_LastControlUI, 2) | Conversion.BitTest(m_LastControlUI, 7);

            if (result.BitMeasure)
            {
                byte[] byteMeasure = new byte[4] { achMeasureData[0], achMeasureData[1], achMeasureData[2], achMeasureData[3] };
                byte[] byteMeasure2 = new byte[4] { achMeasureData[4], achMeasureData[5], achMeasureData[6], achMeasureData[7] };
                result.Ubit = BitConverter.ToInt32(byteMeasure, 0);
                result.Ibit = BitConverter.ToInt32(byteMeasure2, 0);
            }
            else
            {
                byte[] byteMeasure = new byte[4] { achMeasureData[2], achMeasureData[3], achMeasureData[0], achMeasureData[1] };
                byte[] byteMeasure2 = new byte[4] { achMeasureData[6], achMeasureData[7], achMeasureData[4], achMeasureData[5] };
                result.UmV = Conversion.BytesMspFloatToSingle(byteMeasure);
                result.ImA = Conversion.BytesMspFloatToSingle(byteMeasure2);
            }
        }
        finally
        {
            // The pending control byte is cleared even if decoding throws.
            m_LastControlUI = 0xFF;
        }

        return result;
    }

    /// <summary>
    /// Uses the same decoding as GetMeasureUI but does it in one call: it sends, waits 300 ms and
    /// reads. It throws PortOperationException instead of returning a default result when the read
    /// fails, and it uses the control argument rather than the static field.
    /// </summary>
    internal ResultMeasurementUI MeasureUI(byte control)
    {
        byte[] achMeasureData = new byte[9];
        ResultMeasurementUI result = new ResultMeasurementUI();

        //Отправка сообщения
        CommunicateWithoutReceive(FrameBuilder.CreateMeasureUIFrame(control));

        Thread.Sleep(300);

        //Получение ответа
        if (!SerialPort.Read(22, 0))
        {
            throw new PortOperationException();
        }

        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, achMeasureData, 0, 9);

        result.Status = (byte)(achMeasureData[8] & 0xF0);
        result.OFL_U = Conversion.BitTest(achMeasureData[8], 7);
        result.PAT_U = Conversion.BitTest(achMeasureData[8], 6);
        result.OFL_I = Conversion.BitTest(achMeasureData[8], 5);
        result.PAT_I = Conversion.BitTest(achMeasureData[8], 4);
        result.ScopeU = (byte)((achMeasureData[8] >> 2) & 0x03);
        result.ScopeI = (byte)(achMeasureData[8] & 0x03);
        result.BitMeasure = Conversion.BitTest(control, 2) | Conversion.BitTest(control, 7);
        
        if (result.BitMeasure)
        {
            byte[] byteMeasure = new byte[4] { achMeasureData[0], achMeasureData[1], achMeasureData[2], achMeasureData[3] };
            byte[] byteMeasure2 = new byte[4] { achMeasureData[4], achMeasureData[5], achMeasureData[6], achMeasureData[7] };
            result.Ubit = BitConverter.ToInt32(byteMeasure, 0);
            result.Ibit = BitConverter.ToInt32(byteMeasure2, 0);
        }
        else
        {
            byte[] byteMeasure = new byte[4] { achMeasureData[2], achMeasureData[3], achMeasureData[0], achMeasureData[1] };
            byte[] byteMeasure2 = new byte[4] { achMeasureData[6], achMeasureData[7], achMeasureData[4], achMeasureData[5] };
            result.UmV = Conversion.BytesMspFloatToSingle(byteMeasure);
            result.ImA = Conversion.BytesMspFloatToSingle(byteMeasure2);
        }

        return result;
    }

    internal int MeasureUac(byte control)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureUacFrame(control), 8);
        byte[] achMeasureData = new byte[8];
        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, achMeasureData, 0, 8);

        return achMeasureData[0] + (achMeasureData[1] << 8);  //Qкод      
    }

    internal void TimeMeasurement(out int time)
    {
        time = 0;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateTimeMeasurementFrame(), 8);
        byte[] achMeasureData = new byte[8];
        Array.Copy(ConvertFromPRP(SerialPort.GetInputBuffer()), 0, achMeasureData, 0, 8);
        time = achMeasureData[0] + (achMeasureData[1] << 8);      
    }
    #endregion

    #region Категория
    /// <summary>
    /// Up to CommunicationAttempts tries share one output buffer. A reply with a bad CRC or no
    /// bytes is retried, and only the last attempt throws AnswerIncorrectException or
    /// NoResponseException; a failed port write or read throws at once. With CommunicationAttempts
    /// of zero or less, nothing is sent and the method returns.
    /// </summary>
    protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, int frameLength)
    {
        if (initialFrame != null)
        {
            SerialPort.SetOutputBuffer(initialFrame);
            int remaines = CommunicationAttempts;
            while (remaines > 0)
            {
                remaines--;
                if (SerialPort.Write(initialFrame.Length))
				{
		            if (SerialPort.Read((frameLength + FrameReceiveAdditionalsBytes), 0))
					{
						if (SerialPort.BytesRead > 0)
						{
							// The CRC check runs on the decoded bytes, with a length of half the
							// requested count minus two.
							if (!StandardCrcHelper.DataCorrect(ConvertFromPRP(SerialPort.GetInputBuffer()), (frameLength + FrameReceiveAdditionalsBytes)/2 - 2))
							{
								if (remaines == 0)
								{
									throw new AnswerIncorrectException(Device);
								}
							}
							else
							{
								return;
							}
						}
						else if (remaines == 0)
						{
							throw new NoResponseException(Device);
						}
					}
					else
					{
						throw new PortOperationException();
					}
				}
				else
				{
					throw new PortOperationException();
				}
            }
        }
        else
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }
    }

    /// <summary>
    /// The first decoded byte is compared with SignalAck, which ends the call, and with SignalNAck,
    /// which throws at once. Any other byte, or an empty reply, is retried until the attempts run
    /// out.
    /// </summary>
    protected override void CommunicateWithoutCrcConfirmation(byte[] initialFrame, int frameLength)
    {
        if (initialFrame != null)
        {
            SerialPort.SetOutputBuffer(initialFrame);
            int remaines = CommunicationAttempts;
            while (remaines > 0)
            {
                remaines--;
                if (SerialPort.Write(initialFrame.Length))
				{
		            if (SerialPort.Read((frameLength + FrameReceiveAdditionalsBytes), 0))
					{
						if (SerialPort.BytesRead > 0)
						{
							if (ConvertFromPRP(SerialPort.GetInputBuffer())[0] == SignalAck)
							{
								return;
							}
							
							if (ConvertFromPRP(SerialPort.GetInputBuffer())[0] == SignalNAck)
							{
								throw new AnswerIncorrectException(Device);
							}
							
							if (remaines == 0)
							{
								throw new AnswerIncorrectException(Device);
							}
						}
						else if (remaines == 0)
						{
							throw new NoResponseException(Device);
						}
					}
					else
					{
						throw new PortOperationException();
					}
				}
				else
				{
					throw new PortOperationException();
				}
            }

			// Reached only when CommunicationAttempts is zero or less, because the last attempt
			// always returns or throws inside the loop.
			throw new NoResponseException(Device);
        }
        else
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }
    }

    /// <summary>
    /// Every two received bytes become one: the first supplies the high nibble and the low four
    /// bits of the second supply the low nibble, so 0x33, 0x41 gives 0x31.
    /// </summary>
    private byte[] ConvertFromPRP(byte[] frame)
    {
        List<byte> result = [];
        while (result.Count * 2 < frame.Length)
        {
            result.Add((byte)((frame[result.Count * 2] << 4) | (frame[result.Count * 2 + 1] & 0x0F)));
        }
        return result.ToArray();
    }
    #endregion
    #endregion
}
