/*
 * Exposes the MPI-516 meter by passing nearly every call straight to the controller's measurement
 * board (Realizer.MB); GetAdapters alone goes to the controller itself. The controller is an
 * MPI516SerialController. Its base creates the measurement board and the charger board and gives
 * both its own serial port, so every call here goes over that one port. Parameters typed as object
 * are unboxed to the board's enums here and reboxed, so a wrongly typed argument throws before the
 * board is reached.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using ControlledDevice = Telbetor.Devices.ControlledDevice;
using ControllerTestResult = Telbetor.Devices.ControllerTestResult;
using DeviceController = Telbetor.Devices.DeviceController;
using DeviceDiscoveryResult = Telbetor.Devices.DeviceDiscoveryResult;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.RelayId;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums.StateId;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MPI516
{
    /// <summary>
    /// Паттерн MPI-516
    /// </summary>
    [ComponentDataStoragePlace("MPI516")]
    public class MPI516 : MPI51XPattern<MPI516SerialController>,
        Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces.IMpi,
        IStatus, ISetup, IAdapters, IResetAllSetup, Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ICalibrationDate, Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces.INextCalibrationDate, IResetSetupSettings, Telbetor.Devices.Products.Communication.ISerialNumber, Telbetor.Devices.Products.Communication.ISetMacAddress, IResetDiagnosticTimers,
        IControllerTestability, IDiscoverableDeviceController, IAccess, IUpdateProcess, IFakeStatus
    {
        /// <summary>
        /// Replaces the family name that MPI51XPattern returns with the MPI-516 resource string.
        /// </summary>
        public override string Name => Resources.MPI516;
        public override System.Drawing.Image SchemaImage => ((Device)Realizer.MB).SchemaImage;

        public DateTime GetLastCalibrationDateTime() => Realizer.MB.GetLastCalibrationDateTime();

        public CalibrationDateContainer GetCalibrationTime() => Realizer.MB.GetCalibrationTime();

        /// <summary>
        /// The next calibration date is written to the measurement board, and
        /// GetNextCalibrationDateTime reads it back from the same board.
        /// </summary>
        public void SetNextCalibrationDateTime(DateTime nextCalibrationDate) => Realizer.MB.SetNextCalibrationDateTime(nextCalibrationDate);

        public DateTime GetNextCalibrationDateTime() => Realizer.MB.GetNextCalibrationDateTime();



        /// <summary>
        /// The argument must box a byte: a boxed int such as 2 throws InvalidCastException at the
        /// unboxing, while (byte)2 reaches the board as RisoVoltage value 2.
        /// </summary>
        public void SetRisoGenerator(object voltage) => Realizer.MB.SetRisoGenerator((object)(RisoVoltage)(byte)voltage);

        public void SetRxGenerator() => Realizer.MB.SetRxGenerator();

        public void SetRContGenerator() => Realizer.MB.SetRContGenerator();

        /// <summary>
        /// A boxed value that is not ReGeneratorSettings throws InvalidCastException here.
        /// </summary>
        public void SetReGenerator(object generatorSettings) => Realizer.MB.SetReGenerator((object)(ReGeneratorSettings)generatorSettings);

        /// <summary>
        /// The current passes unchanged; only rcdShape is converted to RcdShape.
        /// </summary>
        public void SetRcdGenerator(float current, object rcdShape) => Realizer.MB.SetRcdGenerator(current, (object)(RcdShape)rcdShape);

        public void SetLoopBigForNextCalibrationMeasure() => Realizer.MB.SetLoopBigForNextCalibrationMeasure();

        public void SetDacGenerator(ushort dacValue) => Realizer.MB.SetDacGenerator(dacValue);

        public void ResetAllGenerators() => Realizer.MB.ResetAllGenerators();

        /// <summary>
        /// RelayId is the measurement board's enum through the using alias, so values must be of
        /// that enum.
        /// </summary>
        public void SetRelay(object relayId, bool state) => Realizer.MB.SetRelay((object)(RelayId)relayId, state);

        public bool CheckRelay(object relayId) => Realizer.MB.CheckRelay((object)(RelayId)relayId);

        public void SetState(object stateId, bool state) => Realizer.MB.SetState((object)(StateId)stateId, state);

        public bool CheckState(object stateId) => Realizer.MB.CheckState((object)(StateId)stateId);

        public void ClearAll() => Realizer.MB.ClearAll();

        public float RcdReCalibration(object rcdReRange) => Realizer.MB.RcdReCalibration((object)(RcdReRange)rcdReRange);

        public float RcdReScale(object rcdReRange) => Realizer.MB.RcdReScale((object)(RcdReRange)rcdReRange);

        /// <summary>
        /// Ranges comes from the using alias and is the measurement board's enum, not a same-named
        /// type from the other imported namespaces.
        /// </summary>
        public RmsAvgResult CheckMeasureRmsAvg(object range) => Realizer.MB.CheckMeasureRmsAvg((object)(Ranges)range);

        public RmsAvgResult MeasureNoScaleRmsAvg(object range) => Realizer.MB.MeasureNoScaleRmsAvg((object)(Ranges)range);

        public void ClearMemory() => Realizer.MB.ClearMemory();

        public string ObtainSerialNumber() => Realizer.MB.ObtainSerialNumber();

        /// <summary>
        /// This is an explicit IMpi implementation, so it can be called only through an IMpi
        /// reference. Each call runs a background discovery on the board and keeps just the device
        /// name.
        /// </summary>
        string Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces.IMpi.GetDeviceName() => Realizer.MB.ObtainDeviceDiscoveryParametersInBackground().DeviceName;

        public string GetAddressMac(MacAddressInterfaceEnum typeInterface) => Realizer.MB.GetAddressMac(typeInterface);

        /// <summary>
        /// SetAddressMac and SetMacAddress below are separate board methods for the same kind of
        /// data, and both go to the measurement board.
        /// </summary>
        public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress) => Realizer.MB.SetAddressMac(typeInterface, macAddress);

        public IntMeasureResults GetIntResults() => Realizer.MB.GetIntResults();

        public object GetDefaultCoeffsEvent(string deviceName) => Realizer.MB.GetDefaultCoeffsEvent(deviceName);

        public void ResetAllSetup() => Realizer.MB.ResetAllSetup();

        public void SetLastCalibrationDateTime(DateTime lastCalibrationDate) => Realizer.MB.SetLastCalibrationDateTime(lastCalibrationDate);


        public void SetSerialNumber(string serialNumber) => Realizer.MB.SetSerialNumber(serialNumber);

        public string GetSerialNumber() => Realizer.MB.GetSerialNumber();

        public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress) => Realizer.MB.SetMacAddress(interfaceType, macAddress);


        public void SetMeterType() => Realizer.MB.SetMeterType();

        public void SetCloseTransmitionUi() => Realizer.MB.SetCloseTransmitionUi();

        public void ResetDiagnosticTimers() => Realizer.MB.ResetDiagnosticTimers();

        /// <summary>
        /// The adapter states come from the controller, which reads them from its status object
        /// built over both boards.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters() => Realizer.GetAdapters();

        /// <summary>
        /// The voltage is passed on as given, with no cast, so converting it is left to the
        /// measurement board.
        /// </summary>
        public void SetsSpdGenerator(object voltage) => Realizer.MB.SetsSpdGenerator(voltage);
    }
}
