/*
 * Drives a MIC2-family meter over a serial link. It configures the port, forwards measurement, ADC
 * and I/O commands to SerialCommunication, and edits the device EEPROM through a local 256-byte
 * image. ReadMemory loads that image in two 128-byte halves and keeps a copy in m_MemoryValues.
 * SetSerialNumber, GetFromInternalMemory and both SetIntoInternalMemory overloads then read or
 * change only that copy, so ReadMemory must run first or they throw on a null buffer. UpdateMemory
 * sends the edited image back: it writes a CRC into the image, erases both device blocks and saves
 * both halves.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix
{
    /// <summary>
    /// The type parameters tie the controller to a MIC2 port communication class and its frame
    /// builder, and both need a parameterless constructor.
    /// </summary>
    public abstract class MIC2SerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MIC2SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC2FrameBuilder, new()
    {
        //Справочник для каждого типа или названия устройства,
        //содержит относительные адреса соответсвующих данных (а не их значения, а именно адреса)
        private Dictionary<string, UInt16> m_DeviceParameterMemoryLocation;

        //Некоторый буфер для считываемых данных из памяти устройства
        private Byte[] m_MemoryValues;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        protected MIC2SerialController()
        {
            // The map is sized from the communication class's EepromSize, which is 0x8000 for
            // MIC2SerialPortCommunication, although the memory methods below only move the first
            // 256 bytes.
            EepromMap = new EepromMap(SerialCommunication.EepromSize);
            m_DeviceParameterMemoryLocation = new Dictionary<string, UInt16>();
        }

        /// <summary>
        /// CoeffABattery and CoeffBBattery are the names GetSupplyVoltage passes to
        /// GetMemoryLocation to find the battery calibration coefficients.
        /// </summary>
        public override string CoeffABattery
        {
            get
            {
                return "EE_A_CAL_BAT";
            }
        }

        public override string CoeffBBattery
        {
            get
            {
                return "EE_B_CAL_BAT";
            }
        }

        /// <summary>
        /// Минимальное рабочее напряжение, В
        /// </summary>
        public override double MinimalSupplyVoltage
        {
            // The three limits are ordered: minimal 2.1 V, then warning 2.25 V, then maximal 3.3
            // V.
            get
            {
                return 2.1;
            }
        }

        /// <summary>
        /// Напряжение питания, при котором следует показывать предупреждение
        /// (но работать в этом режиме еще возможно), В
        /// </summary>
        public override double WarningSupplyVoltage
        {
            get
            {
                return 2.25;
            }
        }

        /// <summary>
        /// Максимальное рабочее напряжение, В
        /// </summary>
        public override double MaximalSupplyVoltage
        {
            get
            {
                return 3.3;
            }
        }

        /// <summary>
        /// Конфигурация COM-порта
        /// </summary>
        /// <returns>true, если конфигурация успешно выполнена, в противном случае - false</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If importing the properties fails, the method returns false before anything is
            // changed. If applying the new settings fails further down, it throws
            // InvalidPortSettingsException instead.
            if (!SerialPort.ImportPortProperties())
                return false;

            // These are working copies of the imported control block, timeouts and delays; after
            // editing they are handed back through SetDeviceControlBlock and SetTimeouts.
            var tempDcb = SerialPort.DeviceControlBlock;
            var tempTimeouts = SerialPort.Timeouts;
            var tempDelays = SerialPort.Delays;

            // The settings are 9600 baud, 8 data bits, no parity and one stop bit, with DTR on,
            // RTS off and no CTS, DSR or XON/XOFF flow control.
            tempDcb.BaudRate = Baudrate.Bauds9600;
            tempDcb.Parity = Parity.NoParity;
            tempDcb.StopBits = StopBits.ONESTOPBIT;
            tempDcb.ByteSize = 8;
            tempDcb.EofCharacter = 200;
            tempDcb.DtrControl = DtrControl.Enabled;
            tempDcb.RtsControl = RtsControl.Disabled;
            tempDcb.OutXCtsFlow = false;
            tempDcb.OutXDsrFlow = false;
            tempDcb.InX = false;
            tempDcb.OutX = false;
            // Under Win32 COMMTIMEOUTS rules a read may pause up to 20 ms between bytes and must
            // finish within 3000 + 50 × count ms. For example, a 130-byte memory block reply gets
            // 3000 + 50 × 130 = 9500 ms. A write of n bytes gets 400 + 400 × n ms.
            tempTimeouts.ReadIntervalTimeout = 20;
            tempTimeouts.ReadTotalTimeoutConstant = 3000;
            tempTimeouts.ReadTotalTimeoutMultiplier = 50;

            tempTimeouts.WriteTotalTimeoutConstant = 400;
            tempTimeouts.WriteTotalTimeoutMultiplier = 400;
            SerialPort.SetDeviceControlBlock(tempDcb);
            SerialPort.SetTimeouts(tempTimeouts, tempDelays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();
            return true;
        }

        public override string ObtainSerialNumber()
        {
            // Reads the four bytes at 250 (0xFA, the same address as SerialNumberAddress) as a
            // number and prefixes "00", so 1234 gives "001234". The number is not zero-padded, so
            // 42 gives "0042". Any exception from the exchange is turned into String.Empty.
            try
            {
                String sn = "00";
                UInt32 Number = SerialCommunication.Read4BytesFrormMemory(250);
                return sn + Number.ToString();
            }
            catch
            {
                return String.Empty;
            }
        }

        public override void SetSerialNumber(string serialNumber)
        {
            // Only six-character strings are accepted. The first two characters are dropped and
            // the other four are parsed as decimal, so "001234" stores 1234. Non-digits make
            // Convert.ToUInt32 throw FormatException.
            if (serialNumber.Length != 6)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The stream wraps m_MemoryValues itself, so the write lands in the image: 1234
            // becomes bytes D2 04 00 00 at 0xFA..0xFD. The device only receives it on the next
            // UpdateMemory.
            MemoryStream memoryStream = new MemoryStream(m_MemoryValues);
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            memoryStream.Position = 0x00FA;
            UInt32 number = Convert.ToUInt32(serialNumber.Remove(0, 2));
            binaryStreamWrite.Write(number);
        }

        public override double GetSupplyVoltageBit()
        {
            // Returns the raw count from the LowBat ADC channel, widened to double;
            // GetSupplyVoltage turns it into volts.
            return (double)ReadFromAdc(AdcChannels.LowBat);
        }

        /// <summary>
        /// Считывает напряжение питания, В (везде)
        /// </summary>
        /// <returns></returns>
        public double GetSupplyVoltage()
        {
            // Volts = A × raw + B, with A and B read through ReadSingle at the addresses
            // GetMemoryLocation gives for EE_A_CAL_BAT and EE_B_CAL_BAT. For example, A = 0.001, B
            // = 0.1 and a raw count of 2200 give 2.3 V.
            var coeffA = ReadSingle(GetMemoryLocation(CoeffABattery));
            var coeffB = ReadSingle(GetMemoryLocation(CoeffBBattery));
            // A NaN coefficient returns NaN before the ADC is queried.
            if (Single.IsNaN(coeffA) || Single.IsNaN(coeffB))
            {
                return Double.NaN;
            }

            return coeffA * GetSupplyVoltageBit() + coeffB;
        }

        public Byte[] ReadMemory()
        {
            // One request cannot ask for 256 bytes because the size is a Byte, so the image is
            // read as two halves. Together they cover 0x00..0xFF, including the CRC at 0xF6/0xF7
            // and the serial number at 0xFA.
            Byte[] firstMemoryBlock = SerialCommunication.ReadMemory(0x00, 0x80);
            Byte[] secondMemoryBlock = SerialCommunication.ReadMemory(0x80, 0x80);

            Byte[] memory = new Byte[firstMemoryBlock.Length + secondMemoryBlock.Length];

            Array.Copy(firstMemoryBlock, 0, memory, 0, firstMemoryBlock.Length);
            Array.Copy(secondMemoryBlock, 0, memory, firstMemoryBlock.Length, secondMemoryBlock.Length);

            // The working image is a clone, so changes a caller makes to the returned array do not
            // reach what UpdateMemory saves, and changes to the working image do not reach the
            // caller's array.
            m_MemoryValues = (Byte[])memory.Clone();
            return memory;
        }

        /// <summary>
        /// Reads a little-endian float at the parameter's address in the local image, without
        /// talking to the device. An address closer than four bytes to the end throws
        /// EndOfStreamException.
        /// </summary>
        public float GetFromInternalMemory(String parameterName)
        {
            UInt16 parameterAddress = GetMemoryLocation(parameterName);

            MemoryStream memoryStream = new MemoryStream(m_MemoryValues);
            BinaryReader binaryStreamReader = new BinaryReader(memoryStream);
            memoryStream.Position = (Int64)parameterAddress;
            return binaryStreamReader.ReadSingle();
        }

        /// <summary>
        /// Overwrites four bytes of the local image. The stream over a fixed array cannot grow, so
        /// a value that would run past byte 0xFF throws NotSupportedException.
        /// </summary>
        public void SetIntoInternalMemory(String parameterName, float paramaterValue)
        {
            UInt16 parameterAddress = GetMemoryLocation(parameterName);

            MemoryStream memoryStream = new MemoryStream(m_MemoryValues);
            BinaryWriter binaryStreamWrite = new BinaryWriter(memoryStream);
            memoryStream.Position = (Int64)parameterAddress;
            binaryStreamWrite.Write(paramaterValue);
        }

        public void SetIntoInternalMemory(UInt16 address, Byte value)
        {
            // Edits one byte of the local image; an address of 256 or more throws
            // IndexOutOfRangeException.
            m_MemoryValues[address] = value;
        }

        public void UpdateMemory()
        {
            // The CRC is written into the image first so the saved bytes carry it. The device
            // blocks are erased next, and only then are the halves written.
            CalculateCrc();
            DeleteMemory();
            SaveMemory();
        }

        #region Operations for each devices

        #region Operations with power supply module

        #region Read Adc
        public UInt16 ReadFromAdc(AdcChannels channel)
        {
            // Returns the device's 16-bit reading for the channel, decoded low byte first by the
            // communication class.
            return SerialCommunication.ReadFromAdc(channel);
        }
        #endregion

        #endregion

        #region Operations with measurement module

        #region Gate
        /// <summary>
        /// Установка значения матрицы
        /// </summary>
        /// <param name="mux1">Гнездо 1</param>
        /// <param name="mux2">Гнездо 2</param>
        public void SetGate(Byte mux1, Byte mux2)
        {
            SerialCommunication.SetGate(mux1, mux2);
        }
        #endregion

        #region SetVoltageDac
        /// <summary>
        /// Установка величины выходного напряжения ЦАП
        /// </summary>
        /// <param name="value">Величина напряжения</param>
        public void SetVoltageDac(UInt16 value)
        {
            SerialCommunication.SetVoltageDac(value);
        }
        #endregion

        #region Set voltage HV
        /// <summary>
        /// Установка величины выходного напряжения
        /// в Вольтах
        /// </summary>
        /// <param name="voltage">Величина напряжения</param>
        public void SetVoltageHv(float voltage)
        {
            SerialCommunication.SetVoltageHv(voltage);
        }
        #endregion

        #region Meas
        /// <summary>
        /// Выполнение измерения заданного параметра
        /// </summary>
        /// <param name="param1">Первый параметр</param>
        /// <param name="param2">Второй параметр</param>
        /// <returns>Результат измерения</returns>
        public float Meas(Byte param1, Byte param2)
        {
            return SerialCommunication.Meas(param1, param2);
        }
        #endregion

        #region Meas with count
        public float Meas(Byte param1, Byte param2, int count)
        {
            // Measures count times and returns only the last result, discarding the earlier ones.
            // A count of zero or less sends nothing and returns NaN.
            float result = float.NaN;
            for (int i = 0; i < count; i++)
            {
                result = Meas(param1, param2);
            }

            return result;
        }
        #endregion

        #region Stop measure
        public void StopMeasure()
        {
            SerialCommunication.StopMeasure();
        }
        #endregion

        #region Set measure type
        /// <summary>
        /// Установка типа измерения
        /// (непрерывный или повторный)
        /// </summary>
        /// <param name="measureType">Тип измерения</param>
        public void SetMeasureType(MeasureType measureType)
        {
            SerialCommunication.SetMeasureType(measureType);
        }
        #endregion

        #region Set autorange type
        /// <summary>
        /// Установка типа автоматического измерения
        /// с автоматическим выбором предела
        /// </summary>
        /// <param name="autoRangeType">Тип автоматического измерения</param>
        public void SetAutoRangeType(AutoRangeType autoRangeType)
        {
            SerialCommunication.SetAutoRangeType(autoRangeType);
        }
        #endregion

        #region Start measure
        /// <summary>
        /// Запуск измерения
        /// </summary>
        /// <param name="measureMode">Режим измерения</param>
        public void StartMeasure(MeasureMode measureMode)
        {
            SerialCommunication.StartMeasure(measureMode);
        }
        #endregion

        #region Read resistance
        /// <summary>
        /// Считывание результата измерения сопротивления
        /// </summary>
        /// <returns>Результат измерения сопротивления</returns>
        public float ReadResistance()
        {
            return SerialCommunication.ReadResistance();
        }
        #endregion

        #region Read voltage
        /// <summary>
        /// Считывание результата измерения напряжения
        /// </summary>
        /// <returns>Результат измерения напряжения</returns>
        public float ReadVoltage()
        {
            return SerialCommunication.ReadVoltage();
        }
        #endregion

        #region Read current
        /// <summary>
        /// Считывание результата измерения тока
        /// </summary>
        /// <returns>Результат измерения тока</returns>
        public float ReadCurrent()
        {
            return SerialCommunication.ReadCurrent();
        }
        #endregion

        #region Read capacity
        /// <summary>
        /// Считывание результата измерения емкости
        /// </summary>
        /// <returns>Результат измерения емкости</returns>
        public float ReadCapacity()
        {
            return SerialCommunication.ReadCapacity();
        }
        #endregion

        #region Set capacity mode
        public void SetCapacityMode(Boolean onOff)
        {
            SerialCommunication.SetCapacityMode(onOff);
        }
        #endregion

        #endregion

        #region Operations with CPU chip

        #region Read/Write IO
        /// <summary>
        /// Чтение/запись порта ввода/вывода
        /// </summary>
        /// <param name="param">Читаемый/записываемый байт</param>
        /// <returns>Ответ</returns>
        public Byte ReadWriteIO(Byte param)
        {
            return SerialCommunication.ReadWriteIO(param);
        }

        #endregion

        #endregion

        #region Operations with eeprom chip

        #region Calculate CRC
        private void CalculateCrc()
        {
            // Device discovery decides how much of the image the CRC covers. A failed discovery
            // throws a plain Exception carrying its error message and leaves the image unchanged.
            DeviceDiscoveryResult deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
            if (!deviceDiscoveryResult.OperationResult)
            {
                throw new Exception(deviceDiscoveryResult.ErrorMessage);
            }
            Int32 numBytesInCrc;

            // The match is exact and case-sensitive: "MIC-2" and "MIC-5" cover through offset
            // 0xAF, and every other name covers through 0x87. The count passed is one more, 0xB0 =
            // 176 or 0x88 = 136 bytes from offset 0.
            if (deviceDiscoveryResult.DeviceName.Equals("MIC-2") || deviceDiscoveryResult.DeviceName.Equals("MIC-5"))
            {
                numBytesInCrc = 0xAF;
            }
            else
            {
                numBytesInCrc = 0x87;
            }

            UInt16 crc = StandardCrcHelper.ComputeCrc(m_MemoryValues, 0, numBytesInCrc + 1);
            // The CRC is stored low byte first: 0x1234 puts 0x34 at 0xF6 and 0x12 at 0xF7,
            // matching the LsbToMsb representation.
            m_MemoryValues[0xF6] = (Byte)(crc & 0xFF);
            m_MemoryValues[0xF7] = (Byte)((crc >> 8) & 0xFF);
        }
        #endregion

        #region Delete memory
        private void DeleteMemory()
        {
            // Block 1 is erased before block 0. Each call throws AnswerIncorrectException unless
            // the device acknowledges, which stops UpdateMemory before any write.
            SerialCommunication.DeleteMemoryBlock(0x01);
            SerialCommunication.DeleteMemoryBlock(0x00);
        }
        #endregion

        #region Save memory
        private void SaveMemory()
        {
            // An image shorter than 256 bytes makes Array.Copy throw before anything is sent.
            Byte[] firstMemoryBlock = new Byte[0x80];
            Byte[] secondMemoryBlock = new Byte[0x80];

            Array.Copy(m_MemoryValues, 0x00, firstMemoryBlock, 0, 0x80);
            Array.Copy(m_MemoryValues, 0x80, secondMemoryBlock, 0, 0x80);

            // The upper half (0x80..0xFF) is written before the lower half; each save needs an
            // acknowledgement.
            SerialCommunication.SaveMemory(secondMemoryBlock, 0x80);
            SerialCommunication.SaveMemory(firstMemoryBlock, 0x00);
        }
        #endregion

        #endregion

        #endregion
    }
}
