/*
 * Represents the MIC2511 measurement board, the most capable of the three MIC2511 devices. Besides
 * the shared upgrade, discovery, measurement and event members, it exposes relay, generator, DAC,
 * raw and check measurement, calibration date, MAC address and setup operations. Nearly every
 * member is a thin adapter that converts byte arguments to the board's Ranges or RelayId enums and
 * calls Realizer, leaving protocol and validation to the controller. Upgrade parameters come from
 * MIC2511MeasBoardUpgradeConsts. Calibration and user mode are entered by sending predefined
 * events through SetEvent, and the calibration-mode check goes to the controller, while
 * CheckCheckingMode throws NotImplementedException.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums.RelayId;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;
using Telbetor.SF;
using System.Collections.Generic;
using System;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.MeasBoard
{
    [ComponentDataStoragePlace("MIC2511MB")]
    public class MIC2511MeasBoard : EepromProductPattern<MIC2511MeasBoardSerialController, MIC2511MeasBoardSerialPortCommunication<MIC2511MeasBoardFrameBuilder>, MIC2511MeasBoardFrameBuilder>,
        IUnSetAllRelay,
        IUpgrade,
        IDiscoverableDeviceController,
        IControllerTestability,
        ICheckBootloaderMode,
         IMeterEvent,
         IMeasurementsContainer,
         IVoltageNoScaleMeasure,
         ISwitchHVOff,
         IHVSetVoltageCurrentCalibration,
         IDacGeneralPurpose,
         ICalibrationTime,
         IResetDiagnosticTimers,
         IMemoryDeviceParameter,
         ICheckMeasure,
         IRelay,
         IGeneratorRx,
         IGeneratorRcont,
         ICalibrationDate,
         INextCalibrationDate,
         ISetMacAddress,
         ISetup,
         IResetAllSetup
    {

        /// <summary>
        /// Same id as the charger/USB board; the two are told apart by class and storage place
        /// rather than by this value.
        /// </summary>
        public override int DeviceSystemId => 0x5B; // 91
        public override string Name => Major.Properties.Resources.MIC2511;

        #region

        /// <summary>
        /// Unlike the other two MIC2511 devices, this override returns a value, asking the
        /// controller for the current mode.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return Realizer.CheckCalibrationMode();
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Sends two events in sequence, reset errors first and adjustment mode second. Each goes
        /// through SetEvent on its own, so if the second call throws, the error reset has already
        /// been sent.
        /// </summary>
        public override void EnterCalibration()
        {
            SetEvent(new PredefinedEventContainer.ResetErrorsEventContainer());
            SetEvent(new PredefinedEventContainer.AdjustmentModeEventContainer());
        }
        /// <summary>
        /// User mode is a single predefined event with no error reset before it.
        /// </summary>
        public override void EnterUserMode()
        {
            SetEvent(new PredefinedEventContainer.UserModeEventContainer());
        }
        
        /// <summary>
        /// Uses the controller's ClearAll in one call, whereas RelayAllOff below switches relays
        /// off with one SetRelay call each.
        /// </summary>
        public void UnSetAllRelay()
        {
            Realizer.ClearAll();
        }
        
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
            return MIC2511MeasBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }
        
        public int GetTimeToStartAfterUpdate()
        {
            return MIC2511MeasBoardUpgradeConsts.GetTimeToStartAfterUpdate;
        }
        
        public byte[] GetUpgradeKeyValueRC4()
        {
            return MIC2511MeasBoardUpgradeConsts.GetConstKeyValueRC4;
        }
        
        public int GetUpgradeRC4IndexRandomValue1()
        {
            return MIC2511MeasBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }
        
        public int GetUpgradeRC4IndexRandomValue2()
        {
            return MIC2511MeasBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }
        
        public byte[] GetUpgradeKeyXor()
        {
            return MIC2511MeasBoardUpgradeConsts.GetConstKeyXor;
        }
        
        public ushort GetUpgradePacketLength()
        {
            return MIC2511MeasBoardUpgradeConsts.GetUpgradePacketLength;
        }
        
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }
        
        /// <summary>
        /// Page data goes through unchanged, and nothing here checks its length against
        /// GetUpgradePacketLength.
        /// </summary>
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
            return Realizer.CheckBootloaderMode();
        }
        
        public byte GetFlashContentCharDefaultValue()
        {
            return MIC2511MeasBoardUpgradeConsts.GetFlashContentCharDefaultValue;
        }
        
        public byte GetFlashContentCharLF()
        {
            return MIC2511MeasBoardUpgradeConsts.GetFlashContentCharLF;
        }
        
        public byte GetFlashContentCharCR()
        {
            return MIC2511MeasBoardUpgradeConsts.GetFlashContentCharCR;
        }
        
        /// <summary>
        /// deviceType is ignored, so this board always uses the same firmware file name.
        /// </summary>
        public string GetFirmwareFileName(string deviceType)
        {
            return "MIC-2511_MB_Firmware.hex";
        }
        
        public uint GetFirmwarePositionStart()
        {
            return MIC2511MeasBoardUpgradeConsts.GetFirmwarePositionStart;
        }
        
        public uint GetFirmwarePositionEnd()
        {
            return MIC2511MeasBoardUpgradeConsts.GetFirmwarePositionEnd;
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
            return Realizer.ObtainDeviceType();
        }
        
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

        #endregion

        #region IMIC30

        /// <summary>
        /// The byte channel is cast straight to Ranges, and C# accepts any byte in such a cast, so
        /// a value with no matching Ranges member still reaches the controller. Only the Avg part
        /// of the RMS result is returned; for example, channel 2 yields
        /// Realizer.MeasureNoScaleRmsAvg((Ranges)2).Avg.
        /// </summary>
        public void VoltageNoScaleMeasure(byte channel, out float Value)
        {
            Value = Realizer.MeasureNoScaleRmsAvg((Ranges)channel).Avg;
        }

        /// <summary>
        /// High voltage is switched off through the controller's ResetAllGenerators, not through a
        /// call for one generator.
        /// </summary>
        public void SwitchHVOff()
        {
            Realizer.ResetAllGenerators();
        }

        /// <summary>
        /// HV_Voltage is handed to the Riso generator unchanged, with no range check or scaling
        /// here.
        /// </summary>
        public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
        {
            Realizer.SetRisoGenerator(HV_Voltage);
        }

        /// <summary>
        /// Returns the fixed value 490 on every call; nothing is read from the device.
        /// </summary>
        public ushort GetCalibrationTimeStartAddress()
        {
            return 490;
        }

        #endregion

        public void ResetDiagnosticTimers()
        {
            Realizer.ResetDiagnosticTimers();
        }

        public void ResetAllSetup()
        {
            Realizer.ResetAllSetup();
        }

        /// <summary>
        /// Same pattern as VoltageNoScaleMeasure but via CheckMeasureRmsAvg: the byte is cast to
        /// Ranges without validation and only Avg is kept.
        /// </summary>
        public void CheckMeasure(byte channel, out float value)
        {
            var meas = Realizer.CheckMeasureRmsAvg((Ranges)channel);
            value = meas.Avg;
        }

        /// <summary>
        /// relayId is cast to RelayId without validation; RelayOff below does the same with false.
        /// </summary>
        public void RelayOn(byte relayId)
        {
            Realizer.SetRelay((RelayId)relayId, true);
        }


        public void RelayOff(byte relayId)
        {
            Realizer.SetRelay((RelayId)relayId, false);
        }


        /// <summary>
        /// Enum.GetValues yields every defined RelayId value, so one SetRelay(false) call is made
        /// per value. A RelayId with six members means six calls, and an exception in one leaves
        /// the remaining relays untouched.
        /// </summary>
        public void RelayAllOff()
        {
            foreach (RelayId relayId in Enum.GetValues(typeof(RelayId)))
            {
                Realizer.SetRelay(relayId, false);
            }
        }


        public void SetDacRisoI(ushort dacValue)
        {
            Realizer.SetDacRisoI(dacValue);
        }

        public void SetDacRisoU(ushort dacValue)
        {
            Realizer.SetDacRisoU(dacValue);
        }

        /// <summary>
        /// The general-purpose DAC is the Riso U DAC here, so SetDacRisoI is never reached through
        /// this path.
        /// </summary>
        public void SetDacGeneralPurpose(ushort dacValue)
        {
            SetDacRisoU(dacValue);//по умолчанию
        }

        /// <summary>
        /// Writes 0 through SetDacGeneralPurpose, so it lands on the Riso U DAC as well.
        /// </summary>
        public void SetDacGeneralPurposeOff()
        {
            SetDacGeneralPurpose(0x00);
        }


        /// <summary>
        /// Calls the controller's SetRxGenerator with no argument, unlike SetRisoGenerator, which
        /// takes a voltage.
        /// </summary>
        public void SetGeneratorRxOn()
        {
            Realizer.SetRxGenerator();
        }


        public void SetGeneratorRcontOn()
        {
            Realizer.SetRContGenerator();
        }

        /// <summary>
        /// Calibration dates are passed to and from the controller unchanged, with no time zone
        /// conversion or validation here.
        /// </summary>
        public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
        {
            Realizer.SetNextCalibrationDateTime(nextCalibrationDate);
        }

        public DateTime GetNextCalibrationDateTime()
        {
            return Realizer.GetNextCalibrationDateTime();
        }

        public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
        {
            Realizer.SetLastCalibrationDateTime(lastCalibrationDate);
        }

        public DateTime GetLastCalibrationDateTime()
        {
            return Realizer.GetLastCalibrationDateTime();
        }

        /// <summary>
        /// Returns the controller's whole CalibrationDateContainer from GetCalibrationDateTime, not
        /// one of the separate last or next dates above.
        /// </summary>
        public CalibrationDateContainer GetCalibrationTime()
        {
            return Realizer.GetCalibrationDateTime();
        }

        /// <summary>
        /// macAddress is forwarded as a string without parsing, so any format rules are the
        /// controller's.
        /// </summary>
        public void SetMacAddress(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            Realizer.SetAddressMac(typeInterface, macAddress);
        }

        public string GetAddressMac(MacAddressInterfaceEnum typeInterface)
        {
            return Realizer.GetAddressMac(typeInterface);
        }

        /// <summary>
        /// Returns the controller's SetupContainerBase as it is.
        /// </summary>
        public SetupContainerBase GetSetup()
        {
            return Realizer.GetSetup();
        }
    }
}
