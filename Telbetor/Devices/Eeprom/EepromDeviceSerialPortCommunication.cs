using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Serial exchange of devices whose parameters live in an EEPROM: every frame ends in a CRC,
    /// every answer is CRC-checked, and memory is read and written one 16-bit word per frame.
    /// A frame length here is the whole answer: FrameReceiveAdditionalsBytes of header, the content
    /// and the CRC.
    /// </summary>
    public abstract class EepromDeviceSerialPortCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
        where TFrameBuilder : EepromDeviceFrameBuilder, new()
    {
        protected const byte SignalAck = 0x06;
        protected const byte SignalNAck = 0x15;
        protected const byte EnterBootModeAck = 0x07;

        /// <summary>
        /// Bytes of memory carried by one read or write frame.
        /// </summary>
        private const int s_EepromWordSize = 2;

        #region Properties

        public abstract uint EepromSize { get; }

        public virtual ushort SerialNumberAddress => 0;

        public virtual MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        /// <summary>
        /// Length argument of the exchange that reads one word of memory.
        /// </summary>
        public virtual int ReadEepromFrameLength => GetFrameReceiveLength(s_EepromWordSize);

        protected virtual int CommunicationAttempts => 3;

        protected virtual int RepairPortsAttempts => 3;

        protected virtual uint ReadTotalTimeoutConstant => 1000;

        protected virtual uint WriteEepromTotalTimeoutConstant => ReadTotalTimeoutConstant;

        /// <summary>
        /// Header bytes that precede the content of an answer.
        /// </summary>
        protected virtual int FrameReceiveAdditionalsBytes => 0;

        protected int CrcLength => 2;

        /// <summary>
        /// Bytes an answer carries before its header; the CRC covers what follows them.
        /// </summary>
        protected int ContentOffset { get; set; }

        /// <summary>
        /// Length of an answer that holds only a confirmation byte.
        /// </summary>
        protected virtual int FrameSimpleReceiveLength => GetFrameReceiveLength(1);

        protected virtual int ObtaintDeviceNameReceiveLength => 18;

        protected virtual int ObtaintDeviceNameIndexOfByteStart => 0;

        /// <summary>
        /// Position of the order byte in a sent frame.
        /// </summary>
        protected virtual ushort OrderPositionInFrame => 0;

        /// <summary>
        /// The answer without ContentOffset and header bytes; it runs to the end of the input
        /// buffer, so the CRC and unused buffer bytes follow the content.
        /// </summary>
        protected virtual byte[] GetReceivedFrame
        {
            get
            {
                var inputBuffer = SerialPort.GetInputBuffer();
                var receivedFrame = new byte[inputBuffer.Length - ContentOffset - FrameReceiveAdditionalsBytes];
                Array.Copy(inputBuffer, ContentOffset + FrameReceiveAdditionalsBytes, receivedFrame, 0, receivedFrame.Length);
                return receivedFrame;
            }
        }

        #endregion

        #region Frames

        /// <summary>
        /// Whole answer length for a content of the given size.
        /// </summary>
        protected virtual int GetFrameReceiveLength(int contentFrameSize)
        {
            return FrameReceiveAdditionalsBytes + contentFrameSize + CrcLength;
        }

        protected byte[] GetReceivedFrameWithLength(int length)
        {
            return GetReceivedFrame.Take(length).ToArray();
        }

        protected float ExtractReceivedSingle()
        {
            return ExtractReceivedSingle(1)[0];
        }

        /// <summary>
        /// Reads count floats from the start of the content, in the memory byte order.
        /// </summary>
        protected float[] ExtractReceivedSingle(int count)
        {
            var content = GetReceivedFrame;
            var result = new float[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = Conversion.BytesToSingle(content.Skip(4 * i).Take(4).ToArray(), MemoryValueRepresentation);
            }
            return result;
        }

        protected uint ExtractReceivedUint()
        {
            return Conversion.BytesToUInt(GetReceivedFrame.Take(4).ToArray(), MemoryValueRepresentation);
        }

        /// <summary>
        /// The first count bytes of the answer as received, header included.
        /// </summary>
        protected byte[] ExtractReceivedByte(int count)
        {
            return SerialPort.GetInputBuffer().Take(count).ToArray();
        }

        protected virtual void CheckConfirmation()
        {
            CheckConfirmation(SignalAck);
        }

        /// <summary>
        /// The first content byte must be the expected signal. A NAck means the device refused the
        /// order; anything else is reported with every received byte in hex.
        /// </summary>
        protected virtual void CheckConfirmation(byte acceptedSignal)
        {
            var answer = GetReceivedFrame[0];
            if (answer == acceptedSignal)
            {
                return;
            }

            if (answer == SignalNAck)
            {
                throw new CommandRefusedException(Device);
            }

            var received = string.Join(";", SerialPort.InputBufferBytes.Take(SerialPort.BytesRead).Select(x => string.Format("0x{0:x}", x)));
            throw new AnswerIncorrectException(Device, new AnswerIncorrectException(Device).Message + "(" + received + ")");
        }

        #endregion

        #region Communication

        /// <summary>
        /// Sends the frame and reads an answer of frameLength bytes whose last two bytes are the
        /// CRC of the rest. A short, silent or corrupted answer is retried CommunicationAttempts
        /// times; a port fault restarts the port, up to RepairPortsAttempts times.
        /// </summary>
        /// <exception cref="NoResponseException">The device did not answer.</exception>
        /// <exception cref="AnswerIncorrectException">The answer was short or its CRC wrong.</exception>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            Communicate(initialFrame, frameLength, true);
        }

        /// <summary>
        /// As the two-argument form, with the read timeout set to readTotalTimeoutConstant for this
        /// exchange only.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, int frameLength)
        {
            WithReadTotalTimeout(readTotalTimeoutConstant, () => CommunicateWithCrcConfirmation(initialFrame, frameLength));
        }

        /// <summary>
        /// As the two-argument form, with the read timeout set to readTotalTimeoutConstant for this
        /// exchange only.
        /// </summary>
        protected virtual void CommunicateWithoutCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, int frameLength)
        {
            WithReadTotalTimeout(readTotalTimeoutConstant, () => CommunicateWithoutCrcConfirmation(initialFrame, frameLength));
        }

        private void WithReadTotalTimeout(uint readTotalTimeoutConstant, System.Action exchange)
        {
            var timeouts = SerialPort.Timeouts;
            var previousReadTotalTimeoutConstant = timeouts.ReadTotalTimeoutConstant;
            timeouts.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.SetPortProperties();
            try
            {
                exchange();
            }
            finally
            {
                timeouts.ReadTotalTimeoutConstant = previousReadTotalTimeoutConstant;
                SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
                SerialPort.SetPortProperties();
            }
        }

        /// <summary>
        /// Sends the frame and reads an answer of frameLength bytes that carries no CRC; the caller
        /// checks its content.
        /// </summary>
        protected virtual void CommunicateWithoutCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            Communicate(initialFrame, frameLength, false);
        }

        /// <summary>
        /// Sends the frame and expects no answer.
        /// </summary>
        protected virtual void CommunicateWithoutReceive(byte[] initialFrame)
        {
            Communicate(initialFrame, 0, false);
        }

        private void Communicate(byte[] initialFrame, int frameLength, bool checkCrc)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }

            for (int repairPortsIndex = 0; ; repairPortsIndex++)
            {
                try
                {
                    SerialPort.SetOutputBuffer(initialFrame);
                    for (int attempt = 1; ; attempt++)
                    {
                        if (!SerialPort.Write(initialFrame.Length))
                        {
                            throw new PortOperationException();
                        }

                        if (frameLength == 0)
                        {
                            SerialPort.AddCommunicationAttemptsCounter();
                            return;
                        }

                        if (!SerialPort.Read(frameLength, 0))
                        {
                            throw new PortOperationException();
                        }

                        if (SerialPort.BytesRead == frameLength
                            && (!checkCrc || StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), ContentOffset, frameLength - ContentOffset - CrcLength)))
                        {
                            SerialPort.AddCommunicationAttemptsCounter();
                            return;
                        }

                        SerialPort.AddCommunicationAttemptsErrorCounter();
                        if (attempt >= CommunicationAttempts)
                        {
                            if (SerialPort.BytesRead == 0)
                            {
                                throw new NoResponseException(Device);
                            }

                            throw new AnswerIncorrectException(Device);
                        }
                    }
                }
                catch (Exception exception) when ((exception is PortClosedException || exception is PortOperationException)
                                                  && repairPortsIndex < RepairPortsAttempts - 1)
                {
                    SerialPort.RestartPort();
                }
            }
        }

        #endregion

        #region Device

        /// <summary>
        /// The memory blocks guarded by a CRC; none unless the device names them.
        /// </summary>
        public virtual Collection<CrcInfo> InitCrcInfo() => new Collection<CrcInfo>();

        /// <summary>
        /// The identification text of the device, taken from its content from
        /// ObtaintDeviceNameIndexOfByteStart to the CRC.
        /// </summary>
        public virtual string ObtainDeviceName()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart,
                SerialPort.BytesRead - FrameReceiveAdditionalsBytes - CrcLength - ObtaintDeviceNameIndexOfByteStart);
        }

        /// <summary>
        /// A page of the measurement memory; length is the page as the device sends it, its CRC
        /// included, so the record returned is length - 2 bytes (as the callers' containers take it).
        /// </summary>
        public byte[] ReadMeasureMemoryPage(byte bank, byte cell, int length)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadMeasureMemoryPageFrame(bank, cell), GetFrameReceiveLength(length - CrcLength));
            return GetReceivedFrameWithLength(length - CrcLength);
        }

        public byte GetLastBusyCellForBank(byte bank)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetLastBusyCellForBankFrame(bank), GetFrameReceiveLength(1));
            return GetReceivedFrame[0];
        }

        #endregion

        #region Memory

        /// <summary>
        /// Reads memory one word per frame; an odd length reads the word that holds the last byte.
        /// The whole range must lie inside the memory.
        /// </summary>
        public virtual byte[] ReadEeprom(ushort address, uint length)
        {
            if (address + length > EepromSize)
            {
                throw new ArgumentOutOfRangeException(nameof(address));
            }

            var result = new byte[length];
            for (uint offset = 0; offset < length; offset += s_EepromWordSize)
            {
                CommunicateWithCrcConfirmation(FrameBuilder.CreateReadEepromFrame((ushort)(address + offset)), ReadEepromFrameLength);
                Array.Copy(GetReceivedFrame, 0, result, offset, Math.Min(s_EepromWordSize, length - offset));
            }
            return result;
        }

        /// <summary>
        /// Writes the first length bytes of data one word per frame, each confirmed by the device.
        /// An odd length completes the last word with the byte stored after it.
        /// </summary>
        public virtual void WriteEeprom(ushort address, byte[] data, ushort length)
        {
            WriteEepromWords(address, data, length, WriteEepromTotalTimeoutConstant);
        }

        /// <summary>
        /// Writes all of data, waiting up to writeTotalTimeoutConstant for each confirmation.
        /// </summary>
        public virtual void WriteEeprom(ushort address, byte[] data, uint writeTotalTimeoutConstant)
        {
            WriteEepromWords(address, data, data.Length, writeTotalTimeoutConstant);
        }

        private void WriteEepromWords(ushort address, byte[] data, int length, uint totalTimeoutConstant)
        {
            if (address + length > EepromSize)
            {
                throw new ArgumentOutOfRangeException(nameof(address));
            }

            for (int offset = 0; offset < length; offset += s_EepromWordSize)
            {
                var word = new byte[s_EepromWordSize];
                Array.Copy(data, offset, word, 0, Math.Min(s_EepromWordSize, length - offset));
                if (length - offset == 1)
                {
                    word[1] = ReadEeprom((ushort)(address + offset + 1), 1)[0];
                }

                CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteEepromFrame((ushort)(address + offset), word), totalTimeoutConstant, FrameSimpleReceiveLength);
                CheckConfirmation();
            }
        }

        public virtual float ReadSingleFromEeprom(ushort memoryAddress) => Conversion.BytesToSingle(ReadEeprom(memoryAddress, 4), MemoryValueRepresentation);

        public virtual int ReadInt32FromEeprom(ushort memoryAddress) => Conversion.BytesToInt(ReadEeprom(memoryAddress, 4), MemoryValueRepresentation);

        public virtual uint ReadUInt32FromEeprom(ushort memoryAddress) => Conversion.BytesToUInt(ReadEeprom(memoryAddress, 4), MemoryValueRepresentation);

        public virtual short ReadInt16FromEeprom(ushort memoryAddress) => Conversion.BytesToShort(ReadEeprom(memoryAddress, 2), MemoryValueRepresentation);

        public virtual ushort ReadUInt16FromEeprom(ushort memoryAddress) => Conversion.BytesToUShort(ReadEeprom(memoryAddress, 2), MemoryValueRepresentation);

        public virtual byte ReadByteFromEeprom(ushort memoryAddress) => ReadEeprom(memoryAddress, 1)[0];

        public virtual void WriteSingleToEeprom(ushort memoryAddress, float memoryValue) => WriteEeprom(memoryAddress, Conversion.FloatToBytes(memoryValue, MemoryValueRepresentation), (ushort)4);

        public virtual void WriteInt32ToEeprom(ushort memoryAddress, int memoryValue) => WriteEeprom(memoryAddress, Conversion.IntToBytes(memoryValue, MemoryValueRepresentation), (ushort)4);

        public virtual void WriteUInt32ToEeprom(ushort memoryAddress, uint memoryValue) => WriteEeprom(memoryAddress, Conversion.UIntToBytes(memoryValue, MemoryValueRepresentation), (ushort)4);

        public virtual void WriteInt16ToEeprom(ushort memoryAddress, short memoryValue) => WriteEeprom(memoryAddress, Conversion.ShortToBytes(memoryValue, MemoryValueRepresentation), (ushort)2);

        public virtual void WriteUInt16ToEeprom(ushort memoryAddress, ushort memoryValue) => WriteEeprom(memoryAddress, Conversion.UShortToBytes(memoryValue, MemoryValueRepresentation), (ushort)2);

        public virtual void WriteByteToEeprom(ushort memoryAddress, byte memoryValue) => WriteEeprom(memoryAddress, new[] { memoryValue }, (ushort)1);

        #endregion
    }
}
