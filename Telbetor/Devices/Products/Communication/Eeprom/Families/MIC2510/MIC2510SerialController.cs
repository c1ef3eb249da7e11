/*
 * Drives MIC2510-family devices over a serial port. It sets fixed supply-voltage limits and
 * battery coefficient names, configures the port, and forwards each request straight to the
 * SerialCommunication object without any background wrapper. Unlike the MIC2501 controller it has
 * no mutable fields, so the limits cannot change at run time. It reports supply voltage as channel
 * 50 divided by 100.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510
{
    public abstract class MIC2510SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MIC2510SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC2510FrameBuilder, new()
    {
        #region [Properites]
        public override string CoeffABattery => "CAL_BAT_A";

        public override string CoeffBBattery => "CAL_BAT_B";

        public override double MinimalSupplyVoltage => 9.5;

        public override double WarningSupplyVoltage => 10.5;

        public override double MaximalSupplyVoltage => 14.0;
        #endregion [Properites]

        #region [Methods]
        /// <summary>
        /// The raw reading is divided by 100, so a device value of 1250 is reported as 12.5.
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            VoltageNoScaleMeasure(50, out float value);
            return value / 100.0;
        }

        /// <summary>
        /// Follows the same import, modify and commit sequence as the MIC2501 controller: false
        /// when the import fails, InvalidPortSettingsException when the commit fails. RTS and DTR
        /// control and the write delay are not set here, so they keep whatever values were
        /// imported.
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

            // 256000 baud with odd parity, 8 data bits and one stop bit.
            deviceControlBlock.BaudRate = Baudrate.Bauds256000;
            deviceControlBlock.Parity = Parity.OddParity;
            deviceControlBlock.StopBits = StopBits.One;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;
            deviceControlBlock.OutXCtsFlow = false;
            deviceControlBlock.OutXDsrFlow = false;
            deviceControlBlock.InX = false;
            deviceControlBlock.OutX = false;
            // These fields mirror the Win32 COMMTIMEOUTS rules. Under those rules a gap of more
            // than 20 ms between bytes ends a read, and a whole read may take 10000 + 50 × bytes
            // ms, for example 10500 ms for a 10-byte reply.
            communicationTimeouts.ReadIntervalTimeout = 20;
            communicationTimeouts.ReadTotalTimeoutConstant = 10000;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 50;
            communicationTimeouts.WriteTotalTimeoutConstant = 1000;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// The locals only stage the two values; the outputs are copied from them once the exchange
        /// returns.
        /// </summary>
        public void MeasureVerifyCalibration(byte channel, out float MeasureValueAverage, out float MeasureValueRMS)
        {
            float measureValueAverage = float.NaN;
            float measureValueRMS = float.NaN;

            MeasureValueAverage = float.NaN;
            MeasureValueRMS = float.NaN;

            SerialCommunication.MeasureVerifyCalibration(channel, out measureValueAverage, out measureValueRMS);

            MeasureValueAverage = measureValueAverage;
            MeasureValueRMS = measureValueRMS;
        }

        public void HVSetVoltageCalibration(ushort HvVoltage)
        {
            SerialCommunication.HVSetVoltageCalibration(HvVoltage);
        }

        public void HVSetCurrentCalibration(ushort HvVoltage)
        {
            SerialCommunication.HVSetCurrentCalibration(HvVoltage);
        }

        public void SwitchHvOff()
        {
            SerialCommunication.SwitchHVOff();
        }

        /// <summary>
        /// Sends the same bytes as SwitchHvOff, because MIC2510FrameBuilder builds both frames
        /// identically.
        /// </summary>
        public void SwitchCurrentSource_RCONT_OFF()
        {
            SerialCommunication.SwitchCurrentSourceRContOff();
        }

        public void SwitchCurrentSourceRcont()
        {
            SerialCommunication.SwitchCurrentSourceRCont();
        }

        public void VoltageNoScaleMeasure(byte channel, out float value)
        {
            value = float.NaN;

            // The communicator returns the float directly rather than through an out parameter, so
            // the value from the call replaces the NaN preset.
            value = SerialCommunication.VoltageNoScaleMeasure(channel);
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
        #endregion [Methods]
    }
}
