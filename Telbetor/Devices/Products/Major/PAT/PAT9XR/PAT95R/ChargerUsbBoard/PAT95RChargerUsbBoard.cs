/*
 * Represents the PAT95R charger/USB board as an EEPROM device pattern whose work is almost all
 * forwarded to Realizer. Upgrade timings, keys, packet size, flash characters and firmware bounds
 * come from the MIC2511 charger board constants, while the upgrade steps themselves (erase and
 * enter calibration, send pages, send the CRC) are passed to Realizer. Bootloader checks and
 * device-type reads are wrapped in VirtualModuleExecutor, and the VirtualModule flag itself is
 * stored on Realizer. Measurements, events and the AccPwr lines are also handled by Realizer.
 * Entering calibration or checking mode throws.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.Properties;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard
{
    [ComponentDataStoragePlace("PAT95RCU")]
    public class PAT95RChargerUsbBoard : EepromProductPattern<PAT95RChargerUsbBoardSerialController,
                                                              PAT9XRChargerUsbBoardSerialPortCommunication<PAT9XRChargerUsbBoardFrameBuilder>,
                                                              PAT9XRChargerUsbBoardFrameBuilder>,
                                         IUnSetAllRelay,
                                         IUpgrade,
                                         IDiscoverableDeviceController,
                                         IControllerTestability,
                                         ElvaLix.IVirtualableModule,
                                         ElvaLix.IMeasurementsContainer,
                                         ElvaLix.IMeterEvent,
                                         ICheckBootloaderMode,
                                         Communication.Eeprom.Families.PAT.Interfaces.IChargerUsb
    {
        /// <summary>
        /// Same id, 143, as PAT95RMeasBoard, so both boards of the PAT95R report one device system
        /// id.
        /// </summary>
        public override int DeviceSystemId
        {
            get
            {
                return 143;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.PAT95RCU;
            }
        }

        public bool VirtualModule
        {
            get
            {
                // There is no backing field here, because the flag is read from and written to
                // Realizer.
                return Realizer.VirtualModule;
            }
            set
            {
                Realizer.VirtualModule = value;
            }
        }

        public void UnSetAllRelay()
        {
            
        }

        /// <summary>
        /// Reports success without any exchange with the board after an upgrade.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade()
        {
            return true;
        }

        public string GetUpgradeInstruction()
        {
            return string.Empty;
        }

        /// <summary>
        /// This getter and the other upgrade getters below return
        /// MIC2511ChargerUsbBoardUpgradeConsts values, so editing those constants also changes this
        /// board's upgrade.
        /// </summary>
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

        public ushort GetUpgradePacketLength()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradePacketLength;
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        public bool CheckBootloaderMode()
        {
            // Runs Realizer.CheckBootloaderMode through VirtualModuleExecutor, passing false as
            // the fixed alternative result, instead of calling it directly.
            return ElvaLix.VirtualableModuleExtension.VirtualModuleExecutor(this, () => { return Realizer.CheckBootloaderMode(); } ,false);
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

        public string GetFirmwareFileName(string deviceType)
        {
            // deviceType is ignored. PAT9XMPIPattern picks a fake image for ElvaLixConsts.Fake,
            // but this board always names the same hex file.
            return "PAT-9xR_CU_Firmware.hex";
        }

        public uint GetFirmwarePositionStart()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionStart;
        }

        public uint GetFirmwarePositionEnd()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionEnd;
        }

        public List<string> GetDeviceName()
        {
            // The meter names and hardware types come straight from Realizer's lists.
            return Realizer.MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return Realizer.MeterHwTypes;
        }

        public string ObtainDeviceType()
        {
            // Uses the same wrapping as CheckBootloaderMode, with "FAKE" as the fixed alternative
            // string.
            return ElvaLix.VirtualableModuleExtension.VirtualModuleExecutor(this, () => { return Realizer.ObtainDeviceType(); }, "FAKE" );
        }

        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            // No firmware verification is requested for this board.
            return FirmwareVerificationType.No;
        }

        public ElvaLix.Containers.MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }

        public void SetEvent(ElvaLix.Containers.EventContainer eventContainer)
        {
            Realizer.SetEvent(eventContainer);
        }
        /// <summary>
        /// The AccPwr line reads and writes and the remote trigger go to Realizer unchanged; the
        /// byte values are not interpreted here.
        /// </summary>
        public byte GetAccPwrLineStatus()
        {
            return Realizer.GetAccPwrLineStatus();
        }

        public void CuBoardRemoteTrigger()
        {
            Realizer.CuBoardRemoteTrigger();
        }

        public void SetAccPwrLine(byte bLinesStatus)
        {
            Realizer.SetAccPwrLine(bLinesStatus);
        }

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
