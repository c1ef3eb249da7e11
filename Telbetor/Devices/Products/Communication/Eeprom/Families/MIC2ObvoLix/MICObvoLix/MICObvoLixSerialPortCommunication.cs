/*
 * Identifies ObvoLix and related MIC devices by name. ObtainDeviceName swaps the port's timeouts
 * for short ones and sends an identification frame. On AnswerIncorrectException it retries with
 * another expected reply length: 0x14, then 0x16, then 0x12 bytes. After a successful attempt it
 * restores the saved timeouts and decodes the ASCII name from the received frame.
 */
using System;
using System.Text;

using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix.MICObvoLix
{
    public class MICObvoLixSerialPortCommunication<TFrameBuilder> : MIC2SerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MIC2FrameBuilder, new()
    {
        protected Int32 ObtaintDeviceNameReceiveLengthObvoLix
        {
            get { return 0x14; }
        }
        protected Int32 ObtaintDeviceNameReceiveLengthObvoLixWithCRC
        {
            get { return 0x16; }
        }
        protected Int32 ObtainDeviceNameReceiveLengthMic5 => 0x12;

        public override String ObtainDeviceName()
        {

            CommunicationTimeouts shortIdentificationTimeouts = default(CommunicationTimeouts);
            shortIdentificationTimeouts.ReadIntervalTimeout = 0;
            // Under Win32 COMMTIMEOUTS rules these short timeouts require a 0x16-byte reply to
            // arrive within 300 + 10 × 22 = 520 ms.
            shortIdentificationTimeouts.ReadTotalTimeoutConstant = 300;
            shortIdentificationTimeouts.ReadTotalTimeoutMultiplier = 10;
            shortIdentificationTimeouts.WriteTotalTimeoutConstant = 500;
            shortIdentificationTimeouts.WriteTotalTimeoutMultiplier = 200;

            // данные таймаутов порта с момента вызова Initialize()
            CommunicationTimeouts timeoutsWithInitialize = default(CommunicationTimeouts);
            // Copies the current timeouts field by field so they can be put back once
            // identification succeeds.
            timeoutsWithInitialize.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
            timeoutsWithInitialize.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
            timeoutsWithInitialize.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            timeoutsWithInitialize.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
            timeoutsWithInitialize.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            SerialPort.SetTimeouts(shortIdentificationTimeouts, SerialPort.Delays);
            SerialPort.SetPortProperties();

            try
            {
                // Only AnswerIncorrectException moves on to the next length; any other exception
                // leaves the method at once.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLengthObvoLix);
            }
            catch (AnswerIncorrectException)
            {
                try
                {
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLengthObvoLixWithCRC);
                }
                catch (AnswerIncorrectException)
                {
                    try
                    {
                        CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtainDeviceNameReceiveLengthMic5);
                    }
                    catch
                    {
                        // Any failure of the 0x12-byte attempt is rethrown to the caller.
                        throw;
                    }
                }
            }

            SerialPort.SetTimeouts(timeoutsWithInitialize, SerialPort.Delays);
            SerialPort.SetPortProperties();

            // Decodes BytesRead minus FrameReceiveAdditionalsBytes minus two bytes, starting at
            // ObtaintDeviceNameIndexOfByteStart, then removes every 0x12 character from the text.
            String identificationString = Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead -
                FrameReceiveAdditionalsBytes - 0x02).Replace("\x12", String.Empty);
            if (identificationString.StartsWith("MIC-RSm"))
            {
                // Inserts a space after the seven-character prefix, so "MIC-RSm2" becomes "MIC-RSm
                // 2"; a name that is exactly "MIC-RSm" gains a trailing space.
                identificationString = identificationString.Substring(0, 7) + " " + identificationString.Substring(7);
            }
            return identificationString;
        }
    }
}
