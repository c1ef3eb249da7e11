/*
 * Exposes the MPI-515 as a device controller by forwarding almost every call to Realizer.MB, with
 * no state of its own. Calibration dates, serial number, MAC addresses, generators, relays and
 * states all live behind Realizer.MB. Methods take loosely typed object arguments and cast them to
 * the board's enums and settings types before forwarding, so generic callers must pass values of
 * exactly those types. GetAdapters is the one call that goes to Realizer itself.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MPI515
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Telbetor.ComponentModel;
    using Telbetor.Devices.Products.Communication;
    using Telbetor.Devices.Products.Communication.Eeprom.Families;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
    using Telbetor.Devices.Products.Major.Properties;
    using Telbetor.SF;
    using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.Ranges;
    using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.RelayId;
    using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.StateId;

    [ComponentDataStoragePlace("MPI515")]
    public class MPI515 : MPI51XPattern<MPI515SerialController>, IMpi, IStatus, ISetup, IAdapters, IResetAllSetup, ICalibrationDate, INextCalibrationDate, IResetSetupSettings, ISerialNumber, ISetMacAddress, IResetDiagnosticTimers, IFakeStatus, IControllerTestability, IDiscoverableDeviceController, IAccess, IUpdateProcess
    {
        #region Public Properties

        public override string Name { get => Resources.MPI515; }

        /// <summary>
        /// The image is read from Realizer.MB. That object must be a Device for the cast to
        /// succeed; otherwise reading the property throws InvalidCastException.
        /// </summary>
        public override Image SchemaImage { get => ((Device)Realizer.MB).SchemaImage; }

        #endregion

        #region Public Methods

        public DateTime GetLastCalibrationDateTime() => Realizer.MB.GetLastCalibrationDateTime();

        public CalibrationDateContainer GetCalibrationTime() => Realizer.MB.GetCalibrationTime();

        public void SetNextCalibrationDateTime(DateTime nextCalibrationDate) => Realizer.MB.SetNextCalibrationDateTime(nextCalibrationDate);

        public DateTime GetNextCalibrationDateTime() => Realizer.MB.GetNextCalibrationDateTime();

        /// <summary>
        /// The double cast first unboxes voltage as a byte. A boxed int, or any other non-byte
        /// value, throws InvalidCastException before it can become a RisoVoltage.
        /// </summary>
        public void SetRisoGenerator(object voltage) => Realizer.MB.SetRisoGenerator((RisoVoltage)(byte)voltage);

        public void SetRxGenerator() => Realizer.MB.SetRxGenerator();

        public void SetRContGenerator() => Realizer.MB.SetRContGenerator();

        /// <summary>
        /// A settings object of another type throws InvalidCastException here, before Realizer.MB
        /// is called.
        /// </summary>
        public void SetReGenerator(object generatorSettings) => Realizer.MB.SetReGenerator((ReGeneratorSettings)generatorSettings);

        public void SetRcdGenerator(float current, object rcdShape) => Realizer.MB.SetRcdGenerator(current, (RcdShape)rcdShape);

        public void SetLoopBigForNextCalibrationMeasure() => Realizer.MB.SetLoopBigForNextCalibrationMeasure();

        public void SetDacGenerator(ushort dacValue) => Realizer.MB.SetDacGenerator(dacValue);

        public void ResetAllGenerators() => Realizer.MB.ResetAllGenerators();

        /// <summary>
        /// The using alias resolves RelayId to the MeasBoard enum. A boxed value of an unrelated
        /// type throws InvalidCastException, and CheckRelay, SetState and CheckState follow the
        /// same rule with their enums.
        /// </summary>
        public void SetRelay(object relayId, bool state) => Realizer.MB.SetRelay((RelayId)relayId, state);

        public bool CheckRelay(object relayId) => Realizer.MB.CheckRelay((RelayId)relayId);

        public void SetState(object stateId, bool state) => Realizer.MB.SetState((StateId)stateId, state);

        public bool CheckState(object stateId) => Realizer.MB.CheckState((StateId)stateId);

        public void ClearAll() => Realizer.MB.ClearAll();

        /// <summary>
        /// Both RCD Re calls return the board's float for the given RcdReRange and add no scaling
        /// of their own.
        /// </summary>
        public float RcdReCalibration(object rcdReRange) => Realizer.MB.RcdReCalibration((RcdReRange)rcdReRange);

        public float RcdReScale(object rcdReRange) => Realizer.MB.RcdReScale((RcdReRange)rcdReRange);

        /// <summary>
        /// The using alias resolves Ranges to the MeasBoard enum. Both RMS/average calls return the
        /// board's RmsAvgResult unchanged.
        /// </summary>
        public RmsAvgResult CheckMeasureRmsAvg(object range) => Realizer.MB.CheckMeasureRmsAvg((Ranges)range);

        public RmsAvgResult MeasureNoScaleRmsAvg(object range) => Realizer.MB.MeasureNoScaleRmsAvg((Ranges)range);

        public void ClearMemory() => Realizer.MB.ClearMemory();

        public string ObtainSerialNumber() => Realizer.MB.ObtainSerialNumber();

        /// <summary>
        /// As an explicit IMpi implementation, this is reachable only through an IMpi reference.
        /// The name is read from the discovery parameters returned by
        /// ObtainDeviceDiscoveryParametersInBackground, not from ObtainSerialNumber.
        /// </summary>
        string IMpi.GetDeviceName() => Realizer.MB.ObtainDeviceDiscoveryParametersInBackground().DeviceName;

        /// <summary>
        /// GetAddressMac and SetAddressMac forward to board methods of the same names. They are
        /// separate from the SetMacAddress path further down.
        /// </summary>
        public string GetAddressMac(MacAddressInterfaceEnum typeInterface) => Realizer.MB.GetAddressMac(typeInterface);

        public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress) => Realizer.MB.SetAddressMac(typeInterface, macAddress);

        public IntMeasureResults GetIntResults() => Realizer.MB.GetIntResults();

        public object GetDefaultCoeffsEvent(string deviceName) => Realizer.MB.GetDefaultCoeffsEvent(deviceName);

        /// <summary>
        /// Сбросить установочные параметры.
        /// </summary>
        public void ResetAllSetup() => Realizer.MB.ResetAllSetup();

        /// <summary>
        /// Дата последней поверки.
        /// </summary>
        /// <param name="lastCalibrationDate">Дата поверки.</param>
        public void SetLastCalibrationDateTime(DateTime lastCalibrationDate) => Realizer.MB.SetLastCalibrationDateTime(lastCalibrationDate);

        public void SetSerialNumber(string serialNumber) => Realizer.MB.SetSerialNumber(serialNumber);

        public string GetSerialNumber() => Realizer.MB.GetSerialNumber();

        public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress) => Realizer.MB.SetMacAddress(interfaceType, macAddress);

        public void SetMeterType() => Realizer.MB.SetMeterType();

        public void SetCloseTransmitionUi() => Realizer.MB.SetCloseTransmitionUi();

        public void ResetDiagnosticTimers() => Realizer.MB.ResetDiagnosticTimers();

        /// <summary>
        /// Unlike SetRisoGenerator, this forwards voltage as an object with no cast, leaving any
        /// type check to Realizer.MB.
        /// </summary>
        public void SetsSpdGenerator(object voltage) => Realizer.MB.SetsSpdGenerator(voltage);

        /// <summary>
        /// This is the only member that queries Realizer directly rather than Realizer.MB. The
        /// result maps AdapterCode keys to AdapterStates values.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters() => Realizer.GetAdapters();

        #endregion

    }
}
