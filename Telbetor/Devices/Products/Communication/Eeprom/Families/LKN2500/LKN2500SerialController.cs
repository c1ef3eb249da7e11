/*
 * Exposes LKN2500 commands for one device by forwarding them to SerialCommunication, after setting
 * the serial port to 115200 baud, 8 data bits, no parity and one stop bit. Calibration
 * coefficients are handled as pairs of floats. LoadCoefficients reads each pair into the
 * m_MemoryValues cache, keyed by coefficient name plus "_A" or "_B". GetMemoryValue reads from
 * that cache, and UpdateMemory writes every cached pair back to the device. LoadCoefficients must
 * therefore run before GetMemoryValue or UpdateMemory, since the cache is null until then.
 * UpdateCrc computes one checksum over the serial number and the stored coefficients and sends it
 * to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using Telbetor.Devices;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Services;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.Security;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Services.AdaptiveTimeBase;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500
{
    #region SerialController

    public abstract class LKN2500SerialController<TSerialPortCommunication, TFrameBuilder>
        : Telbetor.Devices.Eeprom.EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : LKN2500SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : LKN2500FrameBuilder, new()
    {
        #region Установить внутренние свойства устройства
        public override String CoeffABattery
        {
            get
            {
                return String.Empty;
            }
        }

        public override String CoeffBBattery
        {
            get
            {
                return String.Empty;
            }
        }
        #endregion

        #region Предельные нормы напряжения питания

        /// <summary>
        /// Пороговое значение входного напряжения, ниже которого работа устройства невозможна.
        /// Соответствует удалению последнего сегмента значка напряжения батарей на индикаторе устройства
        /// </summary>
        public override Double MinimalSupplyVoltage
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Пороговое значение входного напряжения, при котором возникает предупреждение об окончании срока службы элементов питания
        /// порог вычисляется из параметров U_dc и U_ac см инструкцию по эксплуатации
        /// </summary>
        public override Double WarningSupplyVoltage
        {
            get
            {
                return 12; 
            }
        }

        /// <summary>
        /// Максимальное напряжение питания устройства
        /// </summary>
        public override Double MaximalSupplyVoltage
        {
            get
            {
                return 12;
            }
        }
        #endregion

        #region Работа с последовательным портом

        /// <summary>
        /// Задать начальные параметры последовательного порта
        /// </summary>
        public override Boolean ConfigureSerialPortInitialParameters()
        {
            // Чтение параметров порта
            if (!this.SerialPort.ImportPortProperties())
            {
                // If the current settings can't be read, nothing is changed and false is returned.
                // A failure to apply the new settings further down throws instead.
                return false;
            }

            // Параметры, которые мы будем устанавливать. Принятие полученных параметров в качестве желаемых
            DeviceControlBlock desiredDcb = this.SerialPort.DeviceControlBlock;
            // The timeouts and delays start as the imported values. Only the fields assigned below
            // change, and the delays are passed back unchanged.
            CommunicationTimeouts desiredTimeouts = this.SerialPort.Timeouts;
            CommunicationDelays desiredDelays = this.SerialPort.Delays;

            desiredDcb.BaudRate = Baudrate.Bauds115200;
            desiredDcb.Parity = Parity.None;
            desiredDcb.StopBits = StopBits.One;
            desiredDcb.ByteSize = 8;
            desiredDcb.EofCharacter = 0xC8;
            // DTR is held on and RTS off, the reverse of the LKN720 controller, which also uses
            // even parity instead of none.
            desiredDcb.DtrControl = DtrControl.Enable;
            desiredDcb.RtsControl = RtsControl.Disable;
            desiredDcb.OutXCtsFlow = false;
            desiredDcb.OutXDsrFlow = false;
            desiredDcb.InX = false;
            desiredDcb.OutX = false;

            desiredTimeouts.ReadIntervalTimeout = 20;
            desiredTimeouts.ReadTotalTimeoutConstant = 3000;
            desiredTimeouts.ReadTotalTimeoutMultiplier = 50;
            desiredTimeouts.WriteTotalTimeoutConstant = 400;
            desiredTimeouts.WriteTotalTimeoutMultiplier = 400;

            // Установка необходимых параметров
            this.SerialPort.SetDeviceControlBlock(desiredDcb);
            this.SerialPort.SetTimeouts(desiredTimeouts, desiredDelays);
            // Purging happens after the new settings are handed over but before SetPortProperties
            // commits them.
            this.SerialPort.Purge(true, true, true, true); // Очистка буферов ввода и вывода

            if (!this.SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;

        }
        #endregion

        #region Низкоуровневые команды (соответствуют командам протокола)
        /// <summary>
        /// Конструктор
        /// </summary>
        protected LKN2500SerialController()
            : base()
        {
            // The base constructor has already run here, so SerialCommunication is read to size
            // the EEPROM map from its EepromSize.
            EepromMap = new Telbetor.Devices.Eeprom.EepromMap(this.SerialCommunication.EepromSize);
            m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
        }

        public void RequestSetGenerator(GeneratorModeEnum mode, GeneratorSignalEnum signal, GeneratorPowerEnum power)
        {
            // Inductive mode is accepted only with SignalSpecial and PowerLevel3; any other
            // combination throws CommandRefusedException before a frame is sent. The other modes
            // pass every signal and power value through unchecked.
            if (mode == GeneratorModeEnum.ModeInductive)
            {
                if (signal != GeneratorSignalEnum.SignalSpecial || power != GeneratorPowerEnum.PowerLevel3)
                {
                    throw new CommandRefusedException(this.Device, Resources.M_IncorrectGeneratorSettings);
                }
            }

            SerialCommunication.requestSetGenerator(mode, signal, power);
        }

        public Single RequestGetCurrentResult()
        {
            // Current and voltage results use the same request and differ only in the
            // GetResultEnum value passed.
            return SerialCommunication.requestGetMeasurementResult(GetResultEnum.Current);
        }

        public Single RequestGetVoltageResult()
        {
            return SerialCommunication.requestGetMeasurementResult(GetResultEnum.Voltage);
        }

        public void RequestSwitchTransmitter(TransmittingEnum onOff)
        {
            SerialCommunication.requestSwitchTransmitter(onOff);
        }

        public void RequestSetCurrentMeasurementGain(CurrentGainEnum currentMeasurementGain)
        {
            SerialCommunication.requestSetCurrentMeasurementGain(currentMeasurementGain);
        }

        public void RequestSystemReset()
        {
            SerialCommunication.requestSystemReset();
        }

        public override String ObtainSerialNumber()
        {
            return SerialCommunication.getSerialNumber();
        }

        public override void SetSerialNumber(String serialNumber)
        {
            // A wrong length fails here, before any communication starts; a null string throws
            // NullReferenceException on the Length check.
            if (serialNumber.Length != 6)
            {
                throw new ArgumentOutOfRangeException();
            }
            SerialCommunication.setSerialNumber(serialNumber);
        }

        public override Double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

        private Dictionary<String, UInt16> m_DeviceParameterMemoryLocation;
        private Dictionary<String, Single> m_MemoryValues;
        public void UpdateMemory()
        {
            // Sends the cached pairs as they are, without rereading the device first.
            SaveMemory();
        }

        public override void UpdateCrc(out List<Tuple<CrcInfo, UInt16>> listCrc)
        {
            // listCrc is only set to an empty list. The checksum computed below is sent to the
            // device, not returned through this parameter.
            listCrc = new List<Tuple<CrcInfo, UInt16>>();
            List<Byte> listForCrcByte = new List<Byte>();


            // Checksum input order matters: first the ASCII bytes of the serial number read back
            // from the device, then 4 bytes per coefficient. Encoding.ASCII turns any non-ASCII
            // character into '?'.
            listForCrcByte.AddRange(Encoding.ASCII.GetBytes(SerialCommunication.getSerialNumber()));

            // Enum.GetValues returns the values sorted by numeric value, and each value is used
            // directly as the EEPROM address of a 4-byte read; for example, a value of 8 reads
            // bytes 8 to 11.
            foreach (CoefficientsNamesEnum coeff in Enum.GetValues(typeof(CoefficientsNamesEnum)))
            {
                listForCrcByte.AddRange(this.SerialCommunication.ReadEeprom((UInt16)coeff, 4));
            }

            // The 16-bit result of ComputeCrc over the whole byte list is what saveCoefficients
            // receives.
            SerialCommunication.saveCoefficients(Telbetor.Security.StandardCrcHelper.ComputeCrc(listForCrcByte.ToArray()));
        }

        /// <summary>
        /// Загрузить калибровочные данные из памяти измерителя в память класса
        /// </summary>
        public void LoadCoefficients()
        {
            // A new dictionary replaces any earlier cache, so values cached before this call are
            // dropped.
            m_MemoryValues = new Dictionary<String, Single>();

            foreach (CoefficientsAddressesEnum coefficient in Enum.GetValues(typeof(CoefficientsAddressesEnum)))
            {
                // Each coefficient pair occupies 8 bytes starting at code × 8; code 3, for
                // example, reads addresses 24 to 31.
                Byte[] bytes = SerialCommunication.ReadEeprom((UInt16)((Byte)coefficient * 8), 8);

                // Bytes 0 to 3 become the A float and bytes 4 to 7 the B float, decoded in the
                // host's byte order by BitConverter.ToSingle. A member named X gives the keys
                // "X_A" and "X_B".
                m_MemoryValues[coefficient.ToString() + "_A"] = BitConverter.ToSingle(bytes, 0);
                m_MemoryValues[coefficient.ToString()+"_B"] = BitConverter.ToSingle(bytes, 4);
            }
        }

        /// <summary>
        /// Получить параметры устройства из памяти измерителя
        /// </summary>
        /// <param name="coeffName">Имя калибровочного коэффициента</param>
        public Single GetMemoryValue(String coeffName)
        {
            Single result;
            // A name not in the cache throws ArgumentOutOfRangeException with the name appended.
            // Calling this before LoadCoefficients throws NullReferenceException, because the
            // dictionary is still null.
            if (!this.m_MemoryValues.TryGetValue(coeffName, out result))
                throw new ArgumentOutOfRangeException(Telbetor.Devices.Properties.Resources.M_InvalidDeviceParameterName + " " + coeffName);

            return result;
        }

        private void SaveMemory()
        {
            // Pairs are sent one coefficient at a time. If a key is missing, GetMemoryValue throws
            // partway through, and the pairs already sent are not undone.
            foreach (CoefficientsAddressesEnum coeff in Enum.GetValues(typeof(CoefficientsAddressesEnum)))
	        {
		        Single coeffA = this.GetMemoryValue(coeff.ToString() + "_A");
                Single coeffB = this.GetMemoryValue(coeff.ToString() + "_B");

                SerialCommunication.saveTwoCoefficients(coeff, coeffA, coeffB);
            }
        }

        #endregion
    }

    #endregion
}
