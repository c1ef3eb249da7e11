/*
 * Drives MIC2501-family devices over a serial port. It configures the port, exposes one public
 * method per device request, and forwards each call to the SerialCommunication object, which
 * builds frames with TFrameBuilder and exchanges them. Most requests are forwarded directly;
 * GetMeasure and SetSubState instead run their exchange inside BackgroundProcedureController.Run
 * under an operation caption. The supply-voltage limit behind MaximalSupplyVoltage is the only
 * mutable field: it starts at 14 and SetCalibrationModeMicRs raises it to 25. TestOpenedController
 * checks the name the device reports and records the outcome on the port.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;
using System;
using System.Globalization;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501
{
    /// <summary>
    /// Low level communication controller for MIC2501. Handles all serial communication.
    /// </summary>
    public abstract class MIC2501SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MIC2501SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC2501FrameBuilder, new()
    {
        #region [Fields]
        /// <summary>
        /// Backing value for MaximalSupplyVoltage. Only SetCalibrationModeMicRs changes it, setting
        /// it to 25.0 once that request returns without throwing. Nothing in this class lowers it
        /// again, so the higher limit stays for the rest of the instance's life.
        /// </summary>
        private double _maximalSupplyVoltage = 14;
        #endregion [Fields]

        #region [Properites]
        /// <summary>
        /// The coefficient A for battery.
        /// </summary>
        public override string CoeffABattery => "A_BAT";

        /// <summary>
        /// The coefficient B for battery.
        /// </summary>
        public override string CoeffBBattery => "B_BAT";

        /// <summary>
        /// Надпись, обозначающая минимальное напряжение для работы устройства.
        /// </summary>
        public override double MinimalSupplyVoltage => 9.5;

        /// <summary>
        /// Надпись, обозначающая пороговый уровень напряжения батареи.
        /// </summary>
        public override double WarningSupplyVoltage => 10.5;

        /// <summary>
        /// Надпись, обозначающая максимально допустимое напряжение батареи.
        /// </summary>
        public override double MaximalSupplyVoltage => _maximalSupplyVoltage;
        #endregion [Properites]

        #region [Methods]

        /// <summary>
        /// Reads the port's current settings, overrides the framing, flow control, timeouts and
        /// write delay, and writes them back. It returns false, having set nothing, when the import
        /// fails. It throws InvalidPortSettingsException when the final commit fails, so callers
        /// must handle both outcomes.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
            CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;
            CommunicationDelays communicationDelays = SerialPort.Delays;

            // 115200 baud, odd parity, 8 data bits and one stop bit; the device must use the same
            // framing for any exchange to succeed.
            deviceControlBlock.BaudRate = Baudrate.Bauds115200;
            deviceControlBlock.Parity = Parity.OddParity;
            deviceControlBlock.StopBits = StopBits.One;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;
            deviceControlBlock.RtsControl = RtsControl.Toggle;
            deviceControlBlock.DtrControl = DtrControl.Disable;
            deviceControlBlock.OutXCtsFlow = false;
            deviceControlBlock.OutXDsrFlow = false;
            deviceControlBlock.InX = false;
            deviceControlBlock.OutX = false;
            // These fields mirror the Win32 COMMTIMEOUTS rules. Under those rules a read may take
            // up to the constant plus the multiplier times the byte count, so a 27-byte reply is
            // allowed 5000 + 27 × 1 = 5027 ms. A zero interval timeout turns off the check on gaps
            // between bytes.
            communicationTimeouts.ReadIntervalTimeout = 00;
            communicationTimeouts.ReadTotalTimeoutConstant = 5000;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 1;
            communicationTimeouts.WriteTotalTimeoutConstant = 10;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 1;
            // Adds a 150 ms pause before each write. The MIC2510 controller leaves this delay as
            // it was imported.
            communicationDelays.DelayMsBeforeSerialPortWrite = 150;

            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);
            // The purge runs after the new settings are applied and before the commit, so bytes
            // left over from earlier traffic are dropped before the first request.
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// These wrappers forward directly, without BackgroundProcedureController, so any exception
        /// from the exchange reaches the caller unchanged.
        /// </summary>
        public void MeasureVerifyCalibration(byte channel, out float measureValueAverage, out float measureValueRMS)
        {
            SerialCommunication.MeasureVerifyCalibration(channel, out measureValueAverage, out measureValueRMS);
        }

        public void SetLedState(byte stateLed, bool stateBacklight)
        {
            SerialCommunication.SetLedState(stateLed, stateBacklight);
        }

        public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
        {
            SerialCommunication.HVSetVoltageCurrentCalibration(HV_Voltage);
        }

        public void SetVoltageVoltgeHv(ushort dacValue)
        {
            SerialCommunication.SetVoltageVoltgeHv(dacValue);
        }

        public void SetVoltageVoltgeLv(ushort dacValue)
        {
            SerialCommunication.SetVoltageVoltgeLv(dacValue);
        }

        public void SwitchHVOff()
        {
            SerialCommunication.SwitchHVOff();
        }

        public void SwitchCurrentSourceRCONTOff()
        {
            SerialCommunication.SwitchCurrentSourceRCONTOff();
        }

        public void SwitchCurrentSourceRCONT()
        {
            SerialCommunication.SwitchCurrentSourceRCONT();
        }

        public void VoltageNoScaleMeasure(byte channel, out float value)
        {
            value = float.NaN;
            SerialCommunication.VoltageNoScaleMeasure(channel, out value);
        }

        public void CheckMeasure(byte channel, out float value)
        {
            value = float.NaN;
            SerialCommunication.CheckMeasure(channel, out value);
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }
        public MeasureResultContainer GetMeasure()
        {
            // The delegate captures result and fills it in place while returning null. The data
            // therefore reaches the caller through this variable, not through Run's return value.
            MeasureResultContainer result = new();

            {
                BackgroundProcedureController.Run(delegate
                {
                    MemoryStream mstream = new();
                    BinaryReader reader = new(mstream);
                    BinaryWriter writer = new(mstream);

                    // Copies the raw reply buffer into the stream so that BinaryReader can decode
                    // it from position 0.
                    writer.Write(SerialCommunication.GetMeasure());

                    mstream.Position = 0;
                    // Reads the record in wire order: one type byte, two 16-bit flag words, then
                    // five floats (URms, UAvg, IRms, IAvg, Resistance), 25 bytes in all and all
                    // little-endian as BinaryReader reads them. A shorter buffer makes a read
                    // throw EndOfStreamException, and any bytes past 25 are ignored. Reordering
                    // any two reads shifts every later field.
                    result.MeasureType = (MeasureTypeEnum)reader.ReadByte();
                    result.Flags = reader.ReadUInt16();
                    result.Flags2 = reader.ReadUInt16();
                    result.URms = reader.ReadSingle();
                    result.UAvg = reader.ReadSingle();
                    result.IRms = reader.ReadSingle();
                    result.IAvg = reader.ReadSingle();
                    result.Resistance = reader.ReadSingle();

                    return null;
                }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            }

            return result;
        }

        public void SetSubState(MeasureTypeEnum measureType, ushort voltageNominal)
        {

            BackgroundProcedureController.Run(delegate
            {
                // The check runs inside the delegate before the frame is built, so a value above
                // 5000 throws ArgumentOutOfRangeException and nothing is sent. For a ushort only
                // the upper bound can fail, so the accepted range is 0 through 5000.
                if (voltageNominal < 0 || voltageNominal > 5000)
                {
                    throw new ArgumentOutOfRangeException();
                }

                SerialCommunication.SetSubState(measureType, voltageNominal);

                return null;
            }, Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

        }
        /// <summary>
        /// Reads channel 48 and returns the value unscaled, unlike the MIC2510 controller, which
        /// reads channel 50 and divides by 100.
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            VoltageNoScaleMeasure(48, out float value);
            return value;
        }

        /// <summary>
        /// The limit is raised only after the request returns. A failed exchange throws first and
        /// leaves MaximalSupplyVoltage at its previous value.
        /// </summary>
        public void SetCalibrationModeMicRs()
        {
            SerialCommunication.SetCalibrationModeMicRs();
            _maximalSupplyVoltage = 25.0;
        }

        /// <summary>
        /// Simple procedure that checks if communication with device is possible.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            // TestResult is set to true only when a name matches, and set to false explicitly only
            // when an exception is caught; otherwise it keeps ControllerTestResult's default.
            var result = new ControllerTestResult();
            try
            {
                var devName = SerialCommunication.ObtainDeviceName();

                if (devName.Length > 0)
                {
                    string temp = devName;

                    // Hyphens are removed before matching, so a reported "MIC-2501" matches
                    // "MIC2501". Contains is an ordinal, case-sensitive substring test, so extra
                    // text around the identifier is still accepted.
                    temp = temp.Replace("-", string.Empty);

                    if (temp.Contains("MIC2501") || temp.Contains("TM2501") ||
                       temp.Contains("MIC5001") || temp.Contains("TM5001") ||
                       temp.Contains("MICRS3") || temp.Contains("MICRS2"))
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, devName);
                        result.TestResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // Runs on both the success and the exception path, so the port's busy record is
            // updated with this device's name and the test outcome either way.
            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, result.TestResult);
            return result;
        }
        #endregion [Methods]
    }
}
