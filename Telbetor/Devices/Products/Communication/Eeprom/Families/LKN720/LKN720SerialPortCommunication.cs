/*
 * Talks to LKN720 devices over the serial port, addressing a 32768-byte EEPROM two bytes per
 * frame. ReadEeprom and WriteEeprom split a request into 2-byte transfers and round odd lengths up
 * to even. When that rounding would run past the end of memory, they start one byte earlier
 * instead. Each calibration or measurement command sends one frame through
 * CommunicateWithCrcConfirmation along with the reply length, given as 0x0B where ReceiveFloat
 * reads an 11-byte answer. CheckConfirmation then requires the acknowledge byte at index 4, and
 * ReceiveFloat reads float results from bytes 5 to 8 of the reply.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;
using Telbetor.Properties;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720
{
    #region SerialPortCommunication

    public class LKN720SerialPortCommunication<TFrameBuilder>
        : EepromDeviceSerialPortCommunication<TFrameBuilder>
            where TFrameBuilder : LKN720FrameBuilder, new()
    {
        /// <summary>
        /// Upper bound for the address checks in ReadEeprom and WriteEeprom: byte addresses run
        /// from 0 to 32767.
        /// </summary>
        internal static readonly UInt16 s_EEPROMSize = 32768; // Задание размера памяти EEPROM

        #region Константы связи

        #region Общие

        public override UInt32 EepromSize
        {
            get
            {
                return s_EEPROMSize;
            }
        }

        public override UInt16 SerialNumberAddress
        {
            get
            {
                return 258;
            }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get
            {
                return MemoryValueRepresentation.LsbToMsb;
            }
        }

        /// <summary>
        /// Индекс начала получения названия устройства в ответе на ObtainDeviceName
        /// </summary>
        protected override int ObtaintDeviceNameIndexOfByteStart
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Длина получения названия устройства в ответе на ObtainDeviceName
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength
        {
            get
            {
                return 30;
            }
        }

        protected override UInt16 OrderPositionInFrame
        {
            get
            {
                return 3;
            }
        }

        #endregion

        #endregion

        #region Требование контрольной суммы

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // The first argument, 0x102, is the same address as SerialNumberAddress (258).
            return new Collection<CrcInfo>() { new CrcInfo(0x102, 0x12F, 0x100) };
        }

        #endregion

        #region Работа с памятью EEPROM (сохраненными в памяти данными)

        /// <summary>
        /// Чтение данных из памяти
        /// </summary>
        /// <param name="address">Адрес начала чтения</param>
        public override Byte[] ReadEeprom(UInt16 address, UInt32 length)
        {
            UInt32 eepromSize = EepromSize;
            UInt16 indexBegin = 0;
            UInt16 shift = 0;

            // Transfers are two bytes each, so an odd length is rounded up: length 5 gives
            // calcLength 6, and length 4 stays 4.
            UInt32 calcLength = (length % 2 == 0) ? length : 2 * ((length / 2) + 1);

            Byte[] bytesRead = new Byte[length];

            // When the requested bytes fit but the rounded range would pass the end, the start
            // moves back by the extra byte, so shift can only be 1. For example, address 32765
            // with length 3 gives calcLength 4, shift 1 and a start of 32764.
            if ((address + length <= eepromSize) && (address + calcLength > eepromSize))
            {
                shift = (UInt16)(calcLength - length);
                address = (UInt16)(address - shift);
            }

            // Length 0 gives calcLength 0, so no frame is sent and an empty array is returned.
            if (address + calcLength <= eepromSize)
            {
                while (indexBegin < calcLength)
                {
                    // One read frame per 2-byte word; the 9-byte reply holds that word's data at
                    // indexes 5 and 6.
                    CommunicateWithCrcConfirmation(base.FrameBuilder.CreateReadEepromFrame((UInt16)(address + indexBegin)), 0x09);
                    if (shift > 0)
                    {
                        if (indexBegin == 0)
                        {
                            // Shifted case, continuing the example: the first word covers 32764
                            // and 32765, so only its second byte (buffer index 6) is kept, in
                            // bytesRead[0]. Later words land one position earlier, with the word
                            // at 32766 filling bytesRead[1] and bytesRead[2].
                            Array.Copy(SerialPort.GetInputBuffer(), 5 + shift, bytesRead, 0, 2 - shift);
                        }
                        else
                        {
                            Array.Copy(SerialPort.GetInputBuffer(), 5, bytesRead, indexBegin - shift, 2);
                        }
                    }
                    else
                    {
                        // Unshifted case: an odd length takes only one byte from the last word.
                        // For example, length 3 at address 0 copies 2 bytes, then 1.
                        Array.Copy(SerialPort.GetInputBuffer(), 5, bytesRead, indexBegin + shift, Math.Min(length - indexBegin, 2));
                    }
                    indexBegin += 2;
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("address");
            }

            return bytesRead;
        }

        /// <summary>
        /// Запись данных в память
        /// </summary>
        /// <param name="address">Адрес начала записи</param>
        /// <param name="data">Записываемые данные</param>
        public override void WriteEeprom(UInt16 address, Byte[] data, UInt16 length)
        {
            UInt32 eepromSize = EepromSize;
            UInt16 shift = 0;

            // Same even rounding and end-of-memory shift as in ReadEeprom.
            UInt16 calcLength = (UInt16)((length % 2 == 0) ? length : 2 * ((length / 2) + 1));

            if ((address + length <= eepromSize) && (address + calcLength > eepromSize))
            {
                shift = (UInt16)(calcLength - length);
                address = (UInt16)(address - shift);
            }


            if (address + calcLength <= eepromSize)
            {
                Byte[] dataToWrite;
                Byte[] twoBytesToWrite = new Byte[2];

                UInt16 indexBegin = 0;

                // For an odd length, the padding byte must keep its current value. So the whole
                // even range is read first and data is laid over it, at offset 1 when shifted and
                // at offset 0 otherwise. For example, address 32765 with length 1 reads 32764 to
                // 32765 and puts data[0] into the second byte.
                if (length % 2 > 0)
                {
                    dataToWrite = ReadEeprom(address, calcLength);
                    if (shift > 0)
                    {
                        Array.Copy(data, 0, dataToWrite, 1, data.Length);
                    }
                    else
                    {
                        Array.Copy(data, 0, dataToWrite, 0, data.Length);
                    }
                }
                else
                {
                    // An even length writes data as given; it must hold at least calcLength bytes,
                    // or Array.Copy throws.
                    dataToWrite = data;
                }

                while (indexBegin < calcLength)
                {
                    Array.Copy(dataToWrite, indexBegin, twoBytesToWrite, 0, 2);
                    // Each word goes in its own write frame with a 7-byte reply. If a later frame
                    // fails, the frames already sent are not undone.
                    CommunicateWithCrcConfirmation(base.FrameBuilder.CreateWriteEepromFrame((UInt16)(address + indexBegin), twoBytesToWrite), 0x07);
                    indexBegin += 2;
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("address");
            }
        }

        #endregion

        #region LKN720

        /// <summary>
        /// Запрос результатов калибровки конкретным миллиамперметром канала АЦП
        /// </summary>
        /// <param name="channelAdc">Номер канала АЦП</param>
        internal Single RequestAdcChannel(ChannelAdcEnum channelAdc)
        {
            // 11-byte reply: CheckConfirmation checks the acknowledge byte at index 4, and
            // ReceiveFloat decodes the float at indexes 5 to 8.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestAdcChannel((Byte)channelAdc), 0x0B);
            CheckConfirmation();
            return ReceiveFloat();
        }

        /// <summary>
        /// Задание начала калибровки. Запрос запуска калибровки источника тока
        /// </summary>
        /// <param name="dacValue">Значение цифроаналогового преобразователя</param>
        internal void RequestStartCurrentSourceCalibrationSequence(UInt16 dacValue)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestStartCurrentSourceCalibrationSequence(dacValue), 0x07);
            CheckConfirmation();
        }

        internal void RequestStartCurrentSourceCalibrationUISequence(UInt16 dacValue)
        {
            // This UI variant expects a 9-byte reply, unlike the 7-byte reply of the plain start
            // command.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestStartCurrentSourceCalibrationUISequence(dacValue), 0x9);
            CheckConfirmation();
        }

        /// <summary>
        /// Остановка калибровки. Запрос остановки калибровки источника тока
        /// </summary>
        internal void RequestStopCurrentSourceCalibrationSequence()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestStopCurrentSourceCalibrationSequence(), 0x7);
            CheckConfirmation();
        }

        /// <summary>
        /// Запрос входа в режим измерения тока
        /// </summary>
        internal Single RequestEnterIntoCurrentMeasurmentMode(LevelEnum level)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestEnterIntoCurrentMeasurmentMode((Byte)level), 0x0B);
            CheckConfirmation();
            return ReceiveFloat();
        }

        internal Single RequestEnterIntoCurrentMeasurmentUIMode(LevelEnum level)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestEnterIntoCurrentMeasurmentUIMode((Byte)level), 0x0B);
            CheckConfirmation();
            return ReceiveFloat();
        }

        /// <summary>
        /// Переход в режим калибровки через КЛА с ПК
        /// </summary>
        internal void RequestEnterUartCalibrationMode()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRequestEnterUartCalibrationModeFrame(), 0x07);
            CheckConfirmation();
        }

        #endregion

        #region Обработка посылок по протоколу связи

        protected override void CheckConfirmation()
        {
            // Only byte 4 is inspected; the rest of the reply is accepted as it is.
            if (SerialPort.InputBufferBytes[4] == SignalAck)
            {
                return;
            }

            // Otherwise every byte read is listed in lowercase hex without padding, separated by
            // semicolons, and appended to the exception message. For example, the bytes 0x24 and
            // 0x0A give "(0x24;0xa)".
            String hexadecimalValue = "(";
            for (Int32 i = 0; i < SerialPort.BytesRead; i++)
            {
                if (i > 0)
                {
                    hexadecimalValue += ";";
                }
                hexadecimalValue += String.Format("0x{0:x}", SerialPort.InputBufferBytes[i]);
            }

            hexadecimalValue += ")";
            throw new AnswerIncorrectException(Device, Resources.E_AnswerIncorrect + hexadecimalValue);
        }


        /// <summary>
        /// Преобразование полученного ответа в формат с плавающей запятой
        /// </summary>
        private Single ReceiveFloat()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            BinaryReader binaryReader = new BinaryReader(memoryStream);

            // BinaryReader always reads little-endian, so with the position set to 5, bytes 5 to 8
            // of the copied 11-byte reply are decoded as a little-endian float whatever the host's
            // byte order.
            binaryWriter.Write(SerialPort.GetInputBuffer(), 0, 0x0B); //(0x0B = Answer frame length = 11)

            memoryStream.Position = 5;

            return binaryReader.ReadSingle();
        }

        #endregion
    }

    #endregion
}
