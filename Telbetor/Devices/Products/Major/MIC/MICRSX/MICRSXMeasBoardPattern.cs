/*
 * Base for MICRSX measurement board products, plugging a measurement-board serial controller into
 * the EEPROM product pattern and serving the bootloader-check and discovery interfaces. Upgrade
 * settings such as keys, timings, flash filler characters and firmware bounds are read straight
 * from MICRSXMeasureBoardUpgradeConsts, while actions are forwarded to Realizer after a cast to
 * the controller class that holds the call. The upgrade calls are named for an erase that first
 * enters calibration mode, page sends and a closing CRC; this class adds no state, so their order
 * is up to the caller. Each cast throws InvalidCastException if Realizer is not of that type.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


namespace Telbetor.Devices.Products.Major.MIC.MICRSX
{
    public abstract class MICRSXMeasBoardPattern<TSerialController> : EepromProductPattern<TSerialController, MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>,
        ICheckBootloaderMode, IDiscoverableDeviceController
        where TSerialController : MICRSXMeasBoardPatternSerialController, new()
    {
        /// <summary>
        /// int.MaxValue is the id for any derived board that does not override it.
        /// </summary>
        public override int DeviceSystemId => int.MaxValue;
        public override string Name => Resources.MICRSX;

        public override Image SchemaImage => base.SchemaImage;

        #region ICheckedBootloaderMode members

        /// <summary>
        /// A fixed address, returned as is and not used by any other member of this class.
        /// </summary>
        public ushort GetCalibrationTimeStartAddress() => 0x96;
        
        /// <summary>
        /// Always true, without contacting the device.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade() => true;
        public int GetTimeToStartAfterUpdate() => MICRSXMeasureBoardUpgradeConsts.GetTimeToStartAfterUpdate;
        public int GetTimeToDelayStartAfterUpdate() => MICRSXMeasureBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;
        public byte[] GetUpgradeKeyValueRC4() => MICRSXMeasureBoardUpgradeConsts.GetConstKeyValueRC4;
        public int GetUpgradeRC4IndexRandomValue1() => MICRSXMeasureBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        public int GetUpgradeRC4IndexRandomValue2() => MICRSXMeasureBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        public byte[] GetUpgradeKeyXor() => MICRSXMeasureBoardUpgradeConsts.GetConstKeyXor;
        public byte GetFlashContentCharDefaultValue() => MICRSXMeasureBoardUpgradeConsts.GetFlashContentCharDefaultValue;
        public byte GetFlashContentCharLF() => MICRSXMeasureBoardUpgradeConsts.GetFlashContentCharLF;
        public byte GetFlashContentCharCR() => MICRSXMeasureBoardUpgradeConsts.GetFlashContentCharCR;
        public uint GetFirmwarePositionStart() => MICRSXMeasureBoardUpgradeConsts.GetFirmwarePositionStart;
        public uint GetFirmwarePositionEnd() => MICRSXMeasureBoardUpgradeConsts.GetFirmwarePositionEnd;

        /// <summary>
        /// No firmware verification is declared for these boards.
        /// </summary>
        public FirmwareVerificationType GetFirmwareVerificationType() => FirmwareVerificationType.No;

        public string GetUpgradeInstruction() => Properties.Resources.M_UpgradeInstruction;

        /// <summary>
        /// Enters calibration mode first, through the MIC2501 controller call, then asks the
        /// measurement-board controller to erase; EnterCalibration makes the same first call.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            ((MIC2501SerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).SetCalibrationModeMicRs();
            ((MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            ((MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            ((MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).UpgradeSendCrcAndComplete(crc);
        }
        #endregion

        #region Upgrade Bootloader Members
        /// <summary>
        /// Always reports bootloader mode without asking the device.
        /// </summary>
        public bool CheckBootloaderMode() => true;
        public string ObtainDeviceType() => ((MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).ObtainDeviceType();
        /// <summary>
        /// ToList builds a new list on each call, so callers can change it without touching the
        /// shared name set.
        /// </summary>
        public List<string> GetDeviceName() => MICRSXConsts.MicRsXMeterDeviceNames.ToList();
        /// <summary>
        /// No device types are offered; a fresh empty list is returned on each call.
        /// </summary>
        public List<string> GetDeviceTypes() => new List<string>();
        #endregion Upgrade Members
        public override void EnterCalibration() => ((MIC2501SerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).SetCalibrationModeMicRs();

        /// <summary>
        /// Empty, so leaving calibration sends nothing to the board.
        /// </summary>
        public override void EnterUserMode() { }

        /// <summary>
        /// Reports the success flag of a discovery query, so any board that answers discovery
        /// counts as being in calibration mode.
        /// </summary>
        public override bool CheckCalibrationMode() => ObtainDeviceDiscoveryParameters().OperationResult;

        /// <summary>
        /// Gives the same answer as CheckCalibrationMode, so checking mode is not told apart from
        /// calibration mode.
        /// </summary>
        public override bool CheckCheckingMode() => CheckCalibrationMode();

        public void ResetDiagnosticTimers() => ((MIC2501SerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).ResetDiagnosticTimers();

        public ControllerTestResult TestClosedController()
        {
            return ((EepromDeviceSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).TestOpenedController();
        }

        /// <summary>
        /// Forwarded unchanged to the measurement-board controller.
        /// </summary>
        public void EnterLegacyCommunicationMode() => ((MICRSXMeasBoardSerialController<MICRSXMeasBoardSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>)Realizer).EnterLegacyCommunicationMode();
    }
}
