/*
 * Builds command frames with FrameBuilder, exchanges them over the serial port and decodes the
 * reply bytes into identification data, a save acknowledgement or a measured float. The
 * identification exchange expects a 32-byte reply. The save exchange reads a single status byte,
 * and the measurement reads six bytes. m_NumberOfBytesToRead is shared between exchanges, and each
 * method that uses it sets it first.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK
{
    public class UKSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : UKFrameBuilder, new()
    {
        /// <summary>
        /// The 64-byte size matches the controller's memory image, which SaveMemory sends as a
        /// whole.
        /// </summary>
        internal static readonly UInt16 s_EEPROMSize = 64; //размер внутренней памяти

        public override UInt16 SerialNumberAddress { get { return 0; } }

        public override MemoryValueRepresentation MemoryValueRepresentation { get { return MemoryValueRepresentation.LsbToMsb; } }

        public override uint EepromSize { get { return s_EEPROMSize; } }

        /// <summary>
        /// Длина строки идентификации прибора на данный момент равна 32 символа
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength { get { return 32; } }

        /// <summary>
        /// Задаёт информацию о контрольных суммах внутренних объектов устройства
        /// </summary>
        /// <returns></returns>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            // An empty collection means no internal objects carry a checked CRC.
            return new Collection<CrcInfo>();
        }

        /// <summary>
        /// Команда 1. Чтение идентификации прибора
        /// </summary>
        /// <returns>
        /// Возвращает 16 байт ответа, начиная с 9-го байта входного буфера
        /// </returns>
        internal byte[] ReadIdentificationData()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), 500, ObtaintDeviceNameReceiveLength);

            UInt16 responceLength = 16;
            byte[] result = new byte[responceLength];
            // Offset 9 plus length 16 copies buffer bytes 9 to 24, so the reply must hold at least
            // 25 bytes or Array.Copy throws.
            UInt16 responceOffset = 9;

            Array.Copy(SerialPort.GetInputBuffer(), responceOffset, result, 0, responceLength);
            return result;
        }
        
        static byte m_Busy = 0x18;
        /// <summary>
        /// The 512 starting value is never used by the shown exchanges, since each one assigns the
        /// field before sending.
        /// </summary>
        int m_NumberOfBytesToRead = 512;

        internal void SaveMemory(byte[] memory, byte address)
        {
            m_NumberOfBytesToRead = 1;
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSaveMemoryFrame(memory, address), 500u, m_NumberOfBytesToRead);

            // The reply is one status byte: 0x18 reports busy, 0x06 acknowledges, and any other
            // value is treated as an incorrect answer.
            if (SerialPort.InputBufferBytes[0] == m_Busy)
                throw new AnswerIncorrectException(Device, Telbetor.Devices.Products.Properties.Resources.E_DeviceIsBusy);
            if (SerialPort.InputBufferBytes[0] != 0x06)
                throw new AnswerIncorrectException(Device);
        }

        internal float MeasRefResistance()
        {
            m_NumberOfBytesToRead = 6;
            // The measurement gets 5000 ms, ten times the identification timeout, and returns a
            // 4-byte float and its CRC.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRefResistance(), 5000, m_NumberOfBytesToRead);

            MemoryStream ms = new MemoryStream();
            BinaryReader reader = new BinaryReader(ms);
            BinaryWriter writer = new BinaryWriter(ms);

            // Of the six bytes read, the first four hold the float and the last two the CRC.
            // BinaryReader decodes the float little-endian, matching LsbToMsb.
            writer.Write(SerialPort.GetInputBuffer(), 0, 4);
            ms.Position = 0;

            return reader.ReadSingle();
        }
    }
}
