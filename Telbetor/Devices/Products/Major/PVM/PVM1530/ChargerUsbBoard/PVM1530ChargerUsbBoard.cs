/*
 * Exposes the PVM-1530 charger/USB board to the device framework: PVM1530ChargerUsbBoard binds the
 * EEPROM product pattern to its serial controller, port communication and frame builder types, and
 * PVM1530ChargerUsbBoardSerialController is the non-generic controller type named in that binding.
 * Events, measurements, bootloader checks and firmware page transfers are forwarded to Realizer.
 * Upgrade parameters such as timings, key bytes, packet length and firmware address range are read
 * from MIC2511ChargerUsbBoardUpgradeConsts. The virtual-module flag lives on Realizer, and the
 * bootloader and device-type queries are routed through VirtualModuleExecutor together with a
 * preset value.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.Properties;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PVM.PVM1530.ChargerUsbBoard
{
    /// <summary>
    /// Storage key for this component's data; the measurement board uses "PVM1530MB", so the two
    /// keys differ.
    /// </summary>
    [ComponentDataStoragePlace("PVM1530CU")]
    public class PVM1530ChargerUsbBoard : EepromProductPattern<PVM1530ChargerUsbBoardSerialController, PVM1530ChargerUsbBoardSerialPortCommunication<PVM1530ChargerUsbBoardFrameBuilder>, PVM1530ChargerUsbBoardFrameBuilder>,
        IUnSetAllRelay, IUpgrade, IDiscoverableDeviceController, IControllerTestability, IVirtualableModule, IMeasurementsContainer, IMeterEvent, ICheckBootloaderMode

    {
        /// <summary>
        /// No backing field here: reading or writing VirtualModule reads or writes the flag held by
        /// Realizer.
        /// </summary>
        public bool VirtualModule { get => Realizer.VirtualModule; set => Realizer.VirtualModule = value; }
        /// <summary>
        /// Same value as PVM1530MeasBoard.DeviceSystemId, so this id alone does not tell the two
        /// boards apart.
        /// </summary>
        public override int DeviceSystemId => 126;

        public override string Name => Resources.PVM1530;

        /// <summary>
        /// True for this board, whereas PVM1530MeasBoard returns false.
        /// </summary>
        public bool ErrorProgramOnlyValue => true;

        public void SetEvent(EventContainer eventContainer)
        {
            Realizer.SetEvent(eventContainer);
        }

        public void UnSetAllRelay()
        {
        }

        #region 'IDevice' Members

        public override bool CheckCalibrationMode()
        {
            throw new NotImplementedException();
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }

        #endregion 'IDevice' Members

        #region 'ILightUpgrade' Members

        public bool CheckCommunicationAfterUpgrade()
        {
            // Returns true without contacting the board, so no post-upgrade communication check is
            // made here.
            return true;
        }

        public string GetUpgradeInstruction()
        {
            return string.Empty;
        }

        #endregion 'ILightUpgrade' Members

        #region IUpgrade Members

        /// <summary>
        /// The timing values, key bytes, flash fill characters, firmware range and packet length in
        /// these upgrade members are all read from MIC2511ChargerUsbBoardUpgradeConsts.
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
            // The key bytes come from the constants class; nothing in this method derives or
            // changes them.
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

        #endregion IUpgrade Members

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            // The three upgrade steps below each forward straight to Realizer; this class keeps no
            // state about which step has already run.
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            // Neither pageNumber nor the length of quarterPage is checked in this method before
            // forwarding.
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        #region ICheckBootloaderMode

        public bool CheckBootloaderMode()
        {
            // Passes the Realizer call to VirtualModuleExecutor with false as the second argument,
            // whereas PVM1530MeasBoard.CheckBootloaderMode calls Realizer directly.
            return this.VirtualModuleExecutor(() => { return Realizer.CheckBootloaderMode(); }, false);
        }

        #endregion ICheckBootloaderMode

        #region IUpgrade_Members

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
            // Same pattern as CheckBootloaderMode, with the string "FAKE" as the second argument
            // to VirtualModuleExecutor.
            return this.VirtualModuleExecutor(() => { return Realizer.ObtainDeviceType(); }, "FAKE");
        }

        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            return FirmwareVerificationType.No;
        }

        #endregion IUpgrade_Members

        #region 'IDevice' Members

        public override void EnterCalibration()
        {
            throw new NotImplementedException();
        }

        public override void EnterUserMode()
        {
            throw new NotImplementedException();
        }

        #endregion 'IDevice' Members

        #region 'ILightUpgrade' Members

        public string GetFirmwareFileName(string deviceType)
        {
            // The deviceType argument is ignored; the same .hex file name is returned for every
            // type, while the measurement board uses a .bin file.
            return "PVM-1530_CU_Firmware.hex";
        }

        #endregion 'ILightUpgrade' Members

        #region 'IMeasurementsContainer' Members

        public MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }

        #endregion 'IMeasurementsContainer' Members
    }

    /// <summary>
    /// Closes the generic controller base over this board's port communication and frame builder;
    /// the attributes give its storage key, description resource id and ManualRequest open-access
    /// time.
    /// </summary>
    [ComponentDataStoragePlace("PVM1530CUSerialController")]
    [ComponentDescription("CID_PVM1530CUSerialController")]
    [SF.DeviceControllerOpenAccessTimeAttribute(time = SF.DeviceControllerOpenAccessTime.ManualRequest)]
    public class PVM1530ChargerUsbBoardSerialController : PVM1530ChargerUsbBoardSerialController<PVM1530ChargerUsbBoardSerialPortCommunication<PVM1530ChargerUsbBoardFrameBuilder>, PVM1530ChargerUsbBoardFrameBuilder>
    {
        public PVM1530ChargerUsbBoardSerialController() : base()
        {
            // Created with this controller passed in; the setter is private and only this
            // constructor assigns it, so it cannot be replaced from outside the class.
            EmcController = new PVM1530ChargerUsbBoardEmcController(this);
        }

        public IEmcOrders EmcController { get; private set; }
    }
}
