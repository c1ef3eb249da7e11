/*
 * Builds the ASCII command frames that the serial driver sends to the multimeter. Each method
 * supplies a fixed or parameterised command text and passes it to CreateCompleteFrame, which
 * encodes it and appends one line-feed byte. The driver decides how to send each frame from the
 * byte just before that line feed: a frame ending in '?' has its reply read back, and any other
 * frame is only written. A static number-format object is exposed here so the driver can parse
 * numeric replies. The builder holds no per-instance state, so frames can be created in any order.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Multimeter.Agilent;
using System;
using System.Globalization;
using System.Text;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    public class Fluke8845AFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Backed by one static instance shared by every builder and driver. The driver parses its
        /// numeric replies with this object's NumberFormatInfo.
        /// </summary>
        internal static AgilentDecimalFormatInfo Format
        {
            get
            {
                return s_Format;
            }
        }

        internal byte[] CreateIdentificationFrame()
        {
            return CreateCompleteFrame("*IDN?");
        }

        internal byte[] CreateClearAllErrorFrame()
        {
            return CreateCompleteFrame("*CLS");
        }

        internal byte[] CreateClearOperationCompleteStatusFrame()
        {
            return CreateCompleteFrame("*ESR?");
        }

        internal byte[] CreateCheckErrorFrame()
        {
            return CreateCompleteFrame("SYST:ERR?");
        }

        internal byte[] CreateSetRemoteModeFrame()
        {
            return CreateCompleteFrame("SYST:REM");
        }

        internal byte[] CreateSetDisableContinousTrigger()
        {
            // Both commands travel in one frame, separated by ';', so a single port write sends
            // them together.
            return CreateCompleteFrame(":INIT:CONT OFF;:ABORT");
        }

        internal byte[] CreateCheckVersionFrame()
        {
            return CreateCompleteFrame("SYST:VERS?");
        }

        internal byte[] CreateSetLocalModeFrame()
        {
            return CreateCompleteFrame("SYST:LOC");
        }

        internal byte[] CreateSetVDCFrame()
        {
            return CreateCompleteFrame("CONF:VOLT:DC");
        }

        internal byte[] CreateSetVDCRateFrame(string rateTime)
        {
            // rateTime is inserted as given after a space. The driver passes "10", "1" or "0.1",
            // giving for example "SENSE:VOLT:DC:NPLC 0.1".
            return CreateCompleteFrame("SENSE:VOLT:DC:NPLC " + rateTime);
        }

        internal byte[] CreateSetVACFrame()
        {
            return CreateCompleteFrame("CONF:VOLT:AC");
        }

        internal byte[] CreateSetVACRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSE:VOLT:AC:NPLC " + rateTime);
        }

        internal byte[] CreateGetVDCFrame()
        {
            string originalFrame = "MEAS:VOLT:DC?";


            return CreateCompleteFrame(originalFrame);
        }

        internal byte[] CreateGetVACFrame()
        {
            return CreateCompleteFrame("MEAS:VOLT:AC?");
        }

        internal byte[] CreateSetIDCFrame()
        {
            return CreateCompleteFrame("CONF:CURR:DC");
        }

        internal byte[] CreateSetIDCRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSE:CURR:DC:NPLC " + rateTime);
        }

        internal byte[] CreateSetIDCRangeFrame(string range)
        {
            // No space is inserted after RANG, so the suffix must bring its own separator. " MIN"
            // yields "SENSE:CURR:DC:RANG MIN" and ":AUTO ON" yields "SENSE:CURR:DC:RANG:AUTO ON".
            return CreateCompleteFrame("SENSE:CURR:DC:RANG" + range);
        }

        internal byte[] CreateSetIACFrame()
        {
            return CreateCompleteFrame("CONF:CURR:AC");
        }

        internal byte[] CreateSetIACRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSE:CURR:AC:NPLC " + rateTime);
        }

        internal byte[] CreateSetIACRangeFrame(string range)
        {
            // Follows the same suffix rule as the DC range frame: the range text starts with a
            // space or a colon.
            return CreateCompleteFrame("SENSE:CURR:AC:RANG" + range);
        }

        internal byte[] CreateGetIACFrame()
        {
            return CreateCompleteFrame("MEAS:CURR:AC?");
        }

        internal byte[] CreateGetIDCFrame()
        {
            return CreateCompleteFrame("MEAS:CURR:DC?");
        }

        internal byte[] CreateReadValueFrame()
        {
            return CreateCompleteFrame("READ?");
        }

        internal byte[] CreateGetFunctionFrame()
        {
            return CreateCompleteFrame("SENS:FUNC?");
        }

        internal byte[] CreateSetResistanceFrame()
        {
            return CreateCompleteFrame("CONF:RES");
        }

        internal byte[] CreateSetFrequencyFrame()
        {
            return CreateCompleteFrame("CONF:FREQ");
        }

        internal byte[] CreateSetResistanceRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSE:RES:NPLC " + rateTime);
        }

        internal byte[] CreateCheckResistanceRateFrame()
        {
            return CreateCompleteFrame("SENSE:RES:NPLC?");
        }

        internal byte[] CreateGetResistanceFrame()
        {
            return CreateCompleteFrame("MEAS:RES?");
        }

        internal byte[] CreateSetTrigger()
        {
            // The trailing ';' is part of the command text. The byte before the line feed is
            // therefore ';', so this frame is only written and its reply is never read.
            return CreateCompleteFrame(":TRIGGER:COUNT 1;");
        }

        internal byte[] CreateSetTriggerDelay(int delayms)
        {
            // Converts milliseconds to seconds with three decimals in the invariant culture. For
            // example, 80 gives ":TRIGGER:DELAY 0.080;" and 1500 gives 1.500, so a local comma
            // decimal separator never reaches the instrument.
            double delaySec = (double)delayms * 0.001;
            string Frame = $":TRIGGER:DELAY {delaySec.ToString("0.000", CultureInfo.InvariantCulture)};";
            return CreateCompleteFrame(Frame);
        }

        internal byte[] CreateTriggerBufferMeasurementFrame()
        {
            return CreateCompleteFrame("INIT");
        }

        internal byte[] CreateGetStandardEventFrame()
        {
            return CreateCompleteFrame("*ESR?");
        }

        internal byte[] CreateGetQuestionableRegisterFrame()
        {
            return CreateCompleteFrame("STAT:QUES:EVEN?");
        }

        internal byte[] CreateGetOperationComplete()
        {
            return CreateCompleteFrame("*OPC?");
        }

        internal byte[] CreateGetBufferData()
        {
            return CreateCompleteFrame("FETCH?");
        }

        internal byte[] CreateSetTriggerSamples(int count)
        {
            // An int count formats as plain digits, e.g. 10 gives "SAMP:COUN 10".
            return CreateCompleteFrame("SAMP:COUN " + count.ToString());
        }

        internal byte[] CreateSetDigitalFilter(string function, bool enabled)
        {
            string state = enabled ? "ON" : "OFF";
            // function is used as the command prefix, so a function name X with enabled false
            // gives "X:FILT:DIGITAL:STAT OFF".
            return CreateCompleteFrame(function + ":FILT:DIGITAL:STAT " + state);
        }

        internal byte[] CreateSetAnalogDCFilter(string function, bool enabled)
        {
            string state = enabled ? "ON" : "OFF";
            return CreateCompleteFrame(function + ":FILTER:STAT " + state);
        }

        internal byte[] CreateGetTriggerDelay()
        {
            return CreateCompleteFrame(":TRIGGER:DELAY?");
        }

        internal byte[] CreateGetACDetectorBandwidth()
        {
            return CreateCompleteFrame("DET:BAND?");
        }

        internal byte[] CreateGetNPLC(string function)
        {
            return CreateCompleteFrame(function + ":NPLC?");
        }

        internal byte[] CreateSetManualRange(string function, double range)
        {
            // range is formatted with the invariant culture, so 0.1 becomes "<function>:RANG 0.1"
            // whatever the local decimal separator is.
            return CreateCompleteFrame(function + ":RANG " + range.ToString(CultureInfo.InvariantCulture));
        }

        internal byte[] CreateSetAutoRange(string function)
        {
            // Unlike the manual-range frame, this one puts "SENS:" in front of the function name.
            return CreateCompleteFrame("SENS:" + function + ":RANG:AUTO ON");
        }

        internal byte[] CreateGetRange(string function)
        {
            // The space after '?' hides the query mark from the driver's last-character check, so
            // GetRange reads this reply through the answer path directly.
            return CreateCompleteFrame(function + ":RANG? ");
        }

        internal byte[] CreateGetACFilterBandwidth()
        {
            // The trailing space means this frame is not detected as a query by the
            // last-character check. It is sent through the answer path directly.
            return CreateCompleteFrame("DET:BAND? ");
        }

        internal byte[] CreateSetACFilterBandwidth(Fluke8845AFilterACBandwidth bw)
        {
            // Casting the enum to double writes its underlying numeric value in invariant form.
            // The driver compares bandwidth readings against the same casts.
            return CreateCompleteFrame("DET:BAND " + ((double)bw).ToString(CultureInfo.InvariantCulture));
        }

        internal byte[] CreateResetTrigger()
        {
            // Restores a single trigger and a zero delay in one frame; the driver sends it for the
            // no-trigger setting.
            return CreateCompleteFrame(":TRIGGER:COUNT 1; :TRIGGER:DELAY 0.000;");
        }

        internal byte[] CreateSystemReset()
        {
            return CreateCompleteFrame("*RST;");
        }

        internal byte[] CreateSetFluke45Language()
        {
            return CreateCompleteFrame("L2");
        }

        internal byte[] CreateSetFluke8845ALanguage()
        {
            return CreateCompleteFrame("L1");
        }

        internal byte[] CreateGetFrequencyFrame()
        {
            return CreateCompleteFrame("MEAS:FREQ?");
        }

        /// <summary>
        /// Produces the command bytes followed by one 0x0A. Encoding.ASCII yields one byte per
        /// character, so copying command.Length bytes takes the whole encoding. Example: "*IDN?"
        /// gives 5 bytes plus 0x0A, 6 in all, and the byte at Length - 2 is '?' (0x3F), which sends
        /// it down the driver's answer path.
        /// </summary>
        private byte[] CreateCompleteFrame(string command)
        {
            byte[] Frame = new byte[command.Length];
            Array.Copy(Encoding.ASCII.GetBytes(command), 0, Frame, 0, command.Length);

            byte[] CompleteFrame = new byte[Frame.Length + 1];
            Array.Copy(Frame, 0, CompleteFrame, 0, Frame.Length);
            CompleteFrame[CompleteFrame.Length - 1] = 0x0A;

            return CompleteFrame;
        }

        private static AgilentDecimalFormatInfo s_Format = new AgilentDecimalFormatInfo();
    }
}
