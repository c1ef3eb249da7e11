/*
 * Talks to the device over a serial port, mapping an EEPROM-style byte interface onto 8-byte
 * coefficient blocks and sending the other commands built by the frame builder. Every exchange
 * goes through CommunicateWithCrcConfirmation. It sends a frame and waits for a reply of the
 * expected length. It then drops the reply's first byte and checks the CRC, retrying and
 * restarting the port as needed. The set, switch, reset and save methods then call
 * CheckConfirmation, which expects the acknowledge byte at index 4. The read methods instead
 * decode values from GetReceivedFrame starting at index 4.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Communication.Interfaces;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Properties;
using Telbetor.Security;
using Telbetor.Utilities;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500
{
    public class LKN2500SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
      where TFrameBuilder : LKN2500FrameBuilder, new()
    {
        /// <summary>
        /// Time of the most recent exchange attempt; CommunicateWithCrcConfirmation updates it
        /// between retries and on every exit.
        /// </summary>
        private DateTime m_TimeOffLastSend = DateTime.Now;

        public LKN2500SerialPortCommunication()
        {
        }

        public override uint EepromSize => s_EEPROMSize;

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        public override ushort SerialNumberAddress =>0x00;

        protected override int ObtaintDeviceNameReceiveLength => 20;

        /// <summary>
        /// Added to the expected reply length; with 0 a reply must be exactly frameLength bytes.
        /// </summary>
        protected override int FrameReceiveAdditionalsBytes => 0;

        protected override int ObtaintDeviceNameIndexOfByteStart => 4;

        protected override int CommunicationAttempts => 3;

        /// <summary>
        /// Index in the outgoing frame whose byte CommunicateWithCrcConfirmation shows as a
        /// character in its error messages.
        /// </summary>
        protected override ushort OrderPositionInFrame => 3;

        public override byte[] ReadEeprom(ushort address, uint length)
        {

            uint eepromLenght = EepromSize; //does not change
            ushort backStepForReceivedByteArray = 0;
            uint numberOfBytesForRequest;

            // Rounds the length up to whole 8-byte blocks: 5 gives 8, 16 stays 16, 17 gives 24.
            numberOfBytesForRequest = length % 8 == 0 ? length : 8 * (length / 8 + 1);
            byte[] result = new byte[length];

            // If the rounded request would run past the end of the EEPROM while the requested
            // range fits, the start moves back by the padding. The offset records where the wanted
            // bytes begin; e.g. size 40, address 36, length 4 gives address 32 and offset 4.
            if (address + length <= eepromLenght && address + numberOfBytesForRequest > eepromLenght)
            {
                backStepForReceivedByteArray = (ushort)(numberOfBytesForRequest - length);
                address = (ushort)(address - backStepForReceivedByteArray);
            }

            // An unaligned start moves down to its 8-byte block and the remainder is added to the
            // offset: address 13 becomes 8 with offset 5, so two bytes at 13 are copied from reply
            // bytes 9 and 10.
            if (address % 8 != 0)
            {
                backStepForReceivedByteArray = (ushort)(backStepForReceivedByteArray + (ushort)(address % 8));
                numberOfBytesForRequest = numberOfBytesForRequest + (uint)(address % 8);
                address = (ushort)(address - (ushort)(address % 8));
            }

            // One block is requested by its block index, address / 8, so address 32 gives 4; a
            // 14-byte reply is expected, and the block's bytes start at index 4 of the received
            // frame.
            CommunicateWithCrcConfirmation(FrameBuilder.createReadCoefficients((CoefficientsAddressesEnum)(byte)(address/8)), 4 + 10);

            try
            {
                // If the wanted bytes run past the received frame, Array.Copy fails. The failure
                // is reported as ArgumentOutOfRangeException with the adjusted address, the length
                // and the EEPROM size.
                Array.Copy(GetReceivedFrame, 4 + backStepForReceivedByteArray, result, 0, length);
            }
            catch
            {
                throw new ArgumentOutOfRangeException("address: " + address.ToString() + " data length: " + length.ToString() + " eeprom size " + eepromLenght.ToString());
            }

            return result;
        }

        public override void WriteEeprom(ushort address, byte[] data, ushort length)
        {

            uint eepromLenght = EepromSize; //does not change
            ushort backStepForDataArray = 0;
            ushort lengthToRead;

            // Read-modify-write: the write covers whole 8-byte blocks, so the current contents are
            // read first and only the caller's bytes are replaced.
            lengthToRead = (ushort)(length % 8 == 0 ? length : 8 * (length / 8 + 1));

            // An unaligned address moves down to its block start, and the data is placed at the
            // remainder inside the buffer. The rounding above uses length alone, so
            // backStepForDataArray plus data.Length must fit in lengthToRead, or the copy below
            // throws.
            if (address % 8 != 0)
            {
                backStepForDataArray = (ushort)(backStepForDataArray + (ushort)(address % 8));
                address = (ushort)(address - (ushort)(address % 8));
            }

            if (address + lengthToRead > eepromLenght)
            {
                throw new ArgumentOutOfRangeException("address");
            }

            byte[] previousEepromData = new byte[lengthToRead];

            Array.Copy(ReadEeprom(address, lengthToRead), 0, previousEepromData, 0, lengthToRead);

            // Copies all of data, not just length bytes, over the bytes read back; e.g. address 13
            // with two bytes puts them at offsets 5 and 6 of the block at address 8.
            Array.Copy(data, 0, previousEepromData, backStepForDataArray, data.Length);

            // No CheckConfirmation follows, so success here means a 7-byte reply with a correct
            // CRC.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteEepromFrame(address, previousEepromData), 4 + 3);
        }

        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo>{
                new CrcInfo(0, 10, 0xff)
            };
        }

        /// <summary>
        /// Four bytes per coefficient name, sizeof(float); e.g. an enum with 10 names gives 40
        /// bytes.
        /// </summary>
        internal static readonly UInt16 s_EEPROMSize = (ushort)(Enum.GetNames(typeof(Enums.CoefficientsNamesEnum)).Length * sizeof(float));

        internal void requestSetCurrentMeasurementGain(CurrentGainEnum currentMeasurementGain)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createSetCurrentMeasurementGain(currentMeasurementGain), 4 + 3);
            CheckConfirmation();
        }

        internal void requestSetGenerator(GeneratorModeEnum mode, GeneratorSignalEnum signal, GeneratorPowerEnum power)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createSetGenerator(mode, signal, power), 4 + 3);
            CheckConfirmation();
        }

        internal void requestSwitchTransmitter(TransmittingEnum onOff)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createSwitchTransmitter(onOff), 1000/*wait longer*/, 7);
            CheckConfirmation();
        }

        internal void requestSystemReset()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createRequestSystemReset(), 1);
            CheckConfirmation();
        }

        internal float requestGetMeasurementResult(GetResultEnum resultType)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createRequestMeasurementResult(resultType), 10);
            // Reads one float from reply bytes 4 to 7, little-endian as BinaryReader reads it.
            return ExtractReceivedSingle(1, 4)[0];
        }

        internal void setSerialNumber(string serialNumber)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createSetSerialNumberFrame(serialNumber), 4 + 3);
            CheckConfirmation();
        }

        internal void getTwoCoefficients(CoefficientsAddressesEnum coefficientsAddresses, out float coeffA, out float coeffB)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createReadCoefficients(coefficientsAddresses), 4 + 10);
            coeffA = ExtractReceivedSingle();
            coeffB = ExtractReceivedSingle();
        }

        internal void saveTwoCoefficients(CoefficientsAddressesEnum coeffAddress, float coeffA, float coeffB)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var reader = new BinaryReader(stream);

            // BinaryWriter writes each float as 4 little-endian IEEE bytes, e.g. 1.0f as 00 00 80
            // 3F, so the 8-byte payload holds coeffA and then coeffB; the stream is rewound to
            // read them back.
            writer.Write(coeffA);
            writer.Write(coeffB);
            writer.Flush();
            stream.Position = 0;

            CommunicateWithCrcConfirmation(FrameBuilder.createWriteCoeffToVolatileMem(coeffAddress, reader.ReadBytes(8)), 4 + 3);
            CheckConfirmation();
        }

        internal string getSerialNumber()
        {
            // Expects a 12-byte reply and decodes bytes 4 to 9 as the six-character serial number.
            CommunicateWithCrcConfirmation(FrameBuilder.createRequestSerialNumberFrame(), 4 + 8);
            return Encoding.UTF8.GetString(ExtractReceivedByte(4 + 8).Skip(4).Take(6).ToArray());
        }

        internal void saveCoefficients(UInt16 CRC)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.createSaveCoefficientsNonVolativeMemory(CRC), 4 + 4);
            CheckConfirmation();
        }

        /// <summary>
        /// Copies the whole received frame into a stream and reads count consecutive little-endian
        /// floats starting at streamPosition. A frame too short for them makes ReadSingle throw
        /// EndOfStreamException.
        /// </summary>
        private float[] ExtractReceivedSingle(int count, int streamPosition)
        {
            float[] values = new float[count];
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var reader = new BinaryReader(stream);

            writer.Write(GetReceivedFrame, 0, GetReceivedFrame.Length);

            stream.Position = streamPosition;

            for (int i = 0; i < count; i++)
            {
                values[i] = reader.ReadSingle();
            }

            return values;
        }

        protected override void CheckConfirmation()
        {
            CheckConfirmation(SignalAck);
        }

        /// <summary>
        /// The reply's byte at index 4 must equal acceptedSignal. Otherwise the bytes read are
        /// listed in lowercase hex without padding, e.g. "(0x6;0x15)", and appended to the error
        /// text.
        /// </summary>
        protected override void CheckConfirmation(byte acceptedSignal)
        {
            if (GetReceivedFrame[4] == acceptedSignal)
            {
                return;
            }
            else
            {
                string inBufferBytes = "(";
                for (int i = 0; i < SerialPort.BytesRead; i++)
                {
                    if (i > 0)
                        inBufferBytes += ";";

                    inBufferBytes += string.Format("0x{0:x}", SerialPort.InputBufferBytes[i]);
                }
                inBufferBytes += ")";

                throw new AnswerIncorrectException(Device, Telbetor.Properties.Resources.E_AnswerIncorrect + inBufferBytes);
            }
        }

        /// <summary>
        /// Runs up to RepairPortsAttempts port sessions, each with up to CommunicationAttempts
        /// sends, and returns as soon as a reply of the expected length passes the CRC check.
        /// </summary>
        protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            // A positive frameLength fixes the expected byte count, e.g. 14 waits for 14 bytes.
            int bytesInFrame = frameLength > 0 ? frameLength + FrameReceiveAdditionalsBytes : SerialPort.InputBufferBytes.Count;
            string errMsg;
            string inBufferBytes = string.Empty;

            errMsg = $" '{(char)initialFrame[OrderPositionInFrame]}'; " + inBufferBytes;

            for (int counterRepairPorts = 0; counterRepairPorts < RepairPortsAttempts; counterRepairPorts++)
            {
                try
                {
                    if (initialFrame != null)
                    {
                        SerialPort.SetOutputBuffer(initialFrame);

                        for (int counterRetries = 0; counterRetries < CommunicationAttempts; counterRetries++)
                        {
                            if (SerialPort.Write(initialFrame.Length))
                            {
                                SerialPort.AddCommunicationAttemptsCounter();

                                if (SerialPort.Read(bytesInFrame, 0))
                                {
                                    if (SerialPort.BytesRead == bytesInFrame || frameLength == 0)
                                    {
                                        // The first reply byte is dropped, and the rest goes to
                                        // DataCorrect with its last two bytes outside the given
                                        // length; a 14-byte reply leaves 13 bytes with length 11.
                                        byte[] tempArray = SerialPort.GetInputBuffer();
                                        var frameWithOutPrefix = new byte[frameLength - 1];
                                        Array.Copy(tempArray, 1, frameWithOutPrefix, 0, frameLength - 1);//remove client byte

                                        if (StandardCrcHelper.DataCorrect(frameWithOutPrefix, frameWithOutPrefix.Length - 2))
                                        {
                                            return; //do not handle errors now
                                        }
                                        else if (counterRetries == CommunicationAttempts - 1)
                                        {
                                            // A bad CRC becomes AnswerIncorrectException only on
                                            // the last attempt; earlier ones fall through to a
                                            // retry.
                                            errMsg +=
                                                    "Incorrect CRC received frame";
                                            errMsg = new AnswerIncorrectException(Device).Message + errMsg;
                                            throw new AnswerIncorrectException(Device, errMsg);
                                        }
                                    }
                                    else
                                    {
                                        // A reply of the wrong size is retried the same way. On
                                        // the last attempt it ends in AnswerIncorrectException
                                        // with both byte counts, or in NoResponseException if
                                        // nothing arrived.
                                        if (SerialPort.BytesRead > 0)
                                        {
                                            if (counterRetries == CommunicationAttempts - 1)
                                            {
                                                errMsg +=
                                                    "Received: " + SerialPort.BytesRead.ToString() +
                                                    " bytes. Wait for: " + bytesInFrame.ToString() + " bytes";
                                                errMsg = new AnswerIncorrectException(Device).Message + errMsg;
                                                throw new AnswerIncorrectException(Device, errMsg);
                                            }
                                        }
                                        else
                                        {
                                            if (counterRetries == CommunicationAttempts - 1)
                                            {
                                                errMsg = new NoResponseException(Device).Message + errMsg;
                                                throw new NoResponseException(Device, errMsg);
                                            }
                                        }
                                    }
                                    // Reached only after a failed attempt that did not throw;
                                    // waits 100 ms before sending again.
                                    m_TimeOffLastSend = DateTime.Now;
                                    Thread.Sleep(100); //pauses between communication attempts
                                }
                                else
                                {
                                    // A failed read or write skips the remaining sends and goes to
                                    // the port-restart handling below.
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
                        throw new ArgumentNullException("initialFrame");
                    }
                }
                catch (PortClosedException)
                {
                    // Port errors restart the port and begin a new round of sends. In the last
                    // session the exception is passed on instead.
                    if (counterRepairPorts == RepairPortsAttempts - 1)
                        throw;
                    else
                    {
                        SerialPort.RestartPort();
                        continue;
                    }
                }
                catch (PortOperationException)
                {
                    if (counterRepairPorts == RepairPortsAttempts - 1)
                        throw;
                    else
                    {
                        SerialPort.RestartPort();
                        continue;
                    }
                }
                catch (ArgumentNullException)
                {
                    // Caught ahead of the general handler, so a missing frame is rethrown without
                    // adding to the error counter.
                    throw;
                }
                catch (Exception)
                {
                    // Any other exception is counted as a communication error and rethrown without
                    // a restart. This includes the reply errors thrown above unless they derive
                    // from the port exceptions.
                    SerialPort.AddCommunicationAttemptsErrorCounter();

                    throw;
                }
                finally
                {
                    // Runs on the successful return and on every exception.
                    m_TimeOffLastSend = DateTime.Now;
                }
            }
        }
    }
}
