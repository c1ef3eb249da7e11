using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.ChargerUsbBoard
{
    /// <summary>
    /// Pattern's descendants - MIC-5, MIC-5/1
    /// </summary>
    [ComponentDataStoragePlace("MICRSXCU")]
    public abstract class MICRSXChargerUsbBoardPattern<TSerialController>
        : EepromProductPattern<
            TSerialController,
            MICRSXChargerUsbSerialPortCommunication<MICRSXFrameBuilder>,
            MICRSXFrameBuilder>
            , IUpgradeIntelHex // Прошивка Intel Hex
            , IUpgrade // Обновление микропрограммы (Intel Hex), общее решение для Pat86.
            , IDiscoverableDeviceController
            , IControllerTestability
            , ICheckBootloaderMode
        where TSerialController : MICRSXChargerUsbBoardPatternSerialController, new()
    {
        public override int DeviceSystemId { get { return Int32.MaxValue; } }

        public override string Name { get { return Properties.Resources.MICRSX; } }
        #region Hardware profile procedures

        public override void EnterCalibration()
        {
        }

        public override void EnterUserMode()
        {
        }

        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        public override bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        public ushort GetCalibrationTimeStartAddress()
        {
            return 150;
        }
        #endregion
        #region Реализация интерфейса IUpgradeIntelHex

        public virtual string FirmwareFileName { get { return "MIC-RSX_CU_Firmware.ehex"; } }

        #endregion

        #region Реализация интерфейса IUpgrade

        /// <summary>
        /// Проверяем, что прошивка успешно обновилась
        /// Отвечаем за проверку результата обновления
        /// </summary>
        /// <returns>Успешно обновлена или нет</returns>
        public bool CheckCommunicationAfterUpgrade()
        {
            ((MICRSXChargerUsbBoardPatternSerialController)Realizer).EnterLegacyCommunicationMode();
            return true;
        }
        /// <summary>
        /// Проверяем, что прошивка успешно обновилась
        /// </summary>
        /// <returns>Успешно обновлена или нет</returns>
        public bool CheckSuccesUpgrade()
        {
            var result = true;
            try
            {
                ((MICRSXChargerUsbBoardPatternSerialController)Realizer).ObtainDeviceNameUpdateSuccess();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Определение необходимого времени задержки после команды входа в Legacy режим
        /// </summary>
        /// <returns>Время в мс</returns>
        public int GetTimeToDelayAfterEnterLegacyModeMs()
        {
            return MICRSXChargerUsbUpgradeConsts.GetTimeToDelayAfterEnterLegacyModeMs;
        }
        
        /// <summary>
        /// Определение необходимого времени задержки после окончания загрузки ПО
        /// </summary>
        /// <returns>Время в мс</returns>
        public int GetTimeToDelayStartAfterUpdate()
        {
            return MICRSXChargerUsbUpgradeConsts.GetTimeToDelayStartAfterUpdateMs;
        }

        /// <summary>
        /// Определение необходимого времени задержки для перехода микроконтроллера из загрузчика в пользовательский режим
        /// </summary>
        /// <returns>Время в мс</returns>
        public int GetTimeToDelayToChangeBootMode()
        {
            return MICRSXChargerUsbUpgradeConsts.GetTimeToDelayToChangeBootMode;
        } 

        /// <summary>
        /// Определение необходимого времени старта устройства после обновления
        /// </summary>
        /// <returns>Время в мс</returns>
        public int GetTimeToStartAfterUpdate()
        {
            return MICRSXChargerUsbUpgradeConsts.GetTimeToStartAfterUpdate;
        }

        /// <summary>
        /// Определение ключа
        /// </summary>
        /// <returns></returns>
        public byte[] GetUpgradeKeyValueRC4()
        {
            return MICRSXChargerUsbUpgradeConsts.GetConstKeyValueRC4;
        }

        /// <summary>
        /// ACIIZ код
        /// </summary>
        /// <returns></returns>
        public byte GetFlashContentCharDefaultValue()
        {
            return Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
        }

        /// <summary>
        /// Символ перевода строки
        /// </summary>
        /// <returns></returns>
        public byte GetFlashContentCharLF()
        {
            return Pat86UpgradeConsts.GetFlashContentCharLF;
        }

        /// <summary>
        /// Символ возврата каретки
        /// </summary>
        /// <returns></returns>
        public byte GetFlashContentCharCR()
        {
            return Pat86UpgradeConsts.GetFlashContentCharCR;
        }

        /// <summary>
        /// Максимальная длина пакета обновления
        /// </summary>
        /// <returns>Кол-во байт</returns>
        public ushort GetUpgradePacketLength()
        {
            return Pat86UpgradeConsts.GetUpgradePacketLength;
        }

        /// <summary>
        /// Получение позиции начала прошивки (первый байт кода)
        /// </summary>
        /// <returns>Позиция</returns>
        public uint GetFirmwarePositionStart()
        {
            return 0;
        }

        /// <summary>
        /// Получение позиции окончания прошивки (последний байт фаирмвари)
        /// </summary>
        /// <returns>Позиция</returns>
        public uint GetFirmwarePositionEnd()
        {
            return 0x7000; // 28672
        }

        /// <summary>
        /// Имя файла прошивки Telbetor.Devices.Products.Major\MIC\MICRSX\Firmware\MIC-RSX_CU_Firmware.ehex
        /// </summary>
        /// <param name="deviceTypes"></param>
        /// <returns></returns>
        public string GetFirmwareFileName(string deviceTypes)
        {
            return FirmwareFileName;
        }

        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            return FirmwareVerificationType.No;
        }

        public int GetUpgradeRC4IndexRandomValue1()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        public byte[] GetUpgradeKeyXor()
        {
            return Pat86UpgradeConsts.GetConstKeyXor;
        }

        public string GetUpgradeInstruction()
        {
            return Properties.Resources.M_UpgradeInstruction;
        }

        /// <summary>
        /// The charger board is flashed whole by FlashSend (Intel Hex); the page-wise steps do not
        /// apply to it.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode() => throw new NotSupportedException();
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) => throw new NotSupportedException();
        public void UpgradeSendCrcAndComplete(ushort crc) => throw new NotSupportedException();
        #endregion

        public bool CheckBootloaderMode()
        {
            // если мы здесь, то загрузчик отвечает и мы уже в нём, ничего не делаем
            return true;
        }

        public string ObtainDeviceType()
        {
            return ((MICRSXChargerUsbBoardPatternSerialController)Realizer).ObtainDeviceType();
        }

        // обновление устройства возможно если существует устройство одного из этих типов
        public List<string> GetDeviceName()
        {
            // существующие приборы (семейство MIC-RS приборов) 
            // на момент 24 января 2024 года:  MIC-5, MIC-RS5, MIC-RS4, MIC-RS2, MIC-RS2A, MIC-RS3, MIC-RS5/1
            return MICRSXConsts.MicRsXMeterDeviceNames.ToList();
        }

        // типы устройства поддерживаемые к обновлению c помощью данного устройства
        public List<string> GetDeviceTypes()
        {
            return new List<string>();
        }


        #region Реализация интерфейса IUpgrade

        public void FlashSend(List<byte> file)
        {
            ((MICRSXChargerUsbBoardPatternSerialController)Realizer).FlashSend(file);
        }

        /// <summary>
        /// Перейти в пользовательский режим (Boot=0)
        /// </summary>
        /// <param name="bootUserMode">Настройка перехода в пользовательский режим</param>
        public void ChangeBootUserMode(BootUserMode bootUserMode)
        {
            ((MICRSXChargerUsbBoardPatternSerialController)Realizer).ChangeBootUserMode(bootUserMode);
        }

        /// <summary>
        /// Перейти в режим загрузчика (Boot=1)
        /// </summary>
        public void EnterBootMode()
        {
            ((MICRSXChargerUsbBoardPatternSerialController)Realizer).EnterBootMode();
        }

        /// <summary>
        /// Перейти в режим калибровки, но без стирания памяти.
        /// </summary>
        /// <exception cref="Telbetor.IO.SerialCommunication.Exception.CommunicationException"></exception>
        public void SetAdjustmentMode()
        {
            ((MICRSXChargerUsbBoardPatternSerialController)Realizer).SetCalibrationModeMicRs();
        }

        /// <summary>
        /// Считывание прогресса обновления для реализации полоски
        /// </summary>
        /// <returns></returns>
        public double GetFlashSendProgressPercent()
        {
            return ((MICRSXChargerUsbBoardPatternSerialController)Realizer).GetFlashSendProgressPercent();
        }
        #endregion
    }

    public class MICRSXChargerUsbBoardPatternSerialController : EepromDeviceSerialController<MICRSXChargerUsbSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>
    {
        private double _maximalSupplyVoltage = 14.0;

        public double FlashSendProgressPercent { get; private set; } 
        public string Flashcrc { get; private set; }
        public override string CoeffABattery { get { return "A_BAT"; } }
        public override string CoeffBBattery { get { return "B_BAT"; } }
        public override double MinimalSupplyVoltage { get { return 9.5; } } //CIT-243
        public override double WarningSupplyVoltage { get { return 10.5; } } //CIT-243
        public override double MaximalSupplyVoltage { get { return _maximalSupplyVoltage; } } //CIT-243

        public override bool ConfigureSerialPortInitialParameters()
        {
            if (SerialPort.ImportPortProperties() == false)
            {
                return false;
            }

            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;

            var communicationDelays = SerialPort.Delays;

            dcb.BaudRate = Baudrate.Bauds19200;
            dcb.Parity = Parity.Even;
            dcb.StopBits = StopBits.One;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 5000;
            timeouts.ReadTotalTimeoutMultiplier = 1;
            timeouts.WriteTotalTimeoutConstant = 10;
            timeouts.WriteTotalTimeoutMultiplier = 1;
            communicationDelays.DelayMsBeforeSerialPortWrite = 150;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, communicationDelays);
            SerialPort.Purge(true, true, true, true); // Очищаем засев входном буффере
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        public override ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                string deviceName = ((Device)Device).Name;
                deviceName = deviceName.Replace("-", String.Empty);

                var name = SerialCommunication.ObtainDeviceName();
                if (name.Length > 0 && name.Substring(2, 7).Replace("-", String.Empty).Contains(deviceName))
                {
                    result.TestMessage = String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                        Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
                    result.TestResult = true;
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();
            try
            {
                int versionStartIndex = -1;
                result.DeviceName = SerialCommunication.ObtainDeviceName().Substring(2);
                result.OperationResult = true;
                int nameEnd = result.DeviceName.IndexOf('\0');
                result.DeviceName = nameEnd > 0 ? result.DeviceName.Substring(0, nameEnd) : result.DeviceName;
                versionStartIndex = result.DeviceName.IndexOf(' ');
                if (versionStartIndex > 0)
                {
                    result.SoftwareVersion = result.DeviceName.Substring(versionStartIndex + 1);
                    result.DeviceName = result.DeviceName.Substring(0, versionStartIndex);
                }
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public string ObtainDeviceType() => SerialCommunication.ObtainDeviceType();

        public string ObtainDeviceNameUpdateSuccess()
        {
            return SerialCommunication.ObtainDeviceNameUpdateSuccess();
        }

        #region Methods for controlling device
        /// <summary>
        /// Отправляем флешку
        /// </summary>
        /// <param name="flashContent"></param>
        internal void FlashSend(List<Byte> flashContent)
        {
            uint pageCount = 112;
            if (flashContent.Count != pageCount * 256)
                throw new ArgumentOutOfRangeException(flashContent.Count.ToString());

            int sendCount = 128;
            for (ushort Page = 0; Page < pageCount * 2; Page++)
            {
                FlashSendProgressPercent = Page / (pageCount * 2d) * 100;
                var PageForSend = flashContent.GetRange(Page * sendCount, sendCount).ToArray();
                SerialCommunication.PageFlashSend(Page, PageForSend);
            }
            FlashSendProgressPercent = 100.0;
        }

        /// <summary>
        /// Значение в единицах измерения 
        /// ADC_IN4
        /// ADC_IN6
        /// ADC_IN48
        /// Doc - MIC-RS2_Communication_v1.0.xls
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        public void VoltageNoScaleMeasure(byte channel, out float value)
        {
            value = float.NaN;
            SerialCommunication.VoltageNoScaleMeasure(channel, out value);
        }

        /// <summary>
        /// Перейти в пользовательский режим (Boot=0)
        /// </summary>
        /// <param name="bootUserMode">Настройка перехода в пользовательский режим</param>
        internal void ChangeBootUserMode(BootUserMode bootUserMode)
        {
            SerialCommunication.ChangeBootUserMode(bootUserMode);
        }

        /// <summary>
        /// Перейти в режим загрузчика (Boot=1)
        /// </summary>
        internal void EnterBootMode()
        {
            SerialCommunication.EnterBootMode();
        }

        /// <summary>
        /// Перейти в Legacy режим (Boot=2)
        /// </summary>
        internal void EnterLegacyCommunicationMode()
        {
            SerialCommunication.EnterLegacyCommunicationMode();
        }

        /// <summary>
        /// Перевод устройства в режим калибровки и очистка памяти калибровочных коэффициентов
        /// </summary>
        internal void SetCalibrationModeMicRs()
        {
            SerialCommunication.SetCalibrationModeMicRs();
        }
        public override double GetSupplyVoltageBit()
        {
            float value;
            VoltageNoScaleMeasure(48, out value);
            return value;
        }

        /// <summary>
        /// Обмен прогрессом
        /// </summary>
        /// <returns></returns>
        public double GetFlashSendProgressPercent()
        {
            return this.FlashSendProgressPercent;
        }

        #endregion
    }
    public class MICRS2ChargerUsbBoardSerialController : MICRSXChargerUsbBoardPatternSerialController
    {
        public MICRS2ChargerUsbBoardSerialController() { }
    }
}
