using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.CommonEnums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK
{
    /// <summary>
    /// Класс контроллера MZEVSE
    /// </summary>
    /// <typeparam name="TSerialPortCommunication"></typeparam>
    /// <typeparam name="TFrameBuilder"></typeparam>
    public abstract class UKSerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : UKSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : UKFrameBuilder, new()
    {
        /// <summary>
        /// Расположение параметров устройства в памяти
        /// Имя - адрес
        /// </summary>
        private Dictionary<string, ushort> m_DeviceParameterMemoryLocation;

        /// <summary>
        /// Содержимое внутренней памяти устройства
        /// </summary>
        private byte[] m_MemoryValues = new byte[64];

        #region Constructors and destructors

        /// <summary>
        /// Инициализация экземпляра класса контроллера MzEvsE
        /// </summary>
        protected UKSerialController()
            : base()
        {
            // The map is sized from the same 64-byte memory size as m_MemoryValues, so map
            // addresses and buffer offsets line up.
            EepromMap = new EepromMap(SerialCommunication.EepromSize);
            m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
        }

        #endregion

        #region IMeasuringController Members

        /// <summary>
        /// Коэффициент А батареи
        /// </summary>
        public override string CoeffABattery
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Коэффициент Б батареи
        /// </summary>
        public override string CoeffBBattery
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Конфигурирует параметры последовательного порта
        /// </summary>
        /// <returns></returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            //импортируем параметры порта
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts dcbTimeouts = SerialPort.Timeouts;
            CommunicationDelays dcbDelays = SerialPort.Delays;

            // The link runs at 19200 baud, 8 data bits, even parity and one stop bit, with no
            // hardware or XON/XOFF flow control.
            dcb.BaudRate = Baudrate.Bauds19200;
            dcb.Parity = Parity.EvenParity;
            dcb.StopBits = StopBits.ONESTOPBIT;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;
            dcb.DtrControl = DtrControl.Enabled;
            dcb.RtsControl = RtsControl.Disabled;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            // A read may take up to 28000 + 50 × bytes ms in total. For the 32-byte identification
            // reply that is 28000 + 1600 = 29600 ms. A gap of more than 20 ms between bytes ends
            // the read early.
            dcbTimeouts.ReadIntervalTimeout = 20;
            dcbTimeouts.ReadTotalTimeoutConstant = 28000;
            dcbTimeouts.ReadTotalTimeoutMultiplier = 50;
            dcbTimeouts.WriteTotalTimeoutConstant = 400;
            dcbTimeouts.WriteTotalTimeoutMultiplier = 400;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(dcbTimeouts, dcbDelays);
            // Buffers are purged before the new settings are exported, so stale bytes from earlier
            // traffic are not read as a reply.
            SerialPort.Purge(true, true, true, true);

            //экспортируем подходящие параметры в ком-порт
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// Получает параметры устройства посредством команды идентификации  подключённого устройства ( U-K Type )
        /// </summary>
        /// <returns></returns>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                string responce = SerialCommunication.ObtainDeviceName();
                result.DeviceName = GetDeviceName(responce);
                result.SerialNumber = GetSerialNumber(responce);
                result.OperationResult = true;

                // The name is cut at the first NUL only when that NUL is after position 0. A name
                // starting with NUL is left unchanged.
                int nullTerminalIndex = result.DeviceName.IndexOf('\0');
                result.DeviceName = nullTerminalIndex > 0 ? result.DeviceName.Substring(0, nullTerminalIndex) : result.DeviceName;

                // The software version is taken only when the trimmed name has a space after its
                // first character.
                if (result.DeviceName.IndexOf(' ') > 0) //если версия комментированная, то получим версию
                    result.SoftwareVersion = GetSoftwareVersion(responce);
            }
            catch (Exception e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Устанавливает значение серийного номера устройства
        /// </summary>
        /// <remarks>
        /// серийный номер может состоять из 6 символов.
        /// после проверки количества, происходит преобразование серийного номера для последующей его записи в EEPROM МЗЕВСЕ
        /// </remarks>
        /// <param name="serialNumber">серийный номер устройства, введённый через клавиатуру пользователем</param>
        public override void SetSerialNumber(string serialNumber)
        {
            // The serial number must be exactly 6 characters. A null string throws
            // NullReferenceException here, not ArgumentOutOfRangeException.
            if (serialNumber.Length != 6)
            {
                throw new ArgumentOutOfRangeException();
            }

            MemoryStream memStrem = new MemoryStream(m_MemoryValues);
            BinaryWriter writer = new BinaryWriter(memStrem);

            // Layout from SerialNumberAddress: two characters, then the last four characters as a
            // little-endian UInt32. "AB1234" gives 'A','B',D2,04,00,00 in bytes 0–5. With the
            // default UTF-8 encoding each ASCII character takes one byte. Non-digit tail
            // characters throw FormatException. Only the local buffer changes; SaveMemory sends it
            // to the device.
            memStrem.Position = SerialCommunication.SerialNumberAddress;
            writer.Write(serialNumber[0]);
            writer.Write(serialNumber[1]);
            writer.Write(Convert.ToUInt32(serialNumber.Remove(0, 2))); //разделяем строку на два числа
        }

        /// <summary>
        /// /Напряжение батареи в битах
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Проверяет открытый контроллер на принадлежность к системе кодов устройств
        /// </summary>
        /// <returns></returns>
        public override ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                string requiredName = Device.Name;
                requiredName = requiredName.Replace("-", string.Empty);

                string responce = SerialCommunication.ObtainDeviceName(); //идентификация конкретного устройства

                //парсим ответ
                if (responce.Length > 0)
                {
                    string receivedName = responce.Replace("-", string.Empty);
                    // Hyphens are removed from both the required and the received names, so
                    // "AB-12" matches "AB12". The match is by substring, not by equality.
                    if (receivedName.Contains(requiredName))
                    {
                        //сразу берем дату и по ней формируем строкту для client a manager-a
                        string day = GetCalibrationDate(responce).ToString("dd-MM-yyyy");
                        string serial = GetSerialNumber(responce);
                        string pcbV = GetPCBVersion(responce);
                        string softV = GetSoftwareVersion(responce);

                        string message = Resources.M_ConnectionSetWith + Environment.NewLine +
                                         requiredName + " " + serial + " " + Resources.M_SoftVersion + softV + " " +
                                         Resources.M_PCBVersion +
                                         pcbV + " " + Resources.M_CalibrationDate + day;

                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, message);
                        result.TestResult = true;
                    }
                }
            }
            catch (Exception e)
            {
                result.TestMessage = e.Message;
                result.TestResult = false;
            }

            return result;
        }

        /// <summary>
        /// Устанавливает дату калибровки устройства
        /// </summary>
        /// <param name="calDate">Дата калибровки</param>
        public void SetCalibrationDate(DateTime calDate)
        {
            int date;
            // The date is stored as the integer form of ddMMyyyy, e.g. 25.12.2023 gives 25122023.
            // The largest possible value, 31129999, fits in Int32.
            if (!Int32.TryParse(calDate.ToString("ddMMyyyy"), out date))
            {
                throw new InvalidCastException(MethodBase.GetCurrentMethod().Name + " " + calDate.ToString());
            }

            ushort memoryAddress =
                GetMemoryLocation(CommonCoefficientsNamesEnum.CALIBRATION_DATE.ToString());

            MemoryStream memStrem = new MemoryStream(m_MemoryValues);
            BinaryWriter writer = new BinaryWriter(memStrem);

            memStrem.Position = memoryAddress;
            // Four bytes are written little-endian at the CALIBRATION_DATE address.
            writer.Write(date);
        }

        /// <summary>
        /// Получает дату калиброви устройства
        /// </summary>
        public DateTime GetCalibrationDate()
        {
            ushort memoryAddress =
                GetMemoryLocation(
                    CommonCoefficientsNamesEnum.CALIBRATION_DATE.ToString());

            MemoryStream memStrem = new MemoryStream(m_MemoryValues);
            BinaryReader reader = new BinaryReader(memStrem);

            memStrem.Position = memoryAddress;

            // Four bytes are read from the address, so the address must be at most 60, or
            // EndOfStreamException is thrown.
            string strDay = reader.ReadInt32().ToString("D8", CultureInfo.InvariantCulture);

            DateTime day;
            if (!DateTime.TryParseExact(
                    strDay, "ddMMyyyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out day))
            {
                // A value that does not parse as ddMMyyyy yields default(DateTime), not an
                // exception.
                day = default(DateTime);
            }

            return day;
        }

        /// <summary>
        /// Получает дату калиброви устройства из строки "IdentificationResponse"
        /// </summary>
        public DateTime GetCalibrationDate(string deviceIdenticationResponse)
        {
            // Identification reply layout by character index: name 0–9, serial 10–15, software
            // 16–17, PCB 18–21, calibration date 22–29. Replies shorter than 30 characters throw
            // ArgumentOutOfRangeException in this method.
            string strDay = deviceIdenticationResponse.Substring(22, 8);

            DateTime day;
            if (!DateTime.TryParseExact(
                    strDay, "ddMMyyyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out day))
            {
                day = default(DateTime);
            }

            return day;
        }


        /// <summary>
        /// Получает имя устройства из строки "IdentificationResponse"
        /// </summary>
        public string GetDeviceName(string deviceIdenticationResponse)
        {
            return deviceIdenticationResponse.Substring(0, 10);
        }

        /// <summary>
        /// Получает версию программмного обеспечения из строки "IdentificationResponse"
        /// </summary>
        public string GetSoftwareVersion(string deviceIdenticationResponse)
        {
            return deviceIdenticationResponse.Substring(16, 2);
        }

        /// <summary>
        /// Получает версию печатной платы из строки "IdentificationResponse"
        /// </summary>
        public string GetPCBVersion(string deviceIdenticationResponse)
        {
            return deviceIdenticationResponse.Substring(18, 4);
        }

        /// <summary>
        /// Получает серийный номер из строки "IdentificationResponse"
        /// </summary>
        public string GetSerialNumber(string deviceIdenticationResponse)
        {
            return deviceIdenticationResponse.Substring(10, 6);
        }

        /// <summary>
        /// Получает данные содержимого внутренней памяти устройства
        /// </summary>
        /// <returns></returns>
        public new byte[] ReadMemoryPartial()
        {
            byte[] response = SerialCommunication.ReadIdentificationData();
            ushort memoryLength = 16;
            // Only the first 16 bytes are replaced. Bytes 16–63 keep whatever was last set or
            // read.
            Array.Copy(response, m_MemoryValues, memoryLength);

            // A copy is returned, so callers cannot change the buffer that SaveMemory sends.
            return (byte[])m_MemoryValues.Clone();
        }

        /// <summary>
        /// Записывает данные во внутреннюю память
        /// </summary>
        public new void SaveMemory()
        {
            // All 64 bytes are sent from address 0, including any values set locally since the
            // last read.
            byte[] saveData = new byte[m_MemoryValues.Length];

            Array.Copy(m_MemoryValues, 0, saveData, 0, m_MemoryValues.Length);
            SerialCommunication.SaveMemory(saveData, 0);
        }

        /// <summary>
        /// Получает значение параметра устройства
        /// </summary>
        /// <returns></returns>
        public float GetFromInternalMemory(string parameterName)
        {
            // The float is read as 4 little-endian bytes. An address above 60 throws
            // EndOfStreamException.
            ushort addr = GetMemoryLocation(parameterName);
            MemoryStream ms = new MemoryStream(m_MemoryValues);
            BinaryReader reader = new BinaryReader(ms);
            ms.Position = addr;
            return reader.ReadSingle();
        }

        /// <summary>
        /// Задаёт значение параметра устройства по его имени
        /// </summary>
        /// <remarks>Предварительно необходимо считать память устройства, чтобы не затереть весь массив целиком</remarks>
        /// <param name="parameterName">Имя параметра</param>
        /// <paramref name="paramaterValue"></paramref>
        public void SetIntoInternalMemory(string parameterName, float paramaterValue)
        {
            // The stream wraps the fixed 64-byte array and cannot grow. An address above 60 makes
            // the write throw NotSupportedException. The other bytes are kept, so read the memory
            // first.
            ushort addr = GetMemoryLocation(parameterName);
            MemoryStream ms = new MemoryStream(m_MemoryValues);
            BinaryWriter writer = new BinaryWriter(ms);
            ms.Position = addr;
            writer.Write(paramaterValue);
        }

        public void SetIntoInternalMemory(ushort address, byte value)
        {
            // The address must be 0–63, or IndexOutOfRangeException is thrown.
            m_MemoryValues[address] = value;
        }

        /// <summary>
        /// Измеряет и возвращает сопротивление контрольного резистора устройства
        /// </summary>
        /// <returns></returns>
        public float MeasRefResistance()
        {
            return SerialCommunication.MeasRefResistance();
        }

        /// <summary>
        /// Измерение сопротивления контрольного резистора устройства указанным количеством измерений
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public float MeasRefResistance(int count)
        {
            // Only the last measurement is returned, not an average. A count of zero or less
            // returns NaN without any exchange.
            var resist = float.NaN;

            for (int i = 0; i < count; i++)
            {
                resist = MeasRefResistance();
            }

            return resist;
        }

        #endregion
    }
}
