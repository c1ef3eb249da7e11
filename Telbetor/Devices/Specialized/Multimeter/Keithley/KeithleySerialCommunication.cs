/*
 * Drives a multimeter over a serial port: each operation builds a command frame with the frame
 * builder, writes it, and for queries reads an ASCII reply from the port's input buffer. Most
 * operations go through CommunicateWithConfirmation, which decides from the frame's shape whether
 * to wait for a reply. Replies are decoded by dropping the last byte and parsing the rest as text,
 * and the value 9.9E37 is turned into MeasurementOverloadException. Series measurement keeps state
 * in fields across calls, so PrepareForSeriesMeasurements, TriggerSeriesMeasurement and
 * GetBufferSamples must be called in that order.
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

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    /// <summary>
    /// Every getter decodes whatever the shared port input buffer holds after its own exchange, so
    /// calls on one instance must not interleave, or a method could parse another call's reply.
    /// </summary>
    public class KeithleySerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<KeithleyFrameBuilder>
    {
        /// <summary>
        /// Expected byte count of a buffer dump. PrepareForSeriesMeasurements sets it and
        /// GetBufferSamples uses it both as the read cap and as the stop length. It is zero until a
        /// series is prepared.
        /// </summary>
        private int m_BufferDataLenght;
        /// <summary>
        /// Local time at which TriggerSeriesMeasurement wrote its frame. GetBufferSamples measures
        /// elapsed time from here.
        /// </summary>
        private DateTime m_LastTriggerStart;
        /// <summary>
        /// Span of the whole series in milliseconds as passed to PrepareForSeriesMeasurements.
        /// GetBufferSamples waits at least this long after the trigger before reading.
        /// </summary>
        private int m_SeriesTimeSpan;

        #region Base Commands

        /// <summary>
        /// The identification reply is returned with its final byte cut off. That byte is the
        /// terminator that CommunicateWithAnswer checks.
        /// </summary>
        internal string CheckIdentification()
        {
            byte[] initialFrame = FrameBuilder.CreateIdentificationFrame();
            CommunicateWithConfirmation(initialFrame);
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
        }

        /// <summary>
        /// Takes the text between the last two commas of the identification reply. Example:
        /// "M,X,1234,V1" has its last comma at index 8 and the one before at index 3, so
        /// Substring(4, 4) gives "1234". With no comma, Substring(0, -1) throws and the empty
        /// string is returned. With one comma, the first field comes back.
        /// </summary>
        internal string CheckSerialNumber()
        {
            string serialNumber = string.Empty;
            byte[] initialFrame = FrameBuilder.CreateIdentificationFrame();
            CommunicateWithConfirmation(initialFrame);

            try
            {
                var device = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
                var lastComaPosition = device.LastIndexOf(',');
                var secondComaPosition = device.Substring(0, lastComaPosition).LastIndexOf(',');
                serialNumber = device.Substring(secondComaPosition + 1, lastComaPosition - secondComaPosition - 1);
            }
            catch (ArgumentOutOfRangeException) { }

            return serialNumber;
        }

        /// <summary>
        /// A setter like this one waits for a reply only if the built frame has '?' three bytes
        /// from its end; otherwise the frame is just written.
        /// </summary>
        internal void SetLocalMode()
        {
            byte[] initialFrame = FrameBuilder.CreateSetLocalModeFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetRemoteMode()
        {
            byte[] initialFrame = FrameBuilder.CreateSetRemoteModeFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal void Reset()
        {
            byte[] initialFrame = FrameBuilder.CreateResetFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetDisableInit()
        {
            byte[] initialFrame = FrameBuilder.CreateSetDisableInit();
            CommunicateWithConfirmation(initialFrame);
        }

        /// <summary>
        /// Passes only when the reply parses to 0. Any other integer throws
        /// OperationCanceledException, and non-integer text makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        internal void Test()
        {
            byte[] initialFrame = FrameBuilder.CreateTestFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (Convert.ToInt32(result, CultureInfo.InvariantCulture) != 0)
            {
                throw new OperationCanceledException();
            }
        }

        #endregion

        #region Resistance

        /// <summary>
        /// ConvertModeRate turns the enum into the text placed in the frame. An unknown enum value
        /// gets the Medium text.
        /// </summary>
        internal void SetResistanceRate(MeasurementRate rate)
        {
            byte[] initialFrame = FrameBuilder.CreateSetResistanceRateFrame(ConvertModeRate(rate));
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetResistance()
        {
            byte[] initialFrame = FrameBuilder.CreateSetResistanceFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        /// <summary>
        /// The reply is parsed with the frame builder's number format. A reply exactly equal to
        /// 9.9E37 is reported as overload instead of being returned, and text that does not parse
        /// throws ArgumentException. The getters below repeat this decode.
        /// </summary>
        internal double GetResistance()
        {
            byte[] initialFrame = FrameBuilder.CreateGetResistanceFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return value;
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        #endregion

        #region VDC

        internal void SetVDCRate(MeasurementRate rate)
        {
            byte[] initialFrame = FrameBuilder.CreateSetVDCRateFrame(ConvertModeRate(rate));
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetVDC()
        {
            byte[] initialFrame = FrameBuilder.CreateSetVDCFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        #endregion

        #region VAC

        internal void SetVACRate(MeasurementRate rate)
        {
            byte[] initialFrame = FrameBuilder.CreateSetVACRateFrame(ConvertModeRate(rate));
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetVAC()
        {
            byte[] initialFrame = FrameBuilder.CreateSetVACFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal double GetVDC()
        {
            byte[] initialFrame = FrameBuilder.CreateGetVDCFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        internal double GetVAC()
        {
            byte[] initialFrame = FrameBuilder.CreateGetVACFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);

            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        /// <summary>
        /// Passes the frequency frame straight to CommunicateWithConfirmation. The decode and
        /// overload rules match the other getters.
        /// </summary>
        internal double GetFrequency()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateGetFrequencyFrame());
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);

            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return value;
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        #endregion

        #region IDC

        internal void SetIDC()
        {
            byte[] initialFrame = FrameBuilder.CreateSetIDCFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetIDCRate(MeasurementRate rate)
        {
            byte[] initialFrame = FrameBuilder.CreateSetIDCRateFrame(ConvertModeRate(rate));
            CommunicateWithConfirmation(initialFrame);
        }

        /// <summary>
        /// ConvertModeRange sends MIN only for LowCurrent. Every other value, including unknown
        /// ones, selects MAX.
        /// </summary>
        internal void SetIDCRange(CurrentRangeEnum range)
        {
            byte[] initialFrame = FrameBuilder.CreateSetIDCRangeFrame(ConvertModeRange(range));
            CommunicateWithConfirmation(initialFrame);
        }

        #endregion

        #region IAC

        internal void SetIAC()
        {
            byte[] initialFrame = FrameBuilder.CreateSetIACFrame();
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetIACRate(MeasurementRate rate)
        {
            byte[] initialFrame = FrameBuilder.CreateSetIACRateFrame(ConvertModeRate(rate));
            CommunicateWithConfirmation(initialFrame);
        }

        internal void SetIACRange(CurrentRangeEnum range)
        {
            byte[] initialFrame = FrameBuilder.CreateSetIACRangeFrame(ConvertModeRange(range));
            CommunicateWithConfirmation(initialFrame);
        }

        internal double GetIDC()
        {
            byte[] initialFrame = FrameBuilder.CreateGetIDCFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        internal double GetIAC()
        {
            byte[] initialFrame = FrameBuilder.CreateGetIACFrame();
            CommunicateWithConfirmation(initialFrame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        #endregion

        #region Single

        /// <summary>
        /// Abort and initiate are written without waiting for a reply, so the meter receives both
        /// before the fetch query. Only the fetch reply is read and decoded.
        /// </summary>
        internal double GetMeasurementValue()
        {

            var frame = FrameBuilder.CreateSetTriggerAbortFrame();
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerInitiateFrame(true);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateFetchValueFrame();
            CommunicateWithConfirmation(frame);
            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }


            throw new ArgumentException("Keithley: measuremet");
        }


        /// <summary>
        /// For a function name without "AC", no frame is sent and 0 is returned.
        /// GetApproximateConversionTimeMiliSeconds calls this only for AC names, so a 0 there means
        /// the meter itself replied 0.
        /// </summary>
        internal double GetMeasurementBandwidth(string function)
        {
            if (!function.Contains("AC"))
                return 0;

            var frame = FrameBuilder.CreateGetBandwidth(function);
            CommunicateWithConfirmation(frame);


            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: bandwidth");
        }

        internal string CheckVersion()
        {
            byte[] frame = FrameBuilder.CreateCheckVersionFrame();
            CommunicateWithConfirmation(frame);
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);

        }

        /// <summary>
        /// Every double quote is removed from the reply, so the bare function name can be passed
        /// into frames that take a function, as SetManualRange, GetRange and
        /// PrepareForSeriesMeasurements do.
        /// </summary>
        internal string CheckFunctionSelected()
        {
            byte[] result = FrameBuilder.CreateGetFunctionFrame();
            CommunicateWithConfirmation(result);

            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1).Replace("\"", string.Empty);
        }

        /// <summary>
        /// Uses the read-value query instead of the abort, initiate and fetch sequence of
        /// GetMeasurementValue. The decode rules are the same.
        /// </summary>
        internal double CheckMeasurement()
        {
            byte[] frame = FrameBuilder.CreateReadValueFrame();
            CommunicateWithConfirmation(frame);

            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: measuremet");
        }

        #endregion

        #region Series

        /// <summary>
        /// Written without reading, so any bytes the meter sends back stay in the port until the
        /// next read.
        /// </summary>
        internal void SystemReset()
        {
            var frame = FrameBuilder.CreateSystemReset();
            CommunicateWithoutAnswer(frame);
        }

        /// <summary>
        /// OUT and IN build the same frame, and only IMMEDIATE builds the reset frame. Any other
        /// value throws before anything is written.
        /// </summary>
        internal void SetTrigger(TriggerEnum settings)
        {
            var frame = settings switch
            {
                TriggerEnum.IMMEDIATE => FrameBuilder.CreateResetTrigger(),
                TriggerEnum.OUT => FrameBuilder.CreateSetTrigger(),
                TriggerEnum.IN => FrameBuilder.CreateSetTrigger(),
                _ => throw new ArgumentOutOfRangeException("Keithley: SetTrigger incorrect")
            };
            CommunicateWithoutAnswer(frame);
        }

        /// <summary>
        /// The requested delay applies to one GetMeasurementValue call and is then set to 1. If the
        /// reading throws, the second delay frame is not sent and the meter keeps delayms.
        /// </summary>
        internal double GetTriggeredMeasurement(int delayms)
        {
            var frame = FrameBuilder.CreateSetTriggerDelay(delayms);
            CommunicateWithoutAnswer(frame);

            double measurementValue = GetMeasurementValue();

            frame = FrameBuilder.CreateSetTriggerDelay(1);
            CommunicateWithoutAnswer(frame);

            return measurementValue;
        }

        internal void PrepareForSeriesMeasurements(int samples, int timeSpanMiliSeconds)
        {
            // The span is shared evenly between samples. Example: 1000 ms over 10 samples gives
            // 100 ms per sample.
            double triggerDelay = (double)timeSpanMiliSeconds / samples;

            string function = CheckFunctionSelected();
            // The function name and the conversion-time queries are read before any setup frame is
            // written. Each of these queries reads a reply from the same port.
            double conversionTimems = GetApproximateConversionTimeMiliSeconds(function);

            // Subtracts the expected conversion time per sample. Example: a DC function with rate
            // 1 converts in 20 ms, so 100 ms per sample gives an 80 ms delay. The cast truncates
            // (99.9 becomes 99), and a conversion longer than the per-sample share clamps the
            // delay to 0.
            var delayms = (int)(triggerDelay - conversionTimems);
            delayms = delayms < 0 ? 0 : delayms;

            // The setup frames are all written without reading replies, in this order. The buffer
            // is sized to the sample count last.
            var frame = FrameBuilder.CreateSetFilterFrame(function, false);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerCountFrame(1);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerInitiateFrame(false);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerSampleFrame(samples);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerDelay(delayms);
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetTriggerAbortFrame();
            CommunicateWithoutAnswer(frame);
            frame = FrameBuilder.CreateSetBufferPointsAndSourceFrame(samples);
            CommunicateWithoutAnswer(frame);

            // bufferItemLen 16 jest stałe dla Trybu Detailed z obcięciem miliseconds i skróceniem zapisu
            int bufferItemLen = 16;
            // The expected dump is 16 bytes per sample plus 20 bytes of slack. Example: 10 samples
            // give 180 bytes. This length is passed to the buffer read and caps the bytes collected,
            // so it must match the reading format set on the meter.
            m_BufferDataLenght = samples * bufferItemLen + 20;
            // Kept for GetBufferSamples, which waits this long after TriggerSeriesMeasurement
            // before reading.
            m_SeriesTimeSpan = timeSpanMiliSeconds;
        }

        internal void TriggerSeriesMeasurement()
        {
            // Returns right after the write. The start time recorded below is what
            // GetBufferSamples counts from.
            var frame = FrameBuilder.CreateTriggerBufferMeasurementFrame();
            CommunicateWithoutAnswer(frame);
            m_LastTriggerStart = DateTime.Now;
        }

        internal List<double> GetBufferSamples()
        {
            // Waits out the rest of the series plus a 50 ms margin. Example: with a 1000 ms span
            // and 300 ms already passed, it sleeps 750 ms.
            int milisecondsPassed = (int)(DateTime.Now - m_LastTriggerStart).TotalMilliseconds;
            if (milisecondsPassed < m_SeriesTimeSpan)
            {
                Thread.Sleep(m_SeriesTimeSpan - milisecondsPassed + 50);
            }

            // Then polls the operation register up to 20 times, 100 ms apart (about 2 s), until
            // Idle is set. When the retries run out, the buffer is read anyway.
            int retries = 20;
            while (retries > 0 && !GetOperationStatusEventRegister().HasFlag(KeithleyOperationEventRegister.Idle))
            {
                Thread.Sleep(100);
                retries--;
            }

            var frame = FrameBuilder.CreateGetBufferDataFrame();
            // ignoreConfirmation is true because this first read can end before the terminator.
            // m_BufferDataLenght caps the read.
            CommunicateWithAnswer(frame, true, m_BufferDataLenght);

            // Further chunks are collected until the reply ends in byte 13, the expected length is
            // reached or about 3 seconds pass.
            var data = new List<byte>(SerialPort.GetInputBuffer().Take(SerialPort.BytesRead));
            var readStart = DateTime.Now;
            // data is never empty here, because CommunicateWithAnswer throws NoResponseException
            // when no byte arrived. Reading its last item therefore cannot fail.
            while (data.Count < m_BufferDataLenght && data[data.Count - 1] != 13 && (DateTime.Now - readStart).TotalSeconds <= 3)
            {
                // Asks only for the bytes still missing, so the total stays within
                // m_BufferDataLenght.
                if (SerialPort.Read(m_BufferDataLenght - data.Count, 0) && SerialPort.BytesRead > 0)
                {
                    data.AddRange(SerialPort.GetInputBuffer().Take(SerialPort.BytesRead));
                }
            }

            // The bytes received are split on commas. Entries that do not parse come back
            // as NaN rather than throwing, so the list can hold NaN items.
            return Encoding.ASCII.GetString(data.ToArray())
                .Split(',')
                .Select(x => ParseToDouble(x))
                .ToList();
        }

        #endregion

        #region Event Register

        /// <summary>
        /// The register reply is read as an integer and cast to the flags enum. Bits with no named
        /// member are kept in the value.
        /// </summary>
        internal KeithleyMeasurementEventRegister GetMeasurementStatusEventRegister()
        {
            var frame = FrameBuilder.CreateGetMeasurementEvent();

            var value = GetRegisterValue(frame);
            return (KeithleyMeasurementEventRegister)value;
        }
        /// <summary>
        /// GetBufferSamples polls this for the Idle flag after a series.
        /// </summary>
        internal KeithleyOperationEventRegister GetOperationStatusEventRegister()
        {
            var frame = FrameBuilder.CreateGetOperationEvent();

            var value = GetRegisterValue(frame);
            return (KeithleyOperationEventRegister)value;

        }
        internal KeithleyQuestionableEventRegister GetQuestionableStatusEventRegister()
        {
            var frame = FrameBuilder.CreateGetQuestionableEvent();

            var value = GetRegisterValue(frame);
            return (KeithleyQuestionableEventRegister)value;
        }

        #endregion
        /// <summary>
        /// Asks the meter for its current function first, so each call costs one extra query before
        /// the range frame is written.
        /// </summary>
        internal void SetManualRange(double expectedMaxValue)
        {
            var function = CheckFunctionSelected();
            var frame = FrameBuilder.CreateSetManualRange(function, expectedMaxValue);
            CommunicateWithoutAnswer(frame);
        }
        internal void SetAutoRange()
        {
            var function = CheckFunctionSelected();
            var frame = FrameBuilder.CreateSetAutoRange(function);
            CommunicateWithoutAnswer(frame);
        }

        /// <summary>
        /// For callers that already know the function name. Only the range frame is sent.
        /// </summary>
        internal void SetAutoRange(string function)
        {
            var frame = FrameBuilder.CreateSetAutoRange(function);
            CommunicateWithoutAnswer(frame);
        }

        /// <summary>
        /// Uses CommunicateWithAnswer directly, so the reply is read whatever the frame's shape.
        /// The reply must still end in byte 13.
        /// </summary>
        internal double GetRange()
        {
            var function = CheckFunctionSelected();
            var frame = FrameBuilder.CreateGetRange(function);
            CommunicateWithAnswer(frame, false);


            var result = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            if (double.TryParse(result, NumberStyles.Float, KeithleyFrameBuilder.Format.NumberFormatInfo, out var value))
            {
                if (value == 9.9E37) { throw new MeasurementOverloadException(Device); }
                return Convert.ToDouble(value);
            }

            throw new ArgumentException("Keithley: Get Range");
        }

        #region Private functions

        /// <summary>
        /// Accepts any number style under the invariant culture, so exponents, thousands separators
        /// and surrounding white space are allowed, and a dot is the decimal separator.
        /// </summary>
        private double ParseToDouble(string number)
        {
            double result = double.NaN;
            double.TryParse(number, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            return result;
        }

        private double GetApproximateConversionTimeMiliSeconds(string function)
        {
            var nplc = GetNPLC(function);

            // Check if function is AC or DC and get neccesary information
            double conversionTimems = 0;

            // AC time comes only from the bandwidth reply: 3 gives 1200 ms, 30 gives 120 ms, 300
            // gives 20 ms and 0 gives nothing. Any other reply throws ArgumentOutOfRangeException.
            if (function.Contains("AC")) // AC: 
            {
                var bandwidth = GetMeasurementBandwidth(function);

                if (bandwidth == 0)
                    conversionTimems += 00;
                else if (bandwidth == 3)
                    conversionTimems += 1200;
                else if (bandwidth == 30)
                    conversionTimems += 120;
                else if (bandwidth == 300)
                    conversionTimems += 20;
                else
                    throw new ArgumentOutOfRangeException("conversionTimems" + conversionTimems.ToString());
            }
            else // DC
            {
                // DC time is 20 ms per unit of the rate reply. Example: 10 gives 200 ms and 0.1
                // gives 2 ms.
                conversionTimems += nplc * 20;
            }

            return conversionTimems;
        }

        /// <summary>
        /// The rate reply is parsed with the invariant culture, not with the frame builder's
        /// format. Unparsable text throws AnswerIncorrectException.
        /// </summary>
        private double GetNPLC(string function)
        {
            byte[] result = FrameBuilder.CreateGetRateFrame(function);
            CommunicateWithAnswer(result, false);

            string response = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1);
            double number = double.NaN;
            if (!double.TryParse(response, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            { throw new AnswerIncorrectException(Device, "Keithley: Cannot read NPLC value"); }
            return number;

        }

        /// <summary>
        /// The reply must end in byte 13, and the text before it must parse as an int under the
        /// current culture. Otherwise AnswerIncorrectException is thrown.
        /// </summary>
        private int GetRegisterValue(byte[] frame)
        {
            CommunicateWithAnswer(frame, false);

            if (!int.TryParse(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead - 1), out int value))
            {
                throw new AnswerIncorrectException(Device, "Keithley: Cannot read register");
            }
            return value;
        }

        /// <summary>
        /// An unknown enum value maps to "1", the same as Medium.
        /// </summary>
        private string ConvertModeRate(MeasurementRate rate)
        {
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

        private string ConvertModeRange(CurrentRangeEnum range)
        {
            switch (range)
            {
                case CurrentRangeEnum.LowCurrent:
                    return "MIN";
                case CurrentRangeEnum.HighCurrent:
                    return "MAX";
                default:
                    return "MAX";
            }
        }

        /// <summary>
        /// maxDataLength caps one read and defaults to 60 bytes. Buffer dumps pass a larger length
        /// and skip the terminator check because the reply is longer and may arrive in several reads.
        /// </summary>
        private void CommunicateWithAnswer(byte[] initialFrame, bool ignoreConfirmation = false, int maxDataLength = 60)
        {
            if (initialFrame is null) { throw new ArgumentNullException("initialFrame"); }

            SerialPort.SetOutputBuffer(initialFrame);

            // A failed write throws PortOperationException before any read starts.
            if (!SerialPort.Write(initialFrame.Length)) { throw new PortOperationException(); }

            var responsed = false;
            var startTime = DateTime.Now;
            TimeSpan time;
            // Polls the port without sleeping until bytes arrive or 3 s pass. Only the first read
            // that returns data is kept, so a reply split across reads is cut short here;
            // GetBufferSamples reads the rest itself.
            do
            {

                if (SerialPort.Read(maxDataLength, 0) && SerialPort.BytesRead > 0) { responsed = true; }
                time = DateTime.Now - startTime;
            }
            while (!responsed && time.TotalSeconds <= 3);
            if (!responsed) { throw new NoResponseException(Device); }

            // Unless ignoreConfirmation is set, the last byte received must be 13, the byte the
            // decoders later drop.
            if (!ignoreConfirmation && SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] != 13)
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        /// <summary>
        /// Writes and returns at once. Anything the meter sends stays unread until the next Read.
        /// </summary>
        private void CommunicateWithoutAnswer(byte[] initialFrame)
        {
            if (initialFrame is null) { throw new ArgumentNullException("initialFrame"); }

            SerialPort.SetOutputBuffer(initialFrame);

            if (!SerialPort.Write(initialFrame.Length)) { throw new PortOperationException(); }
        }

        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame is null) { throw new ArgumentNullException("initialFrame"); }

            // A frame counts as a query when '?' is third from the end, which expects two bytes
            // after the command. A frame shorter than three bytes throws IndexOutOfRangeException
            // here.
            if (initialFrame[initialFrame.Length - 3] == '?')
            {
                CommunicateWithAnswer(initialFrame);
            }
            else
            {
                CommunicateWithoutAnswer(initialFrame);
            }
        }
        #endregion
    }
}
