/*
 * Exchanges CRC-checked binary frames with the Helmholtz driver over a serial port. Frames come
 * from the inherited frame builder. Each public exchange sets the expected reply length, runs one
 * write and read with retries, then decodes the reply from the port's input buffer. The shared
 * _numberOfBytesToRead field carries that length into CommunicateWithCrcConfirmation, so it must
 * be set before every exchange. Empty or CRC-failing replies are retried; a failed port write or
 * read ends the exchange at once.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using System;
using System.Text;

namespace Telbetor.Devices.Specialized.HelmholzDriver.STMHelmholzDriver
{
    // Драйвер Гельмгольца
    public class STMHelmholzDriverSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<STMHelmholzDriverFrameBuilder>
    {
        /// <summary>
        /// Сигнал ACK
        /// </summary>
        protected const int SignalAck = 0x06;

        /// <summary>
        /// Сигнал NAck
        /// </summary>
        protected const int SignalNAck = 0x15;

        /// <summary>
        /// Expected reply length for the next read. Both public exchanges overwrite it, so this 200
        /// only matters for an exchange started without setting it.
        /// </summary>
        private int _numberOfBytesToRead = 200;

        private int _communicationAttempts = 3;
        /// <summary>
        /// Количество попыток выполнения обмена с устройством
        /// </summary>
        protected virtual int CommunicationAttempts
        {
            get { return _communicationAttempts; }
            set { _communicationAttempts = value; }
        }

        /// <summary>
        /// Количество байт, необходимые для чтения
        /// </summary>
        protected int NumberOfBytesToRead
        {
            get { return _numberOfBytesToRead; }
            set { _numberOfBytesToRead = value; }
        }

        /// <exception cref="AnswerIncorrectException"></exception>
        /// <exception cref="NoResponseException"></exception>
        /// <exception cref="PortOperationException"></exception>
        public virtual string ObtainDeviceName()
        {
            // The reply length is SignalNAck's value, 0x15 = 21 bytes. Exactly 21 bytes must
            // arrive, and the first 19 of them, all but the last two, are returned as ASCII text.
            _numberOfBytesToRead = SignalNAck;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());
            if (SerialPort.BytesRead != _numberOfBytesToRead) throw new AnswerIncorrectException(Device);
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 19);
        }

        public void SetRelay(int relayNumber, bool onOff)
        {
            // A 12-byte reply is expected. Its first 10 bytes are read as ASCII and split on
            // spaces into exactly three fields, and the second and third fields must echo the
            // relay number and 1 or 0. For SetRelay(3, true) they must parse as 3 and 1; a
            // non-numeric field makes int.Parse throw FormatException rather than
            // AnswerIncorrectException.
            _numberOfBytesToRead = 12;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRelayStateFrame(relayNumber, onOff));
            var buffer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 10).Split(' ');
            if (buffer.Length == 3)
            {
                if ((int.Parse(buffer[1]) != relayNumber) || (int.Parse(buffer[2]) != (onOff ? 1 : 0))) throw new AnswerIncorrectException(Device);
            }
            else
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
        {
            if (initialFrame != null)
            {
                // The output buffer is loaded once, so each retry resends the same bytes.
                SerialPort.SetOutputBuffer(initialFrame);
                // The counter runs down from attempts - 1 to 0, so i == 0 marks the last try; with
                // 3 attempts the frame is sent up to three times. With attempts of 0 or less the
                // loop never runs and the method returns without sending anything.
                for (int i = attempts - 1; i >= 0; --i)
                {
                    if (SerialPort.Write(initialFrame.Length))
                    {
                        if (SerialPort.Read(_numberOfBytesToRead, 0))
                        {
                            if (SerialPort.BytesRead > 0)
                            {
                                if (StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
                                {
                                    break;
                                }
                                else
                                {
                                    if (i == 0) throw new AnswerIncorrectException(Device);
                                    else continue;
                                }
                            }
                            else
                            {
                                if (i == 0) throw new NoResponseException(Device);
                                else continue;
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
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }

        /// <summary>
        /// Проверка CRC для принятого фрейма, при неудачном выполнении попытки повторяются с заданным количеством попыток
        /// </summary>
        /// <param name="initialFrame"></param>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            CommunicateWithCrcConfirmation(initialFrame, CommunicationAttempts);
        }
    }
}
