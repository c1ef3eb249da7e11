/*
 * Sets up an IRM1 device's serial link and exposes coefficient access and measurement commands on
 * top of the EEPROM serial controller base. ConfigureSerialPortInitialParameters imports the
 * current port settings, edits the control block and timeouts, purges the buffers and applies
 * everything in one SetPortProperties call. Coefficient reads and writes pass the enum value as a
 * ushort to the base class's single-precision helpers. Commands forward to SerialCommunication
 * with the channel narrowed to a byte.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial
{
    public abstract class IRM1SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : IRM1SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : IRM1FrameBuilder, new()
    {
        public override string CoeffABattery
        {
            // Yields the coefficient identifier's text, not a value read from the device.
            get { return Coefficients.A_BAT.ToString(); }
        }

        public override string CoeffBBattery
        {
            get { return Coefficients.B_BAT.ToString(); }
        }

        /// <summary>
        /// There are three outcomes: false when the import fails, InvalidPortSettingsException when
        /// applying fails, otherwise true.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // Nothing is changed if the current port settings cannot be imported.
            bool portImport = this.SerialPort.ImportPortProperties();
            if (!portImport)
            {
                return false;
            }

            var deviceBlock = SerialPort.DeviceControlBlock;
            var newTimeouts = SerialPort.Timeouts;
            var newDelays = SerialPort.Delays;

            // DCB
            deviceBlock.BaudRate = Baudrate.Bauds115200;
            // Line settings: 115200 baud, 8 data bits, even parity, one stop bit, no hardware or
            // software flow control.
            deviceBlock.Parity = Parity.Even;
            deviceBlock.StopBits = StopBits.OneStopBit;
            deviceBlock.ByteSize = 8;
            deviceBlock.EofCharacter = 200;
            deviceBlock.RtsControl = RtsControl.Enable;
            deviceBlock.DtrControl = DtrControl.Disable;
            deviceBlock.OutXCtsFlow = false;
            deviceBlock.OutXDsrFlow = false;
            deviceBlock.InX = false;
            deviceBlock.OutX = false;

            // Timeouts
            newTimeouts.ReadIntervalTimeout = 0;
            // Reads time out after 1500 ms plus 1 ms per expected byte.
            newTimeouts.ReadTotalTimeoutConstant = 1500;
            newTimeouts.ReadTotalTimeoutMultiplier = 1;
            // Writes time out after 500 ms plus 2 ms per byte written.
            newTimeouts.WriteTotalTimeoutConstant = 500;
            newTimeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(deviceBlock);
            SerialPort.SetTimeouts(newTimeouts, newDelays);

            // Clear port.
            SerialPort.Purge(true, true, true, true);

            // The settings are only stored until this call applies them; failure here throws
            // rather than returning false.
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        // Coefficients
        public float ReadCoefficient(Coefficients coeff)
        {
            // The enum value is cast to ushort as the argument to the base class's ReadSingle, so
            // coefficient identifiers must fit in 16 bits.
            return
            ReadSingle((ushort)coeff);
        }

        public void WriteCoefficient(Coefficients coeff, float value)
        {
            // Uses the same ushort conversion of the enum as ReadCoefficient.
            WriteSingle((ushort)coeff, value);
            
        }

        // Commands
        public void SetAdjustmentMode()
        {
            SerialCommunication.SetAdjustmentMode();
        }

        /// <summary>
        /// Both measurements pass the channel's numeric value as a byte; MeasureNoScale returns a
        /// single float while MeasureScale returns an RmsAvgResult.
        /// </summary>
        public float MeasureNoScale(Channel channel)
        {
            return SerialCommunication.MeasureNoScale((byte)channel);
        }

        public RmsAvgResult MeasureScale(Channel channel)
        {
            return SerialCommunication.MeasureScale((byte)channel);
        }
    }
}
