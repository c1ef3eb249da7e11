/*
 * Drives the oscilloscope through a VISA session by writing text commands and reading text
 * replies. Numbers are parsed with en-US culture, so the decimal point is always a dot. Setters
 * take their value by ref, send it, then read it back, so the caller gets the value the instrument
 * reports rather than the one requested. Waveform retrieval has two stages: SetWaveFormSettings or
 * SetFFtFormSettings configures the data source and transfer format, then GetMeasure queries the
 * curve and splits the comma-separated reply. Timeout is shared session state, so methods that do
 * not set it, such as the measurement and mask calls, run with whatever value the previous call
 * left.
 */
using System.Collections.Generic;
using System.Text;
using Telbetor.Devices.Communication;
using NationalInstruments.VisaNS;
using System.Globalization;
using System;

namespace Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1074B
{
    public class RigolDS1074VisaCommunication : VisaCommunicationWithFrameBuilder<RigolDS1074FrameBuilder>
    {
        /// <summary>
        /// Odczyt identyfikatora urządzenia
        /// </summary>
        internal string ObtainDeviceName()
        {
            // The identity and clear commands use a 500 ms timeout. The reply is returned raw,
            // with any trailing terminator still attached; the controller's discovery method
            // strips its last character.
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        /// <summary>
        /// Kasowanie ewentualnych komunikatow o bledach komunikacji w pamieci urzadzenia
        /// </summary>
        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
        }

        internal double GetHorizontalScale()
        {
            Visa.Timeout = 1000;
            Visa.Write(":TIMebase:MAIN:SCALe?");
            // Throws FormatException if the reply is not a number, for example an error text
            // instead of a value.
            return Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
        }

        internal void SetHorizontalScale(ref double scale)
        {
            Visa.Timeout = 1000;
            // The custom format keeps three integer digits and no decimals and shifts the exponent
            // to match, so 0.002 is sent as 200e-5 and 0.0012345 as 123e-5. The offset is then
            // zeroed and the scale is read back into the ref parameter.
            Visa.Write(":TIMebase:MAIN:SCALe " + string.Format(new CultureInfo("en-US"), "{0:000e+0}", scale));
            Visa.Write(":TIMebase:MAIN:OFFSet 0");
            scale = GetHorizontalScale();
        }

        internal double GetVerticalScale(Channels channel)
        {
            Visa.Timeout = 1000;
            string command = ":CHANnel" + ((int)channel).ToString() + ":SCALE?";
            Visa.Write(command);
            string answer = Visa.ReadString();
            return Convert.ToDouble(answer, new CultureInfo("en-US"));
        }

        internal void SetVerticalScale(ref double scale, Channels channel)
        {
            Visa.Timeout = 1000;
            // Uses the same three-digit formatting and read-back as the horizontal scale. The
            // channel number in the command is the integer value of the Channels enum.
            Visa.Write(":CHANnel" + ((int)channel).ToString() + ":SCALE " + string.Format(new CultureInfo("en-US"), "{0:000e+0}", scale));
            Visa.Write(":CHANnel" + ((int)channel).ToString() + ":OFFSet 0");
            scale = GetVerticalScale(channel);
        }

