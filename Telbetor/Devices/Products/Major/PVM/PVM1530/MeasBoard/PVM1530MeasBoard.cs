/*
 * Exposes the PVM-1530 measurement board to the device framework through PVM1530MeasBoard and the
 * non-generic PVM1530MeasBoardSerialController that the product pattern is bound to. Most members
 * forward to Realizer, casting raw byte arguments to RelayId or Ranges and sending predefined
 * event containers to switch between adjustment and user modes. Upgrade timings and packet length
 * come from PVM1530MeasBoardUpgradeConsts, and the upgrade file is passed on unchanged with that
 * packet length reported as the frame length. On construction the controller creates its EMC
 * controller and fills DeviceParameterMemoryLocation with one entry per Coefficients member.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Devices.Products.Major.Properties;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PVM.PVM1530.MeasBoard
{
    /// <summary>
    /// Storage key for this component's data; the charger/USB board uses "PVM1530CU".
    /// </summary>
    [ComponentDataStoragePlace("PVM1530MB")]
    public class PVM1530MeasBoard : EepromProductPattern<PVM1530MeasBoardSerialController, PVM1530MeasBoardSerialPortCommunication<PVM1530MeasBoardFrameBuilder>, PVM1530MeasBoardFrameBuilder>,

        IMeasurementsContainer, IMeterEvent, ILightUpgrade, IDiscoverableDeviceController, IControllerTestability, IGetExtendedArrayMeasurements, IGetArrayMeasurements, ICalibrationTime, IResetDiagnosticTimers, IMemoryDeviceParameter,
        IResetAllSetup, ISetup, ICheckBootloaderMode, IAdjustmentFactoryTests, IGetSnapShotArray
    {
        public override int DeviceSystemId => 126;

        public override string Name => Resources.PVM1530;

        /// <summary>
        /// False for this board, whereas PVM1530ChargerUsbBoard returns true.
        /// </summary>
        public bool ErrorProgramOnlyValue => false;

        #region 'IDevice' Members

        public override bool CheckCalibrationMode()
        {
            // Reports true without querying the board.
            return true;
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }

        public override void EnterCalibration()
        {
            // Sends two events in sequence, reset errors first and then adjustment mode; both go
            // through SetEvent and so through Realizer.SetEvent.
            SetEvent(new Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer.ResetErrorsEventContainer());
            SetEvent(new Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer.AdjustmentModeEventContainer());
        }

        public override void EnterUserMode()
        {
            // Only the user-mode event is sent; unlike EnterCalibration, no reset-errors event
            // precedes it.
            SetEvent(new Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer.UserModeEventContainer());
        }

        #endregion 'IDevice' Members

        #region 'IMeasurementsContainer' Members

        public MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }

        #endregion 'IMeasurementsContainer' Members

        #region 'IMeterEvent' Members

        public void SetEvent(EventContainer eventContainer)
        {
            // Single path for events to the board: EnterCalibration and EnterUserMode both send
            // their predefined containers through this method.
            Realizer.SetEvent(eventContainer);
        }

        #endregion 'IMeterEvent' Members

        #region 'ILightUpgrade' Members

        public string GetFirmwareFileName(string deviceType)
        {
            // The deviceType argument is ignored; the .bin file name is fixed.
            return "PVM-1530_MB_Firmware.bin";
        }

        public void EnterUpgradeMode()
        {
            // The upgrade steps (enter mode, send packets, reload, revert) each forward straight
            // to Realizer; this class keeps no state about which step has been done.
            Realizer.EnterUpgradeMode();
        }

        public void SendUpgradePacket(ushort pageNumber, byte[] packet)
        {
            // pageNumber and packet reach Realizer unchecked; UpgradeFilePreparation reports
            // GetUpgradePacketLength as the frame length.
            Realizer.SendUpgradePacket(pageNumber, packet);
        }

        public void ReloadFirmwareAfterUpgrade()
        {
            Realizer.ReloadFirmwareAfterUpgrade();
        }

        public void RevertToPreviousFirmware()
        {
            Realizer.RevertToPreviousFirmware();
        }

        public bool CheckCommunicationAfterUpgrade()
        {
            // Returns true without contacting the board.
            return true;
        }

        public int GetTimeToResponseAfterRestartInSeconds()
        {
            return PVM1530MeasBoardUpgradeConsts.GetTimeToResponseAfterRestartInSeconds;
        }

        public int GetTimeToWaitOnRestartAfterUpdateInSeconds()
        {
            return PVM1530MeasBoardUpgradeConsts.GetTimeToWaitOnRestartAfterUpdateInSeconds;
        }

        public ushort GetUpgradePacketLength()
        {
            return PVM1530MeasBoardUpgradeConsts.GetUpgradePacketLength;
        }

        #endregion 'ILightUpgrade' Members

        #region Relay

        public void RelayOn(byte relayId)
        {
            // The byte is cast to RelayId without checking that it names a defined member, so any
            // value from 0 to 255 reaches Realizer.SetRelay.
            Realizer.SetRelay((RelayId)relayId, true);
        }

        public void RelayOff(byte relayId)
        {
            Realizer.SetRelay((RelayId)relayId, false);
        }

        public void RelayAllOff()
        {
            // Issues one SetRelay(false) call for each value that Enum.GetValues returns, so a
            // RelayId member added to the enum is switched off here with no other change.
            foreach (RelayId val in Enum.GetValues(typeof(RelayId)))
                Realizer.SetRelay(val, false);
        }

        #endregion Relay

        #region DAC Sets

        public void SetDacI(ushort dacValue)
        {
            Realizer.SetDacI(dacValue);
        }

        public void SetDacU(ushort dacValue)
        {
            Realizer.SetDacU(dacValue);
        }

        public void SetDacIOff()
        {
            // Turning a DAC off means writing code 0 to it: SetDacIOff() is identical to
            // SetDacI(0), and SetDacUOff() to SetDacU(0).
            Realizer.SetDacI(0);
        }

        public void SetDacUOff()
        {
            Realizer.SetDacU(0);
        }

        #endregion DAC Sets

        #region CalibrationGen

        public void SetGeneratorRxOn()
        {
            Realizer.SetRxGenerator();
        }

        public void SetGeneratorRcontOn()
        {
            Realizer.SetRContGenerator();
        }

        #endregion CalibrationGen

        #region ICalibrationTime Members

        public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
        {
            // Calibration dates are written and read by Realizer; this class holds no copy of
            // them.
            Realizer.SetNextCalibrationDateTime(nextCalibrationDate);
        }

        public DateTime GetNextCalibrationDateTime()
        {
            return Realizer.GetNextCalibrationDateTime();
        }

        #endregion ICalibrationTime Members

        #region ICalibrationTime Members

        public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
        {
            Realizer.SetLastCalibrationDateTime(lastCalibrationDate);
        }

        public DateTime GetLastCalibrationDateTime()
        {
            return Realizer.GetLastCalibrationDateTime();
        }

        #endregion ICalibrationTime Members

        #region ICalibrationTime Members

        public CalibrationDateContainer GetCalibrationTime()
        {
            // Returns both calibration dates in one container from
            // Realizer.GetCalibrationDateTime, instead of going through the separate getters
            // above.
            return Realizer.GetCalibrationDateTime();
        }

        public ushort GetCalibrationTimeStartAddress()
        {
            return 490;
        }

        #endregion ICalibrationTime Members

        #region HV

        public void SwitchHVOff()
        {
            // There is no HV-specific call in this method; HV off is done through
            // Realizer.ResetAllGenerators.
            Realizer.ResetAllGenerators();
        }

        #endregion HV

        #region Calibration

        public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
        {
            // HV_Voltage is passed as it is to Realizer.SetRisoGenerator; no scaling or range
            // check is done here.
            Realizer.SetRisoGenerator(HV_Voltage);
        }

        public void CheckMeasure(byte channel, out float value)
        {
            // channel is cast to Ranges without a check; of the result of CheckMeasureRmsAvg only
            // Avg is kept and returned through the out parameter.
            value = Realizer.CheckMeasureRmsAvg((Ranges)channel).Avg;
        }

        public IUTriggerResult CheckTriggerIUMeasure(byte triggerSetup, float measureTimeMin)
        {
            return Realizer.CheckTriggerIUMeasure(triggerSetup, measureTimeMin);
        }

        public float CheckFuseBurnTimeMesaure()
        {
            return Realizer.CheckFuseBurnTimeMesaure();
        }

        public void VoltageNoScaleMeasure(byte channel, out float Value)
        {
            // Same as CheckMeasure, but via MeasureNoScaleRmsAvg; again only Avg is returned.
            Value = Realizer.MeasureNoScaleRmsAvg((Ranges)channel).Avg;
        }


        #endregion Calibration

        #region ICheckBootloaderMode

        public bool CheckBootloaderMode()
        {
            // Calls Realizer directly, without the VirtualModuleExecutor wrapper that the
            // charger/USB board uses; this class does not implement IVirtualableModule.
            return Realizer.CheckBootloaderMode();
        }

        #endregion ICheckBootloaderMode

        #region IGetSnapShotArray

        public List<Telbetor.Devices.ElvaLix.Containers.SnapShot.SnapShotDataEntry> GetSnapShotArray(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount)
        {
            // All four sizing arguments are forwarded unchanged; this method does no sizing of its
            // own.
            return Realizer.GetSnapShotArray(idVarType, arrayLength, arrayBufferSize, columnCount);
        }

        #endregion IGetSnapShotArray

        #region IResetDiagnosticTimers Members

        public void ResetDiagnosticTimers()
        {
            Realizer.ResetDiagnosticTimers();
        }

        #endregion IResetDiagnosticTimers Members

        #region IResetAllSetup_Members

        public void ResetAllSetup()
        {
            Realizer.ResetAllSetup();
        }

        #endregion IResetAllSetup_Members

        #region ISetup

        public SetupContainerBase GetSetup()
        {
            return Realizer.GetSetup();
        }

        #endregion ISetup

        #region IAdjustmentFactoryTests

        public bool CheckFactoryTest(byte testId)
        {
            return Realizer.CheckFactoryTest(testId);
        }

        #endregion IAdjustmentFactoryTests

        #region IMemoryDeviceParameter

        public bool CheckState(StateId state)
        {
            return Realizer.CheckState(state);
        }
        #endregion IMemoryDeviceParameter

        #region IGetArrayMeasurements_Members

        /// <summary>
        /// Metoda zwraca nazwę wiersza o zadanym numerze
        /// </summary>
        public string GetRowDescription(uint rowNumber)
        {
            // The lookup is done by Realizer; rowNumber is not range-checked here.
            return Realizer.GetRowDescription(rowNumber);
        }

        /// <summary>
        /// Metoda zwraca nazwę kolumny o zadanym numerze
        /// </summary>
        public string GetColumnHeader(uint columnNumber)
        {
            return Realizer.GetColumnHeader(columnNumber);
        }

        public List<object[]> GetArrayMeasurements(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount)
        {
            // Forwards to Realizer.GetArrayMeasurmentsContainer with ushort and byte sizes;
            // GetExtendedArrayMeasurements below takes the same arguments as uint.
            return Realizer.GetArrayMeasurmentsContainer(idVarType, arrayLength, arrayBufferSize, columnCount);
        }

        public List<object[]> GetExtendedArrayMeasurements(IdVarEnum idVarType, uint arrayLength, uint arrayBufferSize, uint columnCount)
        {
            return Realizer.GetExtendedArrayMeasurements(idVarType, arrayLength, arrayBufferSize, columnCount);
        }

        #endregion IGetArrayMeasurements_Members

        #region IUpgrade_Members

        public byte[] UpgradeFilePreparation(byte[] fileByte, out int frameLength)
        {
            // No conversion is applied: fileByte is returned as given, and frameLength is set from
            // GetUpgradePacketLength.
            frameLength = GetUpgradePacketLength();
            return fileByte;
        }

        #endregion IUpgrade_Members
    }

    /// <summary>
    /// The attributes give the controller's storage key, description resource id and ManualRequest
    /// open-access time.
    /// </summary>
    [ComponentDataStoragePlace("PVM1530MBSerialController")]
    [ComponentDescription("CID_PVM1530MBSerialController")]
    [SF.DeviceControllerOpenAccessTimeAttribute(time = SF.DeviceControllerOpenAccessTime.ManualRequest)]
    public class PVM1530MeasBoardSerialController : PVM1530MeasBoardSerialController<PVM1530MeasBoardSerialPortCommunication<PVM1530MeasBoardFrameBuilder>, PVM1530MeasBoardFrameBuilder>
    {
        public PVM1530MeasBoardSerialController() : base()
        {
            // Created with this controller passed in; the setter is private and only this
            // constructor assigns it.
            EmcController = new PVM1530MeasBoardEmcController(this);
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;

            // Builds the parameter address map from Coefficients: each member's name is the key
            // and its numeric value cast to ushort is the address. For example, a member with
            // value 20 is stored under its own name with address 20, and a member added to the
            // enum gets an entry with no other change.
            foreach (Coefficients coef in Enum.GetValues(typeof(Coefficients)))
                DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), coef), (ushort)coef);
        }
        public IEmcOrders EmcController { get; private set; }
    }
}
