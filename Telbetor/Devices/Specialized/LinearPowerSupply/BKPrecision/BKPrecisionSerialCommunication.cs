/*
 * Turns each supply operation into a frame from the frame builder, sends it over the serial port
 * and, for queries, turns the ASCII reply into a number or string. Every command goes through one
 * of two private helpers: one only writes, the other writes, waits 200 ms, then reads single bytes
 * until a line feed. Getters parse the reply with the number format the frame builder exposes, so
 * formatting and parsing follow one convention. Both helpers throw on a null frame or a failed
 * write, so callers get an exception rather than a false result.
 */
using System;
using System.Text;
using System.Threading;
using Telbetor.Devices.Communication;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.BKPrecision
{
    /// <summary>
    /// The serial port and the FrameBuilder instance come from the base class; each method here
    /// builds its frame from that builder and hands it to a helper.
    /// </summary>
    public class BKPrecisionSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<BKPrecisionFrameBuilder>
    {
        internal void SetRemoteMode()
        {
            // Sent without reading a reply, so nothing is consumed from the port and the next
            // command can follow at once.
            CommunicateWithoutConfirmation(FrameBuilder.CreateSetRemoteFrame());
        }

        internal void SetChannel(int channel)
        {
            CommunicateWithoutConfirmation(FrameBuilder.CreateSetChennelFrame(channel));
        }

        internal void SetVoltagePlus(double voltage)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage));
        }

        internal void SetVoltageMinus(double voltage)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage));
        }

        internal double GetVoltagePlus()
        {
            byte[] response = CommunicateWithConfirmation(FrameBuilder.CreateOutVoltageFrame());

            return Convert.ToDouble(Encoding.ASCII.GetString(response), BKPrecisionFrameBuilder.Format.NumberFormatInfo);
        }

        internal double GetVoltageMinus()
        {
            byte[] response = CommunicateWithConfirmation(FrameBuilder.CreateOutVoltageFrame());
            return Convert.ToDouble(Encoding.ASCII.GetString(response), BKPrecisionFrameBuilder.Format.NumberFormatInfo);
        }

        internal void SetCurrentPlus(double current)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentFrame(current));
        }

        internal void SetCurrentMinus(double current)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentFrame(current));
        }

        internal double GetCurrentPlus()
        {
            byte[] response = CommunicateWithConfirmation(FrameBuilder.CreateOutCurrentFrame());
            return Convert.ToDouble(Encoding.ASCII.GetString(response), BKPrecisionFrameBuilder.Format.NumberFormatInfo);
        }

        internal double GetCurrentMinus()
        {
            byte[] response = CommunicateWithConfirmation(FrameBuilder.CreateOutCurrentFrame());
            return Convert.ToDouble(Encoding.ASCII.GetString(response), BKPrecisionFrameBuilder.Format.NumberFormatInfo);
        }

        internal void SetOutputOn()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAllOutputStateFrame(true));
        }

        internal void SetOutputOff()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAllOutputStateFrame(false));
        }

        internal string GetIdent()
        {
            // The text keeps the trailing line feed that ended the read loop, and a carriage
            // return when one was received or added for an empty read.
            byte[] responseBytes = CommunicateWithConfirmation(FrameBuilder.CreateGetIdentFrame());

            return Encoding.ASCII.GetString(responseBytes);
        }

        /// <summary>
        /// Sends a command and collects the reply one byte at a time until a '\n' arrives; throws
        /// on any port failure or a null frame.
        /// </summary>
        private byte[] CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                // Write reports failure through its return value, which is turned into a
                // PortOperationException so callers never read a reply that was never requested.
                if (SerialPort.Write(initialFrame.Length))
                {
                    string responsefrmae = string.Empty;
                    // Gives the instrument time to start answering before the first read.
                    Thread.Sleep(200);
                    do
                    {
                        // Each pass asks for a single byte; a failed read aborts the whole
                        // exchange and drops the characters gathered so far.
                        if (SerialPort.Read(1, 0) == false)
                        {
                            throw new PortOperationException();
                        }
                        // A read that returns no byte adds CR LF, which ends the loop, so a silent
                        // device produces a reply with no data rather than hanging.
                        if (SerialPort.BytesRead == 0)
                        {
                            byte[] arrs = new byte[2] { 13, 10 };
                            responsefrmae += Encoding.ASCII.GetString(arrs);
                        }
                        else
                        {
                            responsefrmae += Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 1);
                        }
                    }
                    while (responsefrmae[(responsefrmae.Length > 0 ? responsefrmae.Length - 1 : 0)] != '\n');
                    // Example: if the device sends "5.000" and then CR LF, the returned bytes are
                    // those seven characters, terminator included.
                    return Encoding.ASCII.GetBytes(responsefrmae);
                                      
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

        /// <summary>
        /// For commands that produce no reply; only the write is checked.
        /// </summary>
        private void CommunicateWithoutConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                // No reply is read, so a device that rejects the command goes unnoticed here; only
                // a failed write throws.
                if (!SerialPort.Write(initialFrame.Length))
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
