/*
 * Represents the TDR-430 measurement board as a device object. Almost every member forwards to
 * Realizer, which carries out the serial exchange, so this class mainly maps the many device
 * interfaces it implements onto those calls. A few members answer locally without touching the
 * device: the device id and name, the calibration time start address, the firmware file name and
 * the post-upgrade communication check. The upgrade packet length and the restart timeouts also
 * come from TDR43X constants rather than the device. Mode changes reach the device as event
 * containers sent through SetEvent.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using System;
using System.Collections.Generic;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using IResetSetupSettings = Telbetor.Devices.Products.Communication.Eeprom.Families.IResetSetupSettings;
using IUpgrade = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces.IUpgrade;

namespace Telbetor.Devices.Products.Major.TDR.TDR43X.MeasBoard;

/// <summary>
/// The generic arguments fix the realizer, serial communication and frame builder types this board
/// works with.
/// </summary>
[ComponentDataStoragePlace("TDR43X")]
    public class TDR43XMeasBoard :
        EepromProductPattern<TDR43XMeasBoardSerialController, TDR43XMeasBoardSerialPortCommunication<TDR43XMeasBoardFrameBuilder>, TDR43XMeasBoardFrameBuilder>
        , IMeterEvent
        , IMeasurementsContainer
        , ISetup
        , IResetAllSetup
        , IResetDiagnosticTimers
        , ICalibrationDate
        , INextCalibrationDate
        , ICheckBootloaderMode
        , IDiscoverableDeviceController
        , IResetSetupSettings
        , ISerialNumber
        , ILightUpgrade
        , IControllerTestability
        , ITDR43XMeasurements
        , IGetArrayMeasurements
    {
        /// <summary>
        /// Identity values are constants, so every instance reports the same id and name whatever
        /// hardware is connected.
        /// </summary>
        public override int DeviceSystemId => 150;
        public override string Name => "TDR-430";


        public override bool CheckCalibrationMode()
        {
            return Realizer.CheckCalibrationMode();
        }

        public override bool CheckCheckingMode()
        {
            // Checking mode is defined as the negation of calibration mode, so any state the
            // realizer does not report as calibration counts as checking.
            return !CheckCalibrationMode();
        }

        public override void EnterCalibration()
        {
            // The two events go out in sequence, with the error reset first and then the
            // adjustment mode request. An exception from the first SetEvent stops the method
            // before the mode request is sent.
            SetEvent(new ResetErrorsEventContainer());
            SetEvent(new AdjustmentModeEventContainer());
        }

        public override void EnterUserMode()
        {
            SetEvent(new UserModeEventContainer());
        }

        public void SetEvent(EventContainer eventContainer)
        {
            // EnterCalibration, EnterUserMode and IMeterEvent callers all reach the device through
            // this method, and the container is handed to the realizer unchanged.
            Realizer.SetEvent(eventContainer);
        }

        public MeasurementsContainer GetMeasurments()
        {
            return Realizer.GetMeasurmentsContainer();
        }


        public bool CheckCommunicationAfterUpgrade()
        {
            // No check is made: the method reports success at once, so a caller waiting on it
            // carries on straight after an upgrade.
            return true;
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }

        public List<string> GetDeviceName()
        {
            // On TDR43XMeasBoardSerialController, MeterDeviceNames builds a fresh list from
            // TDR43XConsts.TDR43XMeterDeviceNames on each read. Edits by the caller therefore do
            // not reach the constants.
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


        public SetupContainerBase GetSetup()
        {
            return Realizer.GetSetup();
        }

        public void ResetAllSetup()
        {
            Realizer.ResetAllSetup();
        }

        public void ResetDiagnosticTimers()
        {
            Realizer.ResetDiagnosticTimers();
        }

        public ushort GetCalibrationTimeStartAddress()
        {
            // Returns a constant without contacting the device.
            return 0x01EA;
        }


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

        public CalibrationDateContainer GetCalibrationTime()
        {
            return Realizer.GetCalibrationDateTime();
        }

        public string ObtainSerialNumber()
        {
            return base.Realizer.ObtainSerialNumber();
        }

        public override void SetSerialNumber(string serialNumber)
        { 
            base.Realizer.SetSerialNumber(serialNumber);
        }

        public void ResetSetupSettings()
        {
            Realizer.ResetSetupSettings();
        }

        public string GetFirmwareFileName(string deviceType)
        {
            // The deviceType argument is ignored, so every device type gets the same firmware file
            // name.
            return "TDR43X-Firmware.cyacd";
        }

        public void EnterUpgradeMode()
        {
            Realizer.EnterUpgradeMode();
        }

        public void SendUpgradePacket(ushort pageNumber, byte[] packet)
        {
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

        public int GetTimeToResponseAfterRestartInSeconds()
        {
            // Both restart timeouts are read from TDR43XCommunicationTimeouts, so they are changed
            // there and not here.
            return TDR43XCommunicationTimeouts.GetTimeToResponseAfterRestartInSeconds;;
        }

        public int GetTimeToWaitOnRestartAfterUpdateInSeconds()
        { return TDR43XCommunicationTimeouts.GetTimeToWaitOnRestartAfterUpdateInSeconds; }

        public ushort GetUpgradePacketLength()
        {
            return TDR43XConsts.GetUpgradePacketLength;
        }

        public byte[] UpgradeFilePreparation(byte[] fileByte, out int frameLength)
        {
            // Parsing is delegated to TDR43XUpgradeFilePreparation.ParseHexFrames with two fixed
            // flags. frameLength is assigned by that parser through the out argument.
            return TDR43XUpgradeFilePreparation.ParseHexFrames(fileByte, out frameLength, true, false);
        }

        /// <summary>
        /// Phase, offset, averaging, start, stop, pulse and front-end settings are each pushed by a
        /// separate realizer call. This class neither stores nor checks the values.
        /// </summary>
        public void SetNewPhase(ushort value)
        {
            Realizer.SetNewPhase(value);
        }

        public void SetNewOffset(ushort value)
        {
            Realizer.SetNewOffset(value);
        }

        public void SetNewAvg(byte value)
        {
            Realizer.SetNewAvg(value);
        }
        public void MakeMeasure()
        {
            Realizer.MakeMeasure();
        }

        public void SetStart(uint value)
        {
            Realizer.SetStart(value);
        }

        public void SetStop(uint value)
        {
            Realizer.SetStop(value);
        }

        /// <summary>
        /// dataLenghtToRead is passed unchanged, and the rows come back exactly as the realizer
        /// returns them.
        /// </summary>
        public List<object[]> MakeGo(uint dataLenghtToRead)
        {
            return Realizer.MakeGo(dataLenghtToRead);
        }

        public void SpeedTest()
        {
            Realizer.SpeedTest();
        }

        public void NewDcOffset(ushort value)
        {
            Realizer.NewDcOffset(value);
        }

        public void NewPulseWidth(ushort value)
        {
            Realizer.NewPulseWidth(value);
        }

        public void NewImpedance(byte value)
        {
            Realizer.NewImpedance(value);
        }

        public void SetDivider(byte mode)
        {
            Realizer.SetDivider(mode);
        }

        public void SetSuppression(byte level)
        {
            Realizer.SetSuppression(level);
        }

        public void SetPreamp(byte level)
        {
            Realizer.SetPreamp(level);
        }

        public void SetBand(byte band)
        {
            Realizer.SetBand(band);
        }

        public void SetPulseAmp(float voltage)
        {
            Realizer.SetPulseAmp(voltage);
        }

        public void SetMaster(byte isMaster)
        {
            Realizer.SetMaster(isMaster);
        }

        public void SetSync(byte isReady)
        {
            Realizer.SetSync(isReady);
        }

        public List<object[]> GetArrayMeasurements(IdVarEnum idVarType, ushort arrayLength, ushort arrayBufferSize, byte columnCount)
        {
            return Realizer.GetArrayMeasurmentsContainer(idVarType, arrayLength, arrayBufferSize, columnCount);
        }

        public double CalculateDistanceFromNs(double timeNanoseconds, double vopValuePercentage)
        {
            // The matching method on TDR43XMeasBoardSerialController rejects a negative time and a
            // VOP outside (0, 100]. It then returns VOP fraction × 299792458 m/s × time in seconds
            // × 0.5, rounded to two decimals. For example, 10 ns at 66 % gives 0.66 × 299792458 ×
            // 1e-8 × 0.5 ≈ 0.989, returned as 0.99 m.
            return Realizer.CalculateDistanceFromNs(timeNanoseconds, vopValuePercentage);
        }
    }
