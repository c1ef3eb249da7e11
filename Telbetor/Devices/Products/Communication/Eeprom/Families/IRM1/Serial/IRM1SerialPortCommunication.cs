/*
 * Talks to an IRM1 EEPROM device over a serial port: it reports fixed device parameters, reads the
 * device name, enters adjustment mode and reads channel measurements as single-precision values.
 * Each exchange calls CommunicateWithCrcConfirmation with the expected reply length and then
 * checks SerialPort.BytesRead or the input buffer. Those values therefore describe only the most
 * recent exchange. ObtainDeviceName changes the port timeouts for its own exchanges, calling
 * SetPortProperties after each SetTimeouts call, and then puts the saved timeouts back.
 */
using System.Collections.ObjectModel;
using System.Text;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial
{
    public class IRM1SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : IRM1FrameBuilder, new()
    {
        /// <summary>
        /// Bytes count of the IRM1 EEPROM.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32768;

        public override ushort SerialNumberAddress
        {
            get { return 0x30; }
        }

        public override uint EepromSize
        {
            get { return s_EEPROMSize; }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get { return MemoryValueRepresentation.LsbToMsb; }
        }

        /// <summary>
        /// Passed as the expected reply length of the identification exchange in ObtainDeviceName.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 17; }
        }

        // Methods
        public override string ObtainDeviceName()
        {
            // save user-defined parameters
            var oldTimeouts = new CommunicationTimeouts()
                {
                    ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout,
                    ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant,
                    ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier,
                    WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant,
                    WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier,
                };

            // override parameters
            var newTimeouts = new CommunicationTimeouts()
                {
                    ReadIntervalTimeout = 0,
                    ReadTotalTimeoutConstant = 300,
                    ReadTotalTimeoutMultiplier = 10,
                    WriteTotalTimeoutConstant = 500,
                    WriteTotalTimeoutMultiplier = 200,
                };

            // Both SetTimeouts calls below receive this same delays object, so the restore step
            // also writes a zero write delay.
            var newDelays = new CommunicationDelays()
                {
                    DelayMsBeforeSerialPortWrite = 0
                };

            // set new values
            SerialPort.SetTimeouts(newTimeouts, newDelays);
            SerialPort.SetPortProperties();

            // Adjustment mode is entered first so the identification request is answered.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAdjustmentMode(), 3);
            // The reply to the adjustment-mode exchange is not inspected here, unlike in
            // SetAdjustmentMode.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

            // restore saved values
            SerialPort.SetTimeouts(oldTimeouts, newDelays);
            // This restore runs only if both exchanges above return; if either throws, the
            // overriding timeouts stay set on the port.
            SerialPort.SetPortProperties();
            
            // The name length is the bytes read minus the extra bytes and the 2 CRC bytes.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead - FrameReceiveAdditionalsBytes - 2);
        }

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // The list holds exactly one CrcInfo entry, built from the constants as given.
            return new Collection<CrcInfo>
            {
                new CrcInfo(0, 0x4D, 0x4E),
            };
        }

        public void SetAdjustmentMode()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAdjustmentMode(), 3);

            // After the 3-byte exchange, the first input-buffer byte must be 0x02; any other value
            // raises AnswerIncorrectException.
            if (SerialPort.GetInputBuffer()[0] != 0x02)
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        public float MeasureNoScale(byte channel)
        {
            // The reply byte count is checked again below, so a reply of any other length is
            // rejected before any value is read.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleFrame(channel), 6);

            // A measurement reply is 6 bytes: one single-precision value plus CRC.
            if (SerialPort.BytesRead != 6)
            {
                throw new AnswerIncorrectException(Device);
            }

            return ExtractReceivedSingle();
        }

        public RmsAvgResult MeasureScale(byte channel)
        {
            // The result is returned only after the length check passes; a wrong length throws
            // before any field is set.
            var result = new RmsAvgResult();

            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureScaleFrame(channel), 10);

            // The 10-byte reply holds two single-precision values, average then RMS, followed by
            // CRC.
            if (SerialPort.BytesRead != 10)
            {
                throw new AnswerIncorrectException(Device);
            }

            // Two values are requested, matching the two singles in the 10-byte reply.
            var values = ExtractReceivedSingle(2);
            result.Avg = values[0];
            result.Rms = values[1];

            return result;
        }
    }
}
