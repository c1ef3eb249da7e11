/*
 * Represents one board as a controllable device: relays, events, measurements, a general-purpose
 * DAC and firmware upgrade. Almost every member forwards to Realizer and adds no state of its own.
 * The upgrade timings, keys, flash characters and firmware positions all come from
 * Pat86UpgradeConsts, so this board uses the same values as that family. The firmware file name
 * and the verification type are fixed here.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.Devices.Products.Major.Properties;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.RelayId;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.Ranges;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard
{
    [ComponentDataStoragePlace("EVSE100CC")]
    public class EVSE100CrossControlBoard :
        EepromProductPattern
        <EVSE100CrossControlBoardSerialController,
            EVSE100CrossControlBoardSerialPortCommunication<EVSE100CrossControlBoardFrameBuilder>,
            EVSE100CrossControlBoardFrameBuilder>,
        IUnSetAllRelay,
        ElvaLix.IMeterEvent,
        IRelay,
        IUpgrade,
        IDiscoverableDeviceController,
        IControllerTestability,
        IVirtualableModule,
        IMeasurementsContainer,
        IDacGeneralPurpose,
        IGetArrayMeasurements,
        ICheckBootloaderMode
    {
        /// <summary>
        /// Returns the same id as EVSE100MeasBoard.
        /// </summary>
        public override int DeviceSystemId => 124;

        public override string Name => Resources.EVSE100CC;

        /// <summary>
        /// Pass-through to Realizer, so the flag lives there and not in this object.
        /// </summary>
        public bool VirtualModule
        {
            get => Realizer.VirtualModule;
            set => Realizer.VirtualModule = value;
        }

        public override bool CheckCalibrationMode()
            => Realizer.CheckCalibrationMode();

        /// <summary>
        /// Calls CheckCalibrationMode again each time rather than caching it, so the two checks
        /// always give opposite answers for the same Realizer state.
        /// </summary>
        public override bool CheckCheckingMode()
            => !CheckCalibrationMode();

        /// <summary>
        /// Sends two events in this order, error reset first and adjustment mode second, each
        /// through SetEvent to Realizer.
        /// </summary>
        public override void EnterCalibration()
        {
            SetEvent(new PredefinedEventContainer.ResetErrorsEventContainer());
            SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
        }

        public override void EnterUserMode()
            => SetEvent(new PredefinedEventContainer.UserModeEventContainer());


        /// <summary>
        /// Turns relays off one at a time, with one SetRelay call per RelayId value. UnSetAllRelay
        /// instead makes a single Realizer.ClearAll call.
        /// </summary>
        public void RelayAllOff()
        {
            foreach (RelayId x in Enum.GetValues(typeof(RelayId)))
            {
                Realizer.SetRelay(x, false);
            }
        }

        /// <summary>
        /// The byte is cast to RelayId without a range check, so a number with no named member is
        /// still passed to SetRelay.
        /// </summary>
        public void RelayOff(byte relayId) => Realizer.SetRelay((RelayId)relayId, false);

        public void RelayOn(byte relayId) => Realizer.SetRelay((RelayId)relayId, true);


        public void SetEvent(EventContainer eventContainer)
            => Realizer.SetEvent(eventContainer);

        public void UnSetAllRelay()
            => Realizer.ClearAll();

        public MeasurementsContainer GetMeasurments()
            => Realizer.GetMeasurmentsContainer();

        /// <summary>
        /// Reports success without contacting the board.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade() => true;

        /// <summary>
        /// An empty string means there is no upgrade instruction to show.
        /// </summary>
        public string GetUpgradeInstruction() => string.Empty;
        public int GetTimeToStartAfterUpdate() => Pat86UpgradeConsts.GetTimeToStartAfterUpdate;

        public int GetTimeToDelayStartAfterUpdate() => Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;

        public byte[] GetUpgradeKeyValueRC4() => Pat86UpgradeConsts.GetConstKeyValueRC4;

        public int GetUpgradeRC4IndexRandomValue1() => Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;

        public int GetUpgradeRC4IndexRandomValue2() => Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;

        public byte[] GetUpgradeKeyXor() => Pat86UpgradeConsts.GetConstKeyXor;

        public void UpgradeEraseMemoryEnterCalibrationMode()
            => Realizer.UpgradeEraseMemoryEnterCalibrationMode();

        /// <summary>
        /// The page number and the quarter-page buffer are passed unchanged to Realizer.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
            => Realizer.UpgradeSendPage(pageNumber, quarterPage);

        public void UpgradeSendCrcAndComplete(ushort crc)
            => Realizer.UpgradeSendCrcAndComplete(crc);

        public bool CheckBootloaderMode()
            => Realizer.CheckBootloaderMode();

        public byte GetFlashContentCharDefaultValue() => Pat86UpgradeConsts.GetFlashContentCharDefaultValue;

        public byte GetFlashContentCharLF() => Pat86UpgradeConsts.GetFlashContentCharLF;

        public byte GetFlashContentCharCR() => Pat86UpgradeConsts.GetFlashContentCharCR;

        /// <summary>
        /// The name is fixed and ignores deviceType, unlike EVSE100MeasBoard, which builds it into
        /// the name.
        /// </summary>
        public string GetFirmwareFileName(string deviceType) => "EVSE-100_CC_Firmware.hex";

        public uint
            GetFirmwarePositionStart() => Pat86UpgradeConsts.GetFirmwarePositionStart;

        public uint GetFirmwarePositionEnd() => Pat86UpgradeConsts.GetFirmwarePositionEnd;

        public ushort GetUpgradePacketLength() => Pat86UpgradeConsts.GetUpgradePacketLength;

        public List<string> GetDeviceName() => Realizer.MeterDeviceNames;

        public List<string> GetDeviceTypes() => Realizer.MeterHwTypes;

        public string ObtainDeviceType() => Realizer.ObtainDeviceType();

        public FirmwareVerificationType GetFirmwareVerificationType() => FirmwareVerificationType.FileContain;

        /// <summary>
        /// Only the general-purpose DAC is supported on this board, so this method always throws.
        /// </summary>
        public void SetDacRisoI(ushort dacValue)
            => throw new NotSupportedException();

        public void SetDacGeneralPurpose(ushort dacValue)
            => Realizer.SetDacGeneralPurpose(dacValue);

        /// <summary>
        /// Switching off means writing 0 to the same DAC through SetDacGeneralPurpose.
        /// </summary>
        public void SetDacGeneralPurposeOff()
            => Realizer.SetDacGeneralPurpose(0);

        /// <summary>
        /// The channel byte is cast to Ranges, and only the Avg part of the RMS/average result is
        /// returned. For example, channel 2 is read as (Ranges)2.
        /// </summary>
        public void CheckMeasure(byte channel, out float value)
            => value = Realizer.CheckMeasureRmsAvg((Ranges)channel).Avg;

        /// <summary>
        /// All four sizing arguments go to Realizer unchanged, and the rows come back as object
        /// arrays.
        /// </summary>
        public List<object[]> GetArrayMeasurements(IdVarEnum idVarType,
            ushort arrayLength, ushort arrayBufferSize, byte columnCount)
        {
            return Realizer.GetArrayMeasurmentsContainer(idVarType, arrayLength, arrayBufferSize, columnCount);
        }


    }
}
