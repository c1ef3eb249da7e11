/*
 * Drives the device over a serial port. Each operation gets a request frame from the builder, then
 * either sends it without reading or waits for a reply of fixed length whose CRC is checked. The
 * core is CommunicateWithCrcConfirmation: it retries the send and read cycle several times, inside
 * an outer loop that restarts the port on port failures. Parsers then read the reply through
 * GetReceivedFrame. The identification frame opens a session that ExitSoneSessionMode closes, so
 * the name and serial-number reads both close it before returning.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500;
using Telbetor.Devices;
using StandardCrcHelper = Telbetor.Security.StandardCrcHelper;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500
{
    /// <summary>
    /// TFrameBuilder must derive from LKD2500FrameBuilder, so every Create method called below is
    /// available on FrameBuilder.
    /// </summary>
    public class LKD2500SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : LKD2500FrameBuilder, new()
    {

        public override uint EepromSize
        {
            get { return 1024; }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get { return MemoryValueRepresentation.LsbToMsb; }
        }

        public override UInt16 SerialNumberAddress
        {
            get { return 0; }
        }

        /// <summary>
        /// The identification reply is 28 bytes long, and the device name is read from inside it at
        /// ObtaintDeviceNameIndexOfByteStart.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 28; }
        }

        /// <summary>
        /// Zero extra bytes means CommunicateWithCrcConfirmation waits for exactly the length a
        /// caller passes.
        /// </summary>
        protected override int FrameReceiveAdditionalsBytes
        {
            get { return 0; }
        }

        protected override int ObtaintDeviceNameIndexOfByteStart
        {
            get { return 13; }
        }

        /// <summary>
        /// Each request is sent up to three times before an answer or no-response error is thrown.
        /// </summary>
        protected override int CommunicationAttempts
        {
            get { return 3; }
        }

        /// <summary>
        /// CommunicateWithCrcConfirmation reads the request byte at this index to label error
        /// messages, so every request frame needs at least four bytes.
        /// </summary>
        protected override ushort OrderPositionInFrame
        {
            get { return 3; }
        }

        public override byte[] ReadEeprom(ushort address, uint length)
        {
            var returnVal = new byte[length];

            // The reply is expected to be 9 bytes long, and the data is copied starting after its
            // three header bytes.
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateReadEepromFrame(address), 9);
            try
            {
                // If length reaches past the received frame, Array.Copy throws, and the catch
                // below turns any such failure into ArgumentOutOfRangeException with the address,
                // length and EEPROM size.
                Array.Copy(
                    GetReceivedFrame
                    , 3
                    , returnVal
                    , 0
                    , length);
            }
            catch
            {
                throw new ArgumentOutOfRangeException("address: " + address + " data length: " + length + " eeprom size " + EepromSize);
            }

            return returnVal;
        }

        DateTime m_TimeOffLastSend = DateTime.Now;

        internal string GetSerialNumber()
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateIdentificationFrame(), 28);

            // The serial number is the six bytes after the three-byte header, decoded as UTF-8.
            string sn = Encoding.UTF8.GetString(ExtractReceivedByte(28).Skip(3).Take(6).ToArray());

            // Closes the session opened by the identification request, in the same order as
            // ObtainDeviceName.
            ExitSoneSessionMode();

            return sn;
        }

        internal void EnterTelbetorSessionMode()
        {
            // Performs the same exchange as GetSerialNumber but leaves the session open, so it
            // must be paired with ExitSoneSessionMode.
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateIdentificationFrame(), 28);
        }

        internal void ExitSoneSessionMode()
        {
            // Closing is confirmed by a 6-byte CRC-checked reply.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateCloseTelbetorSessionMode(), 6);
        }

        internal LKD2500Data GetSingleData()
        {
            // ObtainDeviceName also applies the port timeouts and closes its session; streaming is
            // then switched on for one read and off again.
            ObtainDeviceName();
            SetTransmision(true);
            var res = GetData();
            SetTransmision(false);
            return res;
        }

        internal LKD2500Data GetData()
        {
            // The 50 ms pause gives the device time to start sending before 1000 bytes are
            // requested; trailing NUL characters are trimmed from the decoded text before parsing.
            Thread.Sleep(50);

            SerialPort.Read(1000, 0);

            return new LKD2500Data(Encoding.UTF8.GetString(SerialPort.InputBufferBytes.ToArray()).TrimEnd('\0'));
        }

        internal void InitEeeprom()
        {
            // These commands, like the setters below, send without reading a reply, so nothing
            // here confirms the device acted on them.
            CommunicateWithoutReceive(FrameBuilder.CreateInitEepromFrame());
        }

        internal void SetTransmision(bool enable)
        {
            CommunicateWithoutReceive(FrameBuilder.CreateSendDateFrame(enable));
        }

        internal void SetAverageLevel(AverageLevelEnum averageLevel)
        {
            this.CommunicateWithoutReceive(this.FrameBuilder.CreateSetAverageLevelFrame(averageLevel));
        }

        internal void SetDacModeAndPower(DacOperatingModeEnum operatingMode, int level)
        {
            this.CommunicateWithoutReceive(this.FrameBuilder.CreateSetDadModeAndPower(operatingMode, level));
        }

        internal void ChangeWorkingMode(WorkingModeEnum workingMode, CharacteristicModeEnum characteristicMode)
        {
            this.CommunicateWithoutReceive(this.FrameBuilder.CreateChangeWorkingModeFrame(workingMode, characteristicMode));
        }

        public override void WriteEeprom(ushort address, byte[] data, ushort length)
        {
            // The write is confirmed by a 6-byte CRC-checked reply.
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateWriteEepromFrame(address, data), 6);
        }

        public void WriteSerilaNumber(string serialNumber)
        {
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateWriteSerialNumberFrame(serialNumber), 6);
        }

        /// <summary>
        /// Wykonuje test LCD, testy baterri, usbwykrywacza.
        /// </summary>
        /// <param name="test">Rodzaj testu.</param>
        /// <returns>
        /// Jeżeli udany, true.
        /// </returns>
        public bool TestDevice(TestEnum test)
        {
            // Byte 3 of the 6-byte reply equal to 0x06 means the test passed; any other value
            // returns false.
            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateTestFrame(test), 6);
            if (GetReceivedFrame[3] == 0x06) return true;
            return false;
        }

        public int GetBatmannTest(BatmanInfoEnum batmanInfo, bool int8)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            BinaryReader r = new BinaryReader(ms);

            this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateGetBatmanInfoFrame(batmanInfo), 7);

            // The reply is copied into a stream so that BinaryReader can start at offset 3. It
            // reads a little-endian Int16 from bytes 3 and 4, or a single unsigned byte when int8
            // is true. For example, bytes 0x34 and 0x12 give 0x1234, which is 4660.
            w.Write(GetReceivedFrame, 0, GetReceivedFrame.Length);
            ms.Position = 3;
            if (!int8)
            {
                return r.ReadInt16();
            }
            return r.ReadByte();
        }

        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo>
            {
                new CrcInfo(0, 0x0A, 0xFF),
            };
        }

        internal void saveCoefficients(ushort CRC)
        {
            // Sends nothing; it only checks the last received reply for SignalAck.
            CheckConfirmation();
        }

        protected override void CheckConfirmation()
        {
            CheckConfirmation(SignalAck);
        }

        protected override void  CheckConfirmation(byte acceptedSignal)
        {
            // The confirmation byte is at index 4. On a mismatch, every byte read is listed in
            // hex, for example (0x2;0x41;0x6), in the exception message.
            if (GetReceivedFrame[4] == acceptedSignal) return;
            string confRes = "(";
            for (int i = 0; i < SerialPort.BytesRead; i++)
            {
                if (i > 0) confRes += ";";
                confRes += string.Format("0x{0:x}", SerialPort.InputBufferBytes[i]);
            }
            confRes += ")";
            throw new AnswerIncorrectException(Device, Telbetor.Properties.Resources.E_AnswerIncorrect + confRes);
        }

        public override String  ObtainDeviceName()
        {
            // Reads allow 2000 ms plus 10 ms per byte, and writes allow 500 ms plus 200 ms per
            // byte. These timeouts are set before the identification request.
            var tempTiemouits = new CommunicationTimeouts()
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 2000,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200,
            };

            var tempDelays = new CommunicationDelays()
            {
                DelayMsBeforeSerialPortWrite = 0
            };

            SerialPort.SetTimeouts(tempTiemouits, tempDelays);

            SerialPort.SetPortProperties();

            CommunicateWithCrcConfirmation(this.FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

            // The device name is 7 ASCII bytes starting at offset 13, so bytes 13 to 19 of the
            // 28-byte reply.
            var name = Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, 7);

            ExitSoneSessionMode();

            return name;
        }

        protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            // A positive frameLength is the expected reply size. With zero, the count already in
            // the input buffer is used, and the CRC branch below runs whatever number of bytes was
            // read.
            int expectedFrameLength = frameLength > 0 ? frameLength + FrameReceiveAdditionalsBytes : SerialPort.InputBufferBytes.Count;

            string frameBulder;

            {
                string add = string.Empty;
                var index = OrderPositionInFrame;

                // Builds the error-message suffix from the request byte at OrderPositionInFrame,
                // shown as a character, for example " 'x'; ".
                frameBulder = " '" + (char) initialFrame[index] + "'; " + add;
            }

            // The outer loop repeats only after a PortClosedException or PortOperationException,
            // restarting the port each time and rethrowing on the last pass. The inner loop either
            // returns or throws by its final attempt.
            for (int i = 0; i < RepairPortsAttempts; i++)
            {
                try
                {
                    if (initialFrame == null)
                    {
                        throw new ArgumentNullException("initialFrame");
                    }

                    // The frame is loaded into the output buffer once, and every attempt below
                    // writes that same buffer.
                    SerialPort.SetOutputBuffer(initialFrame);

                    for (int j = 0; j < CommunicationAttempts; j++)
                    {
                        // A failed write or read counts as a port fault and goes to the restart
                        // handling below.
                        if (!SerialPort.Write(initialFrame.Length))
                        {
                            throw new PortOperationException();
                        }

                        SerialPort.AddCommunicationAttemptsCounter();

                        if (SerialPort.Read(expectedFrameLength, 0) == false)
                        {
                            throw new PortOperationException();
                        }

                        if (SerialPort.BytesRead == expectedFrameLength || frameLength == 0)
                        {
                            var underData = SerialPort.GetInputBuffer();
                            var checkdata = new byte[expectedFrameLength];
                            // Only the first expectedFrameLength bytes are checked. DataCorrect
                            // gets the length minus two, for example 4 for a 6-byte reply.
                            Array.Copy(underData, 0, checkdata, 0, expectedFrameLength);
                            if (StandardCrcHelper.DataCorrect(checkdata, checkdata.Length - 2))
                            {
                                return;
                            }

                            // Only the final attempt turns a bad CRC into an exception; earlier
                            // attempts fall through to the pause and resend.
                            if (j == CommunicationAttempts - 1)
                            {
                                frameBulder += "Incorrect CRC received frame";
                                frameBulder = new AnswerIncorrectException(Device).Message + frameBulder;

                                throw new AnswerIncorrectException(Device, frameBulder);
                            }
                        }
                        else if (SerialPort.BytesRead > 0)
                        {
                            // For a partial reply the message gives both counts, for example
                            // "Received: 4 bytes. Wait for: 6 bytes".
                            if (j == CommunicationAttempts - 1)
                            {
                                frameBulder = frameBulder + "Received: " + SerialPort.BytesRead + " bytes. Wait for: " +
                                              expectedFrameLength + " bytes";

                                frameBulder = new AnswerIncorrectException(Device).Message + frameBulder;

                                throw new AnswerIncorrectException(Device, frameBulder);
                            }
                        }
                        else
                        {
                            // Getting no bytes at all is reported as NoResponseException, but only
                            // on the last attempt.
                            if (j == CommunicationAttempts - 1)
                            {
                                frameBulder = new NoResponseException(Device).Message + frameBulder;
                                throw new NoResponseException(Device, frameBulder);
                            }
                        }
                        m_TimeOffLastSend = DateTime.Now;
                        // Waits 100 ms before the next resend.
                        Thread.Sleep(100);
                    }
                }
                catch (PortClosedException)
                {
                    if (i == RepairPortsAttempts - 1)
                    {
                        throw;
                    }

                    SerialPort.RestartPort();
                }
                catch (PortOperationException)
                {
                    if (i == RepairPortsAttempts - 1)
                    {
                        throw;
                    }

                    SerialPort.RestartPort();
                }
                catch (ArgumentNullException)
                {

                    // A null frame is rethrown at once without any retry.
                    throw;
                }
                catch (Exception)
                {
                    // Any exception not caught above increments the error counter and propagates
                    // without a port restart.
                    SerialPort.AddCommunicationAttemptsErrorCounter();
                    throw;
                }
                finally
                {
                    m_TimeOffLastSend = DateTime.Now;
                }
            }
        }
    }
}
