/*
 * Adapts the shared EEPROM controller to LKN720 devices. It sets the serial port to 115200 baud, 8
 * data bits, even parity and one stop bit. It reads the device name and serial number for
 * discovery, and passes calibration and current-measurement requests straight to the matching
 * SerialCommunication methods. The forwarding methods catch nothing, so their exceptions reach the
 * caller; discovery is the one place where errors are caught and reported in the result instead.
 */
using System;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Services;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720
{
    #region SerialController

    public abstract class LKN720SerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : LKN720SerialPortCommunication<TFrameBuilder>, new()
            where TFrameBuilder : LKN720FrameBuilder, new()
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

        public override Double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Работа с последовательным портом

        /// <summary>
        /// Задать начальные параметры последовательного порта
        /// </summary>
        public override Boolean ConfigureSerialPortInitialParameters()
        {
            // Чтение параметров порта
            if (!SerialPort.ImportPortProperties())
            {
                // If the port settings can't be imported, false is returned and the port is left
                // as it was. A failure to apply the new settings below throws
                // InvalidPortSettingsException instead.
                return false;
            }

            // Параметры, которые мы будем устанавливать. Принятие полученных параметров в качестве желаемых
            DeviceControlBlock desiredDcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts desiredTimeouts = SerialPort.Timeouts;
            CommunicationDelays desiredDelays = SerialPort.Delays;

            desiredDcb.BaudRate = Baudrate.Bauds115200;
            desiredDcb.Parity = Parity.Even;
            desiredDcb.StopBits = StopBits.One;
            desiredDcb.ByteSize = 8;
            desiredDcb.EofCharacter = 0xC8;
            // RTS is held on and DTR off, the reverse of the LKN2500 controller.
            desiredDcb.RtsControl = RtsControl.Enable;
            desiredDcb.DtrControl = DtrControl.Disable;
            desiredDcb.OutXCtsFlow = false;
            desiredDcb.OutXDsrFlow = false;
            desiredDcb.InX = false;
            desiredDcb.OutX = false;

            // Only these five timeout fields change; every other field and the delays keep their
            // imported values.
            desiredTimeouts.ReadIntervalTimeout = 0;
            desiredTimeouts.ReadTotalTimeoutConstant = 21000;
            desiredTimeouts.ReadTotalTimeoutMultiplier = 1;
            desiredTimeouts.WriteTotalTimeoutConstant = 1000;
            desiredTimeouts.WriteTotalTimeoutMultiplier = 2;

            // Установка необходимых параметров
            SerialPort.SetDeviceControlBlock(desiredDcb);
            SerialPort.SetTimeouts(desiredTimeouts, desiredDelays);
            SerialPort.Purge(true, true, true, true); // Очистка буферов ввода и вывода

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        #endregion

        #region Низкоуровневые команды (соответствуют командам протокола)

        /// <summary>
        /// Получить название и серийный номер устройства
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            try
            {
                // One string carries both the device name and the software version: characters 0
                // to 6 are the name and 9 to 12 the version. The string must therefore be at least
                // 13 characters long; a shorter one makes Substring throw, and the catch below
                // handles it.
                String deviceName = SerialCommunication.ObtainDeviceName();
                result.DeviceName = deviceName.Substring(0, 7);
                // If reading the serial number throws, DeviceName is already filled in but
                // OperationResult still ends up false.
                result.SerialNumber = ObtainSerialNumber();
                result.SoftwareVersion = deviceName.Substring(9, 4);
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed result carrying its message, and nothing is
                // rethrown, so callers must check OperationResult.
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Запрос результатов калибровки конкретным миллиамперметром канала АЦП
        /// </summary>
        /// <param name="channelAdc">Номер канала АЦП</param>
        public Single RequestAdcChannel(ChannelAdcEnum channelAdc)
        {
            return SerialCommunication.RequestAdcChannel(channelAdc);
        }

        /// <summary>
        /// Запрос запуска калибровки источника тока
        /// </summary>
        /// <param name="dacValue">Значение цифроаналогового преобразователя</param>
        public void RequestStartCurrentSourceCalibrationSequence(UInt16 dacValue)
        {
            SerialCommunication.RequestStartCurrentSourceCalibrationSequence(dacValue);
        }

        public void RequestStartCurrentSourceCalibrationUISequence(UInt16 dacValue)
        {
            // Same as RequestStartCurrentSourceCalibrationSequence, but it uses the UI command,
            // whose reply is 9 bytes instead of 7.
            SerialCommunication.RequestStartCurrentSourceCalibrationUISequence(dacValue);
        }

        /// <summary>
        /// Запрос остановки калибровки источника тока
        /// </summary>
        public void RequestStopCurrentSourceCalibrationSequence()
        {
            SerialCommunication.RequestStopCurrentSourceCalibrationSequence();
        }

        /// <summary>
        /// Запрос входа в режим измерения тока
        /// </summary>
        public Single RequestEnterIntoCurrentMeasurmentMode(LevelEnum level)
        {
            return SerialCommunication.RequestEnterIntoCurrentMeasurmentMode(level);
        }

        public Single RequestEnterIntoCurrentMeasurmentUIMode(LevelEnum level)
        {
            // UI variant of the current measurement mode; both variants return the float decoded
            // from an 11-byte reply.
            return SerialCommunication.RequestEnterIntoCurrentMeasurmentUIMode(level);
        }

        /// <summary>
        /// Переход в режим калибровки через КЛА с ПК
        /// </summary>
        public void RequestEnterUartCalibrationMode()
        {
            SerialCommunication.RequestEnterUartCalibrationMode();
        }

        #endregion
    }

    #endregion
}
