/*
 * Drives a multimeter over a VISA session with text commands. Each mode setter first sets a
 * timeout and asks for the current function with :FUNC?. It writes the switch command only when
 * the reply lacks the expected token. Each Get method sets its mode, sends a :MEAS query and
 * leaves the reply to GetMeasure, which reads one line and parses it with the frame builder's
 * number format. The AC voltage path can also select a filter by measurement rate, and that choice
 * sets the timeout used for the reading that follows.
 */
using System;
using NationalInstruments.VisaNS;
using Telbetor.Devices.Communication;
using System.Runtime;
namespace Telbetor.Devices.Specialized.Multimeter.Keysight3458
{
    public class Keysight3458SerialCommunication : VisaCommunicationWithFrameBuilder<Keysight3458FrameBuilder>
    {
        /// <summary>
        /// Sends the identity query under a 500 ms timeout and returns the reply unparsed.
        /// </summary>
        internal string ObtainName()
        {
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        /// <summary>
        /// Writes *CLS and then reads the status byte, so the call does not return until that poll
        /// answers or the 500 ms timeout expires.
        /// </summary>
        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            Visa.ReadStatusByte();
        }
        /// <summary>
        /// The function is rewritten only when the :FUNC? reply lacks "DCV". The other mode setters
        /// follow the same pattern, each with its own token and timeout.
        /// </summary>
        internal void SetModeDCV()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();
            if (!result.Contains("DCV"))
                Visa.Write(":FUNC:VOLT:DC");
        }
        internal void SetModeACV()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();
            if (!result.Contains("ACV"))
                Visa.Write(":FUNC:VOLT:AC");
        }
        /// <summary>
        /// Mode comes first, then filter, so SetModeACFilter reads its query reply under the 2000
        /// ms timeout that SetModeACV left in place.
        /// </summary>
        internal void SetModeACV(MeasurementRate rate)
        {
            SetModeACV();
            SetModeACFilter(rate);
        }
        internal void SetModeACCurrent()
        {
            // AC current waits up to 3000 ms, longer than the 2000 ms used by the other basic
            // modes.
            Visa.Timeout = 3000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();
            if (!result.Contains("ACI"))
                Visa.Write(":FUNC:CURR:AC");
        }
        internal void SetModeDCCurrent()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();
            if (!result.Contains("DCI"))
                Visa.Write(":FUNC:CURR:DC");
        }
        internal void SetModeResistance()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();
            // Resistance mode is recognized by the "2WR" token in the :FUNC? reply.
            if (!result.Contains("2WR"))
                Visa.Write(":FUNC:RES");
        }
        /// <summary>
        /// The order matters here: mode and filter are set before the :MEAS query is written.
        /// GetMeasure only reads, so it must follow a query directly.
        /// </summary>
        internal double GetACVoltage(MeasurementRate rate)
        {
            SetModeACV(rate);
            Visa.Write(":MEAS:VOLT:AC?");
            return GetMeasure();
        }
        internal double GetACVoltage()
        {
            SetModeACV();
            Visa.Write(":MEAS:VOLT:AC?");
            return GetMeasure();
        }
        internal double GetDCVoltage()
        {
            SetModeDCV();
            Visa.Write(":MEAS:VOLT:DC?");
            return GetMeasure();
        }
        internal double GetACCurrent()
        {
            SetModeACCurrent();
            Visa.Write(":MEAS:CURR:AC?");
            return GetMeasure();
        }
        internal double GetDCCurrent()
        {
            SetModeDCCurrent();
            Visa.Write(":MEAS:CURR:DC?");
            return GetMeasure();
        }
        internal double GetResistance()
        {
            SetModeResistance();
            Visa.Write(":MEAS:RES?");
            return GetMeasure();
        }

        /// <summary>
        /// Goes through SetModeFrequency, which allows up to 5000 ms for the :FUNC? reply and
        /// switches only when "FREQ" is missing.
        /// </summary>
        internal double GetFrequency()
        {
            SetModeFrequency();
            Visa.Write(":MEAS:FREQ?");
            return GetMeasure();
        }

        /// <summary>
        /// Reads one reply and parses the text before the first newline, so "1.23E+00\n" yields
        /// 1.23. If the reply has no newline, IndexOf returns -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal double GetMeasure()
        {
            string message = Visa.ReadString();
            int count = message.IndexOf("\n");
            return Convert.ToDouble(Convert.ToDouble(message.Substring(0, count), Keysight3458FrameBuilder.Format.NumberFormatInfo));
        }
        private void SetModeACFilter(MeasurementRate rate)
        {
            // The filter is queried once, before the switch, and the reply is compared with the
            // token for the requested rate. The per-rate timeout is set only after this read.
            this.Visa.Write(":MEAS:VOLT:AC:FILT?");
            string result = this.Visa.ReadString();
            switch (rate)
            {
                case MeasurementRate.Slow:
                    // Slow gets the longest timeout, 10000 ms, against 3000 for Medium and 2000
                    // for Fast. Nothing resets it, so it also governs the :MEAS reply that
                    // follows.
                    this.Visa.Timeout = 10000;
                    if (!result.Contains("SLOW"))
                    {
                        this.Visa.Write(":MEAS:VOLT:AC:FILT SLOW");
                        // After a filter change, the status byte is read before returning.
                        this.Visa.ReadStatusByte();
                    }
                    return;
                case MeasurementRate.Medium:
                    this.Visa.Timeout = 3000;
                    if (!result.Contains("MID"))
                    {
                        this.Visa.Write(":MEAS:VOLT:AC:FILT MID");
                        this.Visa.ReadStatusByte();
                    }
                    return;
                case MeasurementRate.Fast:
                    this.Visa.Timeout = 2000;
                    if (!result.Contains("FAST"))
                    {
                        this.Visa.Write(":MEAS:VOLT:AC:FILT FAST");
                        this.Visa.ReadStatusByte();
                    }
                    return;
                // Any rate other than these three throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }
        private void SetModeFrequency()
        {
            Visa.Timeout = 5000;
            Visa.Write(":FUNC?");
            string result = Visa.ReadString();

            if (!result.Contains("FREQ"))
                Visa.Write(":FUNC:FREQ");


        }
    }

}
