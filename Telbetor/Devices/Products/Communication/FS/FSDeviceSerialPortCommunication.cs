/*
 * Runs request/reply exchanges with a device over a serial port. Each public method sets
 * NumberOfBytesToRead, builds a request with FrameBuilder, and passes it to one of three helpers:
 * a CRC-checked exchange, a single-byte ACK/NAK exchange, or a send-only write. It then decodes
 * the reply from the port's input buffer. The timeout overloads set read timeouts and apply port
 * properties before the retrying loops run. NumberOfBytesToRead is shared instance state that the
 * helpers read, so calls on one instance must not interleave. Replies are decoded with
 * BinaryReader, so multi-byte values are little-endian.
 */
using Telbetor.Devices.Communication;
using Telbetor.IO.SerialCommunication;
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.FS
{
    using Devices.Communication.Exceptions;

    /// <summary>
    /// Each operation pairs a frame from FrameBuilder with a reply length and a timeout. The reply
    /// values are read from SerialPort's input buffer right after the exchange that filled it.
    /// </summary>
    public class FSDeviceSerialPortCommunication<TFrameBuilder> :
        SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
        where TFrameBuilder : FSDeviceFrameBuilder, new()
    {
        /// <summary>
        /// ASCII ACK control code. The single-byte exchange and several callers treat it as
        /// success.
        /// </summary>
        protected int SignalAck { get { return 0x06; } }
        /// <summary>
        /// ASCII NAK control code. CommunicateWithoutCrcConfirmation retries on it without raising
        /// an error.
        /// </summary>
        protected int SignalNAck { get { return 0x15; } }
        /// <summary>
        /// Reply length for the next exchange. Each receiving method sets it before sending, and
        /// the CRC loop uses it both for the read and for its all-zero scan.
        /// </summary>
        protected int NumberOfBytesToRead { get; set; }
        /// <summary>
        /// Pause in milliseconds taken before every send in all three send helpers.
        /// </summary>
        private int m_sleepBeforeSend = 10;
        /// <summary>
        /// Retry count used by both timeout overloads. Override it to change the number of retries
        /// for every operation.
        /// </summary>
        protected virtual int CommunicationAttempts
        {
            get { return 3; }
        }

        /// <summary>
        /// Asks for an 18-byte identification reply and returns its first 16 bytes as ASCII. If 15
        /// or fewer bytes arrived, it returns an empty string.
        /// </summary>
        public string ObtainDeviceName()
        {
            NumberOfBytesToRead = 18;
            string result = string.Empty;
            try
            {
                // The trailing 100 and 1 are the read timeout constant and multiplier, not an
                // attempt count. Retries come from CommunicationAttempts.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), 100, 1);

                if (SerialPort.BytesRead > 15)
                {
                    result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 16);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        public void SetFileSystemCurrentDirectory(string path)
        {
            NumberOfBytesToRead = 3;
            // This 100 ms pause comes on top of the 10 ms the helper waits before sending.
            System.Threading.Thread.Sleep(100);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCurrentDirectoryFrame(path), 500, 1);

            // Byte 0 is a status byte, and any nonzero value counts as an incorrect answer.
            if (SerialPort.InputBufferBytes[0] != 0)
                throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// Reads a file from a 138-byte reply: byte 0 is a status, byte 1 is the content length,
        /// and the content starts at offset 4. For example, status 0 with length 20 yields reply
        /// bytes 4 to 23. A nonzero status returns a result sized from byte 1 whose content stays
        /// zero-filled.
        /// </summary>
        public ReadFileResult ReadFile(string fileName)
        {
            NumberOfBytesToRead = 138;

            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadFileFrame(fileName), 500, 1);
            byte code = SerialPort.InputBufferBytes[0];
            ReadFileResult result = new ReadFileResult(SerialPort.InputBufferBytes[1]);

            if (code == 0)
            {
                // An empty file skips the copy and keeps the zero-length array made by the
                // constructor.
                if (result.DataSize == 0)
                    return result;

                MemoryStream ms = new MemoryStream();
                BinaryReader br = new BinaryReader(ms);
                BinaryWriter bw = new BinaryWriter(ms);

                // bw.Write throws if offset 4 plus DataSize runs past the end of the array
                // returned by GetInputBuffer.
                bw.Write(SerialPort.GetInputBuffer(), 4, result.DataSize);

                // Rewind so the reader sees the bytes just written.
                ms.Position = 0;

                result.SetFileContent(br.ReadBytes(result.DataSize));
            }

            return result;
        }

        public void DeleteFile(string fileName)
        {
            NumberOfBytesToRead = 3;
            // Deleting uses a 3000 ms timeout constant, where the other file commands use 500.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateDeleteFileFrame(fileName), 3000, 1);
            // Status 3 means the file was not found. Any other nonzero status counts as a refusal.
            if (SerialPort.InputBufferBytes[0] == 3)
                throw new FileNotFoundException();

            if (SerialPort.InputBufferBytes[0] != 0)
                throw new CommandRefusedException(Device);
        }

        /// <summary>
        /// Writes a file in three phases, and each reply must carry a zero status byte. First an
        /// 'S' frame carries the path, then numbered 'T' frames carry the data, then an empty 'A'
        /// frame closes the write. Any nonzero status throws CommandRefusedException and stops the
        /// sequence at that phase.
        /// </summary>
        public void WriteFile(string fileName, string directory, byte[] data)
        {
            NumberOfBytesToRead = 3;

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            // The path is directory, then '/', then fileName, with each char cut to its low byte.
            // For example, directory "A" and name "B.TXT" give the bytes of "A/B.TXT".
            foreach (char ch in directory)
                bw.Write((byte)ch);

            bw.Write((byte)'/');

            foreach (char ch in fileName)
                bw.Write((byte)ch);

            ms.Position = 0;

            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteFileFrame(br.ReadBytes((int)ms.Length), 0, (byte)'S'), 500, 1);
            if (SerialPort.InputBufferBytes[0] != 0)
                throw new CommandRefusedException(Device);

            ms = new MemoryStream();
            br = new BinaryReader(ms);
            bw = new BinaryWriter(ms);
            bw.Write(data);

            ms.Position = 0;

            byte number = 0;
            // Because the body runs before the test, empty data still sends one 'T' frame with
            // zero bytes.
            do
            {
                // l comes from the total length, not the remainder; the last chunk is shorter
                // because ReadBytes returns only what is left. For example, 300 bytes go out as
                // 132, 132 and 36 bytes in frames numbered 0, 1 and 2.
                int l = ms.Length > 132 ? 132 : (int)ms.Length;
                // number is a byte, so after frame 255 it wraps to 0.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteFileFrame(br.ReadBytes(l), number++, (byte)'T'), 500, 1);

                if (SerialPort.InputBufferBytes[0] != 0)
                    throw new CommandRefusedException(Device);
            }
            while ((ms.Length - ms.Position) > 0);

            // The closing 'A' frame carries no payload and frame number 0.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteFileFrame(new byte[0], 0, (byte)'A'), 500, 1);
            if (SerialPort.InputBufferBytes[0] != 0)
                throw new CommandRefusedException(Device);
        }

        /// <summary>
        /// The reply's first 16 bytes hold the echoed index, the parameter count and three floats.
        /// The 18-byte read leaves two more bytes, which matches the BytesRead - 2 length given to
        /// the CRC check. index is overwritten with the value the device returns.
        /// </summary>
        public void LoadCoeffcients(ref ushort index, out ushort numberOfParams, out float coeffA, out float coeffB, out float coeffC)
        {
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            NumberOfBytesToRead = 18;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLoadCofficientFrame(index), 500, 1);
            bw.Write(SerialPort.GetInputBuffer());

            ms.Position = 0;
            index = br.ReadUInt16();
            numberOfParams = br.ReadUInt16();
            coeffA = br.ReadSingle();
            coeffB = br.ReadSingle();
            coeffC = br.ReadSingle();
        }

        public void PartitionFormat(char diskName, char partition)
        {
            // This is send-only, so success means only that the frame was written.
            // NumberOfBytesToRead keeps the value from the previous call.
            CommunicateWithoutReceive(FrameBuilder.CreateFormatPartitionFrame(diskName, partition));
        }

        public void SaveCoeffcients(ushort index, ushort numberOfParams, float coeffA, float coeffB, float coeffC)
        {
            // After the 200 ms pause, the reply must be a single ACK. If every attempt gets NAK,
            // the helper returns normally and the check below throws AnswerIncorrectException.
            System.Threading.Thread.Sleep(200);
            NumberOfBytesToRead = 1;

            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSaveCofficientFrame(index, numberOfParams, coeffA, coeffB, coeffC), 500, 1);

            if (SerialPort.InputBufferBytes[0] != SignalAck)
                throw new AnswerIncorrectException(Device);
        }

        public byte GetKnobPosition()
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetKnobPositionFrame(), 500, 1);


            // The raw first reply byte is returned without a range check.
            return SerialPort.InputBufferBytes[0];
        }

        public void RcdGeneratorCalibration(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count)
        {
            // Send-only: no reply is read or checked.
            CommunicateWithoutReceive(FrameBuilder.CreateRcdGeneratorCalibrationFrame(signalType, shunt, amplitude, offset, count));
        }

        /// <summary>
        /// Sends nothing and reads one byte with a read timeout constant of 5000. ACK returns, any
        /// other byte throws AnswerIncorrectException, and no byte throws NoResponseException.
        /// </summary>
        public void MeasureComfirmation()
        {
            {
                CommunicationTimeouts ct = SerialPort.Timeouts;
                ct.ReadIntervalTimeout = 0;
                ct.ReadTotalTimeoutConstant = 5000;
                ct.ReadTotalTimeoutMultiplier = 1;

                CommunicationDelays cd = new CommunicationDelays();
                cd.DelayMsBeforeSerialPortWrite = 0;
                SerialPort.SetTimeouts(ct, SerialPort.Delays);
                SerialPort.SetPortProperties();
                NumberOfBytesToRead = 1;
                if (SerialPort.Read(NumberOfBytesToRead))
                {
                    if (SerialPort.BytesRead > 0)
                    {
                        if (SerialPort.InputBufferBytes[0] == SignalAck)
                            return;

                        throw new AnswerIncorrectException(Device);
                    }
                    else
                    {
                        throw new NoResponseException(Device);
                    }
                }

            }


        }
        /// <summary>
        /// Reads a 10-byte reply and returns its first 8 bytes as a double, with a 20000 timeout
        /// constant.
        /// </summary>
        public double RcdRe(byte shunt, byte range, float current)
        {
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRcdReFrame(shunt, range, current), 20000, 1);
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            return br.ReadDouble();
        }

        public void CheckTempLoop(out ushort temperatureZ, out ushort temperatureRCD)
        {
            NumberOfBytesToRead = 8;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckTempLoopFrame(), 2000, 1);
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            // Skips the first two bytes, so the temperatures are the ushorts at offsets 2 and 4 of
            // the 8-byte reply.
            ms.Position = 2;

            temperatureZ = br.ReadUInt16();
            temperatureRCD = br.ReadUInt16();
        }

        public void RisoDAC(ushort dacValue, byte range)
        {
            CommunicateWithoutReceive(FrameBuilder.CreateDacRisoFrame(dacValue, range));
        }

        public void RisoUHV(ushort dacValue, byte range)
        {
            CommunicateWithoutReceive(FrameBuilder.CreateUHVRisoFrame(dacValue, range));
        }

        /// <summary>
        /// Reads a 10-byte reply without sending a request and checks the CRC over all but the last
        /// two bytes received. It returns the first 8 bytes as a double. A failed Read throws
        /// NoResponseException here, not PortOperationException, and there is no retry.
        /// </summary>
        public double GetMeasureResult()
        {
            {
                NumberOfBytesToRead = 10;

                CommunicationTimeouts ct = SerialPort.Timeouts;
                ct.ReadIntervalTimeout = 0;
                ct.ReadTotalTimeoutConstant = 20000;
                ct.ReadTotalTimeoutMultiplier = 1;

                CommunicationDelays cd = new CommunicationDelays();
                cd.DelayMsBeforeSerialPortWrite = 0;
                SerialPort.SetTimeouts(ct, cd);
                SerialPort.SetPortProperties();

                if (SerialPort.Read(NumberOfBytesToRead))
                {
                    if (Telbetor.Security.StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
                    {
                        MemoryStream ms = new MemoryStream();
                        BinaryReader br = new BinaryReader(ms);
                        BinaryWriter bw = new BinaryWriter(ms);

                        bw.Write(SerialPort.GetInputBuffer());
                        ms.Position = 0;

                        return br.ReadDouble();
                    }
                    else
                    {
                        throw new AnswerIncorrectException(Device);
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }

            }

        }

        /// <summary>
        /// In the 18-byte reply, voltage comes from bytes 0 to 7 and current from bytes 8 to 15.
        /// </summary>
        public void RisoCurrent(byte range, out double voltage, out double current)
        {
            NumberOfBytesToRead = 18;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRisoCurrentFrame(range), 20000, 1);
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            voltage = br.ReadDouble();
            current = br.ReadDouble();
        }

        public double CurrentClamps(byte range)
        {
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCurrentClampsFrame(range), 20000, 1);
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            return br.ReadDouble();
        }

        /// <summary>
        /// Uses the largest timeouts in this class, constant 40000 and multiplier 200. up is the
        /// int in the first four of the six reply bytes.
        /// </summary>
        public void RpeLoop(byte lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount, out int up)
        {
            NumberOfBytesToRead = 6;

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);
            try
            {
                CommunicateWithCrcConfirmation(FrameBuilder.CreateRpeLoopFrame(lnroute, range, shunt, current, cycleCount, intCycleCount), 40000, 200);
                bw.Write(SerialPort.GetInputBuffer());
                ms.Position = 0;

                up = br.ReadInt32();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // finally makes SetPortProperties run even when the exchange throws, before the
                // exception leaves the method.
                SerialPort.SetPortProperties();
            }

        }

        public void SetRtc(byte day, byte month, ushort year, byte hours, byte minutes)
        {
            NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetRtcFrame(day, month, year, hours, minutes), 2000, 1);

            // Unlike the other ACK checks, a non-ACK reply here raises NoResponseException.
            if (SerialPort.InputBufferBytes[0] != SignalAck)
                throw new NoResponseException(Device);

        }

        /// <summary>
        /// converterResult is the ushort in the first two of the four reply bytes.
        /// </summary>
        public void SteeringAutoIso(ushort current, out ushort converterResult)
        {
            NumberOfBytesToRead = 4;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSteeringAutoIsoFrame(current), 5000, 1);
            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            converterResult = br.ReadUInt16();
        }

        internal void RCDGeneratorTest(SignalType signalType, double amplitude, double multiplier, bool correction, uint periods)
        {
            // Convert.ToByte turns the correction flag into 1 or 0 for the frame.
            CommunicateWithoutReceive(FrameBuilder.CreateRcdGeneratorTestFrame(signalType, amplitude, multiplier, Convert.ToByte(correction), periods));
        }

        internal void SterringMeasureChannel(byte routeID, byte rangesID, byte range)
        {
            NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSterringMeasureChannelFrame(routeID, rangesID, range), 5000, 0);


            // If every attempt got NAK, the buffer still starts with NAK and this check throws.
            if (SerialPort.InputBufferBytes[0] != SignalAck)
                throw new AnswerIncorrectException(Device);

        }

        /// <summary>
        /// RForward and RReverse are the doubles at offsets 0 and 8 of the 18-byte reply.
        /// </summary>
        internal void MeasureRBeepRContResistance(byte setting, out double RForward, out double RReverse)
        {
            NumberOfBytesToRead = 18;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRBeepRContResistanceFrame(setting), 20000, 1);

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            RForward = br.ReadDouble();
            RReverse = br.ReadDouble();
        }

        internal void SterringGeneratorRe(byte mode)
        {
            NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSterringGeneratorReFrame(mode), 5000, 1);

            if (SerialPort.InputBufferBytes[0] != SignalAck)
                throw new AnswerIncorrectException(Device);

        }

        /// <summary>
        /// bitRms and bitAvg are the doubles at offsets 0 and 8 of the 18-byte reply.
        /// </summary>
        internal void MeasureADS7822(ushort samplesNum, uint samplesInterval, byte count, out double bitRms, out double bitAvg)
        {
            NumberOfBytesToRead = 18;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureADS7822Frame(samplesNum, samplesInterval, count), 10000, 1);

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            bitRms = br.ReadDouble();
            bitAvg = br.ReadDouble();
        }

        internal double MeasureBattery()
        {
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureBatteryFrame(), 10000, 1);

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            return br.ReadDouble();
        }

        /// <summary>
        /// u and up are the uints at offsets 0 and 4 of the 10-byte reply.
        /// </summary>
        internal void MeasureVoltageLoop(byte LNRoute, byte generate, ushort delayms, out uint u, out uint up)
        {
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureVoltageLoopFrame(LNRoute, generate, delayms), 20000, 1);

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);

            bw.Write(SerialPort.GetInputBuffer());
            ms.Position = 0;

            u = br.ReadUInt32();
            up = br.ReadUInt32();
        }
        
        internal void ClearMeterDataFlash()
        {
            // Send-only: no reply is read or checked.
            CommunicateWithoutReceive(FrameBuilder.CreateClearMeterDataFlashFrame());
        }

        /// <summary>
        /// Sends the frame and reads NumberOfBytesToRead bytes up to attempts times, stopping at
        /// the first accepted reply. A reply is accepted when at least two bytes arrived and the
        /// CRC over all but the last two is correct. A reply longer than 3 bytes must also not be
        /// all zero. Bad replies throw only on the last attempt, while a failed Write or Read
        /// throws PortOperationException at once. With 3 attempts, a bad CRC, then an all-zero
        /// buffer, then a good reply succeeds on the third try. Zero attempts sends nothing.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
        {
            System.Threading.Thread.Sleep(m_sleepBeforeSend);

            if (initialFrame == null)
                throw new ArgumentNullException("initialFrame");

            // The output buffer is loaded once, and each retry writes the same frame again.
            SerialPort.SetOutputBuffer(initialFrame);

            bool data_corect = false;
            int attempts_left = attempts;

            while (!data_corect && attempts_left > 0)
            {
                --attempts_left;

                if (SerialPort.Write(initialFrame.Length))
                {
                    if (SerialPort.Read(NumberOfBytesToRead))
                    {
                        // At least two bytes are needed so that BytesRead - 2 is not negative.
                        if (SerialPort.BytesRead > 1)
                        {
                            if (!Telbetor.Security.StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
                            {
                                if (attempts_left == 0)
                                    throw new AnswerIncorrectException(Device);
                            }
                            else
                            {
                                if (NumberOfBytesToRead > 3)
                                { bool brutto = false;
                                    // The scan covers NumberOfBytesToRead buffer bytes, not
                                    // BytesRead, and any nonzero byte marks the reply as real.
                                    for (int i = 0; i < NumberOfBytesToRead; i++)
                                    {
                                        if (SerialPort.GetInputBuffer()[i] != 0)
                                        {
                                            brutto = true;
                                        }
                                    }
                                    data_corect = brutto;

                                    if ((attempts_left == 0) && brutto == false)
                                        throw new NoResponseException(Device);
                                }
                                else { data_corect = true; }
                            }
                        }
                        else
                        {
                            if (attempts_left == 0)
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

                if (data_corect)
                    break;
            }
        }

        /// <summary>
        /// Sets the read interval timeout to 0, the given total constant and multiplier, and no
        /// delay before writing. It applies them to the port, then runs the loop with
        /// CommunicationAttempts, ignoring any count the caller might expect.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, uint readTotalTimeoutMultiplier)
        {
            CommunicationTimeouts ct = SerialPort.Timeouts;
            ct.ReadIntervalTimeout = 0;
            ct.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
            ct.ReadTotalTimeoutMultiplier = readTotalTimeoutMultiplier;

            CommunicationDelays cd = new CommunicationDelays();
            cd.DelayMsBeforeSerialPortWrite = 0;
            SerialPort.SetTimeouts(ct, cd);
            SerialPort.SetPortProperties();
            CommunicateWithCrcConfirmation(initialFrame, CommunicationAttempts);
        }

        /// <summary>
        /// Accepts a reply only when its first byte is ACK. A NAK retries, and on the last attempt
        /// it ends the loop without an exception, so callers check byte 0 themselves. Any other
        /// byte, or an empty read, throws only on the last attempt. A failed Write or Read throws
        /// PortOperationException at once.
        /// </summary>
        protected virtual void CommunicateWithoutCrcConfirmation(byte[] initialFrame, ushort attempts)
        {
            System.Threading.Thread.Sleep(m_sleepBeforeSend);
            if (initialFrame == null)
                throw new ArgumentNullException("initialFrame");

            SerialPort.SetOutputBuffer(initialFrame);

            bool data_corect = false;

            // Trace with 3 attempts and the replies NAK, NAK, NAK: attempts goes 2, 1, 0, the loop
            // exits normally, and the buffer still starts with NAK.
            while (!data_corect && attempts > 0)
            {
                attempts--;
                if (SerialPort.Write(initialFrame.Length))
                {
                    if (SerialPort.Read(NumberOfBytesToRead))
                    {
                        if (SerialPort.BytesRead > 0)
                        {
                            if (SerialPort.InputBufferBytes[0] == SignalAck)
                            {
                                data_corect = true;
                            }
                            else if (SerialPort.InputBufferBytes[0] == SignalNAck)
                            {
                                data_corect = false;
                            }
                            else if (attempts == 0)
                            {
                                throw new AnswerIncorrectException(Device);
                            }

                        }
                        else
                        {
                            if (attempts == 0)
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
        /// <summary>
        /// Same setup as the CRC overload, then runs the ACK loop with CommunicationAttempts cast
        /// to ushort.
        /// </summary>
        protected virtual void CommunicateWithoutCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, uint readTotalTimeoutMultiplier)
        {

            CommunicationTimeouts ct = SerialPort.Timeouts;
            ct.ReadIntervalTimeout = 0;
            ct.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
            ct.ReadTotalTimeoutMultiplier = readTotalTimeoutMultiplier;

            CommunicationDelays cd = new CommunicationDelays();
            cd.DelayMsBeforeSerialPortWrite = 0;
            SerialPort.SetTimeouts(ct, cd);
            SerialPort.SetPortProperties();

            CommunicateWithoutCrcConfirmation(initialFrame, (ushort)CommunicationAttempts);
        }

        /// <summary>
        /// Sends without reading, so NumberOfBytesToRead and the input buffer keep what the
        /// previous exchange left. Only a failed Write raises PortOperationException.
        /// </summary>
        protected virtual void CommunicateWithoutReceive(byte[] initialFrame)
        {
            System.Threading.Thread.Sleep(m_sleepBeforeSend);
            if (initialFrame == null)
                throw new ArgumentNullException("initialFrame");

            SerialPort.SetOutputBuffer(initialFrame);

            if (!SerialPort.Write(initialFrame.Length))
                throw new PortOperationException();
        }
    }

}
