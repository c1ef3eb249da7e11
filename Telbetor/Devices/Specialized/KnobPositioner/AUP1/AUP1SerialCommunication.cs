/*
 * Sends AUP1 frames over a serial port and checks each reply by its two trailing CRC bytes. Each
 * public command first sets m_NumberOfBytesToRead to the reply size it expects, then calls
 * CommunicateWithCrcConfirmation, then inspects the port's input buffer. The field is shared state
 * that every later exchange reads, so it must be set before each call.
 */
using System;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.KnobPositioner.AUP1
{
    public class AUP1SerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<AUP1FrameBuilder>
    {
        /// <summary>
        /// Number of bytes requested by the next read; 200 applies only until a command sets its
        /// own size.
        /// </summary>
        private int m_NumberOfBytesToRead = 200;
        protected const int SignalAck = 0x06;
        protected const int SignalNAck = 0x15;
        protected int NumberOfBytesToRead
        {
            get => m_NumberOfBytesToRead;
            set => m_NumberOfBytesToRead = value;
        }
        protected virtual int CommunicationAttempts => 1;

        public virtual string ObtainDeviceName()
        {
            // 15 bytes: the 13 ASCII name characters decoded below plus two trailing bytes that
            // the CRC check treats as the checksum.
            m_NumberOfBytesToRead = 15;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 13);
        }

        public void ResetAngle()
        {
            // The reply is three bytes: a status byte compared with SignalAck, then two checksum
            // bytes.
            m_NumberOfBytesToRead  = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetAngleFrame());
            if(SerialPort.InputBufferBytes[0]!= SignalAck)
                throw new AnswerIncorrectException(Device);
        }

        public void SetAngle(float angle, float minAngle, float maxAngle)
        {
            
            m_NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAngleFrame(angle, minAngle, maxAngle));
            if (SerialPort.InputBufferBytes[0] != SignalAck)
                throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// Writes the frame up to attempts times. A failed write or read throws
        /// PortOperationException at once, without retrying. An empty reply or a CRC mismatch is
        /// retried, and on the last attempt it throws NoResponseException or
        /// AnswerIncorrectException. With the default single attempt, i is 0 after the first
        /// decrement, so the first bad reply throws. Attempts of zero or less skip the loop and
        /// throw NoResponseException.
        /// </summary>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
        {
            if (initialFrame == null) 
                throw new ArgumentNullException(nameof(initialFrame));

            SerialPort.SetOutputBuffer(initialFrame);

            var i = attempts;
            while (i>0)
            {
                i--;
                if (SerialPort.Write(initialFrame.Length))
                {
                    if (SerialPort.Read(m_NumberOfBytesToRead))
                    {
                        if (SerialPort.BytesRead > 0)
                        {
                            // The final two bytes read are the checksum, so only BytesRead - 2 is
                            // passed as the data length.
                            if (!StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(),
                                SerialPort.BytesRead - 2))
                            {
                                if (i == 0)
                                    throw new AnswerIncorrectException(Device);

                                continue;
                            }

                            return;
                        }

                        if (i == 0)
                            throw new NoResponseException(Device);

                        continue;
                    }

                    throw new PortOperationException();
                }

                throw new PortOperationException();
            }

            throw new NoResponseException(Device);
        }

        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            CommunicateWithCrcConfirmation(initialFrame, CommunicationAttempts);
        }
    }
}
