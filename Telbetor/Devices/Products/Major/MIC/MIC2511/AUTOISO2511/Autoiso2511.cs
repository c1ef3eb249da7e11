/*
 * Represents the AUTOISO2511 device as an EepromProductPattern product built over its serial
 * controller, serial port communication and frame builder types. Upgrade parameters come from
 * Autoiso2511UpgradeConsts: the RC4 and XOR keys, packet length, flash fill characters, firmware
 * address range and start-up delays. Erase, page send, CRC completion, bootloader check, discovery
 * lists, measurements and events pass straight to Realizer with no checks of their own. Relay
 * clearing does nothing, and the four mode overrides throw NotImplementedException. Callers can
 * use this device for upgrade, discovery and event work but not for calibration or user-mode
 * switching.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.AUTOISO2511
{
    /// <summary>
    /// Device class for the auto-insulation adapter. Unlike the two boards, it does not implement
    /// ICheckBootloaderMode.
    /// </summary>
    [ComponentDataStoragePlace("AUTOISO2511")]
    public class Autoiso2511 : EepromProductPattern<Autoiso2511SerialController, Autoiso2511SerialPortCommunication<Autoiso2511FrameBuilder>, Autoiso2511FrameBuilder>,
        IUnSetAllRelay,
        IUpgrade,
        IDiscoverableDeviceController,
        IControllerTestability,
        IMeterEvent,
        IMeasurementsContainer
    {

        /// <summary>
        /// 0x7B sets this device apart from the measurement and charger boards, which both report
        /// 0x5B.
        /// </summary>
        public override int DeviceSystemId => 0x7B; // 123
        /// <summary>
        /// The display name is the same MIC2511 resource the two boards use, so only DeviceSystemId
        /// tells this device apart by value.
        /// </summary>
        public override string Name => Major.Properties.Resources.MIC2511;


        #region

        
        /// <summary>
        /// Does nothing and sends nothing, so a call always returns at once without touching the
        /// device.
        /// </summary>
        public void UnSetAllRelay()
        {
        }
        
        /// <summary>
        /// Reports success without any exchange with the device, so a post-upgrade check never
        /// fails here.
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
            return Autoiso2511UpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }
        
        public int GetTimeToStartAfterUpdate()
        {
            return Autoiso2511UpgradeConsts.GetTimeToStartAfterUpdate;
        }
        
        public byte[] GetUpgradeKeyValueRC4()
        {
            return Autoiso2511UpgradeConsts.GetConstKeyValueRC4;
        }
        
        public int GetUpgradeRC4IndexRandomValue1()
        {
            return Autoiso2511UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }
        
        public int GetUpgradeRC4IndexRandomValue2()
        {
            return Autoiso2511UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }
        
        public byte[] GetUpgradeKeyXor()
        {
            return Autoiso2511UpgradeConsts.GetConstKeyXor;
        }
        
        public ushort GetUpgradePacketLength()
        {
            return Autoiso2511UpgradeConsts.GetUpgradePacketLength;
        }
        
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }
        
        /// <summary>
        /// Page number and data pass through unchanged, and nothing here compares quarterPage's
        /// length with GetUpgradePacketLength.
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
        /// Forwards to Realizer, which does the actual device query, and returns its result
        /// unchanged.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }
        
        public byte GetFlashContentCharDefaultValue()
        {
            return Autoiso2511UpgradeConsts.GetFlashContentCharDefaultValue;
        }
        
        public byte GetFlashContentCharLF()
        {
            return Autoiso2511UpgradeConsts.GetFlashContentCharLF;
        }
        
        public byte GetFlashContentCharCR()
        {
            return Autoiso2511UpgradeConsts.GetFlashContentCharCR;
        }
        
        /// <summary>
        /// deviceType is ignored, so every caller gets the same file name.
        /// </summary>
        public string GetFirmwareFileName(string deviceType)
        {
            return "firmwareAutoiso2511.hex";
        }
        
        public uint GetFirmwarePositionStart()
        {
            return Autoiso2511UpgradeConsts.GetFirmwarePositionStart;
        }
        
        public uint GetFirmwarePositionEnd()
        {
            return Autoiso2511UpgradeConsts.GetFirmwarePositionEnd;
        }



        /// <summary>
        /// Returns Realizer's MeterDeviceNames as is; GetDeviceTypes below does the same with
        /// MeterHwTypes.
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
        /// No firmware verification type is reported, the same as on the two boards.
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
        /// This override and the three below throw NotImplementedException on every call, so mode
        /// switching and mode checks must not be invoked on this device.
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
