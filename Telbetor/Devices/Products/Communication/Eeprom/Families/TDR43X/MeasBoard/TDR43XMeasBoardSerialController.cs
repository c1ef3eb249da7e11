/*
 * Abstract controller for the TDR43X measurement board, built on the ElvaLix serial controller.
 * Nearly every public method issues one call on the inherited SerialCommunication object.
 * Board-specific calls first cast that object to
 * TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>, the type that the
 * TSerialPortCommunication constraint requires the communication class to derive from. Device
 * discovery reads one identification string and slices it at fixed character positions into name,
 * serial number, versions and software tag. This class enforces no call order and keeps no state
 * of its own beyond VirtualModule, so each method sends its command as soon as it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard
{
    //Класс TDR43X
    //------------------------------------------------------------
    //Описание:	Класс содержит методы, которые отвечают за чтение и запись данных в устройство.
    /// <summary>
    /// Класс реализует взаимодейтсвие с платой в Tdr4X релоадере
    /// </summary>
    public abstract class TDR43XMeasBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IVirtualableModule
        where TSerialPortCommunication : TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>, new ()
        where TFrameBuilder : TDR43XMeasBoardFrameBuilder, new()
    {
        /// <summary>
        /// Builds a new one-element list on every read, so a caller that changes the returned list
        /// does not affect later reads.
        /// </summary>
        public List<string> MeterHwTypes => new List<string> { "2507" };

        #region Properties

        /// <summary>
        /// Список из типов устройств семейства TDR43X.
        /// </summary>
        public override List<string> MeterDeviceNames => TDR43XConsts.TDR43XMeterDeviceNames.ToList();

        /// <summary>
        /// Таймаут при чтении устройства.
        /// </summary>
        public override uint ReadTotalTimeout => TDR43XCommunicationTimeouts.TDR43XMeasBoardCommunicationTimeout;

        /// <summary>
        /// Plain stored flag for IVirtualableModule; nothing in this class reads it, so it changes
        /// none of the calls below.
        /// </summary>
        public bool VirtualModule { get; set; }

        #endregion

        #region Methods

        public override void SetEvent(EventContainer eventContainer)
        {
            // The event container goes straight to the communication object; the controller keeps
            // no copy.
            SerialCommunication.SetEvent(eventContainer);
        }

        public override MeasurementsContainer GetMeasurmentsContainer()
        {
            return base.GetMeasurmentsContainer();
        }

        public string ObtainDeviceType()
        {
            return SerialCommunication.ObtainDeviceType();
        }

        public bool CheckBootloaderMode()
        {
            return SerialCommunication.CheckBootloaderMode();
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }


        /// <summary>
        /// Получить дату калибровки
        /// </summary>
        /// <returns>CalibrationDateContainer</returns>
        public CalibrationDateContainer GetCalibrationDateTime()
        {
            // The explicit cast throws InvalidCastException if SerialCommunication is not a
            // TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>; every cast of this form below
            // behaves the same way.
            return ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).GetCalibrationTime();
        }


        /// <summary>
        /// Получить дату последней калибровки
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetLastCalibrationDateTime()
        {
            // Returns the device-side value exactly as the communication layer decodes it; no
            // conversion or time-zone handling is done here.
            return ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).GetLastCalibrationTime();
        }

        /// <summary>
        /// Установить дату последней калибровки
        /// </summary>
        public void SetLastCalibrationDateTime(DateTime lastCalibrationTime)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetLastCalibrationTime(lastCalibrationTime);
        }


        /// <summary>
        /// Получить дату следующей калибровки
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetNextCalibrationDateTime()
        {
            return ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).GetNextCalibrationTime();
        }

        /// <summary>
        /// Установить дату следующей калибровки
        /// </summary>
        public void SetNextCalibrationDateTime(DateTime nextCalibrationTime)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetNextCalibrationTime(nextCalibrationTime);
        }

        /// <summary>
        /// Получить настройки
        /// </summary>
        public SetupContainerBase GetSetup()
        {
            // The result is typed as the base SetupContainerBase, so callers needing
            // TDR43X-specific fields must downcast it themselves.
            return ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).GetSetup();
        }


        /// <summary>
        /// Сбросить диагностические таймеры
        /// </summary>
        public void ResetDiagnosticTimers()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).ResetDiagnosticTimers();
        }

        /// <summary>
        /// Сброс всех настроек и текущих параметров
        /// </summary>
        public void ResetAllSetup()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).ResetAllSetup();
        }

        public void ResetSetupSettings()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).ResetSetupSettings();
        }
        /// <summary>
        /// Получить информацию об устройстве.
        /// </summary>
        /// <returns>result.DeviceName - имя устройства (11-17 символы).</returns>
        /// <returns>result.SerialNumber - серийный номер (1-6 символы).</returns>
        /// <returns>result.SoftwareVersion - версия формата "x.yy" (7-9 символы).</returns>
        /// <returns>result.HardwareVersion - аппаратная версия (18-21 символы).</returns>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            // The result object is created before the try block, so it is returned whether parsing
            // succeeds or fails.
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                // Cast to the EEPROM base communication type, because the device-name query is
                // defined there rather than on the TDR43X class.
                string deviceName = ((EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
                // Characters 10–16 (zero-based) hold the name with trailing space padding. For
                // example, "ABC    " in that range becomes "ABC".
                result.DeviceName = deviceName.Substring(10, 7).TrimEnd(' ');
                // In bootloader mode the serial number field is replaced by
                // ElvaLixConsts.Update, so the first six characters are not used as a serial
                // number while upgrading.
                result.SerialNumber = SerialCommunication.CheckBootloaderMode() ? ElvaLixConsts.Update : deviceName.Substring(0, 6);
                // Builds the version from character 6 and characters 7–8. For example, '1'
                // followed by "05" gives "1.05".
                result.SoftwareVersion = $"{deviceName[6]}.{deviceName.Substring(7, 2)}";
                // Character 9 is cast to byte, which keeps only the low 8 bits of the UTF-16 char
                // before it is handed to the tag helper.
                result.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)deviceName[9]);
                // Characters 17–20 are the last field read, so the string must be at least 21
                // characters long. A shorter string makes Substring throw
                // ArgumentOutOfRangeException.
                result.HardwareVersion = deviceName.Substring(17, 4);
                // Set only after every field has parsed, so a true value means all fields were
                // filled.
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
                // Any failure lands here: a too-short or null name string, a failing device query,
                // or a failing bootloader check. Fields assigned before the failure keep their
                // values.
                result.OperationResult = false;
                // Only the message is kept; the exception type and stack trace are discarded.
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public void EnterUpgradeMode()
        {
            // The same call performs the step named for both memory erase and calibration-mode
            // entry; no separate confirmation is read back here.
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void SendUpgradePacket(ushort pageNumber, byte[] packet)
        {
            // The page number and packet bytes are forwarded unchanged; page size and numbering
            // are not checked in this class.
            SerialCommunication.UpgradeSendPage(pageNumber, packet);
        }

        /// <summary>
        /// Unlike the other upgrade steps, this and RevertToPreviousFirmware require the
        /// TDR43X-specific communication type.
        /// </summary>
        public void ReloadFirmwareAfterUpgrade()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).ReloadFirmwareAfterUpgrade();
        }

        public void RevertToPreviousFirmware()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).RevertToPreviousFirmware();
        }

        #region Методы для плат

        /// <summary>
        /// None of the board-parameter setters in this region validate or convert their arguments;
        /// each value is passed to the communication layer exactly as given.
        /// </summary>
        public void SetNewPhase(ushort value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetNewPhase(value);
        }

        public void SetNewOffset(ushort value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetNewOffset(value);
        }

        public void SetNewAvg(byte value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetNewAvg(value);
        }

        public void MakeMeasure()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).MakeMeasure();
        }

        public void SetStart(uint value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetStart(value);
        }

        public void SetStop(uint value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetStop(value);
        }

        /// <summary>
        /// The requested length is forwarded as is. The returned list of object arrays is whatever
        /// the communication layer assembles, with no reshaping here.
        /// </summary>
        public List<object[]> MakeGo(uint dataLenghtToRead)
        {
            return ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).MakeGo(dataLenghtToRead);
        }

        public void SpeedTest()
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SpeedTest();
        }

        public void NewDcOffset(ushort value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).NewDcOffset(value);
        }

        public void NewPulseWidth(ushort value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).NewPulseWidth(value);
        }

        public void NewImpedance(byte value)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).NewImpedance(value);
        }

        public void SetDivider(byte mode)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetDivider(mode);
        }

        public void SetSuppression(byte level)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetSuppression(level);
        }

        public void SetPreamp(byte level)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetPreamp(level);
        }

        public void SetBand(byte band)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetBand(band);
        }

        /// <summary>
        /// The float is passed through without range limits; any conversion to the device's units
        /// happens in the communication layer.
        /// </summary>
        public void SetPulseAmp(float voltage)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetPulseAmp(voltage);
        }

        /// <summary>
        /// Master state is passed as a byte rather than bool, so the caller supplies whatever
        /// encoding the communication layer expects.
        /// </summary>
        public void SetMaster(byte isMaster)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetMaster(isMaster);
        }

        /// <summary>
        /// Like SetMaster, the ready state is a raw byte forwarded without interpretation.
        /// </summary>
        public void SetSync(byte isReady)
        {
            ((TDR43XMeasBoardSerialPortCommunication<TFrameBuilder>)SerialCommunication).SetSync(isReady);
        }
        #endregion

        #endregion
    
    }
}
