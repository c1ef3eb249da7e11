/*
 * Models the EVSE100 charger USB board for the upgrade, bootloader, virtual-module, measurement
 * and event interfaces. Upgrade parameters come unchanged from
 * MIC2511ChargerUsbBoardUpgradeConsts: keys, random index values, firmware positions, packet
 * length, delays and flash characters. Hardware actions forward to the inherited Realizer:
 * erasing, sending pages, the CRC step, reading measurements and setting events. The four
 * calibration-mode members throw NotImplementedException, so any generic calibration flow that
 * calls them fails.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Helpers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard
{
    [ComponentDataStoragePlace("EVSE100CU")]
    public class EVSE100ChargerUsbBoard :
        EepromProductPattern<EVSE100ChargerUsbBoardSerialController, EVSE100ChargerUsbBoardSerialPortCommunication<EVSE100ChargerUsbBoardFrameBuilder>,
        EVSE100ChargerUsbBoardFrameBuilder>,
        IUnSetAllRelay,
        IUpgrade,
        ICheckBootloaderMode,
        IVirtualableModule,
        IMeasurementsContainer,
        IMeterEvent
    {
        public override int DeviceSystemId
        {
            get
            {
                return (int)EDeviceSystemId.DeviceUsbEvseBoard;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.EVSE100CU;
            }
        }

        /// <summary>
        /// Reads and writes the realizer's flag directly, so the board and its controller always
        /// report the same value.
        /// </summary>
        public bool VirtualModule
        {
            get { return Realizer.VirtualModule; }
            set { Realizer.VirtualModule = value; }
        }


        public override bool CheckCalibrationMode()
        {
            throw new NotImplementedException();
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }

        public override void EnterCalibration()
        {
            throw new NotImplementedException();
        }

        public override void EnterUserMode()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing, so an IUnSetAllRelay call causes no device traffic.
        /// </summary>
        public void UnSetAllRelay()
        {

        }


        /// <summary>
        /// Always returns true, so the post-upgrade check passes without contacting the board. The
        /// upgrade instruction returned below is an empty string.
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


        /// <summary>
        /// Key material and random index values are returned exactly as the constants class holds
        /// them; nothing here derives or changes them.
        /// </summary>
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

        /// <summary>
        /// These three methods forward the upgrade steps to the realizer. The first erases and
        /// enters calibration mode, the next sends each quarter-page with its page number, and the
        /// last sends the CRC to complete.
        /// </summary>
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
            // The realizer call is wrapped in VirtualModuleExecutor with false as its second
            // argument; ObtainDeviceType does the same with "FAKE".
            return this.VirtualModuleExecutor(() => Realizer.CheckBootloaderMode(), false);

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
        /// Returns a fixed file name and ignores deviceType, so every device type gets the same
        /// firmware file.
        /// </summary>
        public string GetFirmwareFileName(string deviceType)
        {
            return "EVSE-100_CU_Firmware.hex";
        }

        public uint GetFirmwarePositionStart()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionStart;
        }

        public uint GetFirmwarePositionEnd()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetFirmwarePositionEnd;
        }


        public ushort GetUpgradePacketLength()
        {
            return MIC2511ChargerUsbBoardUpgradeConsts.GetUpgradePacketLength;
        }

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
            return this.VirtualModuleExecutor(() => Realizer.ObtainDeviceType(), "FAKE");
        }

        /// <summary>
        /// No firmware verification is requested for this board.
        /// </summary>
        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            return FirmwareVerificationType.No;
        }

        /// <summary>
        /// Measurements and events pass through to the realizer unchanged, for
        /// IMeasurementsContainer and IMeterEvent.
        /// </summary>
        public ElvaLix.Containers.MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }

        public void SetEvent(ElvaLix.Containers.EventContainer eventContainer)
        {
            Realizer.SetEvent(eventContainer);
        }
    }
}
