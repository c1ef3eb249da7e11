/*
 * Talks to a PQM701 meter over a serial port. Each request method sets m_NumberOfBytesToRead to
 * the answer length it expects, builds a frame with FrameBuilder and sends it through
 * CommunicateWithCrcConfirmation, which writes, reads and checks the CRC. The answer stays in the
 * serial port's input buffer, and the caller slices its fields out of it, usually through a
 * MemoryStream and a BinaryReader. Because the expected length is a shared field, it must be set
 * right before each exchange. The save, write-coefficients and set-channel commands also require
 * the first answer byte to equal SignalAck.
 */
using System;
using System.IO;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Major.PQM.PQM701
{
    public class PQM701SerialPortCommunication : SerialPortDeviceCommunicationWithFrameBuilder<PQM701FrameBuilder>
    {
        /// <summary>
        /// Expected answer length for the next exchange, passed to SerialPort.Read. Every request
        /// method overwrites it, so the initial 200 matters only if an exchange runs before any of
        /// them sets it.
        /// </summary>
        private int m_NumberOfBytesToRead = 200;

        /// <summary>
        /// Number of tries per request in CommunicateWithCrcConfirmation; with 1, a missing answer
        /// or a bad CRC throws at once.
        /// </summary>
        private int m_CommunicationAttempts = 1;
        protected const int SignalAck = 6;
        protected const int SignalNAck = 21;

        /// <summary>
        ///     Прочитать идетификатор прибора в кадре типа D2
        /// </summary>
        /// <returns>Строковый представление идентификатора прибора</returns>
        public virtual string ObtainDeviceName()
        {
            // 23 bytes are expected, but only the first 17 are decoded below as the ASCII
            // identifier.
            m_NumberOfBytesToRead = 23;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());
            //Идентификатор занимает 17 байт с 0
            return System.Text.Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 17);
        }

        /// <summary>
        /// метод, выполняющий чтение данных в кадре типа D0
        /// </summary>
        /// <param name="measureNumber">номер выбранного измерения</param>
        /// <param name="allSystemActuallFrame">массив мгновенных значений измерений</param>
        /// <param name="phaseFrame">массив действующих фазных значений</param>
        public virtual void ReadFrameOdType0(byte measureNumber
            , out byte[] allSystemActuallFrame, out byte[] phaseFrame)
        {
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            phaseFrame = new byte[104];
            allSystemActuallFrame = new byte[96];
            // Measurement 0 answers with only the 96-byte system block plus 2 CRC bytes (98). Any
            // other number adds the 104-byte phase block (96 + 104 + 2 = 202).
            if (measureNumber == 0)
            {
                m_NumberOfBytesToRead = 98;
            }
            else
            {
                m_NumberOfBytesToRead = 202;
            }
            CommunicateWithCrcConfirmation(FrameBuilder.CreateOdType0Frame(measureNumber));
            // Any other length, including a short read, is rejected. The CRC bytes are copied into
            // the stream but never reach the returned arrays.
            if ((SerialPort.BytesRead != 202) && (SerialPort.BytesRead != 98))
            {
                throw new AnswerIncorrectException(Device);
            }
            writer.Write(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
            input.Position = 0;

            allSystemActuallFrame = reader.ReadBytes(96);
            // For measurement 0, phaseFrame stays the zero-filled 104-byte array created above.
            if (measureNumber > 0)
            {
                phaseFrame = reader.ReadBytes(104);
            }
        }

        /// <summary>
        /// метод, выполняющий чтение данных в кадре типа D1
        /// </summary>
        /// <param name="measureNumber">номер выбранного измерения</param>
        /// <param name="harmonicFrame">фрейм гармоник</param>
        /// <param name="phaseFrame">фрейм фазы</param>
        public virtual void ReadFrameOdType1(byte measureNumber
            , out byte[] harmonicFrame, out byte[] phaseFrame)
        {
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            harmonicFrame = new byte[1400];
            phaseFrame = new byte[104];
            const byte beginningHarmonic = 0x7F;
            // 1506 = 104-byte phase block + 1400-byte harmonic block + 2 CRC bytes. Only the first
            // 1504 are copied, and the phase block comes first.
            m_NumberOfBytesToRead = 1506;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateOdType1TypeFrame(measureNumber, beginningHarmonic));
            if (SerialPort.BytesRead != 1506)
            {
                throw new AnswerIncorrectException(Device);
            }
            writer.Write(SerialPort.GetInputBuffer(), 0, 1504);
            input.Position = 0;
            phaseFrame = reader.ReadBytes(104);
            harmonicFrame = reader.ReadBytes(1400);
        }

        /// <summary>
        /// метод, выполняющий ввод пароля
        /// </summary>
        /// <param name="pin">введенный пароль</param>
        public virtual void EnterPin(int pin)
        {
            m_NumberOfBytesToRead = 23;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateAuthorisationFrame(pin));
        }

        /// <summary>
        /// метод, читающий серийный номер
        /// </summary>
        /// <returns>серийный номер</returns>
        public virtual int GetSerialNumber()
        {
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            // The serial number comes from the coefficient block: 142 = 140 data bytes + 2 CRC
            // bytes, and the little-endian UInt32 at offsets 136 to 139 is returned.
            m_NumberOfBytesToRead = 142;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLoadCoefficientsFrame());
            if (SerialPort.BytesRead != 142)
            {
                throw new AnswerIncorrectException(Device);
            }
            writer.Write(SerialPort.GetInputBuffer(), 0, 140);
            input.Position = 136;
            return (int)reader.ReadUInt32();
        }

        /// <summary>
        /// метод, вычитывающий конфигурацию с прибора
        /// </summary>
        /// <param name="numberPoint">номер конфигурации</param>
        /// <param name="configurationPointFrame">кадр с конфигурациями</param>
        public virtual void LoadConfigurationPoint(byte numberPoint, out byte[] configurationPointFrame)
        {
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            configurationPointFrame = new byte[988];
            // 990 = 988-byte configuration frame + 2 CRC bytes.
            m_NumberOfBytesToRead = 990;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLoadConfigurationPointFrame(numberPoint));
            if (SerialPort.BytesRead != 990)
            {
                throw new AnswerIncorrectException(Device);
            }
            writer.Write(SerialPort.GetInputBuffer(), 0, 988);
            input.Position = 0;
            configurationPointFrame = reader.ReadBytes(988);
        }

        public virtual void SaveConfigurationPoint(byte[] configurationPointFrame)
        {
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSaveConfigurationPointFrame(configurationPointFrame));
            // Besides a valid CRC, the 3-byte reply must start with SignalAck.
            CheckComfirmation();
        }

        public virtual void RestartConnection()
        {
            // Closing first lets Open run even when the port is already open; the port is then
            // purged before the next request.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            SerialPort.Open();
            SerialPort.Purge(true, true, true, true);
        }

        public virtual void CloseConnection()
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCloseConnectionFrame());
        }

        public virtual void StartStopLogging(byte configurationPoint, byte action)
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartStopLoggingFrame(configurationPoint, action));
        }

        public void EnterCalibration()
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateEnterCalibrationFrame());
        }

        public byte[] LoadCoefficients()
        {
            // Like GetSerialNumber, this sends the load-coefficients frame and expects 142 bytes.
            // The first 140 are returned as a new array, leaving out the two CRC bytes.
            m_NumberOfBytesToRead = 142;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLoadCoefficientsFrame());
            var coefficients = new byte[140];
            var inputBuffer = SerialPort.GetInputBuffer();
            var coefficientsBuffer = new byte[140];
            Array.Copy(inputBuffer, 0, coefficientsBuffer, 0, 140);
            return coefficientsBuffer;
        }

        public void WriteCoefficients(byte[] Coefficients)
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteCoefficientsFrame(Coefficients));
            CheckComfirmation();
        }

        internal void SetCalibrationChannel(byte calibrationChannel)
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCalibrationChannelFrame(calibrationChannel));
            CheckComfirmation();
        }

        internal float MeasureCalibrationParameters(byte measureChannel)
        {
            // 6 = a 4-byte single plus 2 CRC bytes; the value is the little-endian float at the
            // start of the input buffer.
            m_NumberOfBytesToRead = 6;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCalibrationParameterFrame(measureChannel));
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            writer.Write(SerialPort.GetInputBuffer());
            input.Position = 0;
            return reader.ReadSingle();
        }

        internal CheckStateResult CheckPqmState()
        {
            // 24 = 22 data bytes + 2 CRC bytes. The fields are read in a fixed order: state byte,
            // active point byte, UInt16 free memory, UInt32 hidden points, float supply voltage,
            // one byte each for voltage type and charging, float temperature, and UInt32 serial
            // number, giving 1+1+2+4+4+1+1+4+4 = 22.
            m_NumberOfBytesToRead = 24;
            var checkResult = new CheckStateResult();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckPqmStateFrame());
            var input = new MemoryStream();
            var reader = new BinaryReader(input);
            var writer = new BinaryWriter(input);
            writer.Write(SerialPort.GetInputBuffer());
            input.Position = 0;
            checkResult.MeterState = reader.ReadByte();
            checkResult.ActivePointNumber = reader.ReadByte();
            checkResult.FreeMemory = reader.ReadUInt16();
            checkResult.NumberHiddenPoint = reader.ReadUInt32();
            checkResult.SupplyVoltage = reader.ReadSingle();
            checkResult.VoltageType = reader.ReadByte();
            checkResult.ChargingState = reader.ReadByte();
            checkResult.Temperature = reader.ReadSingle();
            checkResult.SerialNumber = reader.ReadUInt32();
            return checkResult;
        }

        /// <summary>
        /// Only the first input byte is checked, and anything other than SignalAck, including
        /// SignalNAck, raises AnswerIncorrectException.
        /// </summary>
        protected internal virtual void CheckComfirmation()
        {
            if (SerialPort.InputBufferBytes[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        /// <summary>
        /// Sends the frame and reads one answer per attempt, counting i down from attempts. If
        /// Write or Read returns false, it throws PortOperationException at once with no retry. An
        /// empty answer or a CRC mismatch uses up an attempt, and on the last attempt it throws
        /// NoResponseException or AnswerIncorrectException respectively. With attempts set to 3,
        /// two bad answers followed by a good one return normally.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                for (int i = attempts; i > 0;)
                {
                    i--;
                    if (!SerialPort.Write(initialFrame.Length))
                    {
                        throw new PortOperationException();
                    }
                    if (!SerialPort.Read(m_NumberOfBytesToRead, 0))
                    {
                        throw new PortOperationException();
                    }
                    if (SerialPort.BytesRead <= 0)
                    {
                        if (i == 0) throw new NoResponseException(Device);
                        continue;
                    }
                    // The length handed to the CRC check is BytesRead - 2, which matches the two
                    // trailing CRC bytes counted in every expected length above; for a 98-byte
                    // read, 96 bytes are passed.
                    if (!StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
                    {
                        if (i == 0)
                        {
                            throw new AnswerIncorrectException(Device);
                        }
                        continue;
                    }
                    return;
                }
                // Reached only when attempts is 0 or negative, because then the loop body never
                // runs.
                throw new NoResponseException(Device);
            }
            throw new ArgumentNullException(nameof(initialFrame));
        }

        /// <summary>
        /// Default form used by every request in this class, applying m_CommunicationAttempts.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            CommunicateWithCrcConfirmation(initialFrame, m_CommunicationAttempts);
        }
    }
}
