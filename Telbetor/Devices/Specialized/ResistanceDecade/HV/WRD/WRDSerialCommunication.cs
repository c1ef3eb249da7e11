/*
 * Runs the WRD request–reply exchanges over a serial port. Each internal method sends one frame
 * from WRDFrameBuilder through CommunicateWithCRCConfirmation, which either confirms a CRC-valid
 * reply or throws, and then parses the input buffer. Identification replies give the device name
 * and the serial number after the first comma, and resistance replies carry a 4-byte float.
 */
using System;
using System.Text;
using Telbetor.Devices.Communication;
using System.IO;
using Telbetor.Security;
using Telbetor.Utilities;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.WRD
{
    public class WRDSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<WRDFrameBuilder>
    {
        #region internal methods

        internal string GetDeviceName()
        {
            string deviceName = string.Empty;
            if (CommunicateWithCRCConfirmation(FrameBuilder.CreateIdentificationFrame()))
            {
                byte[] inputBuffer = SerialPort.GetInputBuffer();
                // Adding 48 turns a digit value 0–9 in the first byte into its ASCII character;
                // the last two received bytes, which the CRC check excludes, are left out of the
                // text.
                inputBuffer[0] = (byte)(inputBuffer[0] + 48);
                deviceName = "WRD" + ", " + Encoding.ASCII.GetString(inputBuffer, 0, SerialPort.BytesRead - 2);
            }
            return deviceName;
        }
        internal string GetSerialNumber()
        {
            string serialNumber = string.Empty;
            if (CommunicateWithCRCConfirmation(FrameBuilder.CreateIdentificationFrame()))
            {
                byte[] inputBuffer = SerialPort.GetInputBuffer();
                inputBuffer[0] += (byte)48;

                serialNumber = Encoding.ASCII.GetString(inputBuffer, 0, SerialPort.BytesRead - 2);
                // Everything after the first comma is kept, e.g. "1,ABC" gives "ABC"; with no
                // comma IndexOf returns -1 and the whole text is kept.
                int indexOfComma = serialNumber.IndexOf(",", StringComparison.Ordinal);
                int length = serialNumber.Substring(indexOfComma + 1).Length;
                serialNumber = serialNumber.Substring(indexOfComma + 1, length);

            }
            return serialNumber;
        }

        internal bool SetResistance(ref float resistance)
        {
            bool retval = false;
            // The ref value is only passed on to the frame; confirming the reply is the only check
            // made here.
            if (CommunicateWithCRCConfirmation(FrameBuilder.CreateSetResistanceFrame(resistance)))
            {
                retval = true;
            }
            return retval;
        }
        internal bool GetResistance(ref float resistance)
        {
            bool retval = false;
            if (CommunicateWithCRCConfirmation(FrameBuilder.CreateGetResistanceFrame()))
            {
                MemoryStream stream = new MemoryStream();
                BinaryWriter binaryWriter = new BinaryWriter(stream);
                BinaryReader binaryReader = new BinaryReader(stream);
                // A valid reading is exactly 6 bytes, a little-endian float plus two trailing
                // bytes; any other length returns false.
                if (this.SerialPort.BytesRead == 0x06)
                {
                    binaryWriter.Write(SerialPort.GetInputBuffer(), 0, 4);
                    stream.Position = 0;
                    resistance = binaryReader.ReadSingle();
                    retval = true;
                }
                else
                {
                    return false;
                }
            }
            return retval;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Sends the frame once and reads one reply; since tries starts at 1, the loop body runs at
        /// most once, so the method returns true or throws. Write or read failures raise
        /// PortOperationException, an empty reply raises NoResponseException, a CRC mismatch raises
        /// AnswerIncorrectException, and a null frame raises ArgumentNullException.
        /// </summary>
        private bool CommunicateWithCRCConfirmation(byte[] initialFrame)
        {
            /* correct answer counts */
            bool isCorrect = false;

            /* repeat if is incorrect */
            int tries = 1;
            if (initialFrame != null)
            {
                // The output buffer is loaded before the loop, and Write is told how many of its
                // bytes to send.
                SerialPort.SetOutputBuffer(initialFrame);
                while (!isCorrect && tries > 0)
                {
                    tries--;
                    if (SerialPort.Write(initialFrame.Length))
                    {
                        if (SerialPort.Read(100, 0))
                        {
                            if (SerialPort.BytesRead > 0)
                            {
                                // The CRC covers all received bytes except the last two.
                                if (!StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
                                {
                                    /* answer incorrect */
                                    if (tries == 0)
                                    {
                                        throw new AnswerIncorrectException(Device);
                                    }
                                    /* another try */
                                    continue;
                                }
                                isCorrect = true;
                            }
                            else
                            {
                                if (tries == 0)
                                {
                                    throw new NoResponseException(Device);
                                }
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
                throw new ArgumentNullException();
            }
            return isCorrect;
        }
        #endregion
    }
}
