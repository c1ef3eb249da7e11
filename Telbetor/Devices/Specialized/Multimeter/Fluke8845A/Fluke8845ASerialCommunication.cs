/*
 * Drives the multimeter over a serial port. Each operation takes a command frame from FrameBuilder
 * and sends it through one of three private transport helpers; for queries it turns the ASCII
 * reply into a string, number or register value. CommunicateWithConfirmation sends a frame whose
 * byte before the final line feed is '?' to CommunicateWithAnswer, which reads single bytes until
 * a line feed arrives; other frames are only written. Numeric replies of 9.9E+37 raise
 * MeasurementOverloadException. A timed series runs PrepareForSeriesMeasurements,
 * TriggerSeriesMeasurement, then GetBufferSamples, which share the two fields.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using static Telbetor.Devices.Specialized.Multimeter.Fluke8845A.Fluke8845ADeviceConstants;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    public class Fluke8845ASerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<Fluke8845AFrameBuilder>
    {
        internal string CheckIdentification()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
            // Length - FrameEndingLength drops the trailing CR LF from the reply.
            string IdentificationString = Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength);
            // Uppercasing first makes the search insensitive to case. When the reply contains the
            // 45 text, the L1 language frame is sent and the identity is queried again; otherwise
            // the first reply is returned as it stands.
            if (IdentificationString.ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE, 45"))
            {
                SetFluke8845ALanguage();
            }
            else
            {
                return IdentificationString;
            }

            Answer = CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());

            return Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength);
        }

        internal string CheckSerialNumber()
        {
            string serialNumer = string.Empty;

            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());

            try
            {
                string identificationString = Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength);
                // firstComa is the index of the second comma, found by searching from just past
                // the first one. The serial number is the field between the second and third
                // commas. Example: "A,B,C,D" gives firstComa 3; the rest, "C,D", has its comma at
                // 1, so the result is "C".
                int firstComa = identificationString.IndexOf(",", identificationString.IndexOf(",") + 1, StringComparison.Ordinal);
                int lastComa = identificationString.Substring(firstComa + 1).IndexOf(",", StringComparison.Ordinal);
                serialNumer = identificationString.Substring(firstComa + 1, lastComa);
            }
            catch (ArgumentOutOfRangeException)
            {
                // ignore
            }

            // Stays empty when parsing threw. A reply with no third comma, such as "A,B,C", passes
            // a length of -1 to Substring, and a reply shorter than the CR LF ending fails in
            // GetString; both end up here.
            return serialNumer;
        }

        internal void SetLocalMode()
        {
            CommunicateWithoutAnswer(FrameBuilder.CreateSetLocalModeFrame());
        }

        internal void SetRemoteMode()
        {
            CommunicateWithoutAnswer(FrameBuilder.CreateSetRemoteModeFrame());
            // The write-only path does not wait for the instrument, so this 100 ms pause is the
            // only delay before the caller's next frame.
            Thread.Sleep(100);
        }

        internal void SetFluke45Language()
        {
            CommunicateWithoutAnswer(FrameBuilder.CreateSetFluke45Language());
        }

        internal void SetFluke8845ALanguage()
        {

            CommunicateWithoutAnswer(FrameBuilder.CreateSetFluke8845ALanguage());
        }

        internal void ClearAllErrorFrame()
        {
            // *CLS does not end in '?', so the confirmation helper only writes it; the empty array
            // it returns is discarded.
            CommunicateWithConfirmation(FrameBuilder.CreateClearAllErrorFrame());
        }

        internal void SetResistanceRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceRateFrame(ConvertModeRate(rate)));
        }

        internal void SetResistance()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceFrame());
        }

        internal void SetFrequency()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame());
        }

        internal double GetResistance()
        {
            // MEAS:RES? ends in '?', so the reply is read up to the line feed. Length - 1 drops
            // only the LF. The CR left at the end is accepted because NumberStyles.Float allows
            // trailing white space.
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetResistanceFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet R");

            // 9.9E+37 is compared exactly; a reading equal to it raises an overload instead of
            // being returned.
            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal double GetFrequency()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetFrequencyFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet FREQ");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal void SetVDCRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVDCRateFrame(ConvertModeRate(rate)));
        }

        internal void SetVDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVDCFrame());
        }

        internal void SetVAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetVACFrame());
        }

        internal double GetVDC()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetVDCFrame());
            double measurement;
            // Uses the same parse as GetResistance: only the LF is trimmed, and an unparsable
            // reply throws ArgumentException.
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet VDC");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal double GetVAC()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetVACFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet VAC");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal void SetIDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCFrame());
        }

        internal void SetIDCRange(CurrentRangeEnum range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRangeFrame(ConvertModeRange(range)));
        }

        internal void SetIDCRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRateFrame(ConvertModeRate(rate)));
        }

        internal double CheckMeasurement()
        {
            // Sends a single READ? with no retry; GetMeasurementValue is the form that retries.
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateReadValueFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal void SetIAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACFrame());
        }

        internal void SetIACRange(CurrentRangeEnum range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACRangeFrame(ConvertModeRange(range)));
        }

        internal double GetIDC()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetIDCFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet IDC");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal double GetIAC()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetIACFrame());
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: measuremet IAC");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal double GetMeasurementValue()
        {
            // Makes up to three READ? attempts. An unparsable reply, such as the bare CR LF
            // produced when a port read returns no byte, moves on to the next attempt. An overload
            // reading throws at once without retrying.
            for (int i = 0; i < 3; i++)
            {
                byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateReadValueFrame());
                double answer;
                if (double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out answer))
                {
                    if (answer == 9.9E+37)
                        throw new MeasurementOverloadException(Device);

                    return answer;
                }
            }
            // Reached only after three unparsable replies in a row.
            throw new ArgumentException("FLUKE 8845A: measuremet");
        }

        internal double GetACDetectorBandwidth()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetACDetectorBandwidth());
            double bandwidth;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out bandwidth))
                throw new ArgumentException("FLUKE 8845A: bandwidth");

            if (bandwidth == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return bandwidth;
        }

        internal double GetNPLC(string function)
        {
            // function becomes the command prefix, typically a name from CheckFunctionSelected.
            // The parsed reply feeds the conversion-time estimate for series measurements.
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetNPLC(function));
            double nplc;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out nplc))
                throw new ArgumentException("FLUKE 8845A: NPLC");

            if (nplc == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return nplc;
        }

        internal string CheckVersion()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateCheckVersionFrame());
            return Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength);
        }

        internal string CheckFunctionSelected()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetFunctionFrame());
            // Removes double quotes so the reply can be reused as a command prefix; a quoted name
            // followed by CR LF becomes the bare name.
            return Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength).Replace("\"", string.Empty);
        }

        internal void SystemReset()
        {
            // The frame ends in ';', so it is written without waiting for any reply.
            CommunicateWithoutAnswer(FrameBuilder.CreateSystemReset());
        }

        internal void SetTrigger(TriggerEnum settings)
        {
            // Button and bus triggering send the same single-count frame. Any value other than the
            // three listed throws before anything is written.
            switch (settings)
            {
                case TriggerEnum.NoTriger:
                    {
                        CommunicateWithoutAnswer(FrameBuilder.CreateResetTrigger());
                        break;
                    }
                case TriggerEnum.TriggerFromButton:
                case TriggerEnum.UniversalTriggerFromBus:
                    {
                        CommunicateWithoutAnswer(FrameBuilder.CreateSetTrigger());
                        break;
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException("FLUKE 8845A: SetTrigger incorrect");
                    }
            }
        }

        internal Fluke8845AStandardEventRegister GetStandardEventRegister()
        {
            // The parsed integer is cast straight to the register type, so any set bits are
            // carried over unchanged.
            return (Fluke8845AStandardEventRegister)GetRegisterValue(FrameBuilder.CreateGetStandardEventFrame());
        }

        internal Fluke8845AQuestionableEventRegister GetQuestionableEventRegister()
        {
            return (Fluke8845AQuestionableEventRegister)GetRegisterValue(FrameBuilder.CreateGetQuestionableRegisterFrame());
        }

        internal bool CheckOperationComplete()
        {
            byte[] Answer = CommunicateWithConfirmation(FrameBuilder.CreateGetOperationComplete());
            // Returns true when the reply contains the character '1' anywhere. A reply of "0", or
            // an empty reply that is only CR LF, gives false.
            return Encoding.ASCII.GetString(Answer, 0, Answer.Length - DeviceConstants.FrameEndingLength).Contains("1");
        }

        private int GetRegisterValue(byte[] frame)
        {
            // Calls the answer path directly, skipping the '?' check. int.TryParse uses integer
            // style in the current culture, which accepts the trailing CR as white space.
            byte[] Answer = CommunicateWithAnswer(frame);
            int registerValue;
            if (!int.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), out registerValue))
                throw new AnswerIncorrectException(Device, "Fluke 8845A: Cannot read register");

            return registerValue;
        }

        internal double GetTriggeredMeasurement(int delayms)
        {
            // The delay applies to the READ? that follows and is then set back to zero. Both delay
            // frames are write-only, so no reply is awaited for them.
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(delayms));
            double measurement = GetMeasurementValue();
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(0));

            return measurement;
        }

        #region Measurement series

        /// <summary>
        /// Spreads the samples over the time span. The per-sample interval is in milliseconds.
        /// Example: 1000 ms over 10 samples gives 100 ms per sample;
        /// with DC at NPLC 1 (about 20 ms conversion), the trigger delay becomes 80 ms. A negative
        /// result is clamped to 0. A sample count of zero divides to infinity.
        /// </summary>
        internal void PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            double measurementTimeSpanMiliSeconds = (double)timeSpanMiliSeconds / (double)samples;
            string functionName = CheckFunctionSelected();
            double conversionTimeMiliSeconds = GetApproximateConversionTimeMiliSeconds(functionName);
            // The cast truncates toward zero, so 99.9 ms becomes 99.
            int triggerDelayMiliSeconds = (int)(measurementTimeSpanMiliSeconds - conversionTimeMiliSeconds);
            triggerDelayMiliSeconds = (triggerDelayMiliSeconds < 0) ? 0 : triggerDelayMiliSeconds;

            // Kept for GetBufferSamples, which waits at least this long after the trigger before
            // fetching.
            _seriesTimeSpan = timeSpanMiliSeconds;

            // Remote mode, with its 100 ms pause, goes out before the sample-count, delay and
            // filter frames.
            SetRemoteMode();
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerSamples(samples));
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(triggerDelayMiliSeconds));
            SetEnableDigitalFilter(functionName, false);
        }

        internal void TriggerSeriesMeasurement()
        {
            CommunicateWithoutAnswer(FrameBuilder.CreateTriggerBufferMeasurementFrame());
            // The timestamp is taken after the INIT frame has been written, so the wait in
            // GetBufferSamples counts from that point.
            _lastTriggerStart = DateTime.Now;
        }

        private double GetApproximateConversionTimeMiliSeconds(string function)
        {
            double approximateConversionTimeMiliSeconds = 0.0;

            // AC functions take a fixed settling time from the detector bandwidth read back from
            // the instrument. Other functions use 20 ms per power-line cycle, so NPLC 10 gives 200
            // ms.
            if (function.Contains("AC"))
            {
                double filterbandwith = GetACDetectorBandwidth();

                int filterConstant;

                // A bandwidth of 0 adds nothing. A reading that matches none of the three enum
                // values throws ArgumentOutOfRangeException.
                if (filterbandwith == 0.0)
                {
                    filterConstant = 0;
                }
                else if (filterbandwith == (double)Fluke8845AFilterACBandwidth.Slow_3Hz)
                {
                    filterConstant = 3000;
                }
                else if (filterbandwith == (double)Fluke8845AFilterACBandwidth.Medium_20Hz)
                {
                    filterConstant = 1000;
                }
                else if (filterbandwith == (double)Fluke8845AFilterACBandwidth.Fast_200Hz)
                {
                    filterConstant = 170;
                }
                else
                    throw new ArgumentOutOfRangeException("bandwidth" + filterbandwith);

                approximateConversionTimeMiliSeconds += (double)filterConstant;
            }
            else
            {
                approximateConversionTimeMiliSeconds += GetNPLC(function) * 20;
            }

            return approximateConversionTimeMiliSeconds;
        }

        internal List<double> GetBufferSamples()
        {
            // Measures the time since the last trigger. Example: with a 1000 ms span and 300 ms
            // elapsed, the sleep is 700 + 500 = 1200 ms; if the span has already passed, there is
            // no sleep.
            int currentTimeSpanMiliseconds = (int)(DateTime.Now - _lastTriggerStart).TotalMilliseconds;

            if (currentTimeSpanMiliseconds < _seriesTimeSpan)
            {
                Thread.Sleep((_seriesTimeSpan - currentTimeSpanMiliseconds) + 500);
            }

            // Polls *OPC? up to 20 times, 100 ms apart, on top of the 200 ms wait inside each
            // query. If completion is never reported, the buffer is fetched anyway.
            int headroom = 20;
            while (headroom > 0 && !CheckOperationComplete())
            {
                Thread.Sleep(100);
                headroom--;
            }
            byte[] Answer = CommunicateWithAnswer(FrameBuilder.CreateGetBufferData());
            string strData = Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1);
            // Buffer values are separated by commas, and each goes through ConvertToDouble, so an
            // unparsable field becomes 0 instead of throwing.
            return strData.Split(',').Select(x => ConvertToDouble(x)).ToList();
        }

        private double ConvertToDouble(string number)
        {
            double convertedNumber;

            // The TryParse result is ignored; on failure the out value is 0. NumberStyles.Any with
            // the invariant culture accepts exponents and a '.' decimal point.
            double.TryParse(number, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedNumber);

            return convertedNumber;
        }
        #endregion Measurement series

        internal void SetManualRange(double expectedMaxValue)
        {
            // The selected function is read again on every call, so the range frame always targets
            // the current function.
            string functionName = CheckFunctionSelected();
            CommunicateWithConfirmation(FrameBuilder.CreateSetManualRange(functionName, expectedMaxValue));
        }

        internal void SetAutoRange()
        {
            string functionName = CheckFunctionSelected();
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoRange(functionName));
        }

        internal void SetAutoRange(string function)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoRange(function));
        }

        internal double GetRange()
        {
            string functionName = CheckFunctionSelected();
            // The range query ends in "? ", so it goes through the answer path directly rather
            // than the confirmation helper.
            byte[] Answer = CommunicateWithAnswer(FrameBuilder.CreateGetRange(functionName));
            double measurement;
            if (!double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out measurement))
                throw new ArgumentException("FLUKE 8845A: Get Range");

            if (measurement == 9.9E+37)
                throw new MeasurementOverloadException(Device);

            return measurement;
        }

        internal MeasurementRate GetACFilter()
        {
            string functionName = CheckFunctionSelected();
            byte[] Answer = CommunicateWithAnswer(FrameBuilder.CreateGetACFilterBandwidth());
            double bandwidth;
            if (double.TryParse(Encoding.ASCII.GetString(Answer, 0, Answer.Length - 1), NumberStyles.Float, Fluke8845AFrameBuilder.Format.NumberFormatInfo, out bandwidth))
            {
                if (bandwidth == 9.9E+37)
                    throw new MeasurementOverloadException(Device);

                // The value is truncated to int before matching, so 3, 20 and 200 map to Slow,
                // Medium and Fast. Any other bandwidth throws; an unparsable reply reaches the
                // final throw below.
                int Ibandwidth = (int)bandwidth;

                switch (Ibandwidth)
                {
                    case 3:
                        {
                            return MeasurementRate.Slow;
                        }
                    case 20:
                        {
                            return MeasurementRate.Medium;
                        }
                    case 200:
                        {
                            return MeasurementRate.Fast;
                        }
                    default:
                        {
                            throw new ArgumentException("FLUKE 8845A: GetACFilter " + Ibandwidth);
                        }
                }
            }

            throw new ArgumentException("FLUKE 8845A: Get Range");
        }

        internal void SetACFilter(MeasurementRate rate)
        {
            // Slow, Medium and Fast map to Slow_3Hz, Medium_20Hz and Fast_200Hz; any other rate
            // throws before a frame is sent.
            Fluke8845AFilterACBandwidth bandwidth = ConvertRateToACFilterBandwidth(rate);
            SetACFilter(bandwidth);
        }

        internal void SetACFilter(Fluke8845AFilterACBandwidth bandwidth)
        {
            // The set frame contains no '?', so it is only written.
            CommunicateWithConfirmation(FrameBuilder.CreateSetACFilterBandwidth(bandwidth));
        }

        internal void SetEnableDigitalFilter(string function, bool enabled)
        {
            // Any function name containing "AC" is skipped, so series preparation on an AC
            // function sends no filter frame.
            if (function.Contains("AC"))
                return;

            CommunicateWithConfirmation(FrameBuilder.CreateSetDigitalFilter(function, enabled));
        }

        internal void SetEnableAnalogDCFilter(string function, bool enabled)
        {
            if (function.Contains("AC"))
                return;

            CommunicateWithConfirmation(FrameBuilder.CreateSetAnalogDCFilter(function, enabled));
        }

        /// <summary>
        /// The returned text is appended directly after RANG, so each value carries its own leading
        /// space or colon. VeryLowCurrent shares MIN with LowCurrent, and unlisted values fall back
        /// to MAX.
        /// </summary>
        private string ConvertModeRange(CurrentRangeEnum range)
        {
            switch (range)
            {
                case CurrentRangeEnum.LowCurrent:
                    return " MIN";
                case CurrentRangeEnum.HighCurrent:
                    return " MAX";
                case CurrentRangeEnum.AutoRange:
                    return ":AUTO ON";
                case CurrentRangeEnum.VeryLowCurrent:
                    return " MIN";

                default:
                    return " MAX";
            }
        }

        private string ConvertModeRate(MeasurementRate rate)
        {
            // Gives the NPLC text: 10 for Slow, 1 for Medium and 0.1 for Fast; any other rate
            // falls back to 1.
            switch (rate)
            {
                case MeasurementRate.Slow:
                    return "10";
                case MeasurementRate.Medium:
                    return "1";
                case MeasurementRate.Fast:
                    return "0.1";

                default:
                    return "1";
            }
        }

        private Fluke8845AFilterACBandwidth ConvertRateToACFilterBandwidth(MeasurementRate rate)
        {
            switch (rate)
            {
                case MeasurementRate.Slow:
                    return Fluke8845AFilterACBandwidth.Slow_3Hz;
                case MeasurementRate.Medium:
                    return Fluke8845AFilterACBandwidth.Medium_20Hz;
                case MeasurementRate.Fast:
                    return Fluke8845AFilterACBandwidth.Fast_200Hz;
                default:
                    throw new ArgumentOutOfRangeException($"ConvertRateToACFilterBandwidth{rate}");
            }
        }

        private string ConvertModeBandwidth(MeasurementRate rate)
        {
            switch (rate)
            {
                case MeasurementRate.Slow:
                    return "2";
                case MeasurementRate.Medium:
                    return "20";
                case MeasurementRate.Fast:
                    return "200";

                default:
                    return "1";
            }
        }

        private byte[] CommunicateWithAnswer(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                // The frame is loaded into the port's output buffer, and Write is then given its
                // length; a false result throws PortOperationException.
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    string AnswerString = string.Empty;
                    // A fixed 200 ms wait comes before reading, so every query costs at least that
                    // long.
                    Thread.Sleep(200);
                    do
                    {
                        if (!SerialPort.Read(1))
                        {
                            throw new PortOperationException();
                        }
                        // A read that returns no byte appends CR LF, which ends the loop. A silent
                        // instrument therefore yields a reply of just CR LF, which the numeric
                        // parsers reject.
                        if (SerialPort.BytesRead == 0)
                        {
                            AnswerString += Encoding.ASCII.GetString([0x0D, 0x0A]);
                            continue;
                        }
                        AnswerString += Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 1);
                    } while (AnswerString[(AnswerString.Length > 0) ? (AnswerString.Length - 1) : 0] != '\n');

                    return Encoding.ASCII.GetBytes(AnswerString);
                }

                throw new PortOperationException();
            }

            throw new ArgumentNullException("initialFrame");
        }

        private void CommunicateWithoutAnswer(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    return;
                }

                throw new PortOperationException();
            }

            throw new ArgumentNullException("initialFrame");
        }

        private byte[] CommunicateWithConfirmation(byte[] initialFrame)
        {
            int actualAttempts = 0;
            int totalAttempts = 2;
            string errorLog = string.Empty;

            if (initialFrame != null)
            {
                // Length - 2 is the byte before the line feed that every builder frame ends with,
                // and 0x3F is '?'. A frame such as "RANG? " has a space there and takes the
                // write-only path.
                if (initialFrame[initialFrame.Length - 2] == 0x3F)
                    return CommunicateWithAnswer(initialFrame);

                do
                {
                    // Frames that are not queries are written once and answered with an empty
                    // array, so callers must not parse the result.
                    CommunicateWithoutAnswer(initialFrame);

                    return [];
                } while (actualAttempts++ < totalAttempts);

                if (actualAttempts == totalAttempts)
                {
                    string initFrameString = Encoding.ASCII.GetString(initialFrame, 0, initialFrame.Count());
                    throw new AnswerIncorrectException(Device, $"{initFrameString}{Environment.NewLine}{errorLog}");
                }

                return [];
            }

            throw new ArgumentNullException("initialFrame");
        }

        /// <summary>
        /// Set by TriggerSeriesMeasurement and read by GetBufferSamples to measure the time elapsed
        /// since the trigger.
        /// </summary>
        private DateTime _lastTriggerStart;

        /// <summary>
        /// Series duration in milliseconds, stored by PrepareForSeriesMeasurements for the wait in
        /// GetBufferSamples.
        /// </summary>
        private int _seriesTimeSpan;
    }
}