        internal void SetTriggerValue(ref double value, Channels channel)
        {
            Visa.Timeout = 1000;
            // After the level is written and edge mode is selected, the level is queried again, so
            // the ref parameter ends up holding the level as the instrument reports it.
            Visa.Write(":TRIGger:EDGe:LEVel " + string.Format(new CultureInfo("en-US"), "{0:000e+0}", value));
            Visa.Write(":TRIGger:MODE EDGE");
            Visa.Write(":TRIGger:EDGe:LEVel?");
            string buf = Visa.ReadString();
            value = Convert.ToDouble(buf, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Selects the requested channel as the data source and channel 1 as the destination for
        /// points 1 to 2500 at two bytes per point in ASCII encoding, then turns the requested
        /// channel on.
        /// </summary>
        internal void SetWaveFormSettings(Channels channel)
        {
            Visa.Timeout = 1000;
            Visa.Write("DAT INIT");
            Visa.Write("DATA:ENC ASCII");
            Visa.Write("DATA:DEST CH1");
            Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            Visa.Write("DATA:START 1");
            Visa.Write("DATA:STOP 2500");
            Visa.Write("DATA:WID 2");
            Visa.Write("CURVe Block");

            Visa.Write("SEL:CH" + ((int)channel).ToString() + " ON");
        }

        /// <summary>
        /// Unlike the waveform setup, both source and destination are the math channel, which is
        /// defined as an FFT of the requested channel with a Hanning window. The parameterless
        /// GetMeasure then reads this math data.
        /// </summary>
        internal void SetFFtFormSettings(Channels channel)
        {
            Visa.Timeout = 1000;
            Visa.Write("DAT INIT");
            Visa.Write("DATA:ENC ASCII");
            Visa.Write("DATA:DEST MATH");
            Visa.Write("DATA:SOURCE MATH");
            Visa.Write("DATA:START 1");
            Visa.Write("DATA:STOP 2500");
            Visa.Write("DATA:WID 2");
            Visa.Write("CURVe Block");

            Visa.Write("SEL:MATH ON");
            Visa.Write("MATH:DEFINE \"FFT (CH" + ((int)channel).ToString() + ", HANNING)\"");
        }

        /// <summary>
        /// Reads the curve of the given channel: the data source is set to that channel first.
        /// </summary>
        internal List<double> GetMeasure(Channels channel)
        {
            Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            return GetMeasure();
        }

        internal List<double> GetMeasure()
        {
            List<double> ret = new List<double>();
            // Curve transfers get a 10 s timeout and a 65535-byte read buffer. Both stay set on
            // the session after this call returns.
            Visa.Timeout = 10000;
            Visa.DefaultBufferSize = 65535;
            Visa.Write("CURV?");
            string data = Visa.ReadString();
            ret = new List<double>();
            try
            {
                // Drops everything before the first space but keeps the space itself, which the
                // number conversion tolerates. For example, a reply such as "X 1,2,3" leaves "
                // 1,2,3", and the loop yields 1, 2 and 3. With no space, Substring(-1) throws, the
                // exception is caught and the whole reply is parsed as is.
                data = data.Substring(data.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException)
            {

            }
            // The loop ends at the first element without a following comma or that fails to parse;
            // the value after the last comma is then added if it parses.
            while (true)
            {
                try
                {
                    string number = data.Substring(0, data.IndexOf(','));
                    data = data.Substring(data.IndexOf(',') + 1);
                    // A non-numeric element makes this conversion throw after data has already
                    // moved past it. The catch block's TryParse then sees the rest of the list,
                    // which still holds commas, and fails, so only the values before the bad
                    // element are returned.
                    ret.Add(Convert.ToDouble(number, new CultureInfo("en-US")));
                }
                catch (Exception)
                {
                    if (double.TryParse(data, NumberStyles.Float, new CultureInfo("en-US"), out var last))
                        ret.Add(last);
                    return ret;
                }
            }
        }

        internal MeasumerentResult GetMeasumerents(int channel)
        {
            // Each item is a separate query/reply pair in a fixed order. If any write, read or
            // conversion fails, the catch swallows it and the result comes back with the earlier
            // fields filled and the later ones at their defaults. For example, a failure on the
            // FREQuency reply leaves Frequency, Period, RiseTime and FallTime unset.
            MeasumerentResult ret = new MeasumerentResult();
            try
            {
                Visa.Write(":MEASure:ITEM? VMAX,CHANnel" + channel.ToString());
                ret.Max = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VMIN,CHANnel" + channel.ToString());
                ret.Min = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VPP,CHANnel" + channel.ToString());
                ret.Vpp = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VTOP,CHANnel" + channel.ToString());
                ret.Top = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VBASe,CHANnel" + channel.ToString());
                ret.Base = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VAMP,CHANnel" + channel.ToString());
                ret.Amp = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VAVG,CHANnel" + channel.ToString());
                ret.Avg = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? VRMS,CHANnel" + channel.ToString());
                ret.Rms = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));

                Visa.Write(":MEASure:ITEM? FREQuency,CHANnel" + channel.ToString());
                ret.Frequency = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? PERiod,CHANnel" + channel.ToString());
                ret.Period = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));

                Visa.Write(":MEASure:ITEM? RTIMe,CHANnel" + channel.ToString());
                ret.RiseTime = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
                Visa.Write(":MEASure:ITEM? FTIMe,CHANnel" + channel.ToString());
                ret.FallTime = Convert.ToDouble(Visa.ReadString(), new CultureInfo("en-US"));
            }
            catch
            {
            }
            return ret;
        }

        internal int GetMaskPassed()
        {
            Visa.Write(":MASK:PASS?");
            // Mask counters are parsed as integers, so a reply containing a decimal point or text
            // throws FormatException.
            return Convert.ToInt32(Visa.ReadString(), new CultureInfo("en-US"));
        }

        internal int GetMaskFailed()
        {
            Visa.Write(":MASK:FAIL?");
            return Convert.ToInt32(Visa.ReadString(), new CultureInfo("en-US"));
        }

        internal bool MaskEnable(bool enable)
        {
            // The setting is written, then read back. The result is true only when the reply
            // begins with the requested token, for example "1" when enabling.
            Visa.Write(":MASK:ENABle " + ((enable) ? "1" : "0"));
            Visa.Write(":MASK:ENABle?");
            return Visa.ReadString().StartsWith((enable) ? "1" : "0");
        }

        internal bool MaskOperate(bool operate)
        {
            Visa.Write(":MASK:OPERate " + ((operate) ? "RUN" : "STOP"));
            Visa.Write(":MASK:OPERate?");
            return Visa.ReadString().StartsWith((operate) ? "RUN" : "STOP");
        }

        internal bool SetChannelForMask(int channel)
        {
            Visa.Write(":MASK:SOURce CHANnel" + channel.ToString());
            Visa.Write(":MASK:SOURce?");
            // The reply is compared against the short form "CHAN" plus the number, so a reply of
            // "CHAN2" for channel 2 returns true.
            return Visa.ReadString().StartsWith("CHAN" + channel.ToString());
        }

        internal byte[] GetMask()
        {
            byte[] ret;
            Visa.Write(":MASK:DATA?");
            // The reply is read as a definite-length block: two header bytes, then nine ASCII
            // digits giving the byte count, then the data. For example, a reply starting
            // "#9000000004" followed by four bytes gives len 4, and those four bytes are returned.
            // A reply shorter than 11 bytes plus len makes Array.Copy throw.
            var response = Visa.ReadByteArray();
            byte[] bytetmp = new byte[9];
            Array.Copy(response, 2, bytetmp, 0, 9);
            int len = int.Parse(Encoding.UTF8.GetString(bytetmp));
            ret = new byte[len];
            Array.Copy(response, 11, ret, 0, len);
            return ret;
        }

        internal void SendMask(byte[] mask)
        {
            // Builds the matching header, "#9" plus the length padded to nine digits (1500 bytes
            // gives "#9000001500"). The header and mask bytes go out in a single write, before the
            // create command.
            string cmd = "MASK:DATA #9" + mask.Length.ToString("000000000");
            Visa.Write(Encoding.ASCII.GetBytes(cmd).Concat(mask).ToArray());
            Visa.Write(":MASK:CREATE");
        }
    }
}
