/*
 * Exposes a PAT805 meter through the device interfaces the class lists, by forwarding every call
 * to Realizer and returning its result unchanged. The controller type is fixed to
 * PAT805SerialPortCommunication with PAT805FrameBuilder. CalibratedValue arguments are narrowed to
 * byte before they are sent. Neither mode check has a command of its own: both rest on the device
 * discovery result.
 */
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums;

namespace Telbetor.Devices.Products.Major.PAT.PAT805
{
    /// <summary>
    /// PAT805 param analizator
    /// </summary>
    public abstract class PAT805Pattern<TSerialController> :
        EepromProductPattern<TSerialController, PAT805SerialPortCommunication<PAT805FrameBuilder>, PAT805FrameBuilder>,
        ISetRtc, IConfigurationOperations, IMeasure, IRelay, IHV, IObtainPCBVersion, IPat805Calibration,
        IMemoryDeviceParameter, IDiscoverableDeviceController, ISerialNumber, IUpdateCRC
        where TSerialController : PAT805PatternSerialController, new()
    {
        /// <inheritdoc />
        public void SetRtc(int year, byte month, byte day, byte hour, byte minute, byte second)
        {
            // The year arrives as an int while the other fields are bytes; no range or encoding is
            // applied here, so any limits are whatever Realizer enforces.
            Realizer.SetRtc(year, month, day, hour, minute, second);
        }

        /// <inheritdoc />
        public byte[] ReadConfiguration(ushort page, ushort numberOfBytesToRead)
        {
            // Page and byte count are not checked here, and the returned array is the controller's
            // own.
            return Realizer.ReadConfiguration(page, numberOfBytesToRead);
        }

        /// <inheritdoc />
        public void WriteConfiguration(ushort page, ushort address, byte data)
        {
            Realizer.WriteConfiguration(page, address, data);
        }

        /// <inheritdoc />
        public void MeterConfiguration()
        {
            Realizer.MeterConfiguration();
        }

        /// <inheritdoc />
        public void SetDefaultConfiguration(byte[] defaultSettings)
        {
            Realizer.SetDefaultConfiguration(defaultSettings);
        }

        /// <inheritdoc />
        public void MemoryWritePage(ushort memoryPageAddress, byte[] memoryPageValue)
        {
            Realizer.MemoryWritePage(memoryPageAddress, memoryPageValue);
        }

        /// <inheritdoc />
        public void Measure(out float value, byte numberParameters, byte numberOfPeriods)
        {
            // The out value is assigned only by the controller; this method adds no default or
            // conversion.
            Realizer.Measure(out value, numberParameters, numberOfPeriods);
        }

        /// <inheritdoc />
        public void SetMeasureChannel(byte range, CalibratedValue calibratedValue)
        {
            // SetMeasureChannel, SetRelay and SetOff send the enum's numeric value as a raw byte,
            // so renumbering a CalibratedValue member changes what reaches the meter.
            Realizer.SetMeasureChannel(range, (byte) calibratedValue);
        }

        /// <inheritdoc />
        public void SetRelay(CalibratedValue calibratedValue)
        {
            Realizer.SetRelay((byte) calibratedValue);
        }

        /// <inheritdoc />
        public void SetOff(CalibratedValue calibratedValue)
        {
            Realizer.SetOff((byte) calibratedValue);
        }

        /// <inheritdoc />
        public void SetOffAllRelay()
        {
            Realizer.SetOffAllRelay();
        }

        /// <inheritdoc />
        public void SetHVGenerator(HVUISO voltage)
        {
            Realizer.SetHVGenerator(voltage);
        }

        /// <inheritdoc />
        public override void EnterCalibration()
        {
        }

        /// <inheritdoc />
        public override void EnterUserMode()
        {
        }

        /// <inheritdoc />
        public override bool CheckCalibrationMode()
        {
            // Calibration mode is read as the OperationResult of a discovery attempt, so any meter
            // that answers discovery counts as in calibration mode; EnterCalibration and
            // EnterUserMode do nothing, so no switch happens before this.
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <inheritdoc />
        public override bool CheckCheckingMode()
        {
            // Gives exactly the calibration answer, at the cost of one more discovery round per
            // call.
            return CheckCalibrationMode();
        }

        /// <inheritdoc />
        public byte GetVersionPCB()
        {
            // GetVersionPCB maps to the controller's ObtainVersionPCB, and the byte comes back
            // unchanged.
            return Realizer.ObtainVersionPCB();
        }
    }
}
