/*
 * Builds the byte frames sent to LKN2500 devices, each as a fixed array passed to
 * StandardCrcHelper.AppendCrc with 1 as its second argument. Every array starts with 0x24, then
 * the count of payload bytes after the command, an unused tag byte of 0, the command code, the
 * payload and two trailing zero bytes. The overridden base-class methods map generic EEPROM reads
 * and writes onto the coefficient commands 0x68 and 0x65. The internal methods build the
 * device-specific commands.
 */
using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500
{
    public class LKN2500FrameBuilder : Devices.Eeprom.EepromDeviceFrameBuilder
    {
        public override Byte[] CreateIdentificationFrame()
        {
            // Identification request: command 0x76 with no payload, so the length byte is 0.
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x00, 0x00, 0x76, 0, 0 }, 1);
        }

        /// <summary>
        /// Формирование начала блокового считывания
        /// </summary>
        public override Byte[] CreateReadEepromFrame(UInt16 address)
        {
            // Only the low byte of address is kept, and it is used directly as the coefficient
            // code; for example, 0x0105 becomes coefficient 0x05.
            return createReadCoefficients((CoefficientsAddressesEnum)((Byte)address));
        }

        /// <summary>
        /// Формирование начала записи
        /// </summary>
        /// <param name="address">Адрес начала записи</param>
        /// <param name="data">Дата равна 8 байтов, float a и b</param>
        public override Byte[] CreateWriteEepromFrame(UInt16 address, Byte[] data)
        {
            // A write always carries one coefficient pair as 8 bytes, two 4-byte floats A and B.
            // Any other length is rejected before a frame is built.
            if (data.Length != 8)
            {
                throw new ArgumentOutOfRangeException("CreateWriteEepromFrame address: " + address.ToString() + " data: " + data.ToString());
            }
            // Here address is a byte offset with 8 bytes per coefficient pair, so dividing by 8
            // gives the coefficient code. Address 16 selects coefficient 2, and so do 17 to 23,
            // because the division truncates.
            return createWriteCoeffToVolatileMem((CoefficientsAddressesEnum)((Byte)(address/8)), data);
        }



        internal Byte[] createSetCurrentMeasurementGain(CurrentGainEnum gain)
        {
            return StandardCrcHelper.AppendCrc(new Byte[] {0x24, 0x01, 0, 0x61, (Byte)gain, 0, 0 },1);
        }

        internal Byte[] createSetGenerator(GeneratorModeEnum mode, GeneratorSignalEnum signal, GeneratorPowerEnum power)
        {
            // Three payload bytes in the order mode, signal, power, so the length byte is 3.
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x03, 0, 0x62, (Byte)mode, (Byte)signal, (Byte)power, 0, 0 }, 1);
        }

        internal Byte[] createSwitchTransmitter(TransmittingEnum onOff)
        {
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x01, 0, 0x63, (Byte)onOff, 0, 0 }, 1);
        }

        internal Byte[] createRequestMeasurementResult(GetResultEnum resultType)
        {
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x01, 0, 0x64, (Byte)resultType, 0, 0 }, 1);
        }

        internal Byte[] createSetSerialNumberFrame(String serialNumber)
        {
            // Exactly six characters are required because the frame has six fixed payload slots.
            // Each char is cast to Byte, so only its low 8 bits are sent.
            if (serialNumber.Length != 6)
            {
                throw new ArgumentOutOfRangeException(serialNumber.ToString());
            }

            Byte[] result = new Byte[] { 0x24, 0x06, 0, 0x66, (Byte)serialNumber[0], (Byte)serialNumber[1], (Byte)serialNumber[2], (Byte)serialNumber[3], (Byte)serialNumber[4], (Byte)serialNumber[5], 0, 0 };
            result = Telbetor.Security.StandardCrcHelper.AppendCrc(result, 1);
            return result;
        }

        internal Byte[] createSaveCoefficientsNonVolativeMemory(UInt16 coeffAndSerialNumberCRC)
        {
            // The 16-bit value goes low byte first: 0x1234 is sent as 0x34, then 0x12.
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x02, 0, 0x67, (Byte)(coeffAndSerialNumberCRC & (0x00FF)), (Byte)((coeffAndSerialNumberCRC & (0xFF00)) >> 8), 0, 0 }, 1);
        }

        internal Byte[] createRequestSerialNumberFrame()
        {
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x00, 0, 0x69, 0, 0 }, 1);
        }

        internal Byte[] createRequestSystemReset()
        {
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x00, 0, 0x6A, 0, 0 } , 1);
        }


        internal Byte[] createWriteCoeffToVolatileMem(CoefficientsAddressesEnum coefficient, Byte[] data)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream);
            System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream);
            // 15 bytes: 5 header bytes, 8 data bytes at indexes 5 to 12, and at 13 and 14 the two
            // trailing zero bytes that every frame here ends with.
            Byte[] result = new Byte[15];
            result[0] = 0x24;                         //Адрес
            // 9 = one coefficient code byte plus 8 data bytes.
            result[1] = 0x09;                         //Длина посылки
            result[2] = 0x00;                         //Тег не используется
            result[3] = 0x65;                         //Команда
            result[4] = (Byte)coefficient;            //Задать коэффициент с адресом
            for (int i = 0; i < data.Length; i++)
            {
                result[5 + i] = data[i];              //Задать данные
            }
            return Telbetor.Security.StandardCrcHelper.AppendCrc(result, 1);
        }

        internal Byte[] createReadCoefficients(CoefficientsAddressesEnum coefficient)
        {
            // Read request for one coefficient: command 0x68 with the coefficient code as its only
            // payload byte.
            return StandardCrcHelper.AppendCrc(new Byte[] { 0x24, 0x01, 0, 0x68, (Byte)coefficient, 0, 0 }, 1);
        }
    }
}
