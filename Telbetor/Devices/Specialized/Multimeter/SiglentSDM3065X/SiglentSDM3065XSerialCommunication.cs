/*
 * Drives a multimeter through a VISA session with SCPI text commands. Mode setters first send
 * :FUNC? and reconfigure only when the reply shows another function; the rate and range overloads
 * then adjust NPLC, bandwidth or range the same way. Getters send either a MEAS? query or a READ?
 * after that setup, and GetMeasure parses the reply. Series use runs PrepareForSeriesMeasurements,
 * then TriggerSeriesMeasurement, then GetBufferSamples, which share the trigger time and series
 * span through two fields. Methods set Visa.Timeout as they need it, and the value stays on the
 * session for later calls.
 */
using System;
using Telbetor.Devices.Communication;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.VisaNS;
using System.Text.RegularExpressions;

namespace Telbetor.Devices.Specialized.Multimeter.SiglentSDM3065X
{
    public class SiglentSDM3065XSerialCommunication : VisaCommunicationWithFrameBuilder<SiglentSDM3065XFrameBuilder>
    {   
        #region Variables        
        
        /// <summary>
        /// Set just after INIT in TriggerSeriesMeasurement. GetBufferSamples measures the elapsed
        /// time from it, so the value only has meaning after a trigger.
        /// </summary>
        private DateTime m_LastTriggerStart;
        /// <summary>
        /// Series duration in milliseconds, saved by PrepareForSeriesMeasurements; GetBufferSamples
        /// waits at least this long after the trigger.
        /// </summary>
        private int m_SeriesTimeSpan;
        
        #endregion

        #region Internal Methods

        internal string ObtainName ()
        {
            // Write and ReadString are separate calls, so this 500 ms timeout bounds the read of
            // the identification reply.
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        internal void ClearAllErrors ()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            Visa.ReadStatusByte();
        }

        internal void SetModeDCV ()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            // The match includes the quotes and newline so that a reply naming another voltage
            // function, such as "VOLT:AC", does not count as DC voltage.
            if (!Visa.ReadString().Contains("\"VOLT\"\n"))
            {
                Visa.Write("CONF:VOLT:DC");
            }
        }

        internal void SetModeDCV (MeasurementRate rate)
        {
            // The function is set before NPLC because SetModePLC reads and writes NPLC under
            // whatever function :FUNC? reports.
            SetModeDCV();
            SetModePLC(rate);
        }

