/*
 * Turns SCPI and IEEE 488.2 command text, plus a few pieces supplied by the caller, into byte
 * arrays ready to write to the meter. Every builder passes its command text to
 * CreateCompleteFrame, which encodes the text as ASCII and appends the terminator. The builders
 * keep no per-instance state, and the only shared item is the static format object exposed through
 * Format. Arguments are joined in without checks, so the caller decides the exact text. Several
 * builders pack more than one command into a single frame, separated by semicolons, so the meter
 * runs them in order from one write.
 */
using Telbetor.Devices.Communication;
using System;
using System.Globalization;
using System.Text;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    /// <summary>
    /// Builds ASCII command frames for the Keithley meter, each ending in CR LF.
    /// </summary>
    public class KeithleyFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// One instance is created when the type is first used, and it is shared by every builder
        /// and by all code that reads Format.
        /// </summary>
        private static KeithleyDecimalFormatInfo s_Format = new KeithleyDecimalFormatInfo();
        /// <summary>
        /// The property has only a getter and the field is private, so code outside the class
        /// always gets this same object and cannot replace it.
        /// </summary>
        internal static KeithleyDecimalFormatInfo Format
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
        internal byte[] CreateResetFrame()
        {
            return CreateCompleteFrame("*RST");
        }
        internal byte[] CreateClearAllErrorFrame()
        {
            return CreateCompleteFrame("*CLS");
        }
        internal byte[] CreateClearOperationCompleteStatusFrame()
        {
            // Despite the method name, this frame is the query *ESR?. Under IEEE 488.2, reading
            // that register also clears it.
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
        internal byte[] CreateSetDisableInit()
        {
            // Turns off continuous initiation and aborts in one frame, so the meter waits for
            // explicit triggers.
            return CreateCompleteFrame(":INIT:CONT OFF;:ABORT");
        }
        internal byte[] CreateTestFrame()
        {
            return CreateCompleteFrame("*TST?");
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
        /// <summary>
        /// rateTime is inserted verbatim as the NPLC value; the caller supplies the formatted text.
        /// </summary>
        internal byte[] CreateSetVDCRateFrame(string rateTime)
        {
            // Example: "10" gives "SENSE:VOLT:DC:NPLC 10" followed by CR LF. An empty string
            // leaves a trailing space after NPLC.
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
            return CreateCompleteFrame("MEAS:VOLT:DC?");
        }
        internal byte[] CreateGetVACFrame()
        {
            return CreateCompleteFrame("MEAS:VOLT:AC?");
        }
        internal byte[] CreateGetFrequencyFrame()
        {
            return CreateCompleteFrame("MEAS:FREQ?");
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
            // The range text is inserted verbatim, the same way the rate text is, so "AUTO" or a
            // number both work only if the caller formats them.
            return CreateCompleteFrame("SENSE:CURR:DC:RANG " + range);
        }
        internal byte[] CreateSetIACFrame()
        {
            return CreateCompleteFrame("CONF:CURR:AC");
        }
        internal byte[] CreateSetIACRateFrame(string rateTime)
        {
            // The command is built in a local variable first, but the frame is the same as with
            // the one-line rate builders.
            string command = "SENSE:CURR:AC:NPLC " + rateTime;
            return CreateCompleteFrame(command);
        }
        internal byte[] CreateSetIACRangeFrame(string range)
        {
            return CreateCompleteFrame("SENSE:CURR:AC:RANG " + range);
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
        internal byte[] CreateFetchValueFrame()
        {
            // In SCPI, FETCh? returns readings that were already taken, while READ? triggers a new
            // measurement first.
            return CreateCompleteFrame("FETCh?");
        }

        internal byte[] CreateGetFunctionFrame()
        {
            return CreateCompleteFrame("FUNC?");
        }
        internal byte[] CreateSetResistanceFrame()
        {
            return CreateCompleteFrame("CONF:RES");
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
        /// <summary>
        /// function must be a full SCPI subsystem path, for example "SENSE:VOLT:DC", since only the
        /// suffix is appended.
        /// </summary>
        internal byte[] CreateGetRateFrame(string function)
        {
            // Example: "SENSE:RES" gives "SENSE:RES:NPLC?".
            return CreateCompleteFrame(function + ":NPLC?");
        }
        internal byte[] CreateGetBandwidth(string function)
        {
            // Uses the same function-prefix convention as CreateGetRateFrame, with ":DET:BAND?"
            // appended.
            return CreateCompleteFrame(function + ":DET:BAND?");
        }
        internal byte[] CreateSetFilterFrame(string function, bool state)
        {
            string value = (state) ? "ON" : "OFF";
            // Example: "SENSE:VOLT:DC" with true gives "SENSE:VOLT:DC:AVERAGE:STAT ON".
            return CreateCompleteFrame(function + ":AVERAGE:STAT " + value);
        }
        internal byte[] CreateSetTriggerCountFrame(int count)
        {
            // The int is formatted with ToString(), so 5 gives "TRIG:COUN 5".
            return CreateCompleteFrame("TRIG:COUN " + count.ToString());
        }
        internal byte[] CreateSetTriggerSampleFrame(int sample)
        {
            return CreateCompleteFrame(":SAMP:COUN " + sample.ToString());
        }
        internal byte[] CreateSetTriggerInitiateFrame(bool EnableContinousInitiation)
        {
            // This is the single-command form of the first half of CreateSetDisableInit. The flag
            // maps to ON or OFF.
            return CreateCompleteFrame(":INIT:CONT " + (EnableContinousInitiation ? "ON" : "OFF"));
        }
        internal byte[] CreateSetTriggerAbortFrame()
        {
            return CreateCompleteFrame("ABORT");
        }
        internal byte[] CreateSetBufferClearFrame()
        {
            return CreateCompleteFrame("TRAC:CLE");
        }
        /// <summary>
        /// Clears the buffer, sets its size to count, feeds it from sensor readings and fills it on
        /// the next trigger, all sent in one frame.
        /// </summary>
        internal byte[] CreateSetBufferPointsAndSourceFrame(int count)
        {
            // Each command ends in "; " so they join into one line. For count 100 the text is
            // ":DATA:CLE; :DATA:POIN 100; :DATA:FEED SENS; :DATA:FEED:CONT NEXT; " before CR LF is
            // appended.
            string command = ":DATA:CLE; ";
            command = command + ":DATA:POIN " + count.ToString() + "; ";
            command = command + ":DATA:FEED SENS; ";
            command = command + ":DATA:FEED:CONT NEXT; ";


            return CreateCompleteFrame(command);
        }

        internal byte[] CreateTriggerBufferMeasurementFrame()
        {
            // The frames run in this order: buffer setup, then this INIT to acquire, then
            // :DATA:DATA? to read the stored readings back.
            return CreateCompleteFrame("INIT;");
        }
        internal byte[] CreateGetBufferDataFrame()
        {
            return CreateCompleteFrame(":DATA:DATA?");
        }
        internal byte[] CreateSetTrigger()
        {
            // Stops continuous initiation and limits each trigger cycle to one trigger.
            // CreateResetTrigger sends the opposite settings.
            return CreateCompleteFrame(":INIT:CONT OFF; " + ":TRIGGER:COUNT 1;");
        }
        /// <summary>
        /// Converts milliseconds to seconds with three decimals: 250 gives ":TRIGGER:DELAY 0.250;".
        /// The invariant culture keeps "." as the separator.
        /// </summary>
        internal byte[] CreateSetTriggerDelay(int delayms)
        {
            // Example: 1500 gives 1.5, which is formatted as "1.500". Whole milliseconds always
            // fit in the three decimals.
            double delaySec = (double)delayms * 0.001; 
            string command = string.Format(":TRIGGER:DELAY {0};", delaySec.ToString("0.000", CultureInfo.InvariantCulture));
            return CreateCompleteFrame(command);
        }
        internal byte[] CreateGetTriggerDelay()
        {
            return CreateCompleteFrame(":TRIGGER:DELAY?");
        }
        internal byte[] CreateResetTrigger()
        {
            // Restores free-running measurement: continuous initiation, one trigger, 1 ms delay,
            // then starts.
            return CreateCompleteFrame(":INIT:CONT ON; " + ":TRIGGER:COUNT 1; " + ":TRIGGER:DELAY 0.001; " + "INIT");
        }
        internal byte[] CreateGetMeasurementEvent()
        {
            return CreateCompleteFrame("STAT:MEAS?");
        }
        internal byte[] CreateGetOperationEvent()
        {
            return CreateCompleteFrame("STAT:OPER?");
        }
        internal byte[] CreateGetQuestionableEvent()
        {
            return CreateCompleteFrame("STAT:QUES?");
        }
        /// <summary>
        /// The range is written with the invariant culture so 0.1 is sent as "0.1", not "0,1".
        /// </summary>
        internal byte[] CreateSetManualRange(string function, double range)
        {
            // Example: "SENSE:VOLT:DC" with 10.0 gives "SENSE:VOLT:DC:RANG 10".
            return CreateCompleteFrame(function + ":RANG " + range.ToString(CultureInfo.InvariantCulture));
        }
        internal byte[] CreateSetAutoRange(string function)
        {
            // AUTO takes the place of a number and hands range selection to the meter.
            return CreateCompleteFrame(function + ":RANG AUTO");
        }
        internal byte[] CreateGetRange(string function)
        {
            // The query keeps a trailing space, so the frame is "...:RANG? " followed by CR LF.
            return CreateCompleteFrame(function + ":RANG? ");
        }
        internal byte[] CreateSystemReset()
        {
            // *RST comes before :SYSTEM:PRESET in the same frame, so the preset is applied after
            // the reset.
            return CreateCompleteFrame("*RST; " + ":SYSTEM:PRESET;");
        }
        /// <summary>
        /// The byte count is the string length, so this matches only when the command is pure
        /// ASCII. The result is command bytes + 13 + 10, for example "*CLS" gives 6 bytes.
        /// </summary>
        private byte[] CreateCompleteFrame(string command)
        {
            byte[] frameTest = new byte[command.Length];
            // Encoding.ASCII turns each character outside ASCII into "?". The copy takes exactly
            // command.Length bytes from the encoded text.
            Array.Copy(Encoding.ASCII.GetBytes(command), 0, frameTest, 0, command.Length);
            // The second array is two bytes longer. The command bytes fill the front, and the last
            // two slots hold the terminator.
            byte[] frameTestComplete = new byte[frameTest.Length + 2];
            Array.Copy(frameTest, 0, frameTestComplete, 0, frameTest.Length);
            // 13 is carriage return and 10 is line feed in ASCII, and they are written in that
            // order.
            frameTestComplete[frameTestComplete.Length - 2] = (byte)13;
            frameTestComplete[frameTestComplete.Length - 1] = (byte)10;
            return frameTestComplete;
        }
    }
}
