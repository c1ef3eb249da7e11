/*
 * Abstract controller for a device that talks over a serial port and keeps its calibration data in
 * EEPROM. Named parameters are resolved to addresses through a dictionary, and typed reads and
 * writes are passed to SerialCommunication. EepromMap is a local byte image that only ReadEeprom
 * and WriteEeprom update, and UpdateCrc computes checksums from it after refreshing it. The class
 * also sets up the port, checks that the connected device has the expected name, scans ports for
 * autodetection, reads and writes the serial number, and checks the supply voltage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;

namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Контроллер устройства обменивающегося с ПО посредством последовательного порта RS-232
    /// </summary>
    public abstract class EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>,
            IControllerTestability,
            ISettingsAutodetection,
            IDiscoverableDeviceController
        where TSerialPortCommunication : EepromDeviceSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : EepromDeviceFrameBuilder, new()
    {
        #region Fields

        /// <summary>
        /// Maps a parameter name to its EEPROM address. It is empty after construction, and
        /// GetMemoryLocation is the lookup that all named reads and writes use.
        /// </summary>
        private Dictionary<string, UInt16> m_DeviceParameterMemoryLocation;
        private Collection<CrcInfo> m_CrcInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Loaded from SerialCommunication.InitCrcInfo on first access and cached, so later calls
        /// return the same collection.
        /// </summary>
        public Collection<CrcInfo> CrcInfo
        {
            get
            {
                if (m_CrcInfo == null)
                {
                    m_CrcInfo = SerialCommunication.InitCrcInfo();
                }
                return m_CrcInfo;
            }
        }

        public Dictionary<string, UInt16> DeviceParameterMemoryLocation => m_DeviceParameterMemoryLocation;

        /// <summary>
        /// Names of the battery coefficients; a device that does not measure its supply has none,
        /// so CheckSupply is not supported there.
        /// </summary>
        public virtual string CoeffABattery => throw new NotSupportedException();

        public virtual string CoeffBBattery => throw new NotSupportedException();

        /// <summary>
        /// Limits passed into every CheckSupplyResult. CheckSupply also treats a computed voltage
        /// below a third of the minimum or above three times the maximum as unusable; with these
        /// defaults those bounds are 1.4 and 21.
        /// </summary>
        public virtual double MinimalSupplyVoltage => 4.2;

        public virtual double WarningSupplyVoltage => 4.5;

        public virtual double MaximalSupplyVoltage => 7;

        /// <summary>
        /// Sized once from SerialCommunication.EepromSize in the constructor; ReadEeprom and
        /// WriteEeprom check offsets against its Size.
        /// </summary>
        protected EepromMap EepromMap { get; set; }

        /// <summary>
        /// When an override returns something other than Device.Name, AutoDetectSettings matches
        /// port descriptions against this text instead of the short device name.
        /// </summary>
        protected virtual string AutodetectPortName => Device.Name;
        #endregion
        protected EepromDeviceSerialController()
        {
            EepromMap = new EepromMap(SerialCommunication.EepromSize);
            m_DeviceParameterMemoryLocation = new Dictionary<string, UInt16>();
        }


        #region DeviceParameterMemoryLocation operations

        /// <summary>
        /// Fails with ArgumentException, not KeyNotFoundException, for an unknown name.
        /// </summary>
        public UInt16 GetMemoryLocation(string parameterName)
        {
            if (!DeviceParameterMemoryLocation.TryGetValue(parameterName, out UInt16 location))
            {
                throw new ArgumentException(Resources.M_InvalidDeviceParameterName, parameterName);
            }
            return location;
        }

        /// <summary>
        /// Returns a new list, so changing it does not touch the dictionary.
        /// </summary>
        public List<string> GetAllCoefficientsNames()
        {
            return DeviceParameterMemoryLocation.Keys.ToList();
        }

        /// <summary>
        /// Each case resolves the address and then reads the value at its own width, widened to
        /// double. Int16 comes back as Int32 from ReadInt16, so the sign is kept.
        /// </summary>
        public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
        {
            switch (parameterValueType)
            {
                case DeviceParameterValueType.Byte: return ReadByte(GetMemoryLocation(parameterName));
                case DeviceParameterValueType.Int16: return ReadInt16(GetMemoryLocation(parameterName));
                case DeviceParameterValueType.UInt16: return ReadUInt16(GetMemoryLocation(parameterName));
                case DeviceParameterValueType.Int32: return ReadInt32(GetMemoryLocation(parameterName));
                case DeviceParameterValueType.UInt32: return ReadUInt32(GetMemoryLocation(parameterName));
                case DeviceParameterValueType.Single:
                    {
                        double result;
                        float valueFromDevice = ReadSingle(GetMemoryLocation(parameterName));
                        try
                        {
                            result = valueFromDevice;
                        }
                        catch (OverflowException)
                        {
                            result = Double.NaN;
                        }
                        return result;
                    }
                default:
                    throw new ArgumentException(Resources.M_InvalidDeviceParameterType, nameof(parameterValueType));
            }
        }

        /// <summary>
        /// Convert.To* rounds to the nearest integer, with halves going to the even one (2.5 gives
        /// 2), and throws OverflowException when out of range, e.g. 300 for Byte. Single loses the
        /// precision a float cannot hold.
        /// </summary>
        public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName, DeviceParameterValueType parameterValueType)
        {
            switch (parameterValueType)
            {
                case DeviceParameterValueType.Byte: WriteByte(GetMemoryLocation(parameterName), Convert.ToByte(parameterValue)); break;
                case DeviceParameterValueType.Int16: WriteInt16(GetMemoryLocation(parameterName), Convert.ToInt16(parameterValue)); break;
                case DeviceParameterValueType.UInt16: WriteUInt16(GetMemoryLocation(parameterName), Convert.ToUInt16(parameterValue)); break;
                case DeviceParameterValueType.Int32: WriteInt32(GetMemoryLocation(parameterName), Convert.ToInt32(parameterValue)); break;
                case DeviceParameterValueType.UInt32: WriteUInt32(GetMemoryLocation(parameterName), Convert.ToUInt32(parameterValue)); break;
                case DeviceParameterValueType.Single: WriteSingle(GetMemoryLocation(parameterName), Convert.ToSingle(parameterValue)); break;
                default:
                    throw new ArgumentException(Resources.M_InvalidDeviceParameterType, nameof(parameterValueType));
            }
        }
        #endregion

        /// <summary>
        /// Returns false only if the current port properties cannot be imported. It then sets 9600
        /// baud, 8 data bits, even parity, one stop bit and no handshaking. The timeout fields
        /// follow the Win32 COMMTIMEOUTS meaning in milliseconds, so a 10-byte read may take 1000 +
        /// 5×10 = 1050 ms, with at most 50 ms between bytes.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }
            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            var delays = SerialPort.Delays;
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.EvenParity;
            dcb.StopBits = StopBits.One;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;
            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;
            timeouts.ReadIntervalTimeout = 50;
            timeouts.ReadTotalTimeoutConstant = 1000;
            timeouts.ReadTotalTimeoutMultiplier = 5;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 5;
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, delays);
            SerialPort.Purge(true, true, true, true);

            // A failure to apply the settings throws instead of returning false, unlike the import
            // failure above.
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        /// <summary>
        /// These typed wrappers go straight to SerialCommunication and neither read nor update
        /// EepromMap.
        /// </summary>
        public float ReadSingle(ushort memoryAddress)
        {
            return SerialCommunication.ReadSingleFromEeprom(memoryAddress);
        }

        public Int32 ReadInt32(ushort memoryAddress)
        {
            return SerialCommunication.ReadInt32FromEeprom(memoryAddress);
        }

        public Int32 ReadInt16(ushort memoryAddress)
        {
            return SerialCommunication.ReadInt16FromEeprom(memoryAddress);
        }

        public UInt32 ReadUInt32(ushort memoryAddress)
        {
            return SerialCommunication.ReadUInt32FromEeprom(memoryAddress);
        }

        public UInt16 ReadUInt16(ushort memoryAddress)
        {
            return SerialCommunication.ReadUInt16FromEeprom(memoryAddress);
        }

        public byte ReadByte(ushort memoryAddress)
        {
            return SerialCommunication.ReadByteFromEeprom(memoryAddress);
        }

        public void WriteSingle(ushort memoryAddress, Single memoryValue)
        {
            SerialCommunication.WriteSingleToEeprom(memoryAddress, memoryValue);
        }

        public void WriteByte(ushort memoryAddress, byte memoryValue)
        {
            SerialCommunication.WriteByteToEeprom(memoryAddress, memoryValue);
        }

        public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
        {
            SerialCommunication.WriteUInt16ToEeprom(memoryAddress, memoryValue);
        }

        public void WriteUInt32(ushort memoryAddress, UInt32 memoryValue)
        {
            SerialCommunication.WriteUInt32ToEeprom(memoryAddress, memoryValue);
        }

        public void WriteInt16(ushort memoryAddress, Int16 memoryValue)
        {
            SerialCommunication.WriteInt16ToEeprom(memoryAddress, memoryValue);
        }

        public void WriteInt32(ushort memoryAddress, Int32 memoryValue)
        {
            SerialCommunication.WriteInt32ToEeprom(memoryAddress, memoryValue);
        }

        public byte GetLastBusyCellForBank(byte bank)
        {
            return SerialCommunication.GetLastBusyCellForBank(bank);
        }

        /// <summary>
        /// Takes the port name from the settings, opens the port, and queries the device only if
        /// opening succeeded. Any exception becomes a failed result carrying its message. The port
        /// is closed at the end whether the test passed or not.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                testResult.TestResult = InitializeSerialPort();
                // Тестируем связь с устройством только в случае успешной инициализации порта
                if (testResult.TestResult)
                {
                    testResult = TestOpenedController();
                }
            }
            catch (Exception exception)
            {
                testResult.TestMessage = exception.Message;
                testResult.TestResult = false;
            }
            if (SerialPort.IsOpen) { SerialPort.Close(); }

            return testResult;
        }

        /// <summary>
        /// Hyphens are removed from both names, and the test passes when the device's reply
        /// contains the expected name, so "AB-12" matches a reply of "AB12 2.0". An empty reply
        /// leaves the result at its defaults.
        /// </summary>
        public virtual ControllerTestResult TestOpenedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                var comapareString = Device.Name;
                comapareString = comapareString.Replace("-", string.Empty);
                string deviceName = SerialCommunication.ObtainDeviceName();
                if (deviceName.Length > 0 && deviceName.Replace("-", string.Empty).Contains(comapareString))
                {
                    testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
                    testResult.TestResult = true;
                }
            }
            catch (Exception exception)
            {
                testResult.TestMessage = exception.Message;
                testResult.TestResult = false;
            }
            //Нужно из-за того что настройки контролера сохраняются в кэше
            SerialPort.SetBusyPortName(Device.Name, this.SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        /// <summary>
        /// The test runs inside BackgroundProcedureController.Run with a progress message, and the
        /// value returned is whatever the procedure assigned to result.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                backgroundProcedure: () =>
                {
                    result = TestClosedController();
                    return null;
                },
                message: Resources.M_TestingDeviceControllerSettings
                );
            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                backgroundProcedure: () =>
                {
                    result = TestOpenedController();
                    return null;
                },
                message: Resources.M_TestingDeviceControllerSettings
                );
            return result;
        }

        /// <summary>
        /// Получить имя и версию устройства
        /// </summary>
        /// <returns>Строка, содержащая имя и версию устройства.</returns>
        public virtual string ObtainDeviceName()
        {
            // Communication errors are passed on to the caller, while argument errors from the
            // reply are swallowed and yield an empty string.
            string deviceName = string.Empty;
            try
            {
                deviceName = SerialCommunication.ObtainDeviceName();
            }
            catch (AnswerIncorrectException) { throw; }
            catch (NoResponseException) { throw; }
            catch (PortOperationException) { throw; }
            catch (ArgumentNullException) { }
            catch (ArgumentOutOfRangeException) { }
            return deviceName;
        }

        /// <summary>
        /// Works in two passes. The first reads every block into EepromMap; the second computes a
        /// CRC over each block's inclusive range (0x10..0x1F is 16 bytes) and writes it to the
        /// block's Address. A rejected write is ignored, and that CRC is still added to listCrc.
        /// </summary>
        public virtual void UpdateCrc(out List<Tuple<CrcInfo, UInt16>> listCrc)
        {
            //Получаем текущее состояние памяти устройства
            listCrc = new List<Tuple<CrcInfo, UInt16>>();
            foreach (CrcInfo crcInfoItem in CrcInfo)
            {
                ReadEeprom(crcInfoItem.StartAddress, (ushort)(crcInfoItem.EndAddress - crcInfoItem.StartAddress + 1));
            }
            //Вычисляем и сохраняем контрольную сумму в соответствующий участок для каждой карты
            foreach (CrcInfo crcInfoItem in CrcInfo)
            {
                UInt16 crc = StandardCrcHelper.ComputeCrc((byte[])EepromMap, crcInfoItem.StartAddress, (ushort)(crcInfoItem.EndAddress - crcInfoItem.StartAddress + 1));
                try
                {
                    WriteUInt16(crcInfoItem.Address, crc);

                }
                catch (AnswerIncorrectException)
                {
                    //Игнорируем это исключение, т.к. в некоторых AS-1 только у GR-3000 была возможность записи в EEPROM, 
                    // и при обновлении CRC генерировалось это исключение, что приводило к дополнительной ошибке.
                }
                listCrc.Add(new Tuple<CrcInfo, UInt16>(crcInfoItem, crc));
            }
        }

        /// <summary>
        /// Reads three 16-bit words from SerialNumberAddress, which BinaryWriter stores low byte
        /// first in the stream, and decodes those six bytes as text. A read error returns an empty
        /// string at once. Up to three attempts are made; text is returned only when every
        /// character is a letter or digit, otherwise the result is "".
        /// </summary>
        public virtual string ObtainSerialNumber()
        {
            UInt16 data;
            var memoryStream = new MemoryStream();
            var binWriter = new BinaryWriter(memoryStream);
            var stringReader = new StreamReader(memoryStream);
            string result;

            for (int attemptNumber = 0; attemptNumber < 3; attemptNumber++)
            {
                bool isValidSerial = false;

                try
                {
                    // Rewinding before each attempt makes every attempt overwrite the same six
                    // bytes.
                    memoryStream.Position = 0;
                    for (UInt16 i = 0; i < 3; i++)
                    {
                        data = ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress + (2 * i)));
                        binWriter.Write(data);
                    }
                }
                catch (Exception)
                {
                    return "";
                }
                memoryStream.Position = 0;
                result = stringReader.ReadToEnd();
                foreach (char item in result)
                {
                    if (!Char.IsLetterOrDigit(item))
                    {
                        isValidSerial = true;
                    }
                }
                if (isValidSerial == false) { return result; }
            }
            return "";
        }

        /// <summary>
        /// BinaryWriter.Write(string) puts a length prefix before the text bytes; the single
        /// ReadByte skips it, which holds for strings under 128 bytes. Exactly six bytes are then
        /// written as three words. A shorter string makes ReadUInt16 throw EndOfStreamException. A
        /// longer one is cut to six bytes, so the read-back never matches and
        /// AnswerIncorrectException is thrown after three attempts.
        /// </summary>
        public virtual void SetSerialNumber(string serialNumber)
        {
            var memoryStream = new MemoryStream();
            var binWriter = new BinaryWriter(memoryStream);
            var binReader = new BinaryReader(memoryStream);

            binWriter.Write(serialNumber);
            for (int attemptNumber = 0; attemptNumber < 3; attemptNumber++)
            {
                memoryStream.Position = 0;
                binReader.ReadByte();
                for (UInt16 i = 0; i < 3; i++)
                {
                    WriteUInt16((UInt16)(SerialCommunication.SerialNumberAddress + 2 * i), binReader.ReadUInt16());
                }
                if (ObtainSerialNumber().Equals(serialNumber)) { return; }
            }
            throw new AnswerIncorrectException((Device)Device);
        }

        /// <summary>
        /// The device name is cut at its first NUL and then split at its first space, with the rest
        /// becoming the software version; "XYZ 1.02\0\0" gives name "XYZ" and version "1.02".
        /// ObtainSerialNumber returns "" instead of throwing, so OperationResult turns false only
        /// for an exception from the name query or the string handling.
        /// </summary>
        public virtual DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();
            try
            {
                int versionIndex = -1;
                result.DeviceName = SerialCommunication.ObtainDeviceName();
                result.SerialNumber = ObtainSerialNumber();
                result.OperationResult = true;
                int indexOfFirstZero = result.DeviceName.IndexOf('\0');
                result.DeviceName = indexOfFirstZero > 0 ? result.DeviceName.Substring(0, indexOfFirstZero) : result.DeviceName;
                versionIndex = result.DeviceName.IndexOf(' ');
                if (versionIndex > 0)
                {
                    result.SoftwareVersion = result.DeviceName.Substring(versionIndex + 1);
                    result.DeviceName = result.DeviceName.Substring(0, versionIndex);
                }
            }
            catch (Exception exception)
            {
                result.OperationResult = false;
                result.ErrorMessage = exception.Message;
            }
            return result;
        }

        /// <summary>
        /// Runs ObtainDeviceDiscoveryParameters inside BackgroundProcedureController.Run and
        /// returns whatever the procedure assigned.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            BackgroundProcedureController.Run(
                backgroundProcedure: () =>
                {
                    result = ObtainDeviceDiscoveryParameters();
                    return null;
                },
                message: Resources.M_GettingDeviceAdditionalInformations
                );
            return result;
        }

        /// <summary>
        /// Closes an open port first and gives up if closing fails. Ports are then tried in
        /// priority order with TestClosedController, stopping at the first success or on
        /// cancellation. On success the settings keep the port that passed; otherwise the original
        /// port name is restored.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool autoDetectResult = true;
            if (SerialPort.IsOpen)
            {
                autoDetectResult = SerialPort.Close();
            }
            if (autoDetectResult)
            {
                var allPortNames = SerialPortHelpers.GetPortNamesWithDescription();
                int currentPortIndex = 1;
                // Progress is a percentage of this count: the second port out of four reports 50.
                int totalPortCount = SerialPortHelpers.GetPortNames().Count();
                string currentPortName = ControllerSettings.PortName;
                // The match takes the first run of capitals at the start or after a non-word
                // character, so "AB-12" gives "AB". If nothing matches the result is "", and every
                // description contains "", so every port then counts as matching.
                string shortDeviceNamePattern = @"(^|\W)[A-Z]+";
                string shortDeviceName = Regex.Match(Device.Name, shortDeviceNamePattern).Value;
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // Порты, которые заняты вручную
                var busyManuallyPortNames = SerialPort.GetBusyPortsNames()
                    .Where(port => port != currentPortName && port != occupiedPortName).ToList();
                IOrderedEnumerable<string> portNamesOrderedByDescription;

                // With a custom search text, the current port comes first and ports whose
                // description matches come second. Otherwise matching ports come first and the
                // current port second. OrderBy is stable, so ports with equal rank keep the order
                // GetPortNames gave.
                if (AutodetectPortName != Device.Name && !string.IsNullOrEmpty(AutodetectPortName))
                {
                    string[] portsWithAutodetecName =
                        allPortNames.Where(x => x.Value.Contains(AutodetectPortName))
                            .Select(x => x.Key)
                            .DefaultIfEmpty(string.Empty)
                            .ToArray();

                    portNamesOrderedByDescription = SerialPortHelpers.GetPortNames()
                        .OrderBy(x => x == currentPortName ? 0
                            : portsWithAutodetecName.Contains(x) ? 1
                            : busyManuallyPortNames.Contains(x) ? 3
                            : 2);
                }
                else
                {
                    string[] portsWithDeviceName =
                        allPortNames.Where(x => x.Value.Contains(shortDeviceName))
                                    .Select(x => x.Key)
                                    .DefaultIfEmpty(string.Empty)
                                    .ToArray();

                    portNamesOrderedByDescription = SerialPortHelpers.GetPortNames()
                        .OrderBy(x => portsWithDeviceName.Contains(x) ? 0
                            : x == currentPortName ? 1
                            : busyManuallyPortNames.Contains(x) ? 3
                            : 2);
                }
                autoDetectResult = false;
                foreach (var portName in portNamesOrderedByDescription)
                {
                    // Cancellation is only checked between ports, and it ends the scan with a
                    // false result.
                    if (!worker.CancellationPending)
                    {
                        worker.ReportProgress(currentPortIndex * 100 / totalPortCount, string.Format("{0}, [{1}/{2}]", portName, currentPortIndex, totalPortCount));
                        currentPortIndex++;
                        try
                        {
                            // TestClosedController reads the port name from the settings, so the
                            // candidate must be stored there before each test.
                            ControllerSettings.PortName = portName;
                            autoDetectResult = TestClosedController().TestResult;
                            if (autoDetectResult)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            autoDetectResult = false;
                        }
                        continue;
                    }

                    // BackgroundWorker process was cancelled.
                    autoDetectResult = false;
                    break;
                }
                if (autoDetectResult)
                {
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }
            return autoDetectResult;
        }

        /// <summary>
        /// Метод проверяет напряжение батареи устройства на соответствие диапазону
        /// </summary>
        /// <returns>Возвращает результат проверки с напряжением батареи устройства</returns>
        public CheckSupplyResult CheckSupply()
        {
            // Both coefficients are floats stored at the addresses of the names given by
            // CoeffABattery and CoeffBBattery; a controller that does not override those names
            // throws NotSupportedException here.
            float coeffA = ReadSingle(GetMemoryLocation(CoeffABattery));
            float coeffB = ReadSingle(GetMemoryLocation(CoeffBBattery));

            if (float.IsNaN(coeffA) || float.IsNaN(coeffB))
            {
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, Double.NaN);
            }
            // The voltage is linear in the raw reading; A = 0.01, B = 0.5 and a reading of 500
            // give 5.5, which lies within 1.4..21 with the default limits.
            double voltage = coeffA * GetSupplyVoltageBit() + coeffB;
            if (voltage < MinimalSupplyVoltage / 3 || voltage > 3 * MaximalSupplyVoltage)
            {
                // Напряжение вне допустимых пределов
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, Double.NaN);
            }
            else
            {
                //Возвращаем результат теста
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, voltage);
            }
        }
        /// <summary>
        /// Subclasses provide the raw reading that CheckSupply scales; this version throws.
        /// </summary>
        public virtual double GetSupplyVoltageBit() => throw new NotSupportedException();
        #region EepromMap operations

        /// <summary>
        /// The check is done in int arithmetic, so it cannot wrap. With Size 256, address 250 and
        /// length 6 pass, while length 7 throws. The bytes read are copied into EepromMap at the
        /// same offset.
        /// </summary>
        protected void ReadEeprom(UInt16 address, UInt16 length)
        {
            if (length + address <= EepromMap.Size)
            {
                Array.Copy(SerialCommunication.ReadEeprom(address, length), 0, (byte[])EepromMap, address, length);
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(address));
            }
        }

        /// <summary>
        /// The device is written before the map, so if the device write throws, EepromMap keeps its
        /// old bytes.
        /// </summary>
        protected void WriteEeprom(UInt16 offset, byte[] data)
        {
            if (data.Length + offset <= EepromMap.Size)
            {
                SerialCommunication.WriteEeprom(offset, data, (ushort)data.Length);
                Array.Copy(data, 0, (byte[])EepromMap, offset, data.Length);
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(offset));
            }
        }
        #endregion
    }
}
