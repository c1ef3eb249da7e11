/*
 * Sends calibrator commands over the serial port and checks the replies. Each operation gets a
 * frame from FrameBuilder and passes it to the CommunicateWithConfirmation or
 * CommunicateWithAnswer overload that takes a pause. That overload does the exchange and then
 * sleeps 1000 ms, so successful commands are spaced at least a second apart. Confirmation
 * exchanges require a reply starting with "OK", while answer exchanges collect bytes up to a line
 * feed. Errors surface as exceptions from the builder's range checks or from the exchange, and the
 * pause is skipped when the exchange throws.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using System;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Specialized.Calibrator.CalmetC300
{
    public class CalmetC300SerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<CalmetC300FrameBuilder>
    {
        internal void SetPhase(double phaseU1I1, double phaseU2I2, double phaseU3I3, double phaseU1U2, double phaseU1U3)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetPhaseAngle(phaseU1I1, phaseU2I2, phaseU3I3, phaseU1U2, phaseU1U3), 1000);
        }

        internal void SetCurrentRange(double current1, double current2, double current3)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentRangeFrame(current1, current2, current3), 1000);
        }

        internal void SetCurrent(double current1, double current2, double current3)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentFrame(current1, current2, current3), 1000);
        }

        internal void SetVoltage(double voltage1, double voltage2, double voltage3)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage1, voltage2, voltage3), 1000);
        }

        internal void SetVoltageRange(double voltage1, double voltage2, double voltage3)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVoltegeRangeFrame(voltage1, voltage2, voltage3), 1000);
        }

        internal void SetFrequency(CalibratorFrequency frequency, bool withInternalSynchro50Hz)
        {
            double freq = 0;

            // With internal 50 Hz synchronisation the FN_ command is sent and the frequency
            // argument is ignored. Otherwise None throws, the three listed values map to 50, 60 or
            // 400 Hz, and any other value leaves freq at 0, which CreateSetFrequencyFrame rejects
            // as out of range.
            if (withInternalSynchro50Hz)
            {
                CommunicateWithConfirmation(FrameBuilder.CreateFrequencySynchonizationFrame(), 1000);
            }
            else
            {
                switch (frequency)
                {
                    case CalibratorFrequency.None:
                        throw new ArgumentOutOfRangeException();

                    case CalibratorFrequency.HZ50:
                        freq = 50.0;
                        break;

                    case CalibratorFrequency.HZ60:
                        freq = 60.0;
                        break;

                    case CalibratorFrequency.HZ400:
                        freq = 400.0;
                        break;
                }

                SetFrequency(freq);
            }
        }

        internal void SetFrequency(double frequency)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame(frequency), 1000);
            // Adds a second 1000 ms pause after the one in CommunicateWithConfirmation, so a
            // frequency change blocks for at least two seconds.
            Thread.Sleep(1000);
        }

        internal void SetStandbyMode()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateStandByAllFrame(), 1000);
        }

        internal void SetOperateMode()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateOperateAllFrame(), 1000);
        }

        internal void Reset()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateResetFrame(), 1000);
        }

        internal string GetSerialNumber()
        {
            string serialNumber = string.Empty;
            byte[] buffer = CommunicateWithAnswer(FrameBuilder.CreateGetDeviceInfoFrame(), 1000);
            // The decoded reply still ends with the line feed that finished the read loop.
            string description = Encoding.ASCII.GetString(buffer);

            // A reply under six characters yields an empty serial number; this includes the
            // two-character "\r\n" produced when no byte arrives.
            if (description.Length < 6)
            {
                return serialNumber;
            }

            try
            {
                // Substring starts at the last space itself, so the result is that space plus the
                // next five characters; for "C300 12345\r\n" it is " 12345". No space (index -1),
                // or fewer than six characters from the space onward, makes Substring throw, and
                // the catch turns that into an empty string.
                serialNumber = description.Substring(description.LastIndexOf(' '), 6);
                return serialNumber;
            }
            catch
            {
                serialNumber = string.Empty;
                return serialNumber;
            }
        }

        private byte[] CommunicateWithAnswer(byte[] initialFrame)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException("CalmetC300: initialFrame");
            }

            SerialPort.SetOutputBuffer(initialFrame);

            if (SerialPort.Write(initialFrame.Length))
            {
                string message = string.Empty;
                // A short pause lets the device start answering before the first one-byte read.
                Thread.Sleep(20);

                do
                {
                    if (!SerialPort.Read(1, 0))
                    {
                        throw new PortOperationException();
                    }

                    // A read that succeeds but delivers no byte appends CR LF, which ends the
                    // loop, so a silent device gives a "\r\n" answer instead of an endless wait.
                    if (SerialPort.BytesRead == 0)
                    {
                        message += Encoding.ASCII.GetString(new byte[] { 0x0D, 0x0A });
                    }
                    else
                    {
                        // Only the first byte of the input buffer is taken, matching the one-byte
                        // read.
                        message += Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 1);
                    }
                }
                while (message[message.Length > 0 ? message.Length - 1 : 0] != '\n');

                return Encoding.ASCII.GetBytes(message);
            }
            else
            {
                throw new PortOperationException();
            }
        }

        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException("CalmetC300: initialFrame");
            }

            SerialPort.SetOutputBuffer(initialFrame);

            if (!SerialPort.Write(initialFrame.Length))
            {
                throw new PortOperationException();
            }

            // Requests four bytes for the confirmation; a failed read and a read of zero bytes
            // both count as no response.
            if (!SerialPort.Read(4, 0))
            {
                throw new NoResponseException(Device);
            }

            if (SerialPort.BytesRead <= 0)
            {
                throw new NoResponseException(Device);
            }

            // The whole input buffer is decoded, and only its first two characters are checked
            // against "OK".
            if (!Encoding.ASCII.GetString(SerialPort.GetInputBuffer()).StartsWith("OK"))
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        private byte[] CommunicateWithAnswer(byte[] initialFrame, int sleepTime)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException("Calmet: initialFrame");
            }

            // The pause runs only after a successful exchange; an exception skips it.
            byte[] serverResponse = CommunicateWithAnswer(initialFrame);
            Thread.Sleep(sleepTime);
            return serverResponse;
        }

        private void CommunicateWithConfirmation(byte[] initialFrame, int sleepTime)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException("Calmet: initialFrame");
            }

            CommunicateWithConfirmation(initialFrame);
            Thread.Sleep(sleepTime);
        }
    }
}
