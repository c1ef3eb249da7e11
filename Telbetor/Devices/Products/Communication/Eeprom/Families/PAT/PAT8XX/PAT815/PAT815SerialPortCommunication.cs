/*
 * Drives a PAT815 meter over a serial port: EEPROM writes, measurements, generator, relay, clock
 * and MAC commands each build a frame, send it, and most then check a confirmation. Sends go
 * through the overridden Communicate methods, which wrap the base exchange in
 * WaitForFreeCommunicationAndCommunicate. That method claims the CommunicationBlock flag under
 * m_CommunicationLock, runs the exchange and releases the flag, so wrapped exchanges on one
 * instance do not overlap. ReloadStatus is the exception: it calls the base directly. Replies of
 * varying length are read by Answer, and the polling methods repeat Answer until a full result
 * arrives or a time window ends.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using Telbetor.Security;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using PAT815_RcdCvType = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums.RcdCvType;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815
{
    /// <summary>
    /// PAT815 serial port communication.
    /// </summary>
    public class PAT815SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PAT815FrameBuilder, new()
    {
        #region fields

        /// <summary>
        /// Answer overwrites this on every call, first with 4 and then with the size of the second
        /// read, so it holds the byte count of the most recent read step.
        /// </summary>
        private int m_NumberOfBytesToRead = 200;

        /// <summary>
        /// Guards each test and change of CommunicationBlock so that two threads cannot both see
        /// the flag clear and both claim it.
        /// </summary>
        private readonly object m_CommunicationLock = new object();

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="PAT815SerialPortCommunication{TFrameBuilder}" /> class.
        /// </summary>
        public PAT815SerialPortCommunication()
        {
            CommunicationBlock = false;
        }

        #endregion

        #region public

        /// <summary>
        /// 1536 bytes, so valid addresses run from 0x000 to 0x5FF. WriteEeprom checks every write
        /// against this bound.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 1536;

        /// <summary>
        /// Gets the eeprom size.
        /// </summary>
        public override uint EepromSize => s_EEPROMSize;

        /// <summary>
        /// Gets the address of serial number.
        /// </summary>
        public override ushort SerialNumberAddress => 0x0000;

        /// <summary>
        /// Gets the memory value representation.
        /// </summary>
        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        /// <summary><inheritdoc /></summary>
        public bool CommunicationBlock { get; set; }

        #endregion

        #region protected

        /// <summary>
        /// Gets the length of the device name in receive frame.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 25; }
        }

        #endregion

        #region EepromDeviceSerialPortCommunication

        /// <summary>
        /// Inits the CRC information.
        /// </summary>
        /// <returns>
        /// CRC information.
        /// </returns>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            // Only one region is declared, spanning 0x200 through 0x4FD, with 128 as the third
            // argument.
            return new Collection<CrcInfo> { new CrcInfo(0x200, 0x4FD, 128) };
        }

        /// <summary>
        /// Eeprom write operation.
        /// </summary>
        /// <param name="address">Address for write.</param>
        /// <param name="data">Data to write.</param>
        /// <param name="length">Length of data to write.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public override void WriteEeprom(ushort address, byte[] data, ushort length)
        {
            var totallength = EepromSize;

            // startIndex is the number of padding bytes (0 or 1) placed before the data when the
            // write is shifted down. The device is written in two-byte pairs, so the message
            // length is length rounded up to even: length 5 gives 6, and length 4 stays 4.
            ushort startIndex = 0;
            //Длина сообщения, отправляемого в под-функции
            var MessageLength = (ushort)(length % 2 == 0 ? length : 2 * (length / 2 + 1));

            // When the data fits but the rounded message would cross the end of memory, the write
            // moves down by the padding. Address 1535 with length 1 gives MessageLength 2,
            // startIndex 1 and address 1534, so bytes 1534 and 1535 are written.
            if ((address + length <= totallength) && (address + MessageLength > totallength))
            {
                //Если попали за край памяти слева
                startIndex = (ushort)(MessageLength - length);
                address -= startIndex;
            }

            // After any shift the whole padded message must fit; if it does not,
            // ArgumentOutOfRangeException is thrown and nothing is sent. Address 1536 with length
            // 1 fails here.
            if (address + MessageLength <= totallength)
            {
                //Адрес и длина внутри слева
                byte[] bytetowrite;
                byte[] frame = new byte[2];
                ushort offset = 0;

                // An odd length leaves one byte of a pair unspecified: the last byte normally, or
                // the first when shifted. The current contents are therefore read back and the new
                // data laid over them, so the device keeps its existing byte in the padding
                // position. For address 10 and length 3, four bytes are read from 10, data
                // overwrites indices 0 to 2, and byte 13 keeps its old value.
                if (length % 2 > 0)
                {
                    bytetowrite = ReadEeprom(address, MessageLength);

                    if (startIndex > 0)
                    {
                        //Попали за край памяти слева
                        Array.Copy(data, 0, bytetowrite, 1, data.Length);
                    }
                    else
                    {
                        Array.Copy(data, 0, bytetowrite, 0, data.Length);
                    }
                }
                else
                {
                    // Even lengths send the caller's array directly, so it must hold at least
                    // length bytes.
                    bytetowrite = data;
                }

                // Each pair goes out in its own write frame at address + offset, and a three-byte
                // confirmation is expected for each. The two-byte buffer is reused for every pair,
                // and if a later pair fails, the earlier pairs are already written.
                while (offset < MessageLength)
                {
                    Array.Copy(bytetowrite, offset, frame, 0, 2);
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteEepromFrame((ushort)(address + offset), frame), 3);
                    offset += 2;
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("address");
            }
        }

        #endregion

        #region Методы взаимодействия с генератором

        internal void Measure(out float valueFirst, out float valueSecond, byte NumberOfAverage, byte NumberOfPeriods)
        {
            // The outputs stay NaN until the reply has been parsed.
            valueFirst = float.NaN;
            valueSecond = float.NaN;

            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateMeasureFrame(NumberOfAverage, NumberOfPeriods), 10);

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);

            // The reply is taken as 10 bytes, and its first eight are read back from the port's
            // input buffer as two little-endian floats.
            bw.Write(SerialPort.GetInputBuffer(), 0, 8);
            stream.Position = 0;

            valueFirst = br.ReadSingle();
            valueSecond = br.ReadSingle();
        }

        internal void SetGenerate(PAT815_RcdCvType rcdCVType)
        {
            // No reply is read here. GetResultGenerate reads one with Answer and sends nothing
            // first.
            CommunicateWithoutReceive(((PAT815FrameBuilder)FrameBuilder).CreateGeneratorFrame((ushort)rcdCVType));
        }

        internal float GetResultGenerate() 
        {
            // Reads up to 16 bytes and parses the first 14: floats at offsets 0, 4 and 8, then a
            // status byte at offset 12. The second and third floats are read only to reach the
            // status. Only status 0x0F returns the first float; any other status throws with the
            // status in hex, so 0x0A gives Incorrect status(0x0A).
            Answer(out byte[] answer, out int answerLength, 16);

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);

            bw.Write(answer, 0, 14);
            stream.Position = 0;
            float resUbIP = br.ReadSingle(); 
            float resCI = br.ReadSingle();
            float resUBD = br.ReadSingle(); 

            byte status = br.ReadByte();

            if (status == 0x0F)
            {
                return resUbIP;
            }
            else
            {
                throw new AnswerIncorrectException(Device, "Incorrect status(0x" + status.ToString("X2") + ")");
            }
        }

        internal void GenerateTestRcdCurrent(CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance, bool generateTestRcd)
        {
            // Both test-current methods use the UbRe measure type and differ only in the builder
            // method. MeasureRcd and MeasureRcdIec build the same frames with the caller's type
            // and generateTestRcd false.
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateMeasureUbReIaTaFrame(RcdMeasureTypeEnum.UbRe, current, multiplier, resistance, generateTestRcd), 3);
            CheckConfirmation();
        }

        internal void GenerateTestRcdIecCurrent(CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance, bool generateTestRcd)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateMeasureIecUbReIaTaFrame(RcdMeasureTypeEnum.UbRe, current, multiplier, resistance, generateTestRcd), 3);
            CheckConfirmation();
        }

        internal void MeasureRcd(RcdMeasureTypeEnum measureType, CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateMeasureUbReIaTaFrame(measureType, current, multiplier, resistance, false), 3);
            CheckConfirmation();
        }

        internal void MeasureRcdIec(RcdMeasureTypeEnum measureType, CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateMeasureIecUbReIaTaFrame(measureType, current, multiplier, resistance, false), 3);
            CheckConfirmation();
        }

        internal void StartMeasure()
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateStartMeasureFrame(), 3);
            CheckConfirmation();
        }

        internal void StopMeasure()
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateStopMeasureFrame(), 3);
            CheckConfirmation();
        }

        internal void SettingMeasurement(byte measureType, byte time, ushort variant, uint reserve)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSettingMeasurement(measureType, time, variant, reserve), 3);
            CheckConfirmation();
        }

        internal float[] GetMeasureResult()
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateGetMeasureFrame(), 26);

            return ExtractReceivedSingle(6);
        }

        internal ushort CheckStatus()
        {
            // The four-byte reply starts with a status word sent high byte first: bytes 0x83, 0x12
            // give 0x8312, the form that StatusResult's constructor splits.
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateCheckStatusFrame(), 4);

            return (ushort)((SerialPort.InputBufferBytes[0] << 8) + SerialPort.InputBufferBytes[1]);
        }

        internal void ReloadStatus()
        {
            // Calling the base implementation directly means this send neither waits for nor
            // claims CommunicationBlock. The 10 ms pause follows the send.
            base.CommunicateWithoutReceive(((PAT815FrameBuilder)FrameBuilder).CreateCheckStatusFrame());
            Thread.Sleep(10);
        }

        internal float[] GetMeasureResult(out RcdCheckObjectErrorEnum errorCodeIfExist)
        {
            float[] res = new float[6];
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateGetMeasureFrame(), 26);
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);
            // Copies the first 24 of the 26 reply bytes, read as six little-endian floats.
            bw.Write(SerialPort.GetInputBuffer(), 0, 24);
            stream.Position = 0;

            for (int i = 0; i < res.Length; i++)
            {
                res[i] = br.ReadSingle();
            }

            // The error code is the first reply byte, the same byte that starts res[0], read again
            // after rewinding.
            stream.Position = 0;
            errorCodeIfExist = (RcdCheckObjectErrorEnum)br.ReadByte();

            return res;
        }

        internal void GetMeasureIaTa(out float ia, out float ta)
        {
            byte[] answer = new byte[200];
            int answerLength = 0;
            // Marks the start of the 5-second window in which missing replies are tolerated.
            DateTime auxiliaryTime = DateTime.Now;

            // Polls while the reply length is zero (no reply parsed yet) or matches BUSY or
            // NEW_RESULT. Any other length ends the loop.
            while (answerLength == (int)StatusResponse.BUSY || answerLength == (int)StatusResponse.NEW_RESULT || answerLength == 0)
            {
                try
                {
                    Answer(out answer, out answerLength, 26);
                }
                catch (NoResponseException)
                {
                    // A missing reply ends polling only after more than 5 seconds since the method
                    // started. Before that, answerLength keeps its previous value and the loop
                    // reads again.
                    if ((DateTime.Now - auxiliaryTime).TotalSeconds > 5)
                    {
                        throw new NoResponseException(Device);
                    }
                }

                // A reply whose length matches NEW_RESULT carries a status word in its first two
                // bytes, high byte first. A function state of FUNC_INIT_ERROR or FUNC_STOPPED
                // aborts with the RCD error code and its enum name.
                if (answerLength != (int)StatusResponse.BUSY && answerLength == (int)StatusResponse.NEW_RESULT)
                {
                    StatusResult sr = new StatusResult((UInt16)((answer[0] << 8) + answer[1]));
                    if (sr.Status2Functions == Status2FunctionEnum.FUNC_INIT_ERROR || sr.Status2Functions == Status2FunctionEnum.FUNC_STOPPED)
                    {
                        throw new Exception("Błąd [" + ((int)sr.MeasureRcdError) + "]: " + Enum.GetName(typeof(MeasureRcdErrorEnum), sr.MeasureRcdError));
                    }
                }
            }
            // Only a full 26-byte reply is parsed.
            if (answerLength != 26)
            {
                throw new AnswerIncorrectException(Device);
            }
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);
            bw.Write(answer, 0, 24);
            stream.Position = 0;
            // 0xEE in any byte from offset 4 to 7 is reported as positive infinity for both
            // values.
            if (stream.ToArray()[4] == 0xEE || stream.ToArray()[5] == 0xEE || stream.ToArray()[6] == 0xEE || stream.ToArray()[7] == 0xEE)
            {
                ta = float.PositiveInfinity;
                ia = float.PositiveInfinity;
            }
            else
            {
                // Otherwise Ia is a signed and Ta an unsigned 16-bit little-endian value, at
                // offsets 4 and 6, both in tenths: bytes 0x2C, 0x01 give 300, which becomes 30.0.
                stream.Position = 4;
                ia = 0.1f * br.ReadInt16();
                ta = 0.1f * br.ReadUInt16();
            }
        }

        internal float[] GetMeasureUbResult()
        {
            byte[] answer = new byte[200];
            int answerLength = 0;
            float[] res = new float[6];

            DateTime auxiliaryTime = DateTime.Now;

            // Polls like GetMeasureIaTa but with a 20-second window and only FUNC_STOPPED
            // aborting. There is no length check before the first 24 bytes are read as six floats.
            while (answerLength == (int)StatusResponse.BUSY || answerLength == (int)StatusResponse.NEW_RESULT || answerLength == 0)
            {
                try
                {
                    Answer(out answer, out answerLength, 26);
                }
                catch (NoResponseException)
                {
                    if ((DateTime.Now - auxiliaryTime).TotalSeconds > 20)
                    {
                        throw new NoResponseException(Device);
                    }
                }

                if (answerLength != (int)StatusResponse.BUSY && answerLength == (int)StatusResponse.NEW_RESULT)
                {
                    StatusResult sr = new StatusResult((UInt16)((answer[0] << 8) + answer[1]));
                    if (sr.Status2Functions == Status2FunctionEnum.FUNC_STOPPED)
                    {
                        throw new Exception("Błąd [" + ((int)sr.MeasureRcdError) + "]: " + Enum.GetName(typeof(MeasureRcdErrorEnum), sr.MeasureRcdError));
                    }
                }
            }

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);
            bw.Write(answer, 0, 24);
            stream.Position = 0;

            for (int i = 0; i < res.Length; i++)
            {
                res[i] = br.ReadSingle();
            }

            return res;
        }

        internal void EnterMode(MeterModeEnum meterMode)
        {
            // The default (zero) mode is sent without reading a reply; every other mode waits for
            // and checks a three-byte confirmation.
            if (meterMode != default(MeterModeEnum))
            {
                CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateEnterModeFrame(meterMode), 3);
                CheckConfirmation();
            }
            else
            {
                CommunicateWithoutReceive(((PAT815FrameBuilder)FrameBuilder).CreateEnterModeFrame(meterMode));
            }
        }

        #endregion

        #region Методы взаимодействия с реле

        internal void SetMeasureChannel(byte Range, byte CalibratedValue)
        {
            // Each relay and generator method sends one frame, expects a three-byte reply and then
            // calls CheckConfirmation. Commands from the common builder go through a
            // PATFrameBuilder cast, and the rest through PAT815FrameBuilder.
            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateSetMeasureChannelFrame(Range, CalibratedValue), 3);
            CheckConfirmation();
        }

        internal void SetHVGenerator(HVUISO Voltage)
        {
            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateSetHVGenerator((byte)Voltage), 3);
            CheckConfirmation();
        }
        internal void SetFlashHvGenerator(byte voltage, byte pwm)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetFlashHvGenerator(voltage, pwm), 3);
            CheckConfirmation();
        }

        internal void SetRelay(byte CalibratedValue)
        {
            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateSetRelayFrame(CalibratedValue), 3);
            CheckConfirmation();
        }

        internal void SetOneRelay(RelaysEnum relay) 
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetOneRelayFrame(relay), 3);
            CheckConfirmation();
        }

        internal void SetOneTestRelay(byte relayNumber)
        {
            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateSetOneTestRelayFrame(relayNumber), 3);
            CheckConfirmation();
        }

        internal void SetOff(byte CalibratedValue)
        {
            CommunicateWithCrcConfirmation(((PATFrameBuilder)FrameBuilder).CreateSetOFF(CalibratedValue), 3);
            CheckConfirmation();
        }

        #endregion

        #region Методы взаимодействия с часами реального времени

        internal void SetRtc(byte yearBcd, byte monthBcd, byte dayBcd, byte hourBcd, byte minuteBcd, byte secondBcd)
        {
            // The six values are passed to the builder unchanged.
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetRtcFrame(yearBcd, monthBcd, dayBcd, hourBcd, minuteBcd, secondBcd), 3);
            CheckConfirmation();
        }

        internal void SetCheckingTime(byte yearBcd, byte monthBcd, byte dayBcd, byte hourBcd, byte minuteBcd, byte secondBcd)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetCheckingTimeFrame(yearBcd, monthBcd, dayBcd, hourBcd, minuteBcd, secondBcd), 3);
            CheckConfirmation();
        }

        internal void SetAddressMac(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetAddressMac(interfaceType, macAddress), 3);
            CheckConfirmation();
        }

        internal void SetCloseTransmitionUi()
        {
            CommunicateWithCrcConfirmation(((PAT815FrameBuilder)FrameBuilder).CreateSetCloseTransmitionUi(), 3);
            CheckConfirmation();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads a reply whose length is not known in advance. It first reads 4 bytes and accepts
        /// them as the whole answer when their CRC checks out. Otherwise it reads maxAnswerLegth -
        /// 4 more bytes, joins both parts and checks the CRC over the combined array: with 26, that
        /// is 4 + 22 bytes. A failed or empty read throws NoResponseException, and a bad combined
        /// CRC throws AnswerIncorrectException.
        /// </summary>
        protected virtual void Answer(out byte[] answer, out int length, int maxAnswerLegth)
        {
            m_NumberOfBytesToRead = 4;
            if (SerialPort.Read(m_NumberOfBytesToRead, 0))
            {
                if (SerialPort.BytesRead > 0)
                {
                    byte[] received = new byte[m_NumberOfBytesToRead];
                    Array.Copy(SerialPort.GetInputBuffer(), received, m_NumberOfBytesToRead);
                    // The check runs on a clone of the input buffer and covers BytesRead - 2 data
                    // bytes ahead of the two CRC bytes.
                    if (StandardCrcHelper.DataCorrect((byte[])SerialPort.GetInputBuffer().Clone(), SerialPort.BytesRead - 2))
                    {
                        answer = received;
                        length = received.Length;
                    }
                    else
                    {
                        m_NumberOfBytesToRead = maxAnswerLegth - m_NumberOfBytesToRead;
                        if (SerialPort.Read(m_NumberOfBytesToRead, 0))
                        {
                            byte[] receivedNext = new byte[m_NumberOfBytesToRead];
                            Array.Copy(SerialPort.GetInputBuffer(), receivedNext, m_NumberOfBytesToRead);
                            byte[] total = new byte[received.Length + receivedNext.Length];
                            received.CopyTo(total, 0);
                            receivedNext.CopyTo(total, received.Length);
                            if (SerialPort.BytesRead > 0)
                            {
                                if (!StandardCrcHelper.DataCorrect(total, received.Length + receivedNext.Length - 2))
                                {
                                    throw new AnswerIncorrectException(Device);
                                }
                                answer = total;
                                length = total.Length;
                            }
                            else
                            {
                                throw new NoResponseException(Device);
                            }
                        }
                        else
                        {
                            throw new NoResponseException(Device);
                        }
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
        }

        protected void WaitForFreeCommunicationAndCommunicate(Communication communication)
        {
            // The flag is polled without sleeping. After 300 + 100 ms without claiming it,
            // DuplicateWaitObjectException is thrown and the exchange never runs.
            int timeout = 300;
            bool acquired = false;
            try
            {
                DateTime start = DateTime.Now;
                while (true)
                {
                    // The test and the set happen under one lock, so only one caller can switch
                    // the flag from false to true.
                    lock (m_CommunicationLock)
                    {
                        if (!CommunicationBlock)
                        {
                            CommunicationBlock = true;
                            acquired = true;
                            break;
                        }
                    }
                    if (DateTime.Now > start.AddMilliseconds(timeout + 100))
                        throw new DuplicateWaitObjectException();
                }
                // The flag is set only after the wait ends, and the finally block clears it for
                // the caller that set it, even when the exchange throws.

                communication();
            }
            finally
            {
                // acquired stays false when the wait times out, so a caller that never claimed the
                // flag cannot clear another caller's claim.
                if (acquired)
                {
                    lock (m_CommunicationLock)
                    {
                        CommunicationBlock = false;
                    }
                }
            }
        }

        protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            // Each override runs the base exchange inside the wait, so every send through these
            // three methods is serialized on CommunicationBlock.
            WaitForFreeCommunicationAndCommunicate(() => { base.CommunicateWithCrcConfirmation(initialFrame, frameLength); });
        }

        protected override void CommunicateWithoutCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            WaitForFreeCommunicationAndCommunicate(() => { base.CommunicateWithoutCrcConfirmation(initialFrame, frameLength); });
        }

        protected override void CommunicateWithoutReceive(byte[] initialFrame)
        {
            WaitForFreeCommunicationAndCommunicate(() => { base.CommunicateWithoutReceive(initialFrame); });
        }

        /// <summary>
        /// Parameterless callback holding one base exchange, run while the flag is claimed.
        /// </summary>
        public delegate void Communication();
        #endregion
    }
}
