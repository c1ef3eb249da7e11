/*
 * Runs request-reply exchanges with the device over a serial port, using frames from FrameBuilder.
 * Each public operation calls CommunicateWithCrcConfirmation with a read timeout and the expected
 * reply length. That method applies the timeout, retries port failures by restarting the port, and
 * restores the saved timeout afterwards. Each attempt happens in the static
 * CommunicateWithCrcConfirmationBase: it writes with DTR disabled, re-enables DTR, reads, and
 * accepts a reply only when the address, length byte and CRC match. Callers then read results from
 * the shared input buffer starting at byte 2, and CheckAnswerCorrect turns a status byte found
 * there into success or an exception.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.CrossDevice
{
    public class CrossSerialCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
        where TFrameBuilder : CrossFrameBuilder, new()
    {
        /// <summary>
        /// These status codes sit at byte 2 of a five-byte reply. CheckAnswerCorrect turns each
        /// code other than ACK into its own exception.
        /// </summary>
        protected const int SignalAck = 0x06;
        protected const int SignalI2cError = 0x07;
        protected const int SignalAdcError = 0x08;
        protected const int Signal1WireError = 0x09;
        protected const int SignalMemoryCrcError = 0x0A;
        protected const int SignalStabilisationError = 0x0B;
        protected const int SignalProgramError = 0x0C;
        protected const int SignalSupplyError = 0x0D;
        protected const int SignalNAck = 0x21;

        public virtual string DeviceNameToSearch => throw new NotSupportedException();

        /// <summary>
        /// Number of write-and-read attempts inside one call of the static exchange loop.
        /// </summary>
        protected virtual int CommunicationAttempts => 5;
        /// <summary>
        /// Evaluates to 10. It is the number of tries in CommunicateWithCrcConfirmation, with a
        /// port restart between tries.
        /// </summary>
        protected virtual int RepairPortsAttempts => SignalMemoryCrcError;
        protected virtual int DelayMsBeforeSerialPortWrite => 20;

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public virtual string ObtainDeviceName()
        {
            // The reply is the address, the length byte, DeviceNameToSearch.Length + 8 text bytes
            // and two CRC bytes. For a 3-character name that is 15 bytes, and 11 characters are
            // decoded from offset 2.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), 500, DeviceNameToSearch.Length + 8 + 4);
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 2, DeviceNameToSearch.Length + 8);
        }

        public void ClearAll()
        {
            // Expects a five-byte status reply. The status is checked here because the inner loop
            // decodes status only when the reply length differs from the expected one.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateClearAllFrame(), 3000, 5);
            CheckAnswerCorrect();
        }

        public void SetGroupStates(List<PortStates> portStates)
        {
            // Works on a copy so the batching below can remove entries without changing the
            // caller's list.
            var portStatesCopyList = new List<PortStates>(portStates);

            foreach (var portState in portStatesCopyList)
            {
                // The whole list is validated before any frame is sent. A read-only port is
                // rejected, and a port being switched on is refused while any port listed as
                // blocking it reads as on.
                if (portState.ResultParametersPort.ReadOnlyValue) throw new ArgumentOutOfRangeException();
                if (!portState.State) continue;
                var blocked = GetGroupStates(portState.ResultParametersPort.ResultParametersPortBlocked);
                foreach (var blockedPortState in blocked)
                {
                    if (blockedPortState.State)
                        throw new InvalidOperationException();
                }
            }

            // Sends the list in batches that keep the caller's order. A port with a nonzero delay
            // is taken only when it heads the remaining list, after sleeping for its delay; any
            // later delayed port ends the batch. For [A:0, B:100, C:0], the first batch is [A],
            // and the second sleeps 100 ms and then sends [B, C].
            while (portStatesCopyList.Count > 0)
            {
                var portsToOperate = new List<PortStates>();
                foreach (var portState in portStatesCopyList)
                {
                    if (portState.ResultParametersPort.DelayMsBeforeChange == 0)
                        portsToOperate.Add(portState);
                    else
                    {
                        if (portState != portStatesCopyList[0]) break;
                        Thread.Sleep(portState.ResultParametersPort.DelayMsBeforeChange);
                        portsToOperate.Add(portState);
                    }
                }

                foreach (var port in portsToOperate)
                {
                    portStatesCopyList.Remove(port);
                }

                // Each batch is a separate exchange, and its five-byte status reply must be ACK
                // before the next batch is sent.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateSetGroupStatesFrame(portsToOperate), 1000, 5);
                CheckAnswerCorrect();
            }
        }

        public List<PortStates> GetGroupStates(List<ResultParametersPort> portsCollection)
        {
            // An empty request returns an empty list without using the port.
            if (portsCollection.Count == 0) return new List<PortStates>();
            var returnList = new List<PortStates>();
            // The reply is the address, the length byte, one state byte per requested port and two
            // CRC bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetGroupStatesFrame(portsCollection), 1000,
                4 + portsCollection.Count);
            for (var i = 0; i < portsCollection.Count; i++)
            {
                // Any state byte other than 0 or 1 rejects the whole reply.
                if (SerialPort.InputBufferBytes[i + 2] != 0x00 && SerialPort.InputBufferBytes[i + 2] != 0x01)
                    throw new AnswerIncorrectException(Device);
                returnList.Add(new PortStates(portsCollection[i],
                    SerialPort.InputBufferBytes[i + 2] != 0x00));
            }

            return returnList;
        }

        public string GetSerialNumber()
        {
            var serialNumber = string.Empty;
            // The reply is 10 bytes: address, length byte, six serial-number characters and two
            // CRC bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSerialNumberFrame(), 500, 10);
            for (var i = 0; i < 6; i++)
            {
                serialNumber += (char)SerialPort.InputBufferBytes[2 + i];
            }
            return serialNumber;
        }

        public void SetSerialNumber(string serialNumber)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSerialNumberFrame(serialNumber), 500, 0x05);
            CheckAnswerCorrect();
        }

        public void GetValuesFromMemory(byte range, out double value1, out double value2)
        {
            var memoryStream = new MemoryStream();
            var br = new BinaryReader(memoryStream);
            var bw = new BinaryWriter(memoryStream);
            // The reply is 12 bytes, with two little-endian floats at offsets 2 and 6. They are
            // read back through a stream and widened to double.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetValuesFromMemoryFrame(range), 500, 12);
            bw.Write(SerialPort.GetInputBuffer(), 2, 10);

            memoryStream.Position = 0;
            value1 = br.ReadSingle();
            value2 = br.ReadSingle();
        }

        public void SetValuesToMemory(byte range, double value1, double value2)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetValuesToMemoryFrame(range, value1, value2), 500, 0x05);
            CheckAnswerCorrect();
        }

        public TimeSpan GetWorkTime()
        {
            var memoryStream = new MemoryStream();
            var br = new BinaryReader(memoryStream);
            var bw = new BinaryWriter(memoryStream);
            // The reply is 8 bytes: address, length byte, a 4-byte little-endian count at offset
            // 2, and two CRC bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetWorkTimeFrame(), 500, 8);
            bw.Write(SerialPort.GetInputBuffer(), 2, 4);
            memoryStream.Position = 0;
            // The device reports work time in milliseconds as a uint32. It is converted to ticks
            // as a long so that the whole unsigned range is kept.
            return new TimeSpan(br.ReadUInt32() * TimeSpan.TicksPerMillisecond);
        }

        public void ChangeBootUserMode(BootUserMode bootUserMode)
        {
            try
            {
                // The 1 ms read timeout keeps the exchange from waiting for a reply, and no status
                // is checked afterwards. Only NoResponseException is swallowed, which is thrown
                // when every attempt read a reply that failed the checks; port errors still
                // propagate.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateChangeBootUserModeFrame(bootUserMode), 1, 5);
            }
            catch (NoResponseException)
            {
                // Если DTR не отключён сразу, то ответа не будет
            }
        }

        public void PageFlashSend(ushort halfPageIndex, byte[] halfPageContent)
        {
            // The frame builder enforces the half-page index and payload length limits and throws
            // before anything is sent.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateFlashPageSendFrame(halfPageIndex, halfPageContent), 500, 5);
            CheckAnswerCorrect();
        }

        public void HalfPageEepromSend(byte halfPageIndex, byte[] halfPageContent)
        {
            // EEPROM writes get a 3000 ms read timeout, compared with 500 ms for flash half pages.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateHalfEepromPageSendFrame(halfPageIndex, halfPageContent), 3000, 5);
            CheckAnswerCorrect();
        }

        public byte[] HalfPageEepromRead(byte halfPageIndex)
        {
            // Expects 132 bytes: address, length byte, 128 data bytes and two CRC bytes. The data
            // is copied out from offset 2.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateHalfEepromPageReadFrame(halfPageIndex), 500, 128 + 3 + 1);
            var answer = new byte[128];
            Array.Copy(SerialPort.GetInputBuffer(), 2, answer, 0, 128);
            return answer;
        }

        public void CalculateCrcMakeBackupCopy()
        {
            // Uses the longest timeout of any operation here, 5000 ms.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCalculateCrcMakeBackupCopyFrame(), 5000, 5);
            CheckAnswerCorrect();
        }

        protected void CheckAnswerCorrect()
        {
            // Byte 2 is the status byte that follows the address and length byte. Any code not
            // listed here is reported as no response.
            switch (SerialPort.InputBufferBytes[2])
            {
                case SignalAck: return;
                case SignalI2cError: throw new I2CErrorException(Device);
                case SignalAdcError: throw new AdcErrorException(Device);
                case Signal1WireError: throw new OneWireErrorException(Device);
                case SignalMemoryCrcError: throw new MemoryCrcErrorException(Device);
                case SignalStabilisationError: throw new StabilisationErrorException(Device);
                case SignalProgramError: throw new ProgramErrorException(Device);
                case SignalSupplyError: throw new SupplyErrorException(Device);
                case SignalNAck: throw new AnswerIncorrectException(Device);
                default: throw new NoResponseException(Device);
            }
        }

        protected void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, int numberOfBytesToRead)
        {
            // The timeout override lasts only for this call: the finally block puts the saved
            // ReadTotalTimeoutConstant back. The write delay from DelayMsBeforeSerialPortWrite
            // stays applied.
            var savedTimeouts = SerialPort.Timeouts;
            var savedTotalTimeoutConstant = savedTimeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
            var delaysToSet = new CommunicationDelays
            { DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite };
            SerialPort.SetTimeouts(savedTimeouts, delaysToSet);
            SerialPort.SetPortProperties();

            try
            {
                // Only PortClosedException and PortOperationException are retried, with a port
                // restart before the next try, and the last failure is rethrown. Device status
                // exceptions and NoResponseException pass straight out. With zero or fewer
                // attempts, the method returns without sending anything.
                for (var i = 0; i < RepairPortsAttempts; i++)
                {
                    try
                    {
                        CommunicateWithCrcConfirmationBase(initialFrame, numberOfBytesToRead);
                        return;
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
                }
            }
            finally
            {
                savedTimeouts.ReadTotalTimeoutConstant = savedTotalTimeoutConstant;
                SerialPort.SetTimeouts(savedTimeouts, delaysToSet);
                SerialPort.SetPortProperties();
            }
        }

        protected float[] GetFloatsFromSerialPort()
        {
            // The payload is BytesRead minus the address, length byte and two CRC bytes, and it
            // must hold whole floats. A 16-byte reply leaves 12 bytes, which is three floats.
            if ((SerialPort.BytesRead - 4) % 4 > 0)
            {
                throw new AnswerIncorrectException(Device);
            }

            var arrayResults = new float[(SerialPort.BytesRead - 4) / 4];
            var memoryStream = new MemoryStream();
            var br = new BinaryReader(memoryStream);
            var bw = new BinaryWriter(memoryStream);
            bw.Write(SerialPort.GetInputBuffer(), 2, SerialPort.BytesRead - 4);
            memoryStream.Position = 0;
            for (var i = 0; i < arrayResults.Length; i++)
            {
                arrayResults[i] = br.ReadSingle();
            }

            return arrayResults;
        }

        /// <summary>
        /// Unlike GetFloatsFromSerialPort, the count comes from the caller and is not checked
        /// against BytesRead.
        /// </summary>
        protected float[] GetFloatResults(int count)
        {
            var memoryStream = new MemoryStream();
            var br = new BinaryReader(memoryStream);
            var bw = new BinaryWriter(memoryStream);
            var frequencies = new float[count];
            bw.Write(SerialPort.GetInputBuffer(), 2, count * 4);
            memoryStream.Position = 0;
            for (var i = 0; i < count; i++)
            {
                frequencies[i] = br.ReadSingle();
            }
            return frequencies;
        }

        private void CommunicateWithCrcConfirmationBase(byte[] initialFrame, int numberOfBytesToRead)
        {
            CommunicateWithCrcConfirmationBase(initialFrame, numberOfBytesToRead, Device,
                SerialPort, CommunicationAttempts, FrameBuilder.ModuleAddress, CheckAnswerCorrect);
        }

        public static void CommunicateWithCrcConfirmationBase(
            byte[] initialFrame, int numberOfBytesToRead, Device device, SerialPort serialPort,
            int communicationAttempts, ModulesAdresses moduleAddress, Action checkAnswerCorrect)
        {
            try
            {
                // A null frame throws ArgumentNullException. This happens inside the try, so the
                // finally block still re-enables DTR.
                if (initialFrame != null)
                {
                    // The output buffer is set once, and each attempt below writes that same frame
                    // again.
                    serialPort.SetOutputBuffer(initialFrame);
                    for (var i = 0; i < communicationAttempts; i++)
                    {
                        var dcb = serialPort.DeviceControlBlock;
                        // DTR is held disabled while transmitting. It is enabled again only after
                        // the frame has had time to leave the port.
                        dcb.DtrControl = DtrControl.Disable;
                        serialPort.SetDeviceControlBlock(dcb);
                        serialPort.SetPortProperties();

                        Thread.Sleep(1);
                        if (serialPort.Write(initialFrame.Length))
                        {
                            // Waits 14000 / baud ms per byte, which is fourteen bit periods, plus
                            // 1 ms. A 5-byte frame at 9600 baud gives 14000 * 5 / 9600 = 7.29,
                            // truncated to 7, so the wait is 8 ms.
                            Thread.Sleep((int)(14000d * initialFrame.Length / (int)serialPort.DeviceControlBlock.BaudRate) + 1);
                            dcb.DtrControl = DtrControl.Enable;
                            serialPort.SetDeviceControlBlock(dcb);
                            serialPort.SetPortProperties();
                            if (serialPort.Read(numberOfBytesToRead))
                            {
                                // A reply is accepted when three checks pass. Its first byte must
                                // be this module's address. Its length byte must equal BytesRead -
                                // 4, which leaves out the address, the length byte and the two CRC
                                // bytes. The CRC check, starting at the length byte and covering
                                // BytesRead - 3 bytes, must pass.
                                if (serialPort.BytesRead > 0 &&
                                    serialPort.GetInputBuffer()[0] == (byte)moduleAddress &&
                                    serialPort.GetInputBuffer()[1] == serialPort.BytesRead - 2 - 2 &&
                                    StandardCrcHelper.DataCorrect(serialPort.GetInputBuffer(), 1, serialPort.BytesRead - 1 - 2))
                                {
                                    // When a longer reply was expected but a five-byte one
                                    // arrived, it is treated as a status reply and decoded, so a
                                    // device error surfaces here. An ACK returns as success.
                                    if (serialPort.BytesRead != numberOfBytesToRead && serialPort.BytesRead == 5)
                                        checkAnswerCorrect();
                                    return;
                                }
                            }
                            else throw new PortOperationException();
                        }
                        else throw new PortOperationException();
                        // A reply that fails the checks is retried after 20 ms. A failed write or
                        // read instead throws PortOperationException at once, and the caller's
                        // port restart handles recovery.
                        Thread.Sleep(20);
                    }
                    // Reached only after every attempt read a reply that failed the checks.
                    throw new NoResponseException(device);
                }
                throw new ArgumentNullException();
            }
            catch
            {
                throw;
            }
            finally
            {
                // DTR is re-enabled on every exit path, including exceptions and the early return.
                var dcb = serialPort.DeviceControlBlock;
                dcb.DtrControl = DtrControl.Enable;
                serialPort.SetDeviceControlBlock(dcb);
                serialPort.SetPortProperties();
            }
        }
    }
}
