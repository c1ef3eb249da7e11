/*
 * Represents the MIC2511 charger/USB board as an EepromProductPattern product over its own serial
 * controller, serial port communication and frame builder. Upgrade parameters are read from
 * MIC2511ChargerUsbBoardUpgradeConsts. Upgrade steps, bootloader checks, discovery lists,
 * measurements and events are forwarded to Realizer unchanged. Unlike the AUTOISO2511 device, it
 * lists ICheckBootloaderMode among its interfaces. Like that device, relay clearing does nothing
 * and the four mode overrides throw NotImplementedException.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.SF;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.ChargerUsbBoard
{
    [ComponentDataStoragePlace("MIC2511CU")]
    public class MIC2511ChargerUsbBoard : EepromProductPattern<MIC2511ChargerUsbBoardSerialController, MIC2511ChargerUsbBoardSerialPortCommunication<MIC2511ChargerUsbBoardFrameBuilder>, MIC2511ChargerUsbBoardFrameBuilder>,
        IUnSetAllRelay,
        IUpgrade,
        IDiscoverableDeviceController,
        IControllerTestability,
        ICheckBootloaderMode,
            IMeterEvent,
            IMeasurementsContainer
    {
        /// <summary>
        /// Shares 0x5B with the measurement board, so the system id alone does not tell these two
        /// boards apart; the concrete class and its storage place attribute differ.
        /// </summary>
        public override int DeviceSystemId => 0x5B; // 91
        public override string Name => Major.Properties.Resources.MIC2511;


        #region

        /// <summary>
        /// Empty, so no relay command is sent and the call returns at once.
        /// </summary>
        public void UnSetAllRelay()
        {
        }

        /// <summary>
        /// Always true, without talking to the device.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade()
        {
            return true;
        }

        public string GetUpgradeInstruction()
        {
            return string.Empty;
        }

        public int GetTimeToDelayStartAfterUpdate()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }

        public int GetTimeToStartAfterUpdate()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetTimeToStartAfterUpdate;
        }

        public byte[] GetUpgradeKeyValueRC4()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyValueRC4;
        }

        public int GetUpgradeRC4IndexRandomValue1()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        public byte[] GetUpgradeKeyXor()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetConstKeyXor;
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        /// <summary>
        /// Data and page number go to the controller unchanged, and no length check against
        /// GetUpgradePacketLength happens here.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        /// <summary>
        /// Implements ICheckBootloaderMode by forwarding to the controller, so the result is
        /// whatever Realizer returns.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }

        public byte GetFlashContentCharDefaultValue()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharDefaultValue;
        }

        public byte GetFlashContentCharLF()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharLF;
        }

        public byte GetFlashContentCharCR()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFlashContentCharCR;
        }



        /// <summary>
        /// The deviceType argument is not used, and the file name is fixed for this board.
        /// </summary>
        public string GetFirmwareFileName(string deviceType)
        {
            return "MIC-2511_CU_Firmware.hex";
        }

        public uint GetFirmwarePositionStart()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionStart;
        }

        public uint GetFirmwarePositionEnd()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionEnd;
        }

        /// <summary>
        /// Packet length comes from the same consts class as the keys and firmware range, so all
        /// upgrade parameters for this board change together there.
        /// </summary>
        public ushort GetUpgradePacketLength()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradePacketLength;
        }

        /// <summary>
        /// Both discovery lists are taken directly from Realizer's MeterDeviceNames and
        /// MeterHwTypes properties.
        /// </summary>
        public List<string> GetDeviceName()
        {
            return Realizer.MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return Realizer.MeterHwTypes;
        }

        public string ObtainDeviceType()
        {
            return Realizer.ObtainDeviceType();
        }


        /// <summary>
        /// Reports no firmware verification, as the other two MIC2511 devices do.
        /// </summary>
        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            return FirmwareVerificationType.No;
        }

        public MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }


        public void SetEvent(EventContainer eventContainer)
        {
            Realizer.SetEvent(eventContainer);
        }

        /// <summary>
        /// Each of the four mode overrides throws NotImplementedException, so calibration entry,
        /// user-mode entry and mode checks are unavailable on this board.
        /// </summary>
        public override void EnterCalibration()
        {
            throw new NotImplementedException();
        }

        public override void EnterUserMode()
        {
            throw new NotImplementedException();
        }

        public override bool CheckCalibrationMode()
        {
            throw new NotImplementedException();
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