        internal void SetModeACV ()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            if (!Visa.ReadString().Contains("VOLT:AC"))
            {
                Visa.Write("CONF:VOLT:AC");
            }
        }

        internal void SetModeACV (MeasurementRate rate)
        {   
            SetModeACV();
            // Bandwidth is set after the AC function because SetModeBandwidth throws unless the
            // selected function contains AC.
            SetModeBandwidth(rate);
        }

        /// <summary>
        /// Starts measuring right away with INIT. The following FETC? reads the readings of this
        /// trigger count.
        /// </summary>
        internal void SetModeACV ( int numberOfMeasurements )
        {
            // Unlike the other AC setters, it does not check :FUNC? and sets no timeout. It always
            // reconfigures and keeps the session's last timeout.
            Visa.Write("CONF:VOLT:AC");
            Visa.Write( "TRIG:COUN " + numberOfMeasurements.ToString());
            Visa.Write("INIT");
        }

        internal void SetModeACCurrent ()
        {
            Visa.Timeout = 3000;
            Visa.Write(":FUNC?");
            if (!Visa.ReadString().Contains("CURR:AC"))
            {
                Visa.Write("CONF:CURR:AC");
            }
        }

        internal void SetModeACCurrent (MeasurementRate rate)
        {
            SetModeACCurrent();
            SetModeBandwidth(rate);
        }

        internal void SetModeACCurrent (CurrentRangeEnum range)
        {
            SetModeACCurrent();
            // SetModeCurrentRange reads the range under the current function, so the function must
            // be chosen first.
            SetModeCurrentRange(range);
        }

        internal void SetModeDCCurrent ()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            // Matching the quoted bare CURR with its newline keeps an AC current reply from
            // passing as DC.
            if (!Visa.ReadString().Contains("\"CURR\"\n"))
            {
                Visa.Write("CONF:CURR:DC");
            }
        }

        internal void SetModeDCCurrent (MeasurementRate rate)
        {
            SetModeDCCurrent();
            SetModePLC(rate);
        }

        internal void SetModeDCCurrent (CurrentRangeEnum range)
        {
            SetModeDCCurrent();
            SetModeCurrentRange(range);
        }

        internal void SetModeResistance ()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            // Any reply containing RES is taken to mean that resistance mode is already set.
            if (!Visa.ReadString().Contains("RES"))
            {
                Visa.Write("CONF:RES");
            }
        }

        private void SetModeFrequency()
        {
            // Frequency uses the longest setter timeout, 5000 ms, for its :FUNC? reply.
            Visa.Timeout = 5000;
            Visa.Write(":FUNC?");
            if (!Visa.ReadString().Contains("FREQ"))
            {
                Visa.Write("CONF:FREQ");
            }
        }

        internal void SetModeResistance (MeasurementRate rate)
        {
            SetModeResistance();
            SetModePLC(rate);
        }

        internal Double GetACVoltage ()
        {
            SetModeACV();
            // MEAS? returns one reading, which GetMeasure reads with a 10 s timeout.
            Visa.Write("MEAS:VOLT:AC?");
            return GetMeasure();
        }

        internal Double GetACVoltage (MeasurementRate rate)
        {
            SetModeACV(rate);
            // READ? takes a reading with the configuration left by the setter, so the chosen rate
            // applies.
            Visa.Write("READ?");
            return GetMeasure();
        }

        internal Double GetACVoltage ( int numberOfMeasurements )
        {
            SetModeACV( numberOfMeasurements );
            // The 10 s timeout is set after INIT so that it covers the wait for the FETC? reply.
            Visa.Timeout = 10000;
            Visa.Write("FETC?");
            // Each comma-separated value goes through ConvertToDouble and the results are
            // averaged; for example "1.0,3.0" gives 2.0. Text that fails to parse counts as 0.
            // Split always returns at least one element, so Average never gets an empty sequence.
            return Visa.ReadString().Split(',').Select(x => ConvertToDouble(x)).Average();
        }

        internal Double GetDCVoltage ()
        {
            SetModeDCV();
            Visa.Write("MEAS:VOLT:DC?");
            return GetMeasure();
        }

        internal Double GetDCVoltage (MeasurementRate rate)
        {
            SetModeDCV(rate);
            Visa.Write("READ?");
            return GetMeasure();
        }

        internal Double GetACCurrent ()
        {
            SetModeACCurrent();
            Visa.Write("MEAS:CURR:AC?");
            return GetMeasure();
        }
        internal Double GetACCurrent ( CurrentRangeEnum range)
        {
            SetModeACCurrent(range);
            Visa.Write("READ?");
            return GetMeasure();
        }

        internal Double GetACCurrent ( MeasurementRate rate )
        {
            SetModeACCurrent( rate );
            Visa.Write( "READ?" );
            return GetMeasure();
        }

        internal Double GetDCCurrent ()
        {
            SetModeDCCurrent();
            Visa.Write("MEAS:CURR:DC?");
            return GetMeasure();
        }

        internal Double GetDCCurrent ( CurrentRangeEnum range )
        {
            SetModeDCCurrent(range);
            Visa.Write("READ?");
            return GetMeasure();
        }

        internal Double GetDCCurrent ( MeasurementRate rate )
        {
            SetModeDCCurrent( rate );
            Visa.Write( "READ?" );
            return GetMeasure();
        }

        internal Double GetResistance ()
        {
            SetModeResistance();
            Visa.Write("MEAS:RES?");
            return GetMeasure();
        }

        internal Double GetResistance ( MeasurementRate rate)
        {
            SetModeResistance( rate );
            Visa.Write( "READ?" );
            return GetMeasure();
        }

        internal Double GetFrequency()
        {
            SetModeFrequency();
            Visa.Write("MEAS:FREQ?");
            return GetMeasure();
        }

        internal void PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            // Time per sample in ms; for example, 1000 ms over 10 samples gives 100 ms.
            double stepTime = (double)timeSpanMiliSeconds / (double)samples;
            double bandwidth = 0;
            double nplc = 0;
            double conversionTime = 0; 
            
            string range = "MAX";

            Visa.Write("*CLS");

            // Function text such as VOLT:AC becomes the prefix of the range command below. Whether
            // it contains AC decides between reading bandwidth and reading NPLC.
            string selectedFunction = CheckFunctionSelected();

            if (selectedFunction.Contains("AC"))
            {
                Visa.Timeout = 2000;
                // AC functions use a bandwidth filter instead of NPLC, so nplc stays 0 and only
                // bandwidth feeds the conversion time.
                bandwidth = GetBandwidth();
            }
            else
            {
                Visa.Timeout = 2000;
                // Non-AC functions read NPLC and then switch auto-zero off; bandwidth stays 0.
                nplc = GetNPLC();
                SetAutoZeroff();
            }

            conversionTime = ConversionTimeMiliSeconds(selectedFunction, nplc, bandwidth);

            // Trigger delay in seconds is the step minus the conversion time, truncated to whole
            // ms. For example, a 100 ms step with NPLC 1 (20 ms) gives (int)80 / 1000 = 0.080 s.
            double _trigDelay = ((int)(stepTime - conversionTime))/1000d;

            // AC current gets range 10 and every other function gets MAX; for example, CURR:AC
            // yields "CURR:AC:RANG 10".
            if (selectedFunction.Contains("CURR:AC"))
            {
                range = "10";
            }
            else
            {
                range = "MAX";
            }
           

            string func = selectedFunction + ":RANG " + range;
            // SAMP:COUN sets the samples per trigger and TRIG:COUN 1 allows a single trigger, so
            // one INIT collects the whole series.
            string infScpi = "SAMP:COUN " + samples.ToString();
            string trigScpi = "TRIG:COUN 1";
            // Invariant culture keeps '.' as the separator, giving for example "TRIG:DEL 0.080".
            string trigDelayScpi = "TRIG:DEL " + _trigDelay.ToString("0.000", CultureInfo.InvariantCulture);

            Visa.Write(func);
            Visa.Write(infScpi);
            Visa.Write(trigScpi);
            Visa.Write(trigDelayScpi);
            
            // The span is stored for GetBufferSamples to wait on.
            m_SeriesTimeSpan = timeSpanMiliSeconds;
        }

        /// <summary>
        /// Estimated time per reading in ms. AC bandwidths 3, 20 and 200 map to 2000, 500 and 200
        /// ms, and any other AC value gives 0. Non-AC functions use 20 ms per NPLC, so NPLC 10
        /// gives 200 ms.
        /// </summary>
        private double ConversionTimeMiliSeconds (string function, double numOfPLC, double numOfHz)
        {
            double result = 0;

            if (function.Contains("AC"))
            {
                if (numOfHz == 3)
                {
                    result = 2000;
                }
                else if (numOfHz == 20)
                {
                    result = 500;
                }
                else if (numOfHz == 200)
                {
                    result = 200;
                }
            }
            else
            {
                result = numOfPLC * 20;
            }

            return result;
        }

        internal List<Double> GetBufferSamples ()
        {
            // Elapsed ms since INIT. For example, with a 1000 ms span and 300 ms passed, the
            // thread sleeps 750 ms: the remainder plus a 50 ms margin.
            var passedMs = (int)(DateTime.Now - m_LastTriggerStart).TotalMilliseconds;
            if (passedMs < m_SeriesTimeSpan)
            {
                Thread.Sleep(m_SeriesTimeSpan - passedMs + 50);
            }

            // Next it polls *OPC? up to 20 times, 100 ms apart, which is about 2 s plus query
            // time. FETC? is sent whether or not completion was seen.
            var timeout = 20;
            while (timeout > 0 && !CheckOperationComplete())
            {
                Thread.Sleep(100);
                timeout--;
            }

            Visa.Timeout = 3000;
            Visa.Write("FETC?");
            // Each comma-separated value becomes one list entry, and unparsable text becomes 0
            // through ConvertToDouble.
            return Visa.ReadString().Split(',').Select(x => ConvertToDouble(x)).ToList();
        }

        internal void TriggerSeriesMeasurement ()
        {
            
            var scpiTrigger = "INIT";
            Visa.Write(scpiTrigger);

            // The time is taken after the INIT write, so the wait in GetBufferSamples counts from
            // when the command was sent.
            m_LastTriggerStart = DateTime.Now;
        }

        private double ConvertToDouble(string number)
        {
            // TryParse sets its out value to 0 on failure, replacing the NaN, so a bad reading
            // returns 0. NumberStyles.Any with invariant culture accepts signs, exponents and
            // surrounding spaces; for example "+1.23E-3" gives 0.00123.
            double _value = double.NaN;
            double.TryParse(number, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out _value);
            return _value;
        }

        internal bool CheckOperationComplete ()
        {
           Visa.Write("*OPC?");   
           // Any reply containing the character 1 counts as complete.
           return Visa.ReadString().Contains("1") ? true : false;
        }

        internal double GetMeasure ()
        {
            double measurement = double.NaN;
            // The 10 s timeout covers the measurement started by the MEAS? or READ? write sent
            // just before.
            Visa.Timeout = 10000;
            string reply = Visa.ReadString();
            int lineEndCharatcer = reply.IndexOf("\n");
            measurement = Convert.ToDouble( Convert.ToDouble (reply.Substring(0, lineEndCharatcer), SiglentSDM3065XFrameBuilder.Format.NumberFormatInfo ));
            return measurement;
        }

        internal void SetManualRange (double rangeValue)
        {
            // The range is written with three decimals in invariant culture; for example, 0.2
            // under DC current gives "CURR:RANG 0.200".
            var range = CheckFunctionSelected() + ":RANG " + rangeValue.ToString("0.000", CultureInfo.InvariantCulture);
            Visa.Write(range);
        }

        internal void SetAutoRange ()
        {
            // Costs one :FUNC? query; the overload below takes the function prefix directly and
            // skips that query.
            var autoRangeScpi = CheckFunctionSelected() + ":RANG:AUTO ON";
            Visa.Write(autoRangeScpi);
        }

        internal void SetAutoRange (string function)
        {
            var autoRangescpi = function + ":RANG:AUTO ON";
            Visa.Write(autoRangescpi);
        }

        internal double GetRange ()
        {
            var range = CheckFunctionSelected() + ":RANG?";
            Visa.Write(range);
            // double.Parse accepts the reply's trailing newline as white space; a non-numeric
            // reply throws FormatException.
            return double.Parse(Visa.ReadString(), CultureInfo.InvariantCulture);
        }

        internal string CheckFunctionSelected ()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            // Everything but capital letters and colons is removed, so a quoted reply with a
            // newline such as "VOLT:AC" becomes VOLT:AC, ready to prefix commands.
            return Regex.Replace(Visa.ReadString(), @"[^A-Z:]+", String.Empty);
        }

        private double GetNPLC ()
        {
            var scpi = CheckFunctionSelected() + ":NPLC?";
            Visa.Write(scpi);
            return double.Parse(Visa.ReadString(), CultureInfo.InvariantCulture);
        }

        private double GetBandwidth ()
        {
            var result = 20.0;
            var function = CheckFunctionSelected();
            if (!function.Contains("AC"))
            {
                // Throws before any bandwidth query when the selected function is not AC.
                throw new ArgumentException("Bandwidth filter is dedicated to AC mesurements");
            }

            var scpi = function + ":BAND?";
            Visa.Write(scpi);
            var reply = Visa.ReadString();
            // The last three characters of the reply are dropped before parsing, so the number
            // must be followed by exactly three characters; a reply shorter than three characters
            // makes Substring throw.
            result = double.Parse(reply.Substring(0, reply.Length - 3), CultureInfo.InvariantCulture);
            return result;
        }

        private void SetManualNPLC(double nplc)
        {
            // ToString uses the current culture. The only caller passes 1, 10 or 100, which format
            // without a decimal separator.
            var sNplc = nplc.ToString();
            string function = CheckFunctionSelected();
            string scpi = function + ":NPLC " + sNplc;
            Visa.Write(scpi);
        }

        private void SetManualBandwidth(double bandwidth)
        {
            // The only caller passes 200, 20 or 3, so the current-culture ToString yields plain
            // integers.
            string sBandwidth = bandwidth.ToString();
            string function = CheckFunctionSelected();

            string scpi = function + ":BAND " + sBandwidth;
            Visa.Write(scpi);
        }

        private void SetAutoZeroff ()
        {
            var function = CheckFunctionSelected();
            // Auto-zero is switched off for the selected function; for example, DC voltage sends
            // "VOLT:AZ OFF".
            var scpi = function + ":AZ OFF";
            Visa.Write(scpi);
        }

        private void SetModePLC (MeasurementRate rate)
        {
            // The current NPLC is read first so that a new value is written only when it differs.
            // Fast, Medium and Slow map to 1, 10 and 100.
            var nplc = GetNPLC();
            var function = CheckFunctionSelected();
            switch (rate)
            {
                case MeasurementRate.Fast:
                    if (nplc != 1)
                    {
                        SetManualNPLC(1);
                        // After a change the session timeout drops to 1000 ms and stays there
                        // until the next method sets its own.
                        Visa.Timeout = 1000;
                    }
                    break;
                case MeasurementRate.Medium:
                    if (nplc != 10)
                    {
                        SetManualNPLC(10);
                        Visa.Timeout = 1000;
                    }
                    break;
                case MeasurementRate.Slow:
                    if (nplc != 100)
                    {
                        SetManualNPLC(100);
                        Visa.Timeout = 1000;
                    }
                    break;
                default:
                    // An unlisted rate throws only after the NPLC and function queries have
                    // already been sent.
                    throw new NotImplementedException();
            }
        }


        private void SetModeCurrentRange (CurrentRangeEnum range)
        {
            // The range is read under the current function and rewritten only if it differs: High
            // is 10, Low is 0.2 and VeryLow is 0.0002. Each is compared by exact equality with the
            // parsed reply.
            var currentRange = GetRange();
            switch (range)
            {
                case CurrentRangeEnum.HighCurrent:
                    if (currentRange != 10)
                    {
                        SetManualRange(10);
                    }
                    break;
                case CurrentRangeEnum.LowCurrent:
                    if (currentRange != 0.2)
                    {
                        SetManualRange(0.2);
                    }
                    break;
                case CurrentRangeEnum.VeryLowCurrent:
                    if (currentRange != 0.0002)
                    {
                        SetManualRange(0.0002);
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void SetModeBandwidth (MeasurementRate rate)
        {
            // Fast, Medium and Slow map to 200, 20 and 3, the same values
            // ConversionTimeMiliSeconds turns into 200, 500 and 2000 ms. GetBandwidth throws first
            // if the function is not AC.
            var bandwidth = GetBandwidth();
            switch (rate)
            {
                case MeasurementRate.Fast:
                    if (bandwidth != 200)
                    {
                        SetManualBandwidth(200);
                    }
                    break;
                case MeasurementRate.Medium:
                    if (bandwidth != 20)
                    {
                        SetManualBandwidth(20);
                    }
                    break;
                case MeasurementRate.Slow:
                    if (bandwidth != 3)
                    {
                        SetManualBandwidth(3);
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion
    }
}
