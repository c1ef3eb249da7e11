/*
 * Sends Idrc frames over a serial port and turns the replies into results. Every operation goes
 * through Communicate. Setters write without waiting for a reply and then call CheckError, which
 * sends SYST:ERR? and throws unless the reply contains No error. Queries wait for a reply ending
 * in CR LF, and the caller decodes it from the shared input buffer without those two bytes.
 * Communicate retries at two levels: up to five resends for a missing or malformed reply, and up
 * to RepairPortsAttempts port restarts when port exceptions occur.
 */
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Idrc
{
    public class IdrcSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<IdrcFrameBuilder>
    {
        /// <summary>
        /// Количество попыток ремонта после неудач
        /// </summary>
        protected virtual int RepairPortsAttempts { get { return 10; } }


        /// <summary>
        /// Minimum gap between sends. Communicate sleeps in 1 ms steps until m_TimeOffLastSend lies
        /// more than this far in the past.
        /// </summary>
        readonly TimeSpan m_TimeWriteDelay = new TimeSpan(0, 0, 0, 0, 50);
        DateTime m_TimeOffLastSend = DateTime.Now;

        internal string Identification()
        {
            Communicate(FrameBuilder.CreateIdnFrame(), true);

            // BytesRead - 2 drops the CR LF that Communicate required at the end of the reply.
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead-2);
        }


        internal void SetOutputState(bool state)
        {
            Communicate(FrameBuilder.CreateSetOutputStateFrame(state),false);

            CheckError();

        }

        internal void Measure(out double voltage, out double current)
        {
            Communicate(FrameBuilder.CreateMeasureFrame(),true);

            string response = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead-2);

            // Разделяем по символу ','. Первое число -  напряжение
            int delimiterIndex = response.IndexOf(',');
            // A reply of 12.34500,0.25000 splits at index 8 into 12.345 V and 0.25 A. Without a
            // comma, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            string voltageString = response.Substring(0, delimiterIndex);
            string currentString = response.Substring(delimiterIndex + 1, response.Length - delimiterIndex-1);

            voltage = Double.Parse(voltageString, System.Globalization.CultureInfo.InvariantCulture);
            current = Double.Parse(currentString, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal void SetVoltage(double voltage)
        {
            Communicate(FrameBuilder.CreateSetVoltageFrame(voltage), false);

            CheckError();
        }

        internal void SetCurrent(double current)
        {
            Communicate(FrameBuilder.CreateSetCurrentFrame(current), false);

            CheckError();
        }

        internal void CheckError()
        {

            Communicate(FrameBuilder.CreateCheckErrorFrame(), true);

            string response = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2);

            // This is a substring test, so any reply containing No error passes; otherwise the
            // full reply text goes into the exception.
            if(!response.Contains("No error"))
            {
                throw new AnswerIncorrectException(Device, response);
            }
        }

        /// <summary>
        /// Осуществляет взаимодействие с устройством
        /// </summary>
        /// <param name="initialFrame">Массив данных, которые необходимо передать</param>
        /// <param name="answer">Указывает на то, должно ли устройство высылать ответ</param>
        private void Communicate(byte[] initialFrame, bool answer)
        {
            // The outer loop handles only port failures. Each caught PortClosedException or
            // PortOperationException restarts the port and begins the five-try send again, and on
            // the last of the RepairPortsAttempts attempts the exception propagates instead.
            for (int attemp = 0; attemp < RepairPortsAttempts; attemp++)
            {
                try
                {
                    if (initialFrame != null)
                    {
                        // Таймаут между посылками в 50mc

                        int i;
                        for (i = 0; i < 5; i++)
                        {
                            while (DateTime.Now - m_TimeWriteDelay <= m_TimeOffLastSend)
                              Thread.Sleep(1);

                            SerialPort.SetOutputBuffer(initialFrame);
                            // DTR is disabled and applied with SetPortProperties before the write,
                            // stays off for the computed transmit time, and is enabled again
                            // before the reply is read.
                            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
                            deviceControlBlock.DtrControl = DtrControl.Disable;
                            SerialPort.SetDeviceControlBlock(deviceControlBlock);
                            SerialPort.SetPortProperties();
                            System.Threading.Thread.Sleep(1);
                            if (SerialPort.Write(initialFrame.Length))
                            {
                                // The wait is 1000 * 14 * frame length / baud rate milliseconds,
                                // truncated: a 24-byte frame with a baud-rate value of 9600 gives
                                // 35 ms.
                                System.Threading.Thread.Sleep((int)(1000 * 14.0 * initialFrame.Length / ((int)SerialPort.DeviceControlBlock.BaudRate)));
                                deviceControlBlock.DtrControl = DtrControl.Enable;
                                SerialPort.SetDeviceControlBlock(deviceControlBlock);
                                SerialPort.SetPortProperties();
                                // Write-only commands stop after the first successful write. A
                                // failed write falls through to the 20 ms pause and another try.
                                if (!answer)
                                {
                                    break;
                                }
                                if (SerialPort.Read(100, 0))
                                {
                                    if (SerialPort.BytesRead > 0)
                                    {
                                        // A reply counts only if it has at least three bytes and
                                        // ends in CR LF, so the callers' BytesRead - 2 always
                                        // leaves at least one character.
                                        if ((SerialPort.BytesRead >= 3) && SerialPort.InputBufferBytes[SerialPort.BytesRead - 2] == 0x0d && SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0a)
                                        {

                                            break;
                                        }                                       
                                    }
                                }
                            }
                            System.Threading.Thread.Sleep(20);
                        }
                        // Throws after five tries if a reply was expected and no valid reply came.
                        if (answer && i == 5)
                        {
                            throw new AnswerIncorrectException(Device);
                        }
                        return;
                    }
                    else
                    {
                        // A null frame throws before anything is written and is not retried,
                        // because neither catch handles it.
                        throw new ArgumentNullException();
                    }
                }
                catch (PortClosedException)
                {
                    if (attemp == RepairPortsAttempts - 1)
                    {
                        throw;
                    }
                    SerialPort.RestartPort();
                }
                catch (PortOperationException)
                {
                    if (attemp == RepairPortsAttempts - 1)
                    {
                        throw;
                    }
                    SerialPort.RestartPort();
                }
            }
        }
    }
}
