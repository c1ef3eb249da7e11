/*
 * Drives an ElvaLix meter over a serial port: it configures the line, identifies the device from a
 * fixed-position name string, and reads measurements through the typed communication object.
 * ConfigureSerialPortInitialParameters must run first so the port settings are applied.
 * Measurement reads go through GetMeasurmentsContainer, which keeps the last reported running time
 * in a field and raises DeviceModulResetException when that time goes backwards. The serial-number
 * and calibration-mode calls reuse that read, so they can also raise the reset exception.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public abstract class ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : ElvaLixSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : ElvaLixFrameBuilder, new()
    {
        /// <summary>
        /// Starts at 0 so the first read can never look like a reset, since a uint is never below
        /// 0; if it ever holds null, the lifted comparisons are false and the check is skipped.
        /// </summary>
        private uint? _lastReadTimeOfMeterWorking = 0;
        private const uint TimeOfInsensitivityDeviceModulResetMs = 5000;
        public virtual List<string> MeterDeviceNames => ["MIC2511", "MIC25xx"];
        public virtual uint ReadTotalTimeout => 150;

        /// <summary>
        /// Returns false only when importing the current port properties fails; a failure to apply
        /// the new settings throws instead.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            var dcv = SerialPort.DeviceControlBlock;
            var cto = SerialPort.Timeouts;
            var dlc = SerialPort.Delays;

            // Line format 115200 baud, 8 data bits, even parity, one stop bit, with every hardware
            // and software flow control turned off.
            dcv.BaudRate = Baudrate.Bauds115200;
            dcv.Parity = Parity.EvenParity;
            dcv.StopBits = StopBits.ONESTOPBIT;
            dcv.ByteSize = 8;
            dcv.EofCharacter = 200;

            dcv.RtsControl = RtsControl.Disabled;
            dcv.DtrControl = DtrControl.Disabled;
            dcv.OutXCtsFlow = false;
            dcv.OutXDsrFlow = false;
            dcv.InX = false;
            dcv.OutX = false;

            // Read timeout = ReadTotalTimeout + 1 ms per requested byte (150 + 10 = 160 ms for ten
            // bytes by default); write timeout = 500 + 2 ms per byte.
            cto.ReadIntervalTimeout = 0;
            cto.ReadTotalTimeoutConstant = ReadTotalTimeout;
            cto.ReadTotalTimeoutMultiplier = 1;
            cto.WriteTotalTimeoutConstant = 500;
            cto.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(dcv);
            SerialPort.SetTimeouts(cto, dlc);
            // Clears both buffers and aborts pending operations before the new settings are
            // committed.
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return true;
        }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var discoveryResult = new DeviceDiscoveryResult();
            try
            {
                var deviceName = ((EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
                // Fixed positions: chars 0 to 5 are the serial number, char 6 and chars 7 to 8
                // form the version, chars 10 to 16 are the name. With "1234561020MIC2511", the
                // result is SN "123456", version "1.02", name "MIC2511". Strings shorter than 17
                // chars throw and end up as OperationResult false.
                discoveryResult.DeviceName = deviceName.Substring(10, 7).TrimEnd(' ');
                discoveryResult.SerialNumber = deviceName.Substring(0, 6);
                discoveryResult.SoftwareVersion = $"{deviceName[6]}.{deviceName.Substring(7, 2)}";
                discoveryResult.OperationResult = true;
            }
            catch (Exception e)
            {
                discoveryResult.OperationResult = false;
                discoveryResult.ErrorMessage = e.Message;
            }
            return discoveryResult;
        }
        public override ControllerTestResult TestOpenedController()
        {
            var controllerTestResult = new ControllerTestResult();
            try
            {
                var deviceName = ((EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
                var deviceNameString = deviceName.Substring(10, 7).ToUpper();
                // Plain substring test after removing hyphens and upper-casing, so "MIC25xx"
                // matches only the literal text "MIC25XX", not a pattern.
                if (MeterDeviceNames.Where(device => deviceNameString.Replace("-","").Contains(device.Replace("-", "").ToUpper())).Count() == 0)
                {
                    throw new AnswerIncorrectException((Device)Device);
                }
                controllerTestResult.TestResult = true;
                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceNameString}";
            }
            catch (Exception e)
            {
                controllerTestResult.TestMessage = e.Message;
                controllerTestResult.TestResult = false;
            }
            // Records the port against the device name whether the test passed or failed, passing
            // the result along.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);
            return controllerTestResult;
        }
        public virtual MeasurementsContainer GetMeasurmentsContainer()
        {
            MeasurementsContainer measurement = SerialCommunication.GetMeasurements();
            // A drop in running time from 1000 to 200 stores 200 and throws; a following read of
            // 250 then passes, so each drop raises the exception once.
            if (measurement.TimeOfMeterWorking != null && _lastReadTimeOfMeterWorking < 4294962295)
            {
                if (measurement.TimeOfMeterWorking < _lastReadTimeOfMeterWorking)
                {
                    _lastReadTimeOfMeterWorking = measurement.TimeOfMeterWorking;
                    throw new DeviceModulResetException(Device);
                }

            }
            _lastReadTimeOfMeterWorking = measurement.TimeOfMeterWorking;
            return measurement;
        }
        public virtual void SetEvent(EventContainer eventContainer) => SerialCommunication.SetEvent(eventContainer);
        public virtual List<object[]> GetArrayMeasurmentsContainer(IdVarEnum idVarType, UInt16 arrayLength, UInt16 arrayBufferSize, byte columnCount) => SerialCommunication.GetArrayMeasurements(idVarType, arrayLength, arrayBufferSize, columnCount);
        public virtual List<object[]> GetExtendedArrayMeasurements(IdVarEnum idVarType, uint arrayLength, uint arrayBufferSize, uint columnCount) => SerialCommunication.GetExtendedArrayMeasurements(idVarType, arrayLength, arrayBufferSize, columnCount);
        public virtual string GetRowDescription(uint rowNumber) => SerialCommunication.GetRowDescription(rowNumber);
        public virtual string GetColumnHeader(uint columnNumber) => SerialCommunication.GetColumnHeader(columnNumber);
        public override string ObtainSerialNumber()
        {
            // Reads measurements after the base call and runs them through IsErrors, so a reset or
            // measurement error surfaces here too.
            var sn = base.ObtainSerialNumber();
            SerialCommunication.IsErrors(GetMeasurmentsContainer());
            return sn;
        }
        public override void SetSerialNumber(string serialNumber)
        {
            base.SetSerialNumber(serialNumber);
            SerialCommunication.IsErrors(GetMeasurmentsContainer());
        }
        /// <summary>
        /// True only when the UINT8 state entry of a fresh measurement read equals 1.
        /// </summary>
        public bool CheckCalibrationMode() => (byte)GetMeasurmentsContainer().ContainerResults[IdValueEnum.ID_VALUE_UINT8_STATE] == 1;
    }
}
