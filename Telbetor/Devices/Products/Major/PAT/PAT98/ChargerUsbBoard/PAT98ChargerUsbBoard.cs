using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.Properties;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard
{
    /// <summary>
    /// Charger/USB board pattern class
    /// </summary>
    [ComponentDataStoragePlace("PAT98CU")]
    public class PAT98ChargerUsbBoard : EepromProductPattern<PAT98ChargerUsbBoardSerialController, PAT98ChargerUsbBoardSerialPortCommunication<PAT98ChargerUsbBoardFrameBuilder>, PAT98ChargerUsbBoardFrameBuilder>, IUnSetAllRelay, IUpgrade, IDiscoverableDeviceController, IControllerTestability, IVirtualableModule, IMeasurementsContainer, IMeterEvent, ICheckBootloaderMode, IChargerUsb
    {
        #region Redefinitions

        #region override int DeviceSystemId

        /// <summary>
        /// Ид устройства
        /// </summary>
        public override int DeviceSystemId => 145;

        #endregion

        #region override string Name

        /// <inheritdoc />
        public override string Name => Resources.PAT98CU;

        #endregion

        #region bool VirtualModule

        /// <summary>
        /// Включает/выключает работу с железом
        /// </summary>
        public bool VirtualModule
        {
            // The flag lives on the realizer, so reads and writes here always reflect the
            // controller's own state.
            get => Realizer.VirtualModule;
            set => Realizer.VirtualModule = value;
        }

        #endregion

        #region void UnSetAllRelay()

        /// <inheritdoc />
        public void UnSetAllRelay()
        {
        }

        #endregion

        #region Реализации интерфейсов

        #region IPat86UpgradeSerialController

        #region bool CheckCommunicationAfterUpgrade()

        /// <summary>
        /// Возвращает результат проверки наличия интерфейса (ответ на Hello - полезен для PAT-97)
        /// </summary>
        /// <returns>Результат проверки наличия интерфейса</returns>
        public bool CheckCommunicationAfterUpgrade() => true;

        #endregion

        #region string GetUpgradeInstruction()

        /// <summary>
        /// Возвращает текст инструкции к обновлению
        /// </summary>
        /// <returns>Текста инструкции</returns>
        public string GetUpgradeInstruction() => string.Empty;

        #endregion

        #region int GetTimeToDelayStartAfterUpdate()

        /// <summary>
        /// Возвращает таймаут задержки в мс после обновления прежде чем подключаться к устройству
        /// </summary>
        /// <returns>Таймаут в мс</returns>
        public int GetTimeToDelayStartAfterUpdate() => MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;

        #endregion

        #region int GetTimeToStartAfterUpdate()

        /// <summary>
        /// Возвращает таймаут старта устройства после обновления в мс
        /// </summary>
        /// <returns>Таймаут в мс</returns>
        public int GetTimeToStartAfterUpdate() => MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToStartAfterUpdate;

        #endregion

        #region byte[] GetUpgradeKeyValueRC4()

        /// <summary>
        /// Возвращает ключ RC4
        /// </summary>
        /// <returns>Байты ключа RC4</returns>
        public byte[] GetUpgradeKeyValueRC4() => MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyValueRC4;

        #endregion

        #region int GetUpgradeRC4IndexRandomValue1()

        /// <summary>
        /// Возвращает случайный индекс для шифрования RC4
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeRC4IndexRandomValue1() => MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;

        #endregion

        #region int GetUpgradeRC4IndexRandomValue2()

        /// <summary>
        /// Возвращает случайный индекс для шифрования RC4
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeRC4IndexRandomValue2() => MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;

        #endregion

        #region byte[] GetUpgradeKeyXor()

        /// <summary>
        /// Возвращает байты ключа для XOR шифрования
        /// </summary>
        /// <returns>Байты ключа XOR</returns>
        public byte[] GetUpgradeKeyXor() => MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyXor;

        #endregion

        #region void UpgradeEraseMemoryEnterCalibrationMode()

        /// <summary>
        /// Команда на вход в режим калибровки с очисткой памяти
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            // The upgrade commands are forwarded unchanged; the order of erase, pages and CRC is
            // left to the caller.
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        #endregion

        #region void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)

        /// <summary>
        /// Передает страницу памяти (1/4 часть - !!!PAT-97 LIKE) в загрузчик
        /// </summary>
        /// <param name="pageNumber">Номер страницы 16 бит</param>
        /// <param name="quarterPage">Содержимое 1/4 страницы</param>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            // The page number is 16-bit, so pages above 65535 cannot be addressed through this
            // call.
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        #endregion

        #region void UpgradeSendCrcAndComplete(ushort crc)

        /// <summary>
        /// Передает CRC последнего фрагмента и после проверки контрольных сумм устройство перезагружается с актуальной прошивкой
        /// </summary>
        /// <param name="crc">Контрольная сумма 16 бит</param>
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            // Per its description, sending the CRC ends the upgrade and the device restarts, so no
            // page may follow this call.
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        #endregion
        #endregion IPat86UpgradeSerialController

        #region bool CheckBootloaderMode()

        /// <summary>
        /// Проверяет, находится ли устройство в режиме загрузчика.
        /// </summary>
        /// <returns>
        /// <c>true</c>, если устройство в режиме загрузчика; иначе <c>false</c>.
        /// </returns>
        public bool CheckBootloaderMode() => this.VirtualModuleExecutor(() => Realizer.CheckBootloaderMode(), false);

        #endregion

        #region byte GetFlashContentCharDefaultValue()

        /// <summary>
        /// Возвращает значение, используемое для заполнения неиспользованных 
        /// участков памяти Flash при обновлении ПО
        /// </summary>
        /// <returns>Значение по умолчанию для содержимого Flash</returns>
        public byte GetFlashContentCharDefaultValue() => MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharDefaultValue;

        #endregion

        #region byte GetFlashContentCharLF()

        /// <summary>
        /// Возвращает значение символа перевода строки (LF) из файла прошивки,
        /// используемое для идентификации данных во время обновления.
        /// </summary>
        /// <returns>Значение символа LF.</returns>
        public byte GetFlashContentCharLF() => MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharLF;

        #endregion

        #region byte GetFlashContentCharCR()

        /// <summary>
        /// Возвращает значение символа возврата каретки из файла прошивки,
        /// используемое для идентификации данных во время обновления.
        /// </summary>
        /// <returns>Значение символа CR.</returns>
        public byte GetFlashContentCharCR() => MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharCR;

        #endregion

        #region string GetFirmwareFileName()

        /// <summary>
        /// Получает имя файла прошивки ПО устройства.
        /// </summary>
        /// <param name="deviceType">Тип устройства.</param>
        /// <returns>Имя файла прошивки.</returns>
        public string GetFirmwareFileName(string deviceType) => "PAT-9x_CU_Firmware.hex";

        #endregion

        #region uint GetFirmwarePositionStart()

        /// <summary>
        /// Получает начальную позицию прошивки в файле прошивки ПО.
        /// </summary>
        /// <returns>Начальная позиция прошивки.</returns>
        public uint GetFirmwarePositionStart() => MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionStart;

        #endregion

        #region uint GetFirmwarePositionEnd()

        /// <summary>
        /// Получает конечную позицию прошивки в файле прошивки ПО.
        /// </summary>
        /// <returns>Конечная позиция прошивки.</returns>
        public uint GetFirmwarePositionEnd() => MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionEnd;

        #endregion

        #region ushort GetUpgradePacketLength()

        /// <summary>
        /// Получает длину пакета для обновления ПО устройства.
        /// </summary>
        /// <returns>Длина пакета для обновления ПО.</returns>
        public ushort GetUpgradePacketLength() => MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradePacketLength;

        #endregion

        #region List<string> GetDeviceName()

        /// <summary>
        /// Получает список возможных имён устройств PAT98
        /// </summary>
        /// <returns>Список возможных имён устройств PAT98</returns>
        public List<string> GetDeviceName() => Realizer.MeterDeviceNames;

        #endregion

        #region List<string> GetDeviceTypes()

        /// <summary>
        /// Получает список возможных типов устройств PAT98
        /// </summary>
        /// <returns>Список возможных типов устройств PAT98</returns>
        public List<string> GetDeviceTypes() => Realizer.MeterHwTypes;

        #endregion

        #region string ObtainDeviceType()

        /// <summary>
        /// Конкретный тип измерителя с точки зрения загрузчика или прошивки.
        /// </summary>
        /// <returns>Тип устройства.</returns>
        public string ObtainDeviceType() => this.VirtualModuleExecutor(() => Realizer.ObtainDeviceType(), "FAKE");

        #endregion

        #region FirmwareVerificationType GetFirmwareVerificationType()

        /// <summary>
        /// Тип обнаружения прошивки устройства.
        /// </summary>
        /// <returns>Тип обнаружения прошивки устройства.</returns>
        public FirmwareVerificationType GetFirmwareVerificationType() => FirmwareVerificationType.No;

        #endregion
        #endregion

        #region MeasurementsContainer GetMeasurments()

        /// <summary>
        /// Получает измерения
        /// </summary>
        /// <returns></returns>
        public MeasurementsContainer GetMeasurments() => Realizer.GetMeasurmentsContainer();

        #endregion

        #region void SetEvent(EventContainer eventContainer)

        /// <summary>
        /// Устанавливает событие
        /// </summary>
        public void SetEvent(EventContainer eventContainer)
        {
            // Events are passed straight to the realizer without any check on the virtual-module
            // flag.
            Realizer.SetEvent(eventContainer);
        }

        #endregion

        #region byte GetAccPwrLineStatus()

        /// <summary>
        /// Запрос состояния линий линии автоматики.
        /// </summary>
        /// <returns>Байтовое значение, представляющее состояния линий.</returns>
        public byte GetAccPwrLineStatus() => Realizer.GetAccPwrLineStatus();

        #endregion

        #region void CuBoardRemoteTrigger()

        /// <summary>
        /// Дистанционное включение или выключение теста
        /// </summary>
        public void CuBoardRemoteTrigger()
        {
            // Unlike the bootloader check and the device type query, this call is not wrapped for
            // virtual mode and always goes to the realizer.
            Realizer.CuBoardRemoteTrigger();
        }

        #endregion

        #region void SetAccPwrLine(byte bLinesStatus)

        /// <summary>
        /// Установка состояния линий на прибор
        /// </summary>
        /// <param name="bLinesStatus"></param>
        public void SetAccPwrLine(byte bLinesStatus)
        {
            // Line states are sent as a single byte, so all lines are set together in one call.
            Realizer.SetAccPwrLine(bLinesStatus);
        }

        #endregion
        #endregion

        /// <summary>
        /// Calibration and checking modes are not supported on this board, as on the MIC-2511
        /// charger board.
        /// </summary>
        public override void EnterCalibration()
        {
            throw new System.NotImplementedException();
        }

        public override void EnterUserMode()
        {
            throw new System.NotImplementedException();
        }

        public override bool CheckCalibrationMode()
        {
            throw new System.NotImplementedException();
        }

        public override bool CheckCheckingMode()
        {
            throw new System.NotImplementedException();
        }
    }
}
