/*
 * Drives the multimeter over a serial port using frames from FlukeFrameBuilder. Every setter and
 * query goes through a private CommunicateWithConfirmation. The overload that takes a millisecond
 * count temporarily replaces the port's total read timeout. The inner overload sends a
 * clear-errors frame, then the real command, and collects the reply byte by byte up to a line
 * feed. Queries decode the reply as ASCII, keep the text before the first CR, and parse it as a
 * number where a measurement is expected.
 */
using Telbetor.Diagnostics;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke
{
    public class FlukeSerialCommunication : Communication.SerialPortDeviceCommunicationWithFrameBuilder<FlukeFrameBuilder>
    {

        #region SetFunction

        /// <summary>
        /// Calls that pass only a frame bind to the frame-and-string overload, so these setters run
        /// under the port's current read timeout and discard the reply. SetTrigger builds only for
        /// types 0 to 9.
        /// </summary>
        internal void SetTrigger(byte type)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerFrame(type));
        }
        internal void TriggerMeasurmentFrame()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateTriggerMeasurmentFrame());
        }
        /// <summary>
        /// Returns the raw 'VAL1?' reply, still ending in the line feed; ReadMeasurement trims and
        /// parses it.
        /// </summary>
        internal byte[] GetValueFromLCD()
        {
            return CommunicateWithConfirmation(FrameBuilder.CreateGetValueFromLCD());
        }

        internal void SetVAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeVACFrame());
        }

        internal void SetVDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeVDCFrame());
        }

        internal void SetFrequency()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeFrequencyFrame());
        }

        internal void SetResistance()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeOhmsFrame());
        }

        internal void SetAutoMode()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoFrame());
        }

        internal void ClearSettingsError()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateClearAllErrorFrame());
        }

        internal void Reset()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateResetFrame());
        }

        internal void SetUnlockKeysOnFrontPanel()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetUnlockKeysFrame());
        }

        internal void SetLockKeysOnFrontPanel()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetLockKeysFrame());
        }

        internal void SetRateSlow()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRateSFrame());
        }

        internal void SetRateMedium()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRateMFrame());
        }

        internal void SetRateFast()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRateFFrame());
        }

        internal void SetRange10mA()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRange10mAFrame());
        }

        internal void SetRange100mA()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRange100mAFrame());
        }

        internal void SetRange10A()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRange10AFrame());
        }

        /// <summary>
        /// A range outside 1 to 7 throws ArgumentOutOfRangeException in the builder before anything
        /// reaches the port.
        /// </summary>
        internal void SetRange(int range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRangeFrame(range));
        }

        internal void SetAutoRange()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoRangeFrame());
        }

        internal void SetIAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeIACFrame());
        }

        internal void SetIDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetModeIDCFrame());
        }

        internal void SetFluke45Language()
        {
            // Passing 50 selects the timeout overload, so this exchange runs with a 50 ms
            // ReadTotalTimeoutConstant.
            CommunicateWithConfirmation(FrameBuilder.CreateSetFluke45Language(), 50, string.Empty);
        }

        internal void SetFluke8845ALanguage()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetFluke8845ALanguage());
        }
        #endregion
        #region GetFunction

        /// <summary>
        /// Throws PortOperationException if the port settings cannot be applied. If the 50 ms
        /// '*IDN?' reply contains '8845A', the meter is switched with 'L2' and queried again with
        /// 500 ms, and that second reply is returned instead. A reply with no CR makes IndexOf
        /// return -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        internal string CheckIdentification()
        {
            if (base.SerialPort.SetPortProperties())
            {
                var response = Encoding.ASCII.GetString(CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame(), 50, string.Empty));
                if (response.Contains("8845A"))
                {
                    SetFluke45Language();
                    response = Encoding.ASCII.GetString(CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame(), 500));
                    return response.Substring(0, response.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D, }), StringComparison.Ordinal));
                }
                return response.Substring(0, response.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D, }), StringComparison.Ordinal));
            }
            throw new PortOperationException();
        }

        internal string CheckSerialNumber()
        {
            string serialNumber = string.Empty;

            var response = CommunicateWithConfirmation(FrameBuilder.CreateSerialNumberFrame(), 500);

            // Encoding.GetString with a count of 7 needs at least seven reply bytes; a shorter
            // reply throws ArgumentOutOfRangeException.
            serialNumber = Encoding.ASCII.GetString(response, 0, 7);

            // Usunięcie z numeru seryjnego znaków innych niż alfanumeryczne
            Regex rgx = new Regex("[^a-zA-Z0-9 -]");
            // Spaces and hyphens are kept as well. For a short reply such as '12345\r\n', the
            // seven bytes include CR LF, and this step reduces them to '12345'.
            serialNumber = rgx.Replace(serialNumber, string.Empty);

            return serialNumber;
        }

        internal string CheckFunctionSelected()
        {
            var response = Encoding.ASCII.GetString(CommunicateWithConfirmation(FrameBuilder.CreateGetFunctionFrame(), 500));
            return response.Substring(0, response.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D }), StringComparison.Ordinal));
        }

        internal string CheckRate()
        {
            var response = Encoding.ASCII.GetString(CommunicateWithConfirmation(FrameBuilder.CreateGetRateFrame()));
            return response.Substring(0, response.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D }), StringComparison.Ordinal));
        }

        /// <summary>
        /// Parses the 'MEAS?' reply up to the first CR with the shared format. A value equal to
        /// exactly 1E+9 raises MeasurementOverloadException instead of being returned.
        /// </summary>
        internal double CheckMeasurement()
        {
            var response = Encoding.ASCII.GetString(CommunicateWithConfirmation(FrameBuilder.CreateGetMeasurementFrame()));
            int CarriageReturnIndex = response.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D }), StringComparison.Ordinal);
            double Value = Convert.ToDouble(Convert.ToDouble(response.Substring(0, CarriageReturnIndex), FlukeFrameBuilder.Format.NumberFormatInfo));
            if (Value == 1E+9)
            {
                throw new MeasurementOverloadException(base.Device);
            }
            return Value;
        }

        /// <summary>
        /// Same parsing and overload check as CheckMeasurement, but applied to the 'VAL1?' reply
        /// from GetValueFromLCD.
        /// </summary>
        internal double ReadMeasurement()
        {
            var response = GetValueFromLCD();
            var Value = Encoding.ASCII.GetString(response, 0, response.Length);
            var CarriageReturnIndex = Value.IndexOf(Encoding.ASCII.GetString(new byte[] { 0x0D, }), StringComparison.Ordinal);
            var measurement = Convert.ToDouble(Convert.ToDouble(Value.Substring(0, CarriageReturnIndex), FlukeFrameBuilder.Format.NumberFormatInfo));
            if (measurement == 1e+9) throw new MeasurementOverloadException(Device);
            return measurement;
        }
        #endregion

        /// <summary>
        /// Copies the current Timeouts, changes only ReadTotalTimeoutConstant, and applies it
        /// before the exchange. The finally block restores the saved value and re-applies the
        /// settings even when the exchange throws. As a result, the 500 passed by CheckSerialNumber
        /// is in effect only for its own exchange.
        /// </summary>
        private byte[] CommunicateWithConfirmation(byte[] initialFrame, uint answerMiliseconds, string confirmationString = ">\r")
        {
            byte[] result = new byte[0];
            var timeout = SerialPort.Timeouts;
            uint previousReadTimeout = timeout.ReadTotalTimeoutConstant;
            timeout.ReadTotalTimeoutConstant = answerMiliseconds;
            SerialPort.SetTimeouts(timeout, SerialPort.Delays);
            if (SerialPort.SetPortProperties() == true)
            {
                try
                {
                    result = CommunicateWithConfirmation(initialFrame, confirmationString);
                }
                finally
                {

                    timeout.ReadTotalTimeoutConstant = previousReadTimeout;
                    SerialPort.SetTimeouts(timeout, SerialPort.Delays);

                    if (SerialPort.SetPortProperties() == false)
                    {
                        CommunicateWithConfirmation(initialFrame, confirmationString);
                        throw new PortOperationException();
                    }
                }
            }
            else
            {
                throw new PortOperationException();
            }
            return result;
        }
        /// <summary>
        /// Each call writes two frames, '*CLS' and then initialFrame, and sleeps at least 300 ms in
        /// total. A null frame throws ArgumentNullException before anything is written.
        /// </summary>
        private byte[] CommunicateWithConfirmation(byte[] initialFrame, string confirmationString = ">\r")
        {
            string chainBeginningDetected = string.Empty;
            if (initialFrame != null)
            {
                byte[] outputBuffer = FrameBuilder.CreateClearAllErrorFrame();
                SerialPort.SetOutputBuffer(outputBuffer);
                if (SerialPort.Write(outputBuffer.Length))
                {
                    Thread.Sleep(100);
                    // After the 100 ms pause, four bytes are read back from the '*CLS' exchange
                    // before the real command is sent. A failed read throws
                    // PortOperationException.
                    if (SerialPort.Read(4, 0) == false)
                    {
                        throw new PortOperationException();
                    }
                }
                else
                {
                    throw new PortOperationException();
                }
                // operacja wlasciwa
                SerialPort.SetOutputBuffer(initialFrame);
                chainBeginningDetected = string.Empty;
                if (SerialPort.Write(initialFrame.Length))
                {

                    // The reply is read one byte per Read call and appended until the last
                    // character is '\n'. A read that returns zero bytes raises
                    // NoResponseException, so a silent meter ends the loop instead of spinning.
                    Thread.Sleep(200);
                    // sprawdzam, czy wykryłem \n
                    do
                    {
                        if (SerialPort.Read(1, 0) == false)
                        {
                            throw new PortOperationException();
                        }
                        if (SerialPort.BytesRead == 0)
                        {
                            throw new NoResponseException(Device);
                        }
                        chainBeginningDetected += Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 1);
                    } while (chainBeginningDetected[chainBeginningDetected.Length - 1] != '\n');
                    // The returned bytes include the closing '\n' and any CR before it, which is
                    // why callers cut at the first 0x0D.
                    return Encoding.ASCII.GetBytes(chainBeginningDetected);
                }
                else
                {
                    throw new PortOperationException();
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }
    }
}
