/*
 * Talks to one family of IBProtocol devices over a serial port. Each public operation asks the
 * frame builder for a request frame and sends it through CommunicateWithCrcConfirmation. It then
 * takes the reply payload through GetReceivedFrame or FrameRootReceived, or checks an
 * acknowledgement with CheckConfirmation. Sending is layered: the timeout overloads set the read
 * timeout and write delay and restart the port once on no response or a port error. The
 * two-argument overload reads each reply in two parts, checks signature, length and CRC, and
 * rewrites the frame up to CommunicationAttempts times within up to RepairPortsAttempts port
 * restarts. The reply stays in the port's input buffer, so payload properties must be read after
 * their own request and before the next one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.ElvaLix.Containers;

public class ElvaLixSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : ElvaLixFrameBuilder, new()
{
    public override uint EepromSize
    {
        get { return 32768; }
    }

    public override int ReadEepromFrameLength
    {
        get { return 2; }
    }

    public override ushort SerialNumberAddress
    {
        get { return 0x01E4; }
    }

    /// <summary>
    /// Multi-byte EEPROM values are stored least significant byte first.
    /// </summary>
    public override MemoryValueRepresentation MemoryValueRepresentation
    {
        get { return MemoryValueRepresentation.LsbToMsb; }
    }

    /// <summary>
    /// Read timeout constant for the three firmware-upgrade requests, used instead of
    /// ReadTotalTimeoutConstant; virtual so a derived device can change it.
    /// </summary>
    protected virtual uint UpgradeReadTotalTimeout
    {
        get { return 2500; }
    }

    /// <summary>
    /// Bytes of a reply that are not payload: the protocol overhead plus one. GetReceivedFrame
    /// subtracts it from the buffer length and ObtainDeviceName from BytesRead to size the payload.
    /// </summary>
    protected override int FrameReceiveAdditionalsBytes
    {
        get { return FrameBuilder.IBProtocolDataOverhead + 1; }
    }

    /// <summary>
    /// Offset of the first payload byte in a reply. GetReceivedFrame copies from here, and
    /// FrameRootReceived subtracts it along with the CRC.
    /// </summary>
    protected int FrameReceiveAdditionalsBytesBeforeCommand
    {
        get { return 7; }
    }

    /// <summary>
    /// Size of the CRC at the end of each reply. It is left out of the data length given to
    /// StandardCrcHelper.DataCorrect and out of FrameRootReceived.
    /// </summary>
    protected int CrcLength
    {
        get { return 2; }
    }

    /// <summary>
    /// Minimal content length passed for requests whose reply is only a confirmation, checked
    /// before CheckConfirmation runs.
    /// </summary>
    protected override int FrameSimpleReceiveLength
    {
        get { return 2; }
    }

    /// <summary>
    /// Длина ответа на запрос в байтах
    /// </summary>
    protected override int ObtaintDeviceNameReceiveLength
    {
        // Used as the minimal content length in ObtainDeviceName. CheckBootloaderMode and
        // ObtainDeviceType index into the returned name up to position 20.
        get { return 23; }
    }

    /// <summary>
    /// Write delay handed to the port as CommunicationDelays by ObtainDeviceName and by the
    /// three-argument send overload.
    /// </summary>
    protected virtual int DelayMsBeforeSerialPortWrite
    {
        get { return 20; }
    }

    public static byte MaxDescriptionsSize
    {
        // Used both as the length asked for in row and column description requests and as the cap
        // on characters that GetStringFromBytes keeps.
        get { return 64; }
    }

    /// <summary>
    /// Payload without the leading header bytes and the trailing CRC, taken as the first part of
    /// GetReceivedFrame, so each read validates the reply again.
    /// </summary>
    protected virtual byte[] FrameRootReceived
    {
        get
        {
            // For example, 20 bytes read give 20 − 7 − 2 = 11 bytes; a reply of 9 bytes or fewer
            // gives an empty array.
            var receivedFrameLength = SerialPort.BytesRead - FrameReceiveAdditionalsBytesBeforeCommand - CrcLength;
            
            if (receivedFrameLength > 0)
            {
                var result = new byte[receivedFrameLength];
                Array.Copy(GetReceivedFrame, result, result.Length);
                return result;
            }

            return new byte[0];
        }
    }

    /// <summary>
    /// Validates the reply in the input buffer before copying its payload; any mismatch throws
    /// AnswerIncorrectException with a detail message.
    /// </summary>
    protected override byte[] GetReceivedFrame
    {
        get
        {
            // Bytes 0 and 1 form the signature low byte first; for example 0x34, 0x12 give 0x1234.
            var packageSignature = SerialPort.InputBufferBytes[0] + (SerialPort.InputBufferBytes[1] << 8);
            var signature = FrameBuilder.IBProtocolSignature;

            if (packageSignature != signature)
            {
                var message = "IBProtocol signature error. Expected: 0x" + signature.ToString("X2") +
                              ", received: 0x" + packageSignature.ToString("X2");

                throw new AnswerIncorrectException(Device, message);
            }

            // The declared length at bytes 2–3 is also low byte first and covers the whole packet,
            // so it must equal the byte count the port read.
            var packageLength = SerialPort.InputBufferBytes[2] + (SerialPort.InputBufferBytes[3] << 8);

            if (packageLength != SerialPort.BytesRead)
            {
                var message = "Received: " + SerialPort.BytesRead + " bytes. Declared: " + packageLength + " bytes";
                throw new AnswerIncorrectException(Device, message);
            }

            // The byte at the user-data position must echo the order type of the frame the builder
            // made last, so a reply to another command is rejected.
            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolUserDataPosition] != FrameBuilder.OrderType)
            {
                var message = "Incorrect order received. Sent'" + FrameBuilder.OrderType + "'Received'" +
                              SerialPort.InputBufferBytes[FrameBuilder.IBProtocolUserDataPosition] + "'";

                throw new AnswerIncorrectException(Device, message);
            }

            // In a reply the addresses are swapped: its sender must be the node the request went
            // to, and its receiver must be this node.
            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition] !=
                FrameBuilder.IBProtocolTransactionReceiverAddress)
            {
                var message = "Wrong device address in incoming IBProtocol packet. Expected: " +
                              FrameBuilder.IBProtocolTransactionReceiverAddress +
                              ", was: " + SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition];

                throw new AnswerIncorrectException(Device, message);
            }

            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition] !=
                FrameBuilder.IBProtocolTransactionSenderAddress)
            {
                var message = "IBProtocol packet is not intended for the current node. Expected: " +
                              FrameBuilder.IBProtocolTransactionSenderAddress + ", was: " +
                              SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition];

                throw new AnswerIncorrectException(Device, message);
            }

            // The copy skips FrameReceiveAdditionalsBytesBeforeCommand bytes; its length is the
            // buffer length minus FrameReceiveAdditionalsBytes.
            var receivedFrame = new byte[SerialPort.GetInputBuffer().Length - FrameReceiveAdditionalsBytes];
            Array.Copy(SerialPort.GetInputBuffer(), FrameReceiveAdditionalsBytesBeforeCommand, receivedFrame, 0,
                receivedFrame.Length);

            return receivedFrame;
        }
    }

    /// <summary>
    /// Проверка устройства на наличие ошибок
    /// </summary>
    /// <exception cref="AnswerIncorrectException"></exception>
    public virtual void IsErrors(MeasurementsContainer measurementResults)
    {
        //Если ошибок нет
        if (!measurementResults.ErrorsCount.HasValue)
            return;
        
        // Reached whenever ErrorsCount has a value, zero included; the error texts are joined one
        // per line into the exception message.
        string loggingMessage = String.Join(Environment.NewLine, measurementResults.ErrorsText);

        // The adjustment-mode flag only changes the message prefix; both branches throw
        // AnswerIncorrectException.
        if (measurementResults.IsErrorAdjustmentMode)
            throw new AnswerIncorrectException(Device, "Device is not in Adjustment Mode. " + loggingMessage);

        throw new AnswerIncorrectException(Device, "Errors occurred on the device. " + loggingMessage);
    }

    /// <summary>
    /// Same request as SetEvent but with a caller-chosen read timeout; the reply must carry at
    /// least FrameSimpleReceiveLength content bytes and then pass CheckConfirmation.
    /// </summary>
    public void SetEventAdjustment(EventContainer eventContainer, uint readTotalTimeoutConstant)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetEventFrame(eventContainer.GetFrame),
            readTotalTimeoutConstant, FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    /// <summary>
    /// Uses the two-argument send, so the port keeps its current timeouts and write delay.
    /// </summary>
    public void SetEvent(EventContainer eventContainer)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetEventFrame(eventContainer.GetFrame),
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    public MeasurementsContainer GetMeasurements()
    {
        // A minimal length of 0 accepts a reply of any content length; MeasurementsContainer
        // parses the payload without header and CRC.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetMeasurementsFrame(), ReadTotalTimeoutConstant, 0);
        return new MeasurementsContainer(FrameRootReceived);
    }

    /// <summary>
    /// Decodes a zero-terminated ASCII string of at most MaxDescriptionsSize bytes; null or empty
    /// input gives an empty string. For example, 'A','B',0,'C' gives "AB", and 80 nonzero bytes
    /// give the first 64 characters.
    /// </summary>
    public static string GetStringFromBytes(byte[] data)
    {
        if (data == null || data.Length == 0)
            return string.Empty;

        int maxLength = Math.Min(MaxDescriptionsSize, data.Length);
        int actualLength = 0;

        for (int i = 0; i < maxLength; i++)
        {
            if (data[i] == 0)
                break;
            actualLength++;
        }

        return System.Text.Encoding.ASCII.GetString(data, 0, actualLength);
    }

    public string GetRowDescription(uint rowNumber)
    {
        // The reply payload, up to MaxDescriptionsSize bytes, is turned into text by
        // GetStringFromBytes; GetColumnHeader below works the same way for a column.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetRowDescriptionFrame(rowNumber, MaxDescriptionsSize),
            ReadTotalTimeoutConstant, 0);

        return GetStringFromBytes(FrameRootReceived);
    }

    public string GetColumnHeader(uint columnNumber)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetColumnHeaderFrame(columnNumber, MaxDescriptionsSize),
            ReadTotalTimeoutConstant, 0);

        return GetStringFromBytes(FrameRootReceived);
    }

    /// <summary>
    /// Reads columnCount columns, numbered from 1, of arrayLength values each. Every column is
    /// fetched in chunks of at most arrayBufferSize bytes, rounded down to whole values. A zero
    /// count returns an empty list; a buffer smaller than one value throws ArgumentException.
    /// </summary>
    public List<object[]> GetArrayMeasurements(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize,
        byte columnCount)
    {
        // Byte size of one value of idVarType; looked up before the zero-count checks.
        int size = IdVarSizeDecoder.KeyValuePairs[idVarType];

        if (columnCount == 0 || arrayLength == 0 || arrayBufferSize == 0)
            return new List<Object[]>();

        if (arrayBufferSize < size)
        {
            throw new ArgumentException(Device.Name +
                                        $" argument {nameof(arrayBufferSize)} cannot be lower than idVarSize");
        }

        int offset;
        byte[] allBytes = null;

        var arrayLengthBytes = size * arrayLength;
        // Whole values per request; the arrayBufferSize check keeps it at least 1. For example,
        // FLOAT (4 bytes) with a buffer of 18 gives 4 values, so chunkBytesCount is 16.
        var chunkObjectsCount = arrayBufferSize / size;

        var chunkBytesCount = chunkObjectsCount * size;

        var columnArray = new Object[arrayLength];

        var columns = new List<Object[]>();

        for (ushort column = 1; column <= columnCount; column++)
        {
            int starting = 0;

            // Trace for 10 FLOAT values with 16-byte chunks: remaining bytes go 40, 24, 8, −8, and
            // the requests are (offset 0, 16 bytes), (4, 16), (8, 8).
            while (arrayLengthBytes > 0)
            {
                var chunkBytesCountForObject = Math.Min(arrayLengthBytes, chunkBytesCount);
                arrayLengthBytes -= chunkBytesCount;

                // The offset counts values, not bytes (starting × chunkObjectsCount), and is cast
                // to ushort for the frame.
                offset = starting * chunkBytesCount / size;

                CommunicateWithCrcConfirmation(
                    FrameBuilder.CreateGetArrayMeasurementsFrame(startAddress: (ushort)offset,
                        size: (ushort)chunkBytesCountForObject,
                        columnNumber: (byte)column),
                    ReadTotalTimeoutConstant, 0);

                // Appends each chunk's payload; the first chunk is taken as it is.
                allBytes = allBytes == null
                    ? FrameRootReceived //first Frame
                    : allBytes.Concat(FrameRootReceived).ToArray(); //other

                starting++;
            }

            // BinaryReader reads little-endian; if fewer bytes arrived than arrayLength values
            // need, it throws EndOfStreamException.
            var msin = new MemoryStream();
            var br = new BinaryReader(msin);
            var bw = new BinaryWriter(msin);

            bw.Write(allBytes);
            msin.Position = 0;

            for (int i = 0; i < arrayLength; i++)
            {
                // A type outside these cases leaves its elements null.
                switch (idVarType)
                {
                    case IdVarEnum.ID_VAR_FLOAT:
                        columnArray[i] = br.ReadSingle();
                        break;
                    case IdVarEnum.ID_VAR_INT16:
                        columnArray[i] = br.ReadInt16();
                        break;
                    case IdVarEnum.ID_VAR_UINT16:
                        columnArray[i] = br.ReadUInt16();
                        break;
                    case IdVarEnum.ID_VAR_INT8:
                        columnArray[i] = br.ReadSByte();
                        break;
                    case IdVarEnum.ID_VAR_UINT8:
                        columnArray[i] = br.ReadByte();
                        break;
                    case IdVarEnum.ID_VAR_UINT32:
                        columnArray[i] = br.ReadUInt32();
                        break;
                    case IdVarEnum.ID_VAR_IN32:
                        columnArray[i] = br.ReadInt32();
                        break;
                }
            }

            // A fresh array and reset counters keep each column separate. Without the reset of
            // arrayLengthBytes, the next column's while loop would not run.
            columns.Add(columnArray);
            columnArray = new Object[arrayLength];

            arrayLengthBytes = size * arrayLength;
            allBytes = null;
        }

        return columns;
    }

    /// <summary>
    /// Like GetArrayMeasurements but with 32-bit counts and another frame: each request carries a
    /// 1-based start index and a byte count.
    /// </summary>
    public List<Object[]> GetExtendedArrayMeasurements(IdVarEnum idVarType, uint arrayLength, uint arrayBufferSize,
        uint columnCount)
    {
        uint size = (uint)IdVarSizeDecoder.KeyValuePairs[idVarType];

        if (columnCount == 0 || arrayLength == 0 || arrayBufferSize == 0)
            return new List<Object[]>();

        if (arrayBufferSize < size)
        {
            throw new ArgumentException(Device.Name +
                                        $" argument {nameof(arrayBufferSize)} cannot be lower than idVarSize");
        }

        byte[] allBytes = null;

        var columnArray = new Object[arrayLength];

        var columns = new List<Object[]>();

        for (ushort column = 1; column <= columnCount; column++)
        {
            // The arrayBufferSize check above keeps this at least 1, so the index loop always
            // advances.
            var chunkObjectsCountForMeasure = arrayBufferSize / size;
            int start = 1;
            var objectIndexLeft = arrayLength;
            uint byteLeft;
            
            // Trace for 10 FLOAT values and 4 values per request: i = 1, 5, 9 with 16, 16 and 8
            // bytes, since the last request has 10 − 9 + 1 = 2 values left.
            for (uint i = (uint)start;
                 i <= objectIndexLeft;
                 i += chunkObjectsCountForMeasure)
            {
                byteLeft = Math.Min(chunkObjectsCountForMeasure, objectIndexLeft - i + 1) * size;
                //+1 because start = 1

                CommunicateWithCrcConfirmation(
                    FrameBuilder.CreateGetExtendedArrayMeasurementsFrame(i, byteLeft,
                        column),
                    ReadTotalTimeoutConstant, 0);
                allBytes = allBytes == null
                    ? FrameRootReceived // first time when allBytes = null
                    : allBytes.Concat(FrameRootReceived).ToArray(); //concat
            }

            var msin = new MemoryStream();
            var br = new BinaryReader(msin);
            var bw = new BinaryWriter(msin);

            bw.Write(allBytes);
            msin.Position = 0;

            for (int i = 0; i < arrayLength; i++)
            {
                switch (idVarType)
                {
                    case IdVarEnum.ID_VAR_FLOAT:
                        columnArray[i] = br.ReadSingle();
                        break;
                    case IdVarEnum.ID_VAR_INT16:
                        columnArray[i] = br.ReadInt16();
                        break;
                    case IdVarEnum.ID_VAR_UINT16:
                        columnArray[i] = br.ReadUInt16();
                        break;
                    case IdVarEnum.ID_VAR_INT8:
                        columnArray[i] = br.ReadSByte();
                        break;
                    case IdVarEnum.ID_VAR_UINT8:
                        columnArray[i] = br.ReadByte();
                        break;
                    case IdVarEnum.ID_VAR_UINT32:
                        columnArray[i] = br.ReadUInt32();
                        break;
                    case IdVarEnum.ID_VAR_IN32:
                        columnArray[i] = br.ReadInt32();
                        break;
                }
            }

            columns.Add(columnArray);
            columnArray = new Object[arrayLength];

            // Reset so the next column starts a fresh byte sequence; the loop index recomputes its
            // own chunk counts.
            allBytes = null;
        }

        return columns;
    }

    /// <summary>
    /// Acknowledged command with the default read timeout; CheckConfirmation throws if the device
    /// does not confirm.
    /// </summary>
    public void ClearAll()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateClearAllFrame(), ReadTotalTimeoutConstant,
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    public override Collection<CrcInfo> InitCrcInfo()
    {
        return new Collection<CrcInfo>
        {
            new CrcInfo(
                0, 509, 510)
        };
    }

    /// <summary>
    /// Uses the longer upgrade timeout and expects EnterBootModeAck instead of the default
    /// confirmation.
    /// </summary>
    public virtual void UpgradeEraseMemoryEnterCalibrationMode()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeEraseMemoryEnterCalibrationModeFrame(),
            UpgradeReadTotalTimeout, FrameSimpleReceiveLength);

        CheckConfirmation(EnterBootModeAck);
    }

    /// <summary>
    /// Sends one numbered page under the upgrade timeout; each page needs its own confirmation.
    /// </summary>
    public virtual void UpgradeSendPage(ushort pageNumber, byte[] page)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page),
            UpgradeReadTotalTimeout, FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    /// <summary>
    /// Sends the given CRC under the upgrade timeout and requires the default confirmation.
    /// </summary>
    public void UpgradeSendCrcAndComplete(ushort crc)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc), UpgradeReadTotalTimeout,
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    /// <summary>
    /// Returns true when character 9 of the identification string is 'B'; a name shorter than 10
    /// characters makes the indexer throw IndexOutOfRangeException.
    /// </summary>
    public bool CheckBootloaderMode()
    {
        var name = ObtainDeviceName();
        return name[9] == 'B';
    }

    /// <summary>
    /// Returns the 4 characters at positions 17–20 of the identification string; a shorter string
    /// makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public string ObtainDeviceType()
    {
        return ObtainDeviceName().Substring(17, 4);
    }

    /// <summary>
    /// Uses the two-argument send, so the current timeouts stay, and requires a confirmation.
    /// </summary>
    public void SetState(byte stateId, bool state)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetStateFrame(stateId, state), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Reads the first payload byte: 0 gives false, 1 gives true, and anything else throws
    /// AnswerIncorrectException.
    /// </summary>
    public bool CheckState(byte relayId)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckStateFrame(relayId), FrameSimpleReceiveLength);
        // GetReceivedFrame is evaluated for each comparison, validating the same reply each time.
        if (GetReceivedFrame[0] == 0x00)
            return false;
        if (GetReceivedFrame[0] == 0x01)
            return true;

        throw new AnswerIncorrectException(Device);
    }

    /// <summary>
    /// Получить информацию об устройстве (Идентификационная последовательность, статус "В норме" или "Bootloader")
    /// Используется в процессе обновления прошивки для перехода в режим калибровки или в режим обновления
    /// </summary>
    public override string ObtainDeviceName()
    {
        // Sets dedicated timeouts for the identification request, then puts the saved ones back
        // after the exchange.
        var savedTimeouts = SerialPort.Timeouts;
        var newTimeouts = new CommunicationTimeouts
        {
            ReadIntervalTimeout = 0,
            ReadTotalTimeoutConstant = ReadTotalTimeoutConstant,
            ReadTotalTimeoutMultiplier = 1,
            WriteTotalTimeoutConstant = 500,
            WriteTotalTimeoutMultiplier = 200
        };

        var communicationDelays = new CommunicationDelays
        {
            DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
        };

        // Each SetTimeouts is followed by SetPortProperties, the same pairing the send overloads
        // use.
        SerialPort.SetTimeouts(newTimeouts, communicationDelays);
        SerialPort.SetPortProperties();

        // Uses the two-argument send because the timeouts are already set here; the reply needs at
        // least ObtaintDeviceNameReceiveLength content bytes.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

        SerialPort.SetTimeouts(savedTimeouts, communicationDelays);
        SerialPort.SetPortProperties();

        // Decodes the validated payload from ObtaintDeviceNameIndexOfByteStart, with a length of
        // BytesRead minus FrameReceiveAdditionalsBytes.
        return System.Text.Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart,
            SerialPort.BytesRead - FrameReceiveAdditionalsBytes);
    }

    /// <summary>
    /// Generator command with the default read timeout and a required confirmation; the two methods
    /// below follow the same pattern, and SetDacGenerator also puts the DAC value in the frame.
    /// </summary>
    public void SetRxGenerator()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRxGeneratorFrame(), ReadTotalTimeoutConstant,
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    public void SetRContGenerator()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRContGeneratorFrame(), ReadTotalTimeoutConstant,
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    public void SetDacGenerator(ushort dacValue)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetDacGeneratorFrame(dacValue), ReadTotalTimeoutConstant,
            FrameSimpleReceiveLength);

        CheckConfirmation();
    }

    /// <summary>
    /// Выполняет отправку запроса устройству и получает ответ от него, получаемый в SerialPort.GetInputBuffer() с учетом таймаутов +
    /// добавлены конкретные проверки на brokenPacket оригинального метода
    /// </summary>
    /// <param name="txFrame">Посылка(кадр).</param>
    /// <exception cref="PortClosedException">Порт закрыт</exception>
    /// <exception cref="PortOperationException">Порт вернул ошибку операции</exception>
    /// <exception cref="NoResponseException">Устройство не ответило</exception>
    /// <exception cref="AnswerIncorrectException">Ответ неверный и попытки отправки исчерпаны</exception>
    /// <exception cref="ArgumentException">Посылка пустая</exception>
    protected override void CommunicateWithCrcConfirmation(byte[] txFrame, int minimalContentFrameLength)
    {
        // A null frame passes this check and is rejected inside the loop with
        // ArgumentNullException, which is rethrown without counting an error.
        if (txFrame != null && txFrame.Length == 0)
            throw new ArgumentException(Device.Name + " argument " + nameof(txFrame) + " cannot be zero length.");

        // Outer loop: a PortClosedException or PortOperationException restarts the port and starts
        // again with a fresh write, until the last repair attempt rethrows.
        for (int repairPortsIndex = 0; repairPortsIndex < RepairPortsAttempts; repairPortsIndex++)
        {
            try
            {
                if (txFrame != null)
                {
                    SerialPort.SetOutputBuffer(txFrame);
                    // Inner loop: a failed read or check is retried by writing the same frame
                    // again. Only the last attempt throws, so earlier bad replies are dropped.
                    for (int i = 0; i < CommunicationAttempts; i++)
                    {
                        // A failed write is not retried here; it goes straight to the outer loop
                        // as PortOperationException.
                        if (SerialPort.Write(txFrame.Length))
                        {
                            SerialPort.AddCommunicationAttemptsCounter();
                            // The first read takes only the header, at offset 0, so the declared
                            // packet length is known before the rest is read.
                            if (SerialPort.Read((int)FrameBuilder.IBProtocolFirstReadHeaderLength, 0))
                            {
                                if (SerialPort.BytesRead == FrameBuilder.IBProtocolFirstReadHeaderLength)
                                {
                                    int packageSignature =
                                        (SerialPort.GetInputBuffer()[1] << 8) + SerialPort.GetInputBuffer()[0];
                                    int packageLength = (SerialPort.GetInputBuffer()[3] << 8) +
                                                        SerialPort.GetInputBuffer()[2];

                                    // The header is accepted only with the expected signature and
                                    // a declared length above the protocol overhead and at most
                                    // IBProtocolMaxFrameLength, which bounds the second read.
                                    if (packageSignature == FrameBuilder.IBProtocolSignature &&
                                        packageLength > FrameBuilder.IBProtocolDataOverhead &&
                                        packageLength <= FrameBuilder.IBProtocolMaxFrameLength)
                                    {
                                        // With a declared length L, the second read appends L
                                        // minus the header length bytes right after the header;
                                        // the content length is L minus IBProtocolDataOverhead.
                                        int bytesToRead = packageLength - FrameBuilder.IBProtocolFirstReadHeaderLength;
                                        int contentFrameLength = packageLength - FrameBuilder.IBProtocolDataOverhead;

                                        if (SerialPort.Read(bytesToRead,
                                                (int)FrameBuilder.IBProtocolFirstReadHeaderLength))
                                        {
                                            if (SerialPort.BytesRead ==
                                                FrameBuilder.IBProtocolFirstReadHeaderLength + bytesToRead)
                                            {
                                                // The CRC check gets the buffer and BytesRead −
                                                // CrcLength as the data length, so the last two
                                                // bytes hold the CRC.
                                                if (StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(),
                                                        SerialPort.BytesRead - CrcLength))
                                                {
                                                    // A valid packet with too little content is treated
                                                    // like a bad one and retried.
                                                    if (contentFrameLength >= minimalContentFrameLength)
                                                        return;
                                                    else
                                                    {
                                                        if (i == CommunicationAttempts - 1)
                                                        {
                                                            String message = "Answer is too short. Expected more than " +
                                                                             minimalContentFrameLength + "B.";

                                                            // Detail messages are prefixed with the device's
                                                            // default AnswerIncorrectException message.
                                                            message = new AnswerIncorrectException(Device).Message +
                                                                      message;

                                                            throw new AnswerIncorrectException(Device, message);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (i == CommunicationAttempts - 1)
                                                    {
                                                        String message = "Incorrect CRC received frame";
                                                        message = new AnswerIncorrectException(Device).Message +
                                                                  message;

                                                        throw new AnswerIncorrectException(Device, message);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (i == CommunicationAttempts - 1)
                                                {
                                                    string message =
                                                        "IBProtocol second part frame read. Received: " +
                                                        SerialPort.BytesRead +
                                                        " bytes. Wait for: " +
                                                        (FrameBuilder.IBProtocolFirstReadHeaderLength + bytesToRead) +
                                                        " bytes";

                                                    message = new AnswerIncorrectException(Device).Message +
                                                              message;

                                                    throw new AnswerIncorrectException(Device, message);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (i == CommunicationAttempts - 1)
                                            {
                                                string message = new NoResponseException(Device).Message;

                                                throw new NoResponseException(Device, message);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (i == CommunicationAttempts - 1)
                                        {
                                            string message =
                                                "IBProtocol first part frame read. Signature or packet length error.";

                                            message = new AnswerIncorrectException(Device).Message + message;

                                            throw new AnswerIncorrectException(Device, message);
                                        }
                                    }
                                }
                                else
                                {
                                    if (i == CommunicationAttempts - 1)
                                    {
                                        string message = "IBProtocol first part frame read. Received: " +
                                                         SerialPort.BytesRead + " bytes. Wait for: " +
                                                         FrameBuilder.IBProtocolFirstReadHeaderLength + " bytes";

                                        message = new AnswerIncorrectException(Device).Message + message;

                                        throw new AnswerIncorrectException(Device, message);
                                    }
                                }
                            }
                            else
                            {
                                if (i == CommunicationAttempts - 1)
                                {
                                    string message = new NoResponseException(Device).Message;

                                    throw new NoResponseException(Device, message);
                                }
                            }
                        }
                        else
                        {
                            //Обработка пользовательским интерфейсом
                            throw new PortOperationException();
                        }
                    }
                }
                else
                {
                    //Обработка пользовательским интерфейсом (упаковщик посылки вернул null)
                    throw new ArgumentNullException("initialFrame");
                }
            }
            catch (PortClosedException)
            {
                //Переоткрываем, если не последняя попытка
                if (repairPortsIndex == RepairPortsAttempts - 1)
                {
                    throw;
                }

                SerialPort.RestartPort();
            }
            catch (PortOperationException)
            {
                //Переоткрываем, если не последняя попытка
                if (repairPortsIndex == RepairPortsAttempts - 1)
                {
                    throw;
                }

                SerialPort.RestartPort();
            }
            catch (ArgumentNullException)
            {
                // A null frame is not a port problem, so it skips both the restart and the error
                // counter.
                throw;
            }
            catch (Exception)
            {
                // Exceptions not matched above increment the error counter and end the call
                // without further repair attempts.
                SerialPort.AddCommunicationAttemptsErrorCounter();
                throw;
            }
        }
    }

    /// <summary>
    /// Выполняет отправку запроса устройству и получает ответ от него, получаемый в SerialPort.GetInputBuffer() с учетом таймаутов
    /// </summary>
    /// <param name="initialFrame">Посылка(кадр).</param>
    /// <param name="readTotalTimeoutConstant">Временная константа на выполнение операции</param>
    /// <exception cref="PortClosedException">Порт закрыт</exception>
    /// <exception cref="PortOperationException">Порт вернул ошибку операции</exception>
    protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant,
        int minimalContentFrameLength)
    {
        // Adds the default write delay, DelayMsBeforeSerialPortWrite, to the call.
        CommunicateWithCrcConfirmation(initialFrame, readTotalTimeoutConstant, minimalContentFrameLength,
            DelayMsBeforeSerialPortWrite);
    }

    /// <summary>
    /// Applies the requested read timeout constant and write delay, then calls the two-argument
    /// send. On NoResponseException or PortOperationException it restarts the port and tries once
    /// more; a second such failure is rethrown, and other exceptions pass through.
    /// </summary>
    protected void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant,
        int minimalContentFrameLength, int delayMsBeforeSerialPortWrite)
    {
        bool lastCommunicationAttempt = false;

        var oldTimeouts = SerialPort.Timeouts;

        var temporaryReadTotalTimeouts = oldTimeouts.ReadTotalTimeoutConstant;

        // Only ReadTotalTimeoutConstant changes; its previous value is kept in
        // temporaryReadTotalTimeouts for the finally block.
        oldTimeouts.ReadTotalTimeoutConstant = readTotalTimeoutConstant;

        var communicationDelays = new CommunicationDelays
        {
            DelayMsBeforeSerialPortWrite = delayMsBeforeSerialPortWrite
        };

        SerialPort.SetTimeouts(oldTimeouts, communicationDelays);
        SerialPort.SetPortProperties();

        while (true)
        {
            try
            {
                CommunicateWithCrcConfirmation(initialFrame, minimalContentFrameLength);
                break;
            }
            catch (NoResponseException)
            {
                if (lastCommunicationAttempt)
                    throw;

                SerialPort.RestartPort();
                lastCommunicationAttempt = true;
            }
            catch (PortOperationException)
            {
                if (lastCommunicationAttempt)
                    throw;

                SerialPort.RestartPort();
                lastCommunicationAttempt = true;
            }
            finally
            {
                // Runs after every pass, success or failure, putting the previous read timeout
                // constant back and reapplying the port settings.
                oldTimeouts.ReadTotalTimeoutConstant = temporaryReadTotalTimeouts;
                SerialPort.SetTimeouts(oldTimeouts, communicationDelays);
                SerialPort.SetPortProperties();
            }
        }
    }
}
