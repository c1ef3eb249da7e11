/*
 * Drives the board over the serial link, with most methods forwarding one call to
 * SerialCommunication. SetEvent, GetMeasurmentsContainer, CheckBootloaderMode and GetSetup go
 * through VirtualModuleExecutor, which chooses between the serial link and a private simulated
 * container based on VirtualModule. The Fake and WriteErrorsToFakeDevice methods write into that
 * simulated container whatever the mode, so test values can be staged before virtual mode is
 * switched on. ObtainDeviceDiscoveryParameters parses the identification string by fixed character
 * positions.
 */
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Communication;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    /// <summary>
    /// The generic constraints tie the port communication type to the frame builder type it builds
    /// frames with. IVirtualableModule is met by the VirtualModule property.
    /// </summary>
    public abstract class FT01FlashTestBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IVirtualableModule
            where TSerialPortCommunication : FT01FlashTestBoardSerialPortCommunication<TFrameBuilder>, new()
            where TFrameBuilder : FT01FlashTestBoardFrameBuilder, new()
    {
        /// <summary>
        /// A new list is created on each access.
        /// </summary>
        public List<string> MeterHwTypes
        {
            get
            {
                // Callers can change the returned list without affecting what later reads return.
                return ["2321"];
            }
        }

        /// <summary>
        /// ToList builds a new list, so changing the result leaves FT01Consts.FTMeterDeviceNames
        /// untouched.
        /// </summary>
        public override List<string> MeterDeviceNames => FT01Consts.FTMeterDeviceNames.ToList();

        /// <summary>
        /// Battery coefficients do not apply here, so reading either property always throws.
        /// </summary>
        public override string CoeffABattery => throw new NotSupportedException();

        public override string CoeffBBattery => throw new NotSupportedException();

        /// <summary>
        /// Only the four methods routed through VirtualModuleExecutor look at this flag. Relay,
        /// state, upgrade, calibration-date and measurement calls use the serial link even when it
        /// is true.
        /// </summary>
        public bool VirtualModule { get; set; }

        /// <summary>
        /// Sends the event to the board, or to the simulated container when VirtualModule is set.
        /// </summary>
        public override void SetEvent(EventContainer eventContainer)
        {
            this.VirtualModuleExecutor(

                () =>
                {
                    SerialCommunication.SetEvent(eventContainer);
                },

                () => 
                {
                    _virtualMeasurementContainer.SetEvent(eventContainer);
                }

            );
        }

        public override MeasurementsContainer GetMeasurmentsContainer()
        {
            // The virtual container's measurements are built eagerly as an argument, so they are
            // computed even when the real device is used.
            return this.VirtualModuleExecutor(

                () => { return base.GetMeasurmentsContainer(); },

               _virtualMeasurementContainer.GetMeasurementContainer()

            );
        }

        public override double GetSupplyVoltageBit()
        {
            throw new NotSupportedException();
        }

        public void SetRelay(RelayId relayId, bool state)
        {
            // This and the other relay and state calls below have no virtual branch. In virtual
            // mode they still need a working port.
            SerialCommunication.SetRelay(relayId, state);
        }

        /// <summary>
        /// Sends the predefined event that resets all adjustments.
        /// </summary>
        public void ClearAll()
        {
            // This sends directly through SerialCommunication rather than through SetEvent, so it
            // reaches the device even when VirtualModule is set.
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetResetAll());
        }

        public bool CheckRelay(RelayId relayId)
        {
            return SerialCommunication.CheckRelay(relayId);
        }

        public void SetState(StateId stateId, bool state)
        {
            SerialCommunication.SetState(stateId, state);
        }

        public bool CheckState(StateId stateId)
        {
            return SerialCommunication.CheckState(stateId);
        }

        public string ObtainDeviceType()
        {
            return SerialCommunication.ObtainDeviceType();
        }

        /// <summary>
        /// Metoda sprawdza, czy urządzenie znajduje się w trybie Bootloadera.
        /// </summary>
        /// <returns>Prawda, jeżeli urządzenie jest w trybie bootloader.</returns>
        public bool CheckBootloaderMode()
        {
            // In virtual mode this reports false without querying the device.
            return this.VirtualModuleExecutor(() => { return PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName()); }, false);
        }

        /// <summary>
        /// Upgrade steps are passed straight through. Any required order of erase, pages, then CRC
        /// is left to the caller.
        /// </summary>
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void SetDacGeneralPurpose(ushort dacValue)
        {
            // As with ClearAll, these adjustment events bypass the virtual branch of SetEvent.
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacGeneralPurpose(dacValue));
        }

        public void GeneratorRampOn()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRxOn());
        }

        public void ResetAllGenerators()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorOff());
        }

        /// <summary>
        /// The calibration-date getters and setters act only on the device. The simulated container
        /// is not consulted.
        /// </summary>
        public CalibrationDateContainer GetCalibrationDateTime()
        {
            return SerialCommunication.GetCalibrationTime();
        }

        public DateTime GetLastCalibrationDateTime()
        {
            return SerialCommunication.GetLastCalibrationTime();
        }

        public void SetLastCalibrationDateTime(DateTime lastCalibrationTime)
        {
            SerialCommunication.SetLastCalibrationTime(lastCalibrationTime);
        }

        public DateTime GetNextCalibrationDateTime()
        {
            return SerialCommunication.GetNextCalibrationTime();
        }

        public void SetNextCalibrationDateTime(DateTime nextCalibrationTime)
        {
            SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);
        }

        public SetupContainerBase GetSetup()
        {
            // The virtual setup argument is likewise evaluated before the mode is checked.
            return this.VirtualModuleExecutor(() => { return SerialCommunication.GetSetup(); }, _virtualMeasurementContainer.GetSetup());
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        public void ResetAllSetup()
        {
            SerialCommunication.ResetAllSetup();
        }

        public void ResetSetupSettings()
        {
            SerialCommunication.ResetSetupSettings();
        }

        public void ClearMemory()
        {
            SerialCommunication.ClearMemory();
        }

        /// <summary>
        /// Created once with the controller and kept across VirtualModule changes, so staged fake
        /// values remain until they are overwritten.
        /// </summary>
        private readonly FT01FlashTestBoardVirtualMeasurementContainer _virtualMeasurementContainer = new FT01FlashTestBoardVirtualMeasurementContainer();

        /// <summary>
        /// Reads from and writes to the simulated container only, whatever VirtualModule is set to.
        /// </summary>
        public float FakeMeasurementRead(int measurementType)
        {
            return _virtualMeasurementContainer.FakeMeasurementRead(measurementType);
        }

        public void FakeMeasurementWrite(int measurementType, float measValue)
        {
            _virtualMeasurementContainer.FakeMeasurementWrite(measurementType, measValue);
        }

        /// <summary>
        /// Loads the error and status words into the simulated container, where later simulated
        /// reads can return them.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings)
        {
            _virtualMeasurementContainer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings);
        }

        /// <summary>
        /// Parses fixed positions in the device name string: serial number 0..5, version digits
        /// 6..8, tag byte 9, name 10..16, hardware 17..20. A shorter string throws, and the
        /// exception is returned as a failed result instead of being rethrown.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            try
            {
                var deviceName = SerialCommunication.ObtainDeviceName();

                // Characters 10–16 are read and trailing spaces are removed, e.g. "ABC    " gives
                // "ABC". Leading spaces are kept.
                result.DeviceName = deviceName.Substring(10, 7).TrimEnd(' ');
                // In bootloader mode the serial number is replaced by ElvaLixConsts.Update.
                result.SerialNumber = PAT86Upgrade.CheckBootloaderMode(deviceName) ? ElvaLixConsts.Update : deviceName.Substring(0, 6);
                // The first digit comes from character 6 and the rest from characters 7–8, so '1'
                // followed by "05" gives "1.05".
                result.SoftwareVersion = $"{deviceName[6]}.{deviceName.Substring(7, 2)}";
                // The char is cast to byte, so only its low 8 bits reach the helper.
                result.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)deviceName[9]);
                // Reading characters 17–20 needs a string of at least 21 characters. A shorter
                // reply reaches the catch below with the fields already set left in place.
                result.HardwareVersion = deviceName.Substring(17, 4);

                result.OperationResult = true;

            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// The range measurements and the frequency and angle check are passed straight to the
        /// serial link, with no simulated branch.
        /// </summary>
        public RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
        {
            return SerialCommunication.MeasureNoScaleRmsAvg(range);
        }

        public RmsAvgResult CheckMeasureRmsAvg(Ranges range)
        {
            return SerialCommunication.CheckMeasureRmsAvg(range);
        }

        public (float Frequency, float Angle) CheckMeasureFreqAndAngle()
        {
            return SerialCommunication.CheckMeasureFreqAndAngle();
        }
    }
}
