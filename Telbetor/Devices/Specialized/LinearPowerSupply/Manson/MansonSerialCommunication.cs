/*
 * Sends Manson frames over a serial port and checks the fixed-size replies.
 * CommunicateWithConfirmation writes one frame after a 200 ms pause, reads once, and accepts only
 * replies ending in O, K, CR. Each operation then requires an exact BytesRead: 7 for the address
 * query, 13 for measurements and 3 for the set commands, whose reply is only that ending. There
 * are no retries: a failed write or read throws PortOperationException, an empty reply
 * NoResponseException, and any other mismatch AnswerIncorrectException.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Manson
{
    public class MansonSerialCommunication: SerialPortDeviceCommunicationWithFrameBuilder<MansonFrameBuilder>
    {
        internal byte[] GetRSAddress() {

         CommunicateWithConfirmation(FrameBuilder.CreateGetRSAddressFrame());

            if (SerialPort.BytesRead != 7)
            {
                throw new AnswerIncorrectException(Device); 
            }

            // Returns the first three of the four bytes that come before OK CR; the discovery code
            // compares each of them with 0x30.
            return new byte[] { SerialPort.InputBufferBytes[0], SerialPort.InputBufferBytes[1], SerialPort.InputBufferBytes[2] };
        
            
        }
        internal void GetMeasurments(out double voltage, out double current) {
            voltage = double.NaN;
            current = double.NaN;

            CommunicateWithConfirmation(FrameBuilder.CreateGetMeasurmentsFrame());

            if (SerialPort.BytesRead != 13)
            {
                throw new AnswerIncorrectException(Device);
            }

            // Copies the whole input buffer, which may hold more than the 13 bytes read; only the
            // first eight are used.
            byte[] resultInputBytes = new byte[SerialPort.InputBufferBytes.Count];
            byte[] value = new byte[4];
            SerialPort.InputBufferBytes.CopyTo(resultInputBytes, 0);
            Array.Copy(resultInputBytes, value, 4);
            // Bytes 0-3 are the voltage digits and bytes 4-7 the current digits. The current is
            // divided by 10, so the digits '0','5','0','0' read as 5.00 and give 0.5 A.
            voltage = GetValueFromDigits(value);            

            Array.Copy(resultInputBytes, 4, value,0,4);
           current= GetValueFromDigits(value)/10;
           

        }
        internal void SetVoltage(double voltage) {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage));

            if ( SerialPort.BytesRead !=3)
            {
                throw new AnswerIncorrectException(Device);
            }
        
        }
        internal void SetCurrent(double current) {
            CommunicateWithConfirmation(FrameBuilder.CrateSetCurrentFrame(current));

            if (SerialPort.BytesRead != 3)
            {
                throw new AnswerIncorrectException(Device);
            }
        }
        internal void SetOutputState(bool state) {
            CommunicateWithConfirmation(FrameBuilder.CrateSetOutputStateFrame(state));

            if (SerialPort.BytesRead != 3)
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        /// <summary>
        /// Преобразования массива байт-цифр в binary Digit (например: {33,36,32,0} в 36.20  
        /// </summary>
        /// <param name="value"> 4 байт цифры </param>
        private double GetValueFromDigits(byte[] value) {
            if (value.Length == 4)
            {
                // Each byte minus 48 is an ASCII digit's value, weighted 10, 1, 0.1 and 0.01, so
                // '1','2','3','4' gives 12.34.
                return (value[0] - 48) * 10 + (value[1] - 48) + (value[2] - 48) * 0.1 + (value[3] - 48) * 0.01;
            }
            else
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        private void CommunicateWithConfirmation(byte[] initialFrame) {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                // The 200 ms pause comes before every write, after the frame is already in the
                // output buffer.
                System.Threading.Thread.Sleep(200);
                if (SerialPort.Write(initialFrame.Length))
                {
                    if (SerialPort.Read(100, 0))
                    {
                        if (SerialPort.BytesRead >0)
                        {
                        // Only the tail is checked here; the bytes before OK CR are left to each
                        // caller's length check.
                        if (( SerialPort.BytesRead >=3) && SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0d && SerialPort.InputBufferBytes[SerialPort.BytesRead - 2] == 'K' && SerialPort.InputBufferBytes[SerialPort.BytesRead - 3] == 'O')
                        {
                            return;
                        }                        
                            throw new AnswerIncorrectException(Device);                        
                        }
                        else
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
            else
            {
                throw new ArgumentNullException("initialFrame");
            }
        }

    }
}
