/*
 * Sends command frames to the RCD simulator over a serial port and confirms each one by comparing
 * the device's echo byte for byte with what was sent. Each public command first sets how many echo
 * bytes to read, which the shared echo check then uses. After a confirmed send, the command blocks
 * for four seconds.
 */
using Telbetor.Devices.Communication.Exceptions;
using System;
using System.Threading;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Communication;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Specialized.RCDSimulator.ESWRcd
{
    public class ESWRcdSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<ESWRcdFrameBuilder>
    {
        /// <summary>
        /// Number of echo bytes read and compared. Each command method overwrites it before
        /// sending, so the initial 200 matters only if the echo check runs before any command.
        /// </summary>
        private int m_NumberOfBytesToRead = 200;
        /// <summary>
        /// Attempts given to the one-argument echo check. With 1, a silent device raises
        /// NoResponseException on the first empty read.
        /// </summary>
        private int m_CommunicationAttempts = 1;
        public void SetTime(ushort timeRCD)
        {
            // The set-time echo is 8 bytes long, while the start and stop echoes are 4.
            m_NumberOfBytesToRead = 8;
            CommunicateWithEchoConfirmation(FrameBuilder.CreateSetTimeFrame(timeRCD));
            // Blocks the calling thread for four seconds, but only after a confirmed echo. If the
            // echo check throws, the wait is skipped.
            Thread.Sleep(4000);
        }


        public void SetStart()
        {
            m_NumberOfBytesToRead = 4;
            CommunicateWithEchoConfirmation(FrameBuilder.CreateSetStartFrame());
            Thread.Sleep(4000);
        }

        public void SetStop()
        {
            m_NumberOfBytesToRead = 4;
            CommunicateWithEchoConfirmation(FrameBuilder.CreateSetStopFrame());
            Thread.Sleep(4000);
        }

        protected void CommunicateWithEchoConfirmation(byte[] initialFrame, int attempts)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException("initialFrame");
            }

            // The frame is staged once in the output buffer, and every retry writes that same
            // buffer.
            SerialPort.SetOutputBuffer(initialFrame);
            int attemptsLeft = attempts;
            while (attemptsLeft > 0)
            {
                --attemptsLeft;
                if (SerialPort.Write(initialFrame.Length))
                {
                    if (SerialPort.Read(m_NumberOfBytesToRead))
                    {
                        // A successful read that returns zero bytes counts as no answer: it
                        // retries while attempts remain and throws NoResponseException on the last
                        // one. A failed write or read throws PortOperationException at once, with
                        // no retry.
                        if (SerialPort.BytesRead > 0)
                        {
                            byte[] inputBuffer = new byte[m_NumberOfBytesToRead];
                            System.Array.Copy(SerialPort.GetInputBuffer(), inputBuffer, m_NumberOfBytesToRead);
                            // Only the first m_NumberOfBytesToRead bytes are compared. For
                            // example, a start frame is confirmed when bytes 0 to 3 come back
                            // unchanged, and any byte that differs throws
                            // AnswerIncorrectException.
                            for (int i = 0; i < m_NumberOfBytesToRead; i++)
                            {
                                if (initialFrame[i] != inputBuffer[i])
                                {
                                    throw new AnswerIncorrectException(Device);
                                }
                            }
                            return;
                        }
                        else if (attemptsLeft == 0)
                        {
                            throw new NoResponseException(Device);
                        }
                    }
                    else
                    {
                        throw new PortOperationException();
                    }
                }
                else
                {
                    throw new PortOperationException();
                }
            }
        }

        protected void CommunicateWithEchoConfirmation(byte[] initialFrame)
        {
            CommunicateWithEchoConfirmation(initialFrame, m_CommunicationAttempts);
        }
    }
}
