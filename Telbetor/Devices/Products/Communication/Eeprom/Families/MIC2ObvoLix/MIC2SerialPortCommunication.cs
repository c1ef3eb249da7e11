/*
 * Runs the individual serial exchanges for MIC2-family devices. Each method asks the frame builder
 * for a request frame and sends it through CommunicateWithCrcConfirmation or
 * CommunicateWithoutCrcConfirmation along with the reply length it expects. It then decodes bytes
 * from the port's input buffer. For exchanges without CRC confirmation, the reply is one byte that
 * must equal SignalAck, or AnswerIncorrectException is thrown. Multi-byte values are decoded
 * little-endian, matching the declared LsbToMsb representation. ReadCapacity is the one reader
 * that sends no request.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix
{
    public class MIC2SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MIC2FrameBuilder, new()
    {
        /// <summary>
        /// Длина принятого ответа, байт
        /// </summary>
        private Int32 m_NumberOfBytesToRead = 200;

        /// <summary>
        /// 0x8000 is 32768 bytes; the controller sizes its EepromMap from this value.
        /// </summary>
        internal static readonly UInt16 s_EEPROMSize = 0x8000;
        /// <summary>
        /// This is the same address, 250, that the controller's ObtainSerialNumber reads and
        /// SetSerialNumber writes.
        /// </summary>
        public override UInt16 SerialNumberAddress => 0xFA;
        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;
        public override UInt32 EepromSize => s_EEPROMSize;

        /// <summary>
        /// An 18-byte identification reply, the same length the ObvoLix subclass tries last.
        /// </summary>
        protected override Int32 ObtaintDeviceNameReceiveLength => 0x12;

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // Defines one CRC region: 0x00 to 0xAF with the CRC at 0xF6. These are the values the
            // controller's CalculateCrc uses for MIC-2 and MIC-5; for other names it uses 0x87
            // instead.
            return new Collection<CrcInfo>
            {
                new CrcInfo(0x00, 0xAF, 0xF6)
            };
        }


        #region Methods
        #region Operations for each devices

        #region Operations with power supply module

        #region Read memory
        /// <summary>
        /// Выполнение операции Чтение памяти
        /// </summary>
        /// <param name="blockAddress">начальный адрес</param>
        /// <param name="blockSize">количество байт для чтения</param>
        /// <returns>Соответствующие байты памяти</returns>
        internal Byte[] ReadMemory(Byte blockAddress, Byte blockSize)
        {
            // The reply is blockSize data bytes plus two more, so 0x80 expects 130 bytes. Only the
            // first blockSize bytes are copied out, so the extra two never reach the caller.
            m_NumberOfBytesToRead = blockSize + 2;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadMemoryFrame(blockAddress, blockSize), 500, m_NumberOfBytesToRead);
            Byte[] temp = new Byte[blockSize];
            Array.Copy(SerialPort.GetInputBuffer(), temp, blockSize);
            return temp;
        }
        #endregion

        #region Delete memory block
        internal void DeleteMemoryBlock(Byte blockNumber)
        {
            m_NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateDeleteMemoryBlockFrame(blockNumber), 500, m_NumberOfBytesToRead);

            // The single reply byte must be SignalAck, or the erase is reported as
            // AnswerIncorrectException.
            if(SerialPort.InputBufferBytes[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        #endregion

        #region Read 4 bytes from memory
        internal UInt32 Read4BytesFrormMemory(UInt16 address)
        {
            // The reply is four data bytes plus two. The first four are decoded as a little-endian
            // UInt32, so D2 04 00 00 gives 1234.
            m_NumberOfBytesToRead = 0x04 + 2;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRead4BytesFrormMemoryFrame(address), 500, m_NumberOfBytesToRead);

            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), 0, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadUInt32();
        }
        #endregion
        #endregion

        #region Operations with eeprom chip

        #region SaveMemory
        internal void SaveMemory(Byte[] memory, Byte address)
        {
            m_NumberOfBytesToRead = 1;
            // The whole block goes out in one frame built from memory and address, and success is
            // again a single SignalAck byte.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSaveMemoryFrame(memory, address), 500, m_NumberOfBytesToRead);

            if (SerialPort.InputBufferBytes[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        #endregion
        #endregion

        #region Operations with adc

        #region Read from ADC
        /// <summary>
        /// Чтение АЦП
        /// </summary>
        /// <param name="channel">Значение</param>
        internal UInt16 ReadFromAdc(AdcChannels channel)
        {
            m_NumberOfBytesToRead = 0x04;
            // Expects a four-byte reply with the reading in the first two bytes, low byte first:
            // 0x98, 0x08 gives 0x0898 = 2200. The call passes 2000, where the memory exchanges
            // pass 500.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadFromAdcFrame((Byte)channel), 2000, m_NumberOfBytesToRead);
            return (UInt16)(SerialPort.GetInputBuffer()[0] + (UInt16)(SerialPort.GetInputBuffer()[1] << 8));
        }
        #endregion
        #endregion

        #endregion

        #region Operations for each device specific

        #region Operations with measurement module

        #region Gate
        internal void SetGate(Byte mux1, Byte mux2)
        {
            m_NumberOfBytesToRead = 1;
            // The gate command succeeds only if the single reply byte is SignalAck.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetGateFrame(mux1, mux2), 500, m_NumberOfBytesToRead);

            if (SerialPort.GetInputBuffer()[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        #endregion

        #region Set voltage DAC
        /// <summary>
        /// Установка заданного напряжения выхода ЦАП
        /// </summary>
        /// <param name="value">Величина напряжения выхода ЦАП</param>
        internal void SetVoltageDac(UInt16 value)
        {
            m_NumberOfBytesToRead = 1;
            // Passes 25000, as SetVoltageHv also does, where the gate and memory commands pass
            // 500; any reply other than SignalAck throws.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetVoltageDacFrame(value), 25000, m_NumberOfBytesToRead);

            if(SerialPort.GetInputBuffer()[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        #endregion

        #region Meas
        /// <summary>
        /// Выполнение измерения заданного параметра
        /// </summary>
        /// <param name="param1">Первый параметр</param>
        /// <param name="param2">Второй параметр</param>
        /// <returns>Результат измерения</returns>
        internal float Meas(Byte param1, Byte param2)
        {
            m_NumberOfBytesToRead = 7;
            // Expects a seven-byte reply whose first four bytes are a little-endian float, so 00
            // 00 80 3F gives 1.0.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasFrame(param1, param2), 5000, m_NumberOfBytesToRead);
            
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), 0, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadSingle();
        }
        #endregion

        #region Set voltage HV
        /// <summary>
        /// Задание высоковольтного напряжения
        /// </summary>
        /// <param name="voltage">Напряжение</param>
        internal void SetVoltageHv(float voltage)
        {
            m_NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetVoltageHvFrame(voltage), 25000, m_NumberOfBytesToRead);

            if (SerialPort.GetInputBuffer()[0] != SignalAck)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        #endregion

        #region Set measure type
        internal void SetMeasureType(MeasureType measureType)
        {
            m_NumberOfBytesToRead = 3;
            // The mode commands pass no timeout argument and decode nothing, so success means only
            // that CommunicateWithCrcConfirmation returned without throwing.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSelectModeFrame(measureType), m_NumberOfBytesToRead);
        }
        #endregion

        #region Set auto range type
        internal void SetAutoRangeType(AutoRangeType autoRangeType)
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSelectAutorangeModeFrame(autoRangeType), m_NumberOfBytesToRead);
        }
        #endregion

        #region Start measure
        internal void StartMeasure(MeasureMode measureMode)
        {
            m_NumberOfBytesToRead = 5;
            // Expects a five-byte reply, unlike the three-byte replies of the other mode commands.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartMeasureFrame(measureMode), m_NumberOfBytesToRead);
        }
        #endregion

        #region Stop measure
        internal void StopMeasure()
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStopMeasureFrame(), m_NumberOfBytesToRead);
        }
        #endregion

        #region Set capacity mode
        internal void SetCapacityMode(Boolean onOff)
        {
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCapacityModeFrame(onOff), m_NumberOfBytesToRead);
        }
        #endregion
        #endregion

        #region Operations with CPU chip

        #region Read/Write IO
        internal Byte ReadWriteIO(Byte param)
        {
            m_NumberOfBytesToRead = 5;
            int indexOfAnswerFirstByte = 2;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIOReadWriteFrame(param), m_NumberOfBytesToRead);
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            // Returns the single byte at offset 2 of the five-byte reply.
            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), indexOfAnswerFirstByte, 1);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadByte();
        }
        #endregion
        #endregion

        #region Operations with measurement module difficult

        #region Read resistance
        /// <summary>
        /// Чтение значения измеренного сопротивления
        /// </summary>
        /// <returns>Значение измеренного сопротивления</returns>
        internal float ReadResistance()
        {
            // ReadResistance, ReadVoltage and ReadCurrent each send their own GetMeasure request
            // for an 18-byte reply and take one float from it: offset 2 for resistance, 6 for
            // voltage and 10 for current. Reading all three costs three exchanges, and the values
            // can come from different replies.
            m_NumberOfBytesToRead = 0x12;
            int indexOfAnswerFirstByte = 2;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetMeasureFrame(), m_NumberOfBytesToRead);

            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), indexOfAnswerFirstByte, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadSingle();
        }
        #endregion

        #region Read voltage
        /// <summary>
        /// Чтение значения измеренного напряжения
        /// </summary>
        /// <returns>Значение измеренного напряжения</returns>
        internal float ReadVoltage()
        {
            m_NumberOfBytesToRead = 0x12;
            int indexOfAnswerFirstByte = 6;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetMeasureFrame(), m_NumberOfBytesToRead);

            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), indexOfAnswerFirstByte, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadSingle();
        }
        #endregion

        #region Read current
        /// <summary>
        /// Чтение значения измеренного тока
        /// </summary>
        /// <returns>Значение измеренного тока</returns>
        internal float ReadCurrent()
        {
            m_NumberOfBytesToRead = 0x12;
            int indexOfAnswerFirstByte = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetMeasureFrame(), m_NumberOfBytesToRead);

            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);

            binaryStreamWrite.Write(SerialPort.GetInputBuffer(), indexOfAnswerFirstByte, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadSingle();
        }
        #endregion

        #region Read capacity 
        /// <summary>
        /// Чтение значения измеренной емкости
        /// </summary>
        /// <returns>Значение измеренной емкости</returns>
        internal float ReadCapacity()
        {
            Int32 indexOfAnswerFirstByte = 2;
            m_NumberOfBytesToRead = 0x08;
            // Sends no request and runs no CRC confirmation. It reads 8 bytes the device must
            // already be sending and takes the float at offset 2.
            SerialPort.Read(m_NumberOfBytesToRead, 0);

            var memoryStream = new MemoryStream();
            var binaryStreamWrite = new BinaryWriter(memoryStream);
            var binaryStreamReader = new BinaryReader(memoryStream);

            byte[] inputBuffer = SerialPort.GetInputBuffer();

            binaryStreamWrite.Write(inputBuffer, indexOfAnswerFirstByte, 4);
            memoryStream.Position = 0;

            return binaryStreamReader.ReadSingle();
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
