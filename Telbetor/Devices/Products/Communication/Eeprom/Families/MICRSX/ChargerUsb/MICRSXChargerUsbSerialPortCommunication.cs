using System.Text;

using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb
{
    /// <summary>
    /// Класс для udb зарядников
    /// </summary>
    public class MICRSXChargerUsbSerialPortCommunication<TFrameBuilder> : MICRSXSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MICRSXFrameBuilder, new()
    {
        /// <summary>
        /// Размер приёма для типа прибора
        /// </summary>
        private const int ObtaintMbDeviceNameReceiveLength = 18;

        /// <summary>
        /// Запись страницы во флэш
        /// </summary>
        /// <param name="pageIndex">индес флэш-страницы</param>
        /// <param name="pageContent">содержимое флэш-страницы</param>
        internal void PageFlashSend(ushort pageIndex, byte[] pageContent)
        {
            // The current offset is saved so the finally block can restore it even when the
            // exchange throws; other calls on this instance expect the original value.
            var contentOffset = ContentOffset;
            try
            {
                // The reply for this command is read with an offset of one byte; the finally block
                // limits that offset to this single exchange.
                ContentOffset = 1;
                // Each page's 5-byte reply is read with a 500 ms timeout; a failed confirmation
                // surfaces as an exception after the offset is restored.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateFlashPageSendFrame(pageIndex, pageContent), 500, 5);
            }
            finally
            {
                ContentOffset = contentOffset;
            }
        }

        /// <summary>
        /// Включение режима загрузки свежей прошивки в прибор после перезагрузки
        /// </summary>
        /// <param name="bootUserMode">заготовка под потребности пользователя</param>
        internal void ChangeBootUserMode(BootUserMode bootUserMode)
        {
            // No reply is read, so the caller must wait on its own before the next command.
            CommunicateWithoutReceive(FrameBuilder.CreateChangeBootUserModeFrame(bootUserMode));
        }

        /// <summary>
        /// Ходить в режиме загрузки загрузчика (при включении прибор останется в bootloader)
        /// </summary>
        internal void EnterBootMode()
        {
            CommunicateWithoutReceive(FrameBuilder.CreateEnterBootModeFrame());
        }

        /// <summary>
        /// Вход в режим работы с утилитой обновления прошивки
        /// Выход из этого режима, только программным сбросом. 
        /// После снятия питания/перезагрузки, сброса по WDT, прибор переходит в обычный режим работы прошивки - последней записанной прошивки.
        /// 
        /// note "Легаси" смысл в том, что имеются различия между прошивками по линии связи SPI/USB/I2C(только MPD) непосредственно с карточкой памяти.
        /// То есть, одна прошивка выходит на связь со старым приборов, не работает с новым, для этого существует подготовительный этап в виде прошивки предыдущей версии.
        /// Подготовительная прошивка отдаст (считает) число того устройства с которым работает, тогда обновленная прошивка отдаст регистры, 
        /// содержащие серийник и остальную конфигурацию, в необходимом новом формате.
        /// </summary>
        internal void EnterLegacyCommunicationMode()
        {
            CommunicateWithoutReceive(FrameBuilder.CreateEnterLegacyCommunicationModeFrame());
        }

        /// <summary>
        /// Вернуть название типа устройства
        /// </summary>
        /// <returns></returns>
        internal string ObtainDeviceType()
        {
            // Characters 11 to 14 of the name are taken; a name shorter than 15 characters throws
            // ArgumentOutOfRangeException.
            return ObtainDeviceName().Substring(11, 4);
        }

        /// <summary>
        /// Identification expects 19 bytes here, while the update-success reply uses the 18-byte
        /// constant above.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength => 19;

        /// <summary>
        /// Обращение к прибору, ожидание 19 байт
        /// </summary>
        public override string ObtainDeviceName()
        {
            //переопределение регистров порта, разрешение мелких таймаутов
            var timeouts = SerialPort.Timeouts;
            // Shorter read timeouts than the initial port setup let a missing device fail in about
            // 2 seconds instead of waiting for the long default.
            var timeoutsMb = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 2000,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200
            };

            // Only the write delay is carried over, so the same delays object is reused when the
            // old timeouts are put back.
            var delays = new CommunicationDelays
            {
                DelayMsBeforeSerialPortWrite = SerialPort.Delays.DelayMsBeforeSerialPortWrite
            };

            // The new timeouts take effect only after SetPortProperties pushes them to the port.
            SerialPort.SetTimeouts(timeoutsMb, delays);
            SerialPort.SetPortProperties();

            //добавлен обход смещения контроллера для ОПЕРАЦИИ
            var contentOffset = ContentOffset;
            try
            {
                // The offset of one applies to the identification reply only and is reset in the
                // finally block.
                ContentOffset = 1;
                CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
            }
            finally
            {
                ContentOffset = contentOffset;
            }

            //восстановление регистров порта
            SerialPort.SetTimeouts(timeouts, delays);
            SerialPort.SetPortProperties();
            // The restore steps above run only when the exchange succeeds; an exception leaves the
            // short timeouts in place. The text length drops the frame overhead and two more bytes
            // from the bytes read.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, (SerialPort.BytesRead - FrameReceiveAdditionalsBytes) - 2); 
        }

        /// <summary>
        /// Вернуть название устройства Если успех был
        /// </summary>
        public string ObtainDeviceNameUpdateSuccess()
        {
            //переопределение регистров порта, разрешение мелких таймаутов
            var timeouts = SerialPort.Timeouts;
            var timeoutsMb = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 2000,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200
            };

            var delays = new CommunicationDelays
            {
                DelayMsBeforeSerialPortWrite = SerialPort.Delays.DelayMsBeforeSerialPortWrite
            };
            SerialPort.SetTimeouts(timeoutsMb, delays);
            SerialPort.SetPortProperties();

            // Unlike ObtainDeviceName, this exchange keeps the current content offset.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateUpdateSuccessFrame(), ObtaintMbDeviceNameReceiveLength);

            //восстановление регистров порта
            SerialPort.SetTimeouts(timeouts, delays);
            SerialPort.SetPortProperties();
            // Same slicing as ObtainDeviceName: bytes read minus frame overhead minus two.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, (SerialPort.BytesRead - FrameReceiveAdditionalsBytes) - 2);
        }
    }
}
