using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Upgrade;
using Telbetor.Devices.Products.Major.Properties;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PAT.PAT97X
{
    /// <summary>
    /// Device model: PAT-97CC
    /// </summary>
    [ComponentDataStoragePlace("PAT97CC")]
    public class PAT97XCrossControlBoard : EepromProductPattern<Major.PAT97X.CrossControlBoard.PAT97XCrossControlBoardSerialController, PAT97XCrossControlBoardSerialPortCommunication<PAT97XCrossControlBoardFrameBuilder>, PAT97XCrossControlBoardFrameBuilder>, IUpgrade, IDiscoverableDeviceController, IControllerTestability, IMeasurementsContainer, IMeterEvent, IVirtualableModule
    {
        #region Реализации интерфейсов

        #region IPat86UpgradeSerialController

        #region Реализации интерфейсов

        #region bool CheckBootloaderMode()

        /// <inheritdoc />
        public bool CheckBootloaderMode() => Realizer.CheckBootloaderMode();

        #endregion

        #region bool CheckCommunicationAfterUpgrade()

        /// <summary>
        /// Возвращает результат проверки наличия интерфейса (ответ на Hello - полезен для PAT-97)
        /// </summary>
        /// <returns>Результат проверки наличия интерфейса</returns>
        public bool CheckCommunicationAfterUpgrade() => true;

        #endregion
        #endregion

        #region int GetTimeToDelayStartAfterUpdate()

        /// <summary>
        /// Возвращает таймаут задержки в мс после обновления прежде чем подключаться к устройству
        /// </summary>
        /// <returns>Таймаут в мс</returns>
        public int GetTimeToDelayStartAfterUpdate() => Pat97XCrossControlUpgradeConsts.GetTimeToDelayStartAfterUpdate;

        #endregion

        #region int GetTimeToStartAfterUpdate()

        /// <summary>
        /// Возвращает таймаут старта устройства после обновления в мс
        /// </summary>
        /// <returns>Таймаут в мс</returns>
        public int GetTimeToStartAfterUpdate() => Pat97XCrossControlUpgradeConsts.GetTimeToStartAfterUpdate;

        #endregion

        #region string GetUpgradeInstruction()

        /// <summary>
        /// Возвращает текст инструкции к обновлению
        /// </summary>
        /// <returns>Текста инструкции</returns>
        public string GetUpgradeInstruction() => string.Empty;

        #endregion

        #region byte[] GetUpgradeKeyValueRC4()

        /// <summary>
        /// Возвращает ключ RC4
        /// </summary>
        /// <returns>Байты ключа RC4</returns>
        public byte[] GetUpgradeKeyValueRC4() => Pat97XCrossControlUpgradeConsts.GetConstKeyValueRC4;

        #endregion

        #region byte[] GetUpgradeKeyXor()

        /// <summary>
        /// Возвращает байты ключа для XOR шифрования
        /// </summary>
        /// <returns>Байты ключа XOR</returns>
        public byte[] GetUpgradeKeyXor() => Pat97XCrossControlUpgradeConsts.GetConstKeyXor;

        #endregion

        #region int GetUpgradeRC4IndexRandomValue1()

        /// <summary>
        /// Возвращает случайный индекс для шифрования RC4
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeRC4IndexRandomValue1() => Pat97XCrossControlUpgradeConsts.GetUpgradeRC4IndexRandomValue1;

        #endregion

        #region int GetUpgradeRC4IndexRandomValue2()

        /// <summary>
        /// Возвращает случайный индекс для шифрования RC4
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeRC4IndexRandomValue2() => Pat97XCrossControlUpgradeConsts.GetUpgradeRC4IndexRandomValue2;

        #endregion

        #region void UpgradeEraseMemoryEnterCalibrationMode()

        /// <inheritdoc />
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            // Unlike the PAT-98 charger board, the calls on this board are not wrapped for virtual
            // mode and always reach the realizer.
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

        #region byte GetFlashContentCharDefaultValue()

        /// <summary>
        /// Возвращает значение, используемое для заполнения неиспользованных 
        /// участков памяти Flash при обновлении ПО
        /// </summary>
        /// <returns>Значение по умолчанию для содержимого Flash</returns>
        public byte GetFlashContentCharDefaultValue() => Pat97XCrossControlUpgradeConsts.GetFlashContentCharDefaultValue;

        #endregion

        #region byte GetFlashContentCharLF()

        /// <summary>
        /// Возвращает значение символа перевода строки (LF) из файла прошивки,
        /// используемое для идентификации данных во время обновления.
        /// </summary>
        /// <returns>Значение символа LF.</returns>
        public byte GetFlashContentCharLF() => Pat97XCrossControlUpgradeConsts.GetFlashContentCharLF;

        #endregion

        #region byte GetFlashContentCharCR()

        /// <summary>
        /// Возвращает значение символа возврата каретки из файла прошивки,
        /// используемое для идентификации данных во время обновления.
        /// </summary>
        /// <returns>Значение символа CR.</returns>
        public byte GetFlashContentCharCR() => Pat97XCrossControlUpgradeConsts.GetFlashContentCharCR;

        #endregion

        #region string GetFirmwareFileName()

        /// <summary>
        /// Получает имя файла прошивки ПО устройства.
        /// </summary>
        /// <param name="deviceTypes">Тип устройства.</param>
        /// <returns>Имя файла прошивки.</returns>
        public string GetFirmwareFileName(string deviceTypes) => "PAT-9x_CC_Firmware.hex";

        #endregion

        #region uint GetFirmwarePositionStart()

        /// <summary>
        /// Получает начальную позицию прошивки в файле прошивки ПО.
        /// </summary>
        /// <returns>Начальная позиция прошивки.</returns>
        public uint GetFirmwarePositionStart() => Pat97XCrossControlUpgradeConsts.GetFirmwarePositionStart;

        #endregion

        #region uint GetFirmwarePositionEnd()

        /// <summary>
        /// Получает конечную позицию прошивки в файле прошивки ПО.
        /// </summary>
        /// <returns>Конечная позиция прошивки.</returns>
        public uint GetFirmwarePositionEnd() => Pat97XCrossControlUpgradeConsts.GetFirmwarePositionEnd;

        #endregion

        #region ushort GetUpgradePacketLength()

        /// <summary>
        /// Получает длину пакета для обновления ПО устройства.
        /// </summary>
        /// <returns>Длина пакета для обновления ПО.</returns>
        public ushort GetUpgradePacketLength() => Pat97XCrossControlUpgradeConsts.GetUpgradePacketLength;

        #endregion

        #region List<string> GetDeviceName()

        /// <summary>
        /// Получает список возможных имён устройств PAT97CC
        /// </summary>
        /// <returns>Список возможных имён устройств PAT97CC</returns>
        public List<string> GetDeviceName() => Realizer.MeterDeviceNames;

        #endregion

        #region List<string> GetDeviceTypes()

        /// <summary>
        /// Получает список возможных типов устройств PAT97CC
        /// </summary>
        /// <returns>Список возможных типов устройств PAT97CC</returns>
        public List<string> GetDeviceTypes() => Realizer.MeterHwTypes;

        #endregion

        #region string ObtainDeviceType()

        /// <summary>
        /// Конкретный тип измерителя с точки зрения загрузчика или прошивки.
        /// </summary>
        /// <returns>Тип устройства.</returns>
        public string ObtainDeviceType() => Realizer.ObtainDeviceType();

        #endregion

        #region FirmwareVerificationType GetFirmwareVerificationType()

        /// <summary>
        /// Тип обнаружения прошивки устройства.
        /// </summary>
        /// <returns>Тип обнаружения прошивки устройства.</returns>
        public FirmwareVerificationType GetFirmwareVerificationType() => FirmwareVerificationType.No;

        #endregion

        #endregion

        #endregion

        #region Redefinitions

        #region override int DeviceSystemId

        /// <summary>
        /// The system id must match the id the device reports; a different value would make the
        /// device no longer match this pattern.
        /// </summary>
        public override int DeviceSystemId => 124;

        #endregion

        #region override string Name

        /// <summary>
        /// The name is taken from the PAT96 resource entry, not one named after this board.
        /// </summary>
        public override string Name => Resources.PAT96;

        #endregion

        #region bool VirtualModule

        /// <inheritdoc />
        public bool VirtualModule
        {
            // The flag lives on the realizer, so reads and writes here always reflect the
            // controller's own state.
            get => Realizer.VirtualModule;
            set => Realizer.VirtualModule = value;
        }

        #endregion

        #region override void EnterCalibration()

        /// <inheritdoc />
        public override void EnterCalibration()
        {
            // Errors are reset before the adjustment mode event, so the mode is entered with
            // errors cleared.
            SetEvent(new PredefinedEventContainer.ResetErrorsEventContainer());
            SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
        }

        #endregion

        #region override void EnterUserMode()

        /// <inheritdoc />
        public override void EnterUserMode()
        {
            // Only the user mode event is sent; unlike calibration, no error reset comes first.
            SetEvent(new PredefinedEventContainer.UserModeEventContainer());
        }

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

        #region MeasurementsContainer GetMeasurments()

        /// <inheritdoc />
        public MeasurementsContainer GetMeasurments() => Realizer.GetMeasurmentsContainer();

        #endregion

        #endregion

        /// <summary>
        /// The modes are not read back from this board, as on the PAT-98 cross control board.
        /// </summary>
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
