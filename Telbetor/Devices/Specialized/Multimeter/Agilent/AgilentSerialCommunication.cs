/*
 * Drives a multimeter over a serial port by sending byte frames from FrameBuilder and decoding the
 * ASCII replies. Every operation goes through CommunicateWithConfirmation. It sends a frame whose
 * third-last byte is '?' as a query through CommunicateWithAnswer. It sends any other frame
 * without waiting, then issues an error query and rejects a non-zero error code. Replies land in
 * the port's shared input buffer, with BytesRead giving their length, so each reader must decode
 * that buffer right after its own exchange and before another call overwrites it. Numeric readers
 * parse the reply with the builder's number format and turn the value 9.9E+37 into a
 * MeasurementOverloadException.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices;

namespace Telbetor.Devices.Specialized.Multimeter.Agilent
{
    /// <summary>
    /// Setters send a mode, range or rate frame and return nothing. Getters decode whatever reply
    /// their exchange left in the input buffer. The two Convert helpers map enum values to the text
    /// that the frame builder methods take.
    /// </summary>
    public class AgilentSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<AgilentFrameBuilder>
    {
        #region Checkings

        /// <summary>
        /// Returns the whole identification reply as ASCII, read from the input buffer that the
        /// exchange just before it filled.
        /// </summary>
        internal string CheckIdentification()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());

            // Identification response without trailing CR LF
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2);
        }

        internal string CheckSerialNumber()
        {
            // Serial number is the second comma separated field of the identification response
            string serialNumber = string.Empty;

            // Port and device errors from this exchange are thrown here, outside the try, so they
            // still reach the caller.
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
            try
            {
                var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2);
                var firstElementIndex = answer.IndexOf(",", StringComparison.Ordinal);
                var secondElementIndex = answer.Substring(firstElementIndex + 1).IndexOf(",", StringComparison.Ordinal);
                // Traced on a reply of "A,123,B": the first comma is at 1, the text after it is
                // "123,B" with its comma at 3, so Substring(2, 3) gives "123".
                serialNumber = answer.Substring(firstElementIndex + 1, secondElementIndex);
            }
            catch (ArgumentOutOfRangeException)
            {
                
            }
            // With fewer than two commas one IndexOf returns -1, Substring gets a negative length
            // and throws ArgumentOutOfRangeException, which is caught, so the empty string comes
            // back instead.
            return serialNumber;
        }

        /// <summary>
        /// If the builder's frame is not a query, the confirmation path also waits 500 ms and
        /// checks that the device's error code is zero before this returns; the same holds for
        /// every setter below.
        /// </summary>
        internal void SetLocalMode()
        {
            // Execute preparation: Local mode
            CommunicateWithConfirmation(FrameBuilder.CreateSetLocalModeFrame());
        }

        internal void SetRemoteMode()
        {
            // Execute preparation: Remote mode
            CommunicateWithConfirmation(FrameBuilder.CreateSetRemoteModeFrame());
        }

        internal void ClearAllErrorFrame()
        {
            // Execute preparation: Clear all confirmations
            CommunicateWithConfirmation(FrameBuilder.CreateClearAllErrorFrame());
        }

        internal void Test()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateTestFrame());
            // The reply, stripped of CR LF, must be an integer text: anything else throws
            // FormatException from Convert.ToInt32.
            var selfTestResult = Convert.ToInt32(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2));
            if (selfTestResult != 0)
            {
                // Any non-zero self-test result is reported as OperationCanceledException, not as
                // a communication error.
                throw new OperationCanceledException();
            }
        }

        #endregion

        #region Resistance measurement

        internal void SetResistanceRate(MeasurementRate rate)
        {
            // The rate enum becomes text through ConvertModeRate; for example MeasurementRate.Fast
            // is sent as "0.1", and any unlisted value as "1".
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceRateFrame(ConvertModeRate(rate)));
        }

        internal void SetResistance()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceFrame());
        }

        internal double GetResistance()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateGetResistanceFrame());
            // Only the final byte, the LF, is cut, so the CR stays in the string;
            // NumberStyles.Float allows trailing white space, so TryParse still accepts it.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            // The buffer holds the measurement only if the builder's frame is a query; otherwise
            // it holds the reply to the error query from the confirmation step, and that text is
            // what gets parsed.
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                // Exact comparison: a reply that parses to exactly 9.9E+37 is reported as an
                // overload instead of being returned.
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            // Text that does not parse as a number ends in an ArgumentException rather than a
            // default value.
            throw new ArgumentException("Agilent: measuremet");
        }

        #endregion
        
        #region VDC

        internal void SetVDCRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVDCRateFrame(ConvertModeRate(rate)));
        }

        internal void SetVDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVDCFrame());
        }

        internal void SetVACRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVACRateFrame(ConvertModeRate(rate)));
        }

        internal void SetVAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVACFrame());
        }

        internal double GetVDC()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateGetVDCFrame());
            // Decoded the same way as GetResistance: the LF is cut, the value is parsed, and the
            // overload marker is checked.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        internal double GetVAC()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateGetVACFrame());
            // Same decoding as GetVDC, applied to the reply of the AC voltage query.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }
        #endregion

        #region IDC

        internal void SetIDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCFrame());
        }

        internal void SetIDCRange(CurrentRangeEnum range)
        {
            // ConvertModeRange sends "MIN" for LowCurrent, and "MAX" for HighCurrent and for any
            // other value.
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRangeFrame(ConvertModeRange(range)));
        }

        internal void SetIDCRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRateFrame(ConvertModeRate(rate)));
        }

        internal double CheckMeasurement()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateReadValueFrame());
            // Sends the same frame and uses the same decoding as GetMeasurementValue, so both give
            // the same result for the same device state.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        #endregion
        
        #region IAC

        internal void SetIAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACFrame());
        }

        internal void SetIACRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACRateFrame(ConvertModeRate(rate)));
        }

        internal void SetIACRange(CurrentRangeEnum range)
        {
            // Same range mapping as SetIDCRange, so an unlisted range also becomes "MAX".
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACRangeFrame(ConvertModeRange(range)));
        }

        internal double GetIDC()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateGetIDCFrame());
            // Decoded like the other readers; only the frame sent differs.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        internal double GetIAC()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateGetIACFrame());
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        internal double GetMeasurementValue()
        {
            // Execute measurement
            CommunicateWithConfirmation(FrameBuilder.CreateReadValueFrame());
            // Uses the generic read frame, so the value is in whatever function the device is set
            // to, and no mode is set here.
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return Convert.ToDouble(output);
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        /// <summary>
        /// The trigger delay is set for this one reading and put back to zero afterwards.
        /// </summary>
        internal double GetTriggeredMeasurement(int delayms)
        {
            // The delay frame goes out before the reading and a zero delay after it, so later
            // readings are not held back by this value.
            CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerDelayFrame(delayms));
            double measurement = GetMeasurementValue();
            CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerDelayFrame(0));
            return measurement;
        }

        /// <summary>
        /// OFF takes readings on the internal trigger; the two settling settings switch the
        /// automatic settling delay on or off.
        /// </summary>
        internal void SetTrigger(TriggerEnum settings)
        {
            // Each case sends exactly one frame; an undefined enum value throws before anything is
            // sent.
            switch (settings)
            {
                case TriggerEnum.OFF:
                    CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerSourceImmediateFrame());
                    break;
                case TriggerEnum.DELAY_SETTLING_ON:
                    CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerDelayAutoFrame(true));
                    break;
                case TriggerEnum.DELAY_SETTLING_OFF:
                    CommunicateWithConfirmation(FrameBuilder.CreateSetTriggerDelayAutoFrame(false));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(settings));
            }
        }

        internal void SystemReset()
        {
            // Goes through the confirmation path like any setter, so the error query follows the
            // reset frame after 500 ms.
            CommunicateWithConfirmation(FrameBuilder.CreateSystemResetFrame());
        }

        internal double GetFrequency()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateGetFrequencyFrame());
            var answer = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(answer, NumberStyles.Float, AgilentFrameBuilder.Format.NumberFormatInfo, out double output))
            {
                if (output == 9.9E+37)
                {
                    throw new MeasurementOverloadException(Device);
                }
                return output;
            }
            throw new ArgumentException("Agilent: measuremet");
        }

        #endregion

        #region Additional

        internal string CheckVersion()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateCheckVersionFrame());
            // Cuts CR LF like CheckIdentification, so the raw version text comes back unparsed.
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2);
        }

        internal string CheckFunctionSelected()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateGetFunctionFrame());
            // Returns the raw reply text without CR LF; the caller has to interpret it.
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 2);
        }

        #endregion

        #region Communications

        private string ConvertModeRange(CurrentRangeEnum range)
        {
            // Unlisted values fall back to "MAX", so an unknown range never throws here.
            var result = range switch
            {
                CurrentRangeEnum.LowCurrent => "MIN",
                CurrentRangeEnum.HighCurrent => "MAX",
                _ => "MAX"
            };
            return result;
        }

        private string ConvertModeRate(MeasurementRate rate)
        {
            // Slow maps to "10", Medium to "1" and Fast to "0.1"; the fallback matches Medium.
            var result = rate switch
            {
                MeasurementRate.Slow => "10",
                MeasurementRate.Medium => "1",
                MeasurementRate.Fast => "0.1",
                _ => "1"
            };
            return result;
        }
        
        /// <summary>
        /// Writes the frame, then polls the port until a read delivers any bytes or more than 20
        /// seconds have passed, and requires that the reply end in CR LF.
        /// </summary>
        private void CommunicateWithAnswer(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                // Assign output buffer
                SerialPort.SetOutputBuffer(initialFrame);

                // Transfer initial frame
                if (SerialPort.Write(initialFrame.Length))
                {
                    // Wait answer
                    var answerReceived = false;
                    var start = DateTime.Now;
                    TimeSpan duration;
                    do
                    {
                        // The first successful read that has bytes ends the wait, so the whole
                        // reply must arrive in that one read; a partial reply fails the CR LF
                        // check below.
                        if (SerialPort.Read(50, 0))
                        {
                            if (SerialPort.BytesRead > 0)
                            {
                                answerReceived = true;
                                break;
                            }
                        }
                        // Time is measured on the wall clock from before the first read and
                        // checked only after each read without bytes, so a read that begins just
                        // before 20 seconds is still made.
                        duration = DateTime.Now - start;
                    }
                    while (!answerReceived && duration.TotalSeconds <= 20); // 20 second - maximum delay

                    // Answer given - check it
                    if (answerReceived)
                    {
                        // A reply is accepted only if its last two bytes are CR then LF; for
                        // example, a reply ending in LF alone throws AnswerIncorrectException.
                        if (SerialPort.InputBufferBytes[SerialPort.BytesRead - 2] == (int)'\r' && 
                            SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == (int)'\n')
                        {
                            // Answer correct - processing hasn't error
                        }
                        else
                        {
                            // Answer incorrect
                            throw new AnswerIncorrectException(Device);
                        }
                    }
                    else
                    {
                        // Haven't got the answer
                        throw new NoResponseException(Device);
                    }
                }
                else
                {
                    // Write returned false, so the port itself failed; this is kept apart from a
                    // silent device, which gives NoResponseException.
                    throw new PortOperationException();
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }

        /// <summary>
        /// Only a failed write is reported; no reply is read, and nothing waits for one.
        /// </summary>
        private void CommunicateWithoutAnswer(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                // Assign output buffer
                SerialPort.SetOutputBuffer(initialFrame);

                // Transfer initial frame
                if (!SerialPort.Write(initialFrame.Length)) throw new PortOperationException();
            }
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }

        /// <summary>
        /// Queries are answered directly with no error check. Other commands are sent, given 500
        /// ms, and then confirmed by an error query that goes straight to CommunicateWithAnswer, so
        /// this method never calls itself.
        /// </summary>
        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            // '?' is 0x3f in ASCII, and the check looks at the byte three from the end of the
            // frame to decide whether the frame is a query.
            if (initialFrame != null)
            {
                // Check is frame had question mark?
                if (initialFrame[initialFrame.Length - 3] == 0x3f)
                {
                    // Do transfer with answer
                    CommunicateWithAnswer(initialFrame);
                }
                else
                {
                    // Does transfer without answer
                    CommunicateWithoutAnswer(initialFrame);

                    // Wait
                    Thread.Sleep(500);

                    // Read Confirmation
                    CommunicateWithAnswer(FrameBuilder.CreateCheckErrorFrame());

                    // Read confirmation
                    var response = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                    // The decoded reply still ends in CR LF, but only the text before the first
                    // comma is parsed. Traced: "0,..." gives a comma at 1 and code 0, which
                    // passes; "-5,..." parses to -5 and throws.
                    var firstElementIndex = response.IndexOf(",", StringComparison.Ordinal);
                    // With no comma, or with a comma at index 0, no code is parsed and the command
                    // counts as confirmed.
                    if (firstElementIndex > 0)
                    {
                        // The numeric error code before the first comma is parsed; a non-numeric
                        // reply throws FormatException and a non-zero error code raises here.
                        if (Convert.ToInt32(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, firstElementIndex), CultureInfo.InvariantCulture) != 0)
                        {
                            // A non-zero error code is reported the same way as a malformed reply,
                            // so callers cannot tell the two apart by exception type.
                            throw new AnswerIncorrectException(Device);
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentNullException("initialFrame");
            }
        }

        #endregion
    }
}
