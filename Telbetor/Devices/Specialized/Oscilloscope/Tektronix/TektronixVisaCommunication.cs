using Telbetor.Devices.Communication;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Oscilloscope.Tektronix
{
    /// <summary>
    /// Represents VISA communication with test device(oscilloscope).
    /// </summary>
    public class TektronixVisaCommunication : VisaCommunicationWithFrameBuilder<TektronixFrameBuilder>
    {
        /// <summary>
        /// Get the device name from *IDN? report
        /// </summary>
        internal string ObtainDeviceName()
        {
            Visa.Timeout = 2000;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        /// <summary>
        /// Clears all device errors
        /// </summary>
        internal void ClearAllErrors()
        {
            Visa.Timeout = 2000;
            Visa.Write("*CLS");
        }

        /// <summary>
        /// Gets horizontal scale
        /// </summary>
        internal double GetHorizontalScale()
        {
            Visa.Timeout = 2000;
            Visa.Write("HOR:MAI?");
            string response = Visa.ReadString();
            try
            {
                // The reply may carry a header before a space; with no space the catch leaves the
                // text whole and parsing goes on.
                response = response.Substring(response.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException) { }

            // Keeps only the text before the first ';', so a reply without ';' throws here.
            response = response.Substring(0, response.IndexOf(';'));
            // en-US is forced so the '.' decimal point parses on machines with a ',' locale.
            return Convert.ToDouble(response, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Sets horizontal scale and reads back the applied value
        /// </summary>
        /// <param name="scale">Horizontal scale</param>
        internal void SetHorizontalScale(ref double scale)
        {
            // Format "000e+0" gives three mantissa digits, e.g. 0.1 becomes "100e-3", which the
            // instrument accepts as exponent notation.
            string value = string.Format(new CultureInfo("en-US"), "{0:000e+0}", scale);
            Visa.Timeout = 2000;
            Visa.Write("HOR:SCAL " + value);
            // The position is reset to 0 after every scale change so each capture starts from the
            // same horizontal reference.
            Visa.Write("HORizontal:POSition 0");
            // The instrument snaps to its own steps, so the caller receives the value actually
            // applied, not the one requested.
            scale = GetHorizontalScale();
        }

        /// <summary>
        /// Gets vertical scale of channel
        /// </summary>
        /// <param name="channel">Target channel</param>
        internal double GetVerticalScale(Channels channel)
        {
            string command = "CH" + ((int)channel).ToString() + ":SCALE?";
            Visa.Timeout = 2000;
            Visa.Write(command);
            string response = Visa.ReadString();
            // Drops the last character of the reply, the line terminator, before parsing.
            response = response.Remove(response.Length - 1);
            try
            {
                response = response.Substring(response.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException) { }

            return Convert.ToDouble(response, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Sets vertical scale of channel and reads back the applied value
        /// </summary>
        /// <param name="scale">Vertical scale</param>
        /// <param name="channel">Target channel</param>
        internal void SetVerticalScale(ref double scale, Channels channel)
        {
            string value = string.Format(new CultureInfo("en-US"), "{0:000e+0}", scale);
            string command = "CH" + ((int)channel).ToString() + ":SCALE " + value;
            Visa.Timeout = 2000;
            Visa.Write(command);
            // Setting a scale also recentres the channel, so any earlier offset from SetOffset is
            // lost.
            Visa.Write("CH" + ((int)channel).ToString() + ":POSition 0");
            scale = GetVerticalScale(channel);
        }

        /// <summary>
        /// Sets vertical position of channel and reads back the applied value
        /// </summary>
        /// <param name="offset">Vertical position</param>
        /// <param name="channel">Target channel</param>
        internal void SetOffset(ref double offset, Channels channel)
        {
            string value = string.Format(new CultureInfo("en-US"), "{0:000e+0}", offset);
            Visa.Timeout = 2000;
            Visa.Write(":CH" + ((int)channel).ToString() + ":POSition " + value);
            offset = GetOffset(channel);
        }

        /// <summary>
        /// Gets vertical position of channel
        /// </summary>
        /// <param name="channel">Target channel</param>
        internal double GetOffset(Channels channel)
        {
            string command = ":CH" + ((int)channel).ToString() + ":POSition?";
            Visa.Timeout = 2000;
            Visa.Write(command);
            // Parsed as is, with no header or terminator stripped, unlike the other queries.
            return Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
        }

        /// <summary>
        /// Switches channel on or off
        /// </summary>
        /// <param name="channel">Target channel</param>
        /// <param name="enable">True to switch on</param>
        internal void SetChannelEnable(Channels channel, bool enable)
        {
            string command = "SELECT:CH" + ((int)channel).ToString() + (enable ? " ON" : " OFF");
            Visa.Timeout = 2000;
            Visa.Write(command);
        }

        /// <summary>
        /// Sets trigger level and source, reads back the applied level
        /// </summary>
        /// <param name="value">Trigger value</param>
        /// <param name="channel">Channel for triggerring</param>
        internal void SetTriggerValue(ref double value, Channels channel)
        {
            string level = string.Format(new CultureInfo("en-US"), "{0:000e+0}", value);
            string command = "TRIG:MAI:LEV " + level;
            Visa.Timeout = 2000;
            Visa.Write(command);
            // The source is set after the level, and the level is read back afterwards so the
            // caller gets the applied value.
            Visa.Write("TRIG:MAI:EDGE:SOU CH" + ((int)channel).ToString());
            command = "TRIG:MAI:LEV?";
            Visa.Write(command);
            string response = Visa.ReadString();
            response = response.Remove(response.Length - 1);
            try
            {
                response = response.Substring(response.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException) { }

            value = Convert.ToDouble(response, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Prepares data transfer of waveform
        /// </summary>
        /// <param name="channel">Target channel</param>
        internal void SetWaveFormSettings(Channels channel)
        {
            Visa.Timeout = 2000;
            Visa.Write("DAT INIT");
            Visa.Write("DATA:ENC ASCII");
            // The destination is always CH1; the source follows the channel passed, which is also
            // the trace switched on.
            Visa.Write("DATA:DEST CH1");
            Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            Visa.Write("DATA:START 1");
            // Points 1 to 2500 are requested at two bytes each in ASCII.
            Visa.Write("DATA:STOP 2500");
            Visa.Write("DATA:WID 2");
            Visa.Write("CURVe Block");
            Visa.Write("SEL:CH" + ((int)channel).ToString() + " ON");
        }

        /// <summary>
        /// Prepares data transfer of FFT
        /// </summary>
        /// <param name="channel">Target channel</param>
        internal void SetFFtFormSettings(Channels channel)
        {
            Visa.Timeout = 2000;
            Visa.Write("DAT INIT");
            Visa.Write("DATA:ENC ASCII");
            Visa.Write("DATA:DEST MATH");
            Visa.Write("DATA:SOURCE MATH");
            Visa.Write("DATA:START 1");
            Visa.Write("DATA:STOP 2500");
            Visa.Write("DATA:WID 2");
            Visa.Write("CURVe Block");
            Visa.Write("SEL:MATH ON");
            // The FFT is taken of the given channel with a Hanning window, and its result is read
            // through MATH.
            Visa.Write("MATH:DEFINE \"FFT (CH" + ((int)channel).ToString() + ", HANNING)\"");
        }

        /// <summary>
        /// Reads curve data of the channel from device; the data source is set to it first
        /// </summary>
        /// <param name="channel">Target channel</param>
        /// <returns>Raw values of curve</returns>
        internal List<double> GetMeasure(Channels channel)
        {
            Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            return GetMeasure();
        }

        /// <summary>
        /// Reads curve data from device
        /// </summary>
        /// <returns>Raw values of curve</returns>
        internal List<double> GetMeasure()
        {
            List<double> values = new List<double>();
            // A longer timeout and a 65535-byte buffer because a full 2500-point ASCII curve is
            // far larger than the short query replies.
            Visa.Timeout = 10000;
            Visa.DefaultBufferSize = 65535;
            Visa.Write("CURV?");
            string response = Visa.ReadString();
            try
            {
                response = response.Substring(response.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException) { }

            // Splits the comma list; the first failure (no comma left or a bad number) ends the
            // loop, and the value after the last comma is then added if it parses.
            while (true)
            {
                try
                {
                    string value = response.Substring(0, response.IndexOf(','));
                    response = response.Substring(response.IndexOf(',') + 1);
                    values.Add(Convert.ToDouble(value, new CultureInfo("en-US")));
                }
                catch (Exception)
                {
                    double last;
                    if (double.TryParse(response, NumberStyles.Float, new CultureInfo("en-US"), out last))
                        values.Add(last);
                    break;
                }
            }
            return values;
        }
    }
}
