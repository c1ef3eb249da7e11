/*
 * Drives the meter over a serial port, sending frames built by GDM9061FrameBuilder and turning the
 * replies into strings, doubles or lists. Each operation goes through CommunicateWithConfirmation,
 * CommunicateWithAnswer or CommunicateWithoutAnswer. Frames whose last byte before CR LF is '?'
 * are read back byte by byte until a line feed, while other frames are only written. Numeric
 * replies pass through ParseDoubleFromMeter, which throws on unparseable text and on the overload
 * value. Series measurements need PrepareForSeriesMeasurements, then TriggerSeriesMeasurement,
 * then GetBufferSamples, in that order, because the three share the buffer length, time span and
 * trigger time kept in fields.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Multimeter.Fluke8845A;
using Telbetor.IO.SerialCommunication;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using static System.Globalization.CultureInfo;
using static Telbetor.Devices.Specialized.Multimeter.Fluke8845A.Fluke8845ADeviceConstants;

namespace Telbetor.Devices.Specialized.Multimeter.Gwinstek
{
    public class GDM9061SerialCommunication : Communication.SerialPortDeviceCommunicationWithFrameBuilder<GDM9061FrameBuilder>
    {
        /// <summary>
        /// Upper bound on the FETCH? reply characters that GetBufferSamples keeps: samples × 16,
        /// set by PrepareForSeriesMeasurements. It stays zero until then, so an earlier
        /// GetBufferSamples keeps no text and returns a single 0.
        /// </summary>
        private int m_BufferDataLenght;
        /// <summary>
        /// Set by TriggerSeriesMeasurement right after INIT is written; GetBufferSamples measures
        /// its elapsed time from this moment.
        /// </summary>
        private DateTime m_LastTriggerStart;
        /// <summary>
        /// Total series duration in ms as requested in PrepareForSeriesMeasurements;
        /// GetBufferSamples waits at least this long after the trigger.
        /// </summary>
        private int m_SeriesTimeSpan;

        /// <summary>
        /// Check device identification
        /// </summary>
        /// <returns></returns>
        internal string CheckIdentification()
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame()); ;
            // Drops the trailing CR LF. CommunicateWithAnswer ends every reply at a line feed, and
            // a missing reply comes back as just CR LF, which yields an empty string here.
            return Encoding.ASCII.GetString(answer, 0, answer.Length - DeviceConstants.FrameEndingLength);
        }

        /// <summary>
        /// Check device serial number
        /// </summary>
        /// <returns></returns>
        internal string CheckSerialNumber()
        {
            var serialNumber = string.Empty;
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame()); ;
            try
            {
                // Takes the third comma-separated field of the identification reply. Fewer than
                // three fields raises IndexOutOfRangeException and a one-byte reply raises
                // ArgumentOutOfRangeException; both leave the empty string as the result.
                serialNumber = Encoding.ASCII.GetString(answer, 0, answer.Length - DeviceConstants.FrameEndingLength).Split(',')[2];

            }
            catch (ArgumentOutOfRangeException)
            {
                // No action.
            }
            catch (IndexOutOfRangeException)
            {
                // No action.
            }
            return serialNumber;
        }

        internal void SetLocalMode()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetLocalModeFrame());
        }

        internal void SetRemoteMode()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRemoteModeFrame());
            // The error query ends in '?', so its reply is read off the port and discarded.
            CommunicateWithConfirmation(FrameBuilder.CreateCheckErrorFrame());
        }

        internal void ClearAllErrorFrame()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateClearAllErrorFrame());
        }

        internal void SetResistance()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceFrame());
        }

        internal void SetResistanceRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetResistanceRateFrame(ConvertModeRate(rate)));
        }

        internal double GetResistance()
        {
            var result = CommunicateWithConfirmation(FrameBuilder.CreateGetResistanceFrame());
            // MEASure:RESistance? ends in '?', so CommunicateWithConfirmation waits for the reply
            // and returns it for parsing.
            return ParseDoubleFromMeter(result, "measuremet R");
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
            var result = CommunicateWithConfirmation(FrameBuilder.CreateGetVDCFrame());
            return ParseDoubleFromMeter(result, "measuremet VDC");
        }

        internal double GetVAC()
        {
            var result = CommunicateWithConfirmation(FrameBuilder.CreateGetVACFrame());
            return ParseDoubleFromMeter(result, "measuremet VAC");
        }

        internal void SetIDC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCFrame());
        }

        internal void SetFrequency()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame());
        }

        internal void SetIDCRange(CurrentRangeEnum range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRangeFrame(ConvertModeRange(range)));
        }

        internal void SetIDCRate(MeasurementRate rate)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIDCRateFrame(ConvertModeRate(rate)));
        }

        internal void SetIAC()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACFrame());
        }

        internal void SetIACRange(CurrentRangeEnum range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetIACRangeFrame(ConvertModeRange(range)));
        }

        /// <summary>
        /// Returns measurement value based on current configuration.
        /// </summary>
        /// <returns>Measured value</returns>
        internal double GetMeasurementValue()
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateReadValueFrame());
            // READ? measures with whatever function, range, rate and trigger settings are current;
            // GetTriggeredMeasurement wraps this call with a temporary trigger delay.
            return ParseDoubleFromMeter(answer, "measurement get");
        }

        internal double GetACDetectorBandwidth()
        {
            // When turning on the device, all data requests return 0 on the first query.
            // As a temporary solution to this problem, we simply query twice.
            CommunicateWithConfirmation(FrameBuilder.CreateGetACDetectorBandwidth());
            return ParseDoubleFromMeter(CommunicateWithConfirmation(FrameBuilder.CreateGetACDetectorBandwidth()), "bandwidth");
        }

        internal double GetNPLC(string function)
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateGetNPLC(function));
            return ParseDoubleFromMeter(answer, "NPLC");
        }

        /// <summary>
        /// Check routine version
        /// </summary>
        /// <returns>Routine version</returns>
        internal string CheckVersion()
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateCheckVersionFrame());
            return Encoding.ASCII.GetString(answer, 0, answer.Length - DeviceConstants.FrameEndingLength);
        }

        internal string CheckFunctionSelected()
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateGetFunctionFrame());
            // Strips CR LF and every double quote. The result serves as a command prefix (range,
            // NPLC) and, through Contains("AC"), to tell AC functions from the others.
            return Encoding.ASCII.GetString(answer, 0, answer.Length - DeviceConstants.FrameEndingLength).Replace("\"", string.Empty);
        }

        internal void SystemReset()
        {
            // Sent without reading, because "*RST;" is not a query.
            CommunicateWithoutAnswer(FrameBuilder.CreateSystemReset());
        }

        internal void SetTrigger(TriggerEnum settings)
        {
            // Both triggered modes only set a count of one; the delay is written separately by
            // GetTriggeredMeasurement or PrepareForSeriesMeasurements. None also zeroes the delay,
            // and any other value throws.
            switch (settings)
            {
                case TriggerEnum.AfterDelay:
                case TriggerEnum.ImmediatelyAfterArming:
                    CommunicateWithoutAnswer(FrameBuilder.CreateSetTrigger());
                    break;
                case TriggerEnum.None:
                    CommunicateWithoutAnswer(FrameBuilder.CreateResetTrigger());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("GWINTEK GDM-9061A: SetTrigger incorrect");
            }
        }

        internal bool CheckOperationComplete()
        {
            var answer = CommunicateWithConfirmation(FrameBuilder.CreateGetOperationComplete());
            // True when the *OPC? reply contains a '1' anywhere; an empty reply reads as false.
            return Encoding.ASCII.GetString(answer, 0, answer.Length - DeviceConstants.FrameEndingLength).Contains("1") ? true : false;
        }

        internal double GetTriggeredMeasurement(int delayms)
        {
            // The delay is converted to seconds (250 → 0.250) before READ? takes the reading.
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(delayms));
            var measurement = GetMeasurementValue();

            // We return to measurement of delay 0.
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(0));
            return measurement;
        }

        internal void PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            // Calculamos el tiempo de trigger en base a los parámetros proporcionados.
            double trigger = (double)timeSpanMiliSeconds / (double)samples;
            // The function is queried first because both the conversion estimate and the digital
            // filter step below depend on it.
            var function = CheckFunctionSelected();
            // Calculamos el tiempo de conversión aproximado del medidor en base a el NPLC o el tiempo de respueta.
            double conversionTime = GetApproximateConversionTimeMiliSeconds(function);
            // Restamos el tiempo de conversión para enviar el retardo real.
            int triggerDelay = (int)(trigger - conversionTime);
            // For example, 1000 ms over 10 samples gives 100 ms per sample; a DC function at NPLC
            // 1 is estimated at 20 ms, leaving an 80 ms delay sent as 0.080 s. A conversion time
            // longer than the per-sample time clamps the delay to 0.
            triggerDelay = (triggerDelay < 0 ? 0 : triggerDelay);
            // Definimos la longitud del buffer de datos de la medida.
            int bytesPerSample = 16;
            // 16 characters are budgeted per sample, so 10 samples allow 160 characters of FETCH?
            // reply; any text beyond that is cut off in GetBufferSamples.
            m_BufferDataLenght = samples * bytesPerSample;
            m_SeriesTimeSpan = timeSpanMiliSeconds;
            // Colocamos el instrumento en modo remoto
            SetRemoteMode();
            // Creamos comando para configurar el número de muestras por secuancia.
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerSamples(samples));
            // Creamos comando para configurar el retardo entre muestras.
            CommunicateWithoutAnswer(FrameBuilder.CreateSetTriggerDelay(triggerDelay));
            // Deshabiitamos el filtro digital.
            SetEnableDigitalFilter(function, false);
        }

        internal void TriggerSeriesMeasurement()
        {
            CommunicateWithoutAnswer(FrameBuilder.CreateTriggerBufferMeasurementFrame());
            // The timestamp is taken after the write returns, so the wait in GetBufferSamples
            // counts from about when the meter received INIT.
            m_LastTriggerStart = DateTime.Now;
        }

        private double GetApproximateConversionTimeMiliSeconds(string function)
        {
            double ret = 0.0;

            // Any function name that contains "AC" takes the bandwidth branch.
            if (function.Contains("AC"))
            {
                // Obtenemos el bandwith del filtro de AC seleccionado.
                var acBandwith = GetACDetectorBandwidth();

                if (acBandwith != 0.0)
                {
                    // An exact double comparison on the parsed bandwidth: 3, 20 and 200 map to
                    // fixed times, 0 adds nothing, and any other value throws.
                    switch (acBandwith)
                    {
                        case 3.0:
                            ret += 3000;
                            break;
                        case 20.0:
                            ret += 1000;
                            break;
                        case 200.0:
                            ret += 170.0;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("bandwidth" + acBandwith.ToString());
                    }
                }
                else
                    ret += 0.0;
            }
            else
            {
                // 20 ms per power-line cycle, so NPLC 10 gives 200 ms and NPLC 0.1 gives 2 ms.
                ret += GetNPLC(function) * 20.0;
            }

            return ret;
        }

        internal List<double> GetBufferSamples()
        {
            // Comprobamos si hay que dormir la comunicación debido a que todavía no ha acabado el proceso
            // de medición en el contador.
            // Calculo el tiempo transcurrido entre la última medida de seríes 
            // y la petición de datos.
            var transcurridoms = (int)((DateTime.Now - m_LastTriggerStart).TotalMilliseconds);
            // Si el tiempo transcurrido es inferior al tiempo utilizado en la medida,
            // dormimos la comunicación por ese tiempo más 50ms de margen.
            if (transcurridoms < m_SeriesTimeSpan)
                Thread.Sleep(m_SeriesTimeSpan - transcurridoms + 50);

            // Comprobamos si ha acabado.
            int maxWaitTimeSeconds = 20;
            // Polls *OPC? up to 20 times with 100 ms pauses; if the meter never reports complete,
            // the fetch still runs afterwards.
            while ((maxWaitTimeSeconds > 0) && (CheckOperationComplete() == false))
            {
                Thread.Sleep(100);
                maxWaitTimeSeconds--;
            }

            // CommunicateWithAnswer reads until a line feed, so the whole comma-separated reply
            // arrives as one string.
            var data = CommunicateWithAnswer(FrameBuilder.CreateGetBufferData(), m_BufferDataLenght);

            // The text is capped at m_BufferDataLenght characters, split on commas and parsed
            // piece by piece, and any piece that does not parse becomes 0. If the reply is not
            // cut, the CR LF on the last value passes as trailing white space.
            return Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, m_BufferDataLenght)).Split(',').Select(x => ConvertToDouble(x)).ToList();
        }

        private double ConvertToDouble(string number)
        {
            // Failure is silent: TryParse leaves result at 0.
            Double.TryParse(number, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var result);
            return result;
        }

        internal void SetManualRange(double expectedMaxValue)
        {
            // Two round trips: first the function query, then the range command prefixed with the
            // function name it returned.
            CommunicateWithConfirmation(FrameBuilder.CreateSetManualRange(CheckFunctionSelected(), expectedMaxValue));
        }

        internal void SetAutoRange()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoRange(CheckFunctionSelected()));
        }

        internal void SetAutoRange(string function)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetAutoRange(function));
        }

        internal void SetRange(double range)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetRange(range));
        }

        internal double GetRange()
        {
            var function = CheckFunctionSelected();
            var answer = CommunicateWithAnswer(FrameBuilder.CreateGetRange(function));
            return ParseDoubleFromMeter(answer, "Get Range");
        }

        internal MeasurementRate GetACFilter()
        {
            var function = CheckFunctionSelected();
            var answer = CommunicateWithAnswer(FrameBuilder.CreateGetACFilterBandwidth());
            // The parsed bandwidth is truncated to an int (20.0 → 20), then 3, 20 and 200 map to
            // Slow, Medium and Fast; any other value throws ArgumentException.
            var ret = (int)Convert.ToDouble(ParseDoubleFromMeter(answer, "Get AC Filter"));
            switch (ret)
            {
                case 3:
                    return MeasurementRate.Slow;
                case 20:
                    return MeasurementRate.Medium;
                case 200:
                    return MeasurementRate.Fast;
                default:
                    throw new ArgumentException("GWINTEK GDM-9061: GetACFilter " + ret.ToString());
            }
        }

        internal void SetACFilter(MeasurementRate rate)
        {
            // The rate is mapped through ConvertRateToACFilterBandwidth, which throws for anything
            // but Slow, Medium and Fast.
            SetACFilter(ConvertRateToACFilterBandwidth(rate));
        }

        internal void SetACFilter(MeasurementRate rate, string function)
        {
            SetACFilter(ConvertRateToACFilterBandwidth(rate), function);
        }

        internal void SetACFilter(Fluke8845AFilterACBandwidth bandwidth)
        {
            var function = CheckFunctionSelected();
            CommunicateWithConfirmation(FrameBuilder.CreateSetACFilterBandwidth(bandwidth));
        }

        internal void SetACFilter(Fluke8845AFilterACBandwidth bandwidth, string function)
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetACFilterBandwidth(bandwidth));
        }

        internal void SetEnableDigitalFilter(string function, bool enabled)
        {
            // Skipped for any function that contains "AC", so nothing is sent in that case.
            if (function.Contains("AC") == false)
                CommunicateWithConfirmation(FrameBuilder.CreateSetDigitalFilter(function, enabled));
        }

        internal void SetEnableAnalogDCFilter(string function, bool enabled)
        {
            // Comprobamos que no estamos en AC.
            if (function.Contains("AC") == false)
                CommunicateWithConfirmation(FrameBuilder.CreateSetAnalogDCFilter(function, enabled));
        }

        #region Private
        /// <summary>
        /// Maps to the text appended after "RANGe ": MIN, 3, MAX, or ":AUTO ON" for auto range;
        /// unknown values fall back to MAX.
        /// </summary>
        private string ConvertModeRange(CurrentRangeEnum range)
        {
            switch (range)
            {
                case CurrentRangeEnum.VeryLowCurrent:
                    return "MIN";
                case CurrentRangeEnum.LowCurrent:
                    return "3";
                case CurrentRangeEnum.HighCurrent:
                    return "MAX";
                case CurrentRangeEnum.AutoRange:
                    return ":AUTO ON";
                default:
                    return "MAX";
            }
        }

        /// <summary>
        /// NPLC text: Slow 10, Medium 1, Fast 0.1, otherwise 1. At the 20 ms per cycle used in
        /// GetApproximateConversionTimeMiliSeconds, these estimate 200, 20 and 2 ms.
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
                    throw new ArgumentOutOfRangeException("ConvertRateToACFilterBandwidth" + rate.ToString());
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

        /// <summary>
        /// Sends frame to device and wait for answer
        /// </summary>
        /// <param name="initialFrame">Initial frame</param>
        /// <param name="maxDataLength">Maximum length of frame</param>
        /// <returns>Answer byte array</returns>
        private byte[] CommunicateWithAnswer(byte[] initialFrame, int maxDataLength = 60)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                if (SerialPort.Write(initialFrame.Length))
                {
                    string data = string.Empty;
                    int emptyReads = 0;
                    Thread.Sleep(100);
                    // Reads one byte at a time until the text ends in '\n'. The reply keeps its CR
                    // LF (or receives a synthetic one), which callers strip off.
                    while (data.Length <= 0 || data[data.Length - 1] != '\n')
                    {
                        // A false Read throws as a port failure. A read that succeeds with zero
                        // bytes ends the reply at once as CR LF if nothing has arrived yet;
                        // emptyReads is never reset, so the fourth empty read anywhere in a reply
                        // also appends CR LF and ends it.
                        if (!SerialPort.Read(1, 0))
                        {
                            throw new PortOperationException();
                        }

                        // El puerto serie con estos dispositivos devuelve null esporádicamente en la lectura del dato n.
                        if (SerialPort.BytesRead == 0)
                        {
                            // Se repite la lectura (hasta 3 veces) si la respuesta ya ha empezado; si no,
                            // se envía un caracter vacío para que termine el proceso.
                            if (data.Length == 0 || ++emptyReads > 3)
                                data += Encoding.ASCII.GetString(new byte[2] { 0x0D, 0x0A });
                        }
                        else
                            data += Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 1);

                    }

                    // With no reply at all, this returns the two bytes CR LF: string readers turn
                    // them into an empty string, and ParseDoubleFromMeter rejects them with
                    // ArgumentException.
                    return Encoding.ASCII.GetBytes(data);
                   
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

        private void CommunicateWithoutAnswer(byte[] initialFrame)
        {
            if (initialFrame == null)
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
            // A failed write throws PortOperationException, and nothing is read back.
            SerialPort.SetOutputBuffer(initialFrame);
            if (!SerialPort.Write(initialFrame.Length))
            {
                throw new PortOperationException();
            }
        }

        private byte[] CommunicateWithConfirmation(byte[] initialFrame)
        {
            int numberOfErrors = 0;
            int numberOfAttempts = 2;
            string message = string.Empty;
            if (initialFrame != null)
            {
                // A frame counts as a query when the byte just before CR LF (index Length-3) is
                // '?'; such frames return the reply bytes. Frames ending in "? " or ";" do not
                // count as queries.
                if (initialFrame[initialFrame.Length - 3] == '?')
                {
                    return CommunicateWithAnswer(initialFrame);
                }


                // Any other frame is written once and an empty array comes back; a failed write
                // surfaces as PortOperationException from CommunicateWithoutAnswer.
                while (numberOfErrors++ < numberOfAttempts)
                {
                    CommunicateWithoutAnswer(initialFrame);
                    return [];
                }

                if (numberOfErrors == numberOfAttempts)
                {
                    var command = Encoding.ASCII.GetString(initialFrame, 0, initialFrame.Count());
                    throw new AnswerIncorrectException(Device, command + Environment.NewLine + message);
                }

                return [];
            }
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }

        private double ParseDoubleFromMeter(byte[] data, string functionName = "")
        {
            // Only the last byte, the line feed, is cut. The CR left before it is accepted because
            // NumberStyles.Float allows trailing white space, and the number symbols come from the
            // builder's shared Format.
            var isConverted = double.TryParse(Encoding.ASCII.GetString(data, 0, data.Length - 1), System.Globalization.NumberStyles.Float, GDM9061FrameBuilder.Format.NumberFormatInfo, out double result);

            if (isConverted == false)
                throw new ArgumentException("GWINTEK GDM-9061: " + functionName);
            // The exact value 9.9e+37 is taken as overload and raises MeasurementOverloadException
            // instead of being returned.
            if (result == 9.9e+37)
            {
                // Usado para leer el estado de las sondas de medida.
                throw new MeasurementOverloadException(Device);
            }
            return Convert.ToDouble(result);
        }
        #endregion
    }
}
