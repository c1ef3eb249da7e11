/*
 * Represents the PAT-98 cross control board: an EEPROM product driven over the serial port with
 * the PAT-97X cross control framing, whose calls mostly forward to its Realizer controller. It
 * takes its firmware-upgrade parameters from the shared PAT-97X upgrade constants and switches
 * modes by sending predefined events. Relays and states are exposed through an object-typed
 * interface, and each value is cast to the cross control board's own enums. The multi-board PAT-98
 * controller builds one of these on its shared port and includes it in discovery, bootloader
 * checks and updates.
 */
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Upgrade;
using Telbetor.Devices.Products.Major.PAT98.CrossControlBoard;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.PAT.PAT98
{
    // The cross control board's own relays and states, not the PAT-86 ones of the same names.
    using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums.RelayId;
    using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums.StateId;

    /// <summary>кросс плата ПАТ98</summary>
    [ComponentDataStoragePlace("PAT98CC")]
    public class PAT98CrossControlBoard :
        EepromProductPattern<PAT98CrossControlBoardSerialController,
            PAT97XCrossControlBoardSerialPortCommunication<PAT97XCrossControlBoardFrameBuilder>,
            PAT97XCrossControlBoardFrameBuilder>, IUpgrade, IDiscoverableDeviceController, IControllerTestability,
        IMeasurementsContainer, IVirtualableModule, ICheckBootloaderMode, IMeterEvent, ICrossControl
    {
        /// <summary>
        /// The flag is stored on the controller, so reading or writing it here or on the controller
        /// sees the same value.
        /// </summary>
        public bool VirtualModule
        {
            get => Realizer.VirtualModule;
            set => Realizer.VirtualModule = value;
        }


        /// <summary>
        /// This is the same system id as the PAT-98 measurement board.
        /// </summary>
        public override int DeviceSystemId => 145;

        /// <summary>
        /// Кросс-плата ПАТ-9R
        /// </summary>
        public override string Name => Resources.PAT98CC;

        /// <summary>
        /// The controller answers this. The PAT-98 controller polls each of its boards with it and
        /// reports bootloader mode if any board answers true.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }

        public override bool CheckCalibrationMode()
        {
            throw new System.NotImplementedException();
        }

        public override bool CheckCheckingMode()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns true without asking the board, so communication after an upgrade always counts
        /// as restored.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade()
        {
            return true;
        }

        /// <summary>
        /// Errors are reset first and the adjustment mode event is sent second. Both go through
        /// SetEvent as separate sends, in that order.
        /// </summary>
        public override void EnterCalibration()
        {
            SetEvent(new PredefinedEventContainer.ResetErrorsEventContainer());
            SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
        }

        /// <summary>
        /// A single predefined event moves the board back to user mode, with no error reset before
        /// it.
        /// </summary>
        public override void EnterUserMode()
        {
            SetEvent(new PredefinedEventContainer.UserModeEventContainer());
        }

        /// <summary>
        /// Returns the controller's list of device names that the board may report; GetDeviceTypes
        /// does the same for hardware types.
        /// </summary>
        public List<string> GetDeviceName()
        {
            return Realizer.MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return Realizer.MeterHwTypes;
        }

        /// <summary>
        /// deviceTypes is ignored, so every requested type maps to the same firmware file name.
        /// </summary>
        public string GetFirmwareFileName(string deviceTypes)
        {
            return "PAT-9x_CC_Firmware.hex";
        }

        /// <summary>
        /// The firmware bounds, flash fill and line-end bytes, start delays, keys, random index
        /// values and packet length below are all read from the shared PAT-97X cross control
        /// upgrade constants. Editing those constants changes them for every board that reads them.
        /// </summary>
        public uint GetFirmwarePositionEnd()
        {
            return Pat97XCrossControlUpgradeConsts.GetFirmwarePositionEnd;
        }

        public uint GetFirmwarePositionStart()
        {
            return Pat97XCrossControlUpgradeConsts.GetFirmwarePositionStart;
        }

        /// <summary>
        /// No verification type is requested for this board's firmware.
        /// </summary>
        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            return FirmwareVerificationType.No;
        }

        public byte GetFlashContentCharCR()
        {
            return Pat97XCrossControlUpgradeConsts.GetFlashContentCharCR;
        }

        public byte GetFlashContentCharDefaultValue()
        {
            return Pat97XCrossControlUpgradeConsts.GetFlashContentCharDefaultValue;
        }

        public byte GetFlashContentCharLF()
        {
            return Pat97XCrossControlUpgradeConsts.GetFlashContentCharLF;
        }

        public int GetTimeToDelayStartAfterUpdate()
        {
            return Pat97XCrossControlUpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }

        public int GetTimeToStartAfterUpdate()
        {
            return Pat97XCrossControlUpgradeConsts.GetTimeToStartAfterUpdate;
        }

        public string GetUpgradeInstruction()
        {
            return string.Empty;
        }

        public byte[] GetUpgradeKeyValueRC4()
        {
            return Pat97XCrossControlUpgradeConsts.GetConstKeyValueRC4;
        }

        public byte[] GetUpgradeKeyXor()
        {
            return Pat97XCrossControlUpgradeConsts.GetConstKeyXor;
        }

        public int GetUpgradeRC4IndexRandomValue1()
        {
            return Pat97XCrossControlUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return Pat97XCrossControlUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        public ushort GetUpgradePacketLength()
        {
            return Pat97XCrossControlUpgradeConsts.GetUpgradePacketLength;
        }

        public string ObtainDeviceType()
        {
            return Realizer.ObtainDeviceType();
        }

        /// <summary>
        /// The three upgrade calls below forward to the controller with their arguments unchanged.
        /// The page number and data are sent as given, and the CRC is whatever value the caller
        /// computed.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        /// <summary>
        /// Both mode switches above send their events through this method, and it hands any event
        /// container straight to the controller.
        /// </summary>
        public void SetEvent(EventContainer eventContainer)
        {
            Realizer.SetEvent(eventContainer);
        }

        public MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }

        /// <summary>
        /// relayId is unboxed to the cross control RelayId alias. A value whose type is not
        /// compatible throws InvalidCastException before the controller is reached.
        /// </summary>
        public void SetRelay(object relayId, bool state)
        {
            Realizer.SetRelay((RelayId)relayId, state);
        }

        /// <summary>
        /// Clearing is left entirely to the controller.
        /// </summary>
        public void ClearAll()
        {
            Realizer.ClearAll();
        }

        /// <summary>
        /// CheckRelay uses the same unboxing to RelayId as SetRelay.
        /// </summary>
        public bool CheckRelay(object relayId)
        {
            return Realizer.CheckRelay((RelayId)relayId);
        }

        /// <summary>
        /// State ids follow the same unboxing rule as relays, using the cross control StateId.
        /// </summary>
        public void SetState(object stateId, bool state)
        {
            Realizer.SetState((StateId)stateId, state);
        }

        public bool CheckState(object stateId)
        {
            return Realizer.CheckState((StateId)stateId);
        }
    }

}
