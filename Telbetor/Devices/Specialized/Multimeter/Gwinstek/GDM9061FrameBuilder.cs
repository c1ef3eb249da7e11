/*
 * Turns each SCPI command that the serial driver needs into a byte array ready for the port: the
 * command text as ASCII, followed by carriage return and line feed. Each builder passes either a
 * fixed command string or one assembled from its arguments to the single private
 * CreateCompleteFrame, which owns the framing. Query commands end in '?' directly before the
 * terminator, and the serial class relies on this to decide whether to wait for a reply. A shared
 * static number format is also exposed for parsing the meter's numeric replies.
 */
using Telbetor.Devices.Specialized.Multimeter.Agilent;
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Text;
using static System.Globalization.CultureInfo;
using static Telbetor.Devices.Specialized.Multimeter.Fluke8845A.Fluke8845ADeviceConstants;

namespace Telbetor.Devices.Specialized.Multimeter.Gwinstek
{
    public class GDM9061FrameBuilder : Communication.DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// One instance is shared by every builder and by the serial class's ParseDoubleFromMeter,
        /// which passes its NumberFormatInfo to double.TryParse, so changing it changes how every
        /// numeric reply is parsed.
        /// </summary>
        private static AgilentDecimalFormatInfo _format = new AgilentDecimalFormatInfo();
        internal static AgilentDecimalFormatInfo Format => _format;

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
            return CreateCompleteFrame("SYSTem:ERRor?");
        }

        internal byte[] CreateSetRemoteModeFrame()
        {
            return CreateCompleteFrame("SYSTem:REMote");
        }

        internal byte[] CreateCheckVersionFrame()
        {
            return CreateCompleteFrame("SYSTem:VERSion?");
        }

        internal byte[] CreateSetLocalModeFrame()
        {
            return CreateCompleteFrame("SYSTem:LOCal");
        }

        internal byte[] CreateSetVDCFrame()
        {
            return CreateCompleteFrame("CONFigure:VOLTage:DC");
        }

        /// <summary>
        /// rateTime is appended verbatim after a space. The serial class passes NPLC text from
        /// ConvertModeRate, so Fast gives "SENSe:VOLTage:DC:NPLCycles 0.1".
        /// </summary>
        internal byte[] CreateSetVDCRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSe:VOLTage:DC:NPLCycles " + rateTime);
        }
        internal byte[] CreateSetVACFrame()
        {
            return CreateCompleteFrame("CONFigure:VOLTage:AC");
        }

        internal byte[] CreateGetVDCFrame()
        {
            return CreateCompleteFrame("MEASure:VOLTage:DC?");
        }

        internal byte[] CreateGetVACFrame()
        {
            return CreateCompleteFrame("MEAS:VOLT:AC?");
        }

        internal byte[] CreateSetIDCFrame()
        {
            return CreateCompleteFrame("CONFigure:CURRent:DC");
        }

        internal byte[] CreateSetFrequencyFrame()
        {
            return CreateCompleteFrame("CONFigure:FREQuency");
        }

        internal byte[] CreateSetIDCRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSe:CURRent:DC:NPLCycles " + rateTime);
        }

        /// <summary>
        /// range comes from ConvertModeRate's sibling ConvertModeRange (MIN, 3, MAX or ":AUTO ON")
        /// and is appended after one space exactly as given.
        /// </summary>
        internal byte[] CreateSetIDCRangeFrame(string range)
        {
            return CreateCompleteFrame("SENSe:CURRent:DC:RANGe " + range);
        }

        internal byte[] CreateSetIACFrame()
        {
            return CreateCompleteFrame("CONFigure:CURRent:AC");
        }

        internal byte[] CreateSetIACRangeFrame(string range)
        {
            return CreateCompleteFrame("SENSe:CURRent:AC:RANGe " + range);
        }


        internal byte[] CreateGetIACFrame()
        {
            return CreateCompleteFrame("MEASure:CURRent:AC?");
        }

        internal byte[] CreateGetIDCFrame()
        {
            return CreateCompleteFrame("MEASure:CURRent:DC?");
        }

        internal byte[] CreateReadValueFrame()
        {
            return CreateCompleteFrame("READ?");
        }

        internal byte[] CreateGetFunctionFrame()
        {
            return CreateCompleteFrame("SENSe:FUNCtion?");
        }

        internal byte[] CreateSetResistanceFrame()
        {
            return CreateCompleteFrame("CONFigure:RESistance");
        }

        internal byte[] CreateSetResistanceRateFrame(string rateTime)
        {
            return CreateCompleteFrame("SENSe:RESistance:NPLCycles " + rateTime);
        }

        internal byte[] CreateCheckResistanceRateFrame()
        {
            return CreateCompleteFrame("SENSe:RESistance:NPLCycles?");
        }

        internal byte[] CreateGetResistanceFrame()
        {
            return CreateCompleteFrame("MEASure:RESistance?");
        }


        /// <summary>
        /// Ends in ';' rather than '?', so CommunicateWithConfirmation never treats this frame as a
        /// query.
        /// </summary>
        internal byte[] CreateSetTrigger()
        {
            return CreateCompleteFrame("TRIGger:COUNt 1;");
        }

        internal byte[] CreateSetTriggerDelay(int delayms)
        {
            // Converto el numero de ms en una cadena de caracteres con el formato
            // que me acepta el instrumento.

            var triggerDelayInSeconds = delayms * 0.001;
            // The value is written in seconds with three decimals and a dot whatever the thread
            // culture, so 250 ms becomes "TRIGger:DELay 0.250;" and 0 becomes "TRIGger:DELay
            // 0.000;".
            var triggerDelay = $"TRIGger:DELay {triggerDelayInSeconds.ToString("0.000", InvariantCulture)};";

            return CreateCompleteFrame(triggerDelay);
        }
        internal byte[] CreateTriggerBufferMeasurementFrame()
        {
            // Starts the sample series set by SAMPle:COUNt and the trigger delay;
            // TriggerSeriesMeasurement records the start time right after sending it.
            return CreateCompleteFrame("INIT");
        }

        internal byte[] CreateGetStandardEventFrame()
        {
            return CreateCompleteFrame("*ESR?");
        }

        internal byte[] CreateGetOperationComplete()
        {
            return CreateCompleteFrame("*OPC?");
        }
        internal byte[] CreateGetBufferData()
        {
            // The reply is read by GetBufferSamples, which splits it on commas into one value per
            // sample.
            return CreateCompleteFrame("FETCH?");
        }

        internal byte[] CreateSetTriggerSamples(int count)
        {
            // For example, a count of 10 gives "SAMPle:COUNt 10"; PrepareForSeriesMeasurements
            // also uses this count to size the expected reply.
            return CreateCompleteFrame("SAMPle:COUNt " + count.ToString());
        }

        internal byte[] CreateSetDigitalFilter(string function, bool enabled)
        {
            return CreateCompleteFrame("SENSe:AVERage:STATe " + (enabled ? "ON" : "OFF"));
        }
        internal byte[] CreateSetAnalogDCFilter(string function, bool enabled)
        {
            return CreateCompleteFrame("AVERage:STATe " + (enabled ? "ON" : "OFF"));
        }
        
        internal byte[] CreateGetACDetectorBandwidth()
        {
            return CreateCompleteFrame("VOLTage:AC:BANDwidth?");
        }
        
        internal byte[] CreateGetNPLC(string function)
        {
            // function is used as the command prefix exactly as given, normally the function name
            // returned by CheckFunctionSelected.
            return CreateCompleteFrame(function + ":NPLCycles?");
        }

        internal byte[] CreateSetManualRange(string function, double range)
        {
            // InvariantCulture keeps a dot as decimal separator in any locale, so 0.5 yields the
            // suffix ":RANG 0.5".
            return CreateCompleteFrame(function + ":RANG " + range.ToString(CultureInfo.InvariantCulture));
        }

        internal byte[] CreateSetRange(double range)
        {
            // Always addresses the voltage range, whatever function is active.
            return CreateCompleteFrame("VOLTage:RANGe " + range.ToString(CultureInfo.InvariantCulture));
        }

        internal byte[] CreateSetAutoRange(string function)
        {
            return CreateCompleteFrame(function + ":RANGe:AUTO ON");
        }

        internal byte[] CreateGetRange(string function)
        {
            // The space after '?' makes the byte before CR LF a space, so
            // CommunicateWithConfirmation would not treat this frame as a query; callers send it
            // through CommunicateWithAnswer directly.
            return CreateCompleteFrame(function + ":RANGe? ");
        }

        internal byte[] CreateGetACFilterBandwidth()
        {
            // Has the same trailing space as the range query, so it must also go through
            // CommunicateWithAnswer.
            return CreateCompleteFrame("SENSe:VOLTage:AC:BANDwidth? ");
        }

        internal byte[] CreateSetACFilterBandwidth(Fluke8845A.Fluke8845AFilterACBandwidth bw)
        {
            // Sends the enum member's underlying integer, so the numeric values of
            // Fluke8845AFilterACBandwidth must be the bandwidth codes the meter accepts.
            return CreateCompleteFrame("SENSe:VOLTage:AC:BANDwidth " + ((int)bw).ToString(CultureInfo.InvariantCulture));
        }

        internal byte[] CreateResetTrigger()
        {
            // Two commands in one frame; the leading colon on the second returns to the root of
            // the SCPI tree. The trigger count goes to one and the delay to zero.
            return CreateCompleteFrame("TRIGger:COUNt 1; :TRIGger:DELay 0.000;");
        }

        internal byte[] CreateSystemReset()
        {
            return CreateCompleteFrame("*RST;");
        }

        /// <summary>
        /// Frame layout is the command bytes followed by CR LF; the two extra bytes are sized with
        /// FrameEndingLength, so that constant must stay 2 for the terminator to fit.
        /// </summary>
        private byte[] CreateCompleteFrame(string command)
        {
            // The buffer is sized by character count. Encoding.ASCII emits exactly one byte per
            // char (non-ASCII chars become '?'), so the copy length always matches.
            byte[] commandBuffer = new byte[command.Length];

            Array.Copy(Encoding.ASCII.GetBytes(command), 0, commandBuffer, 0, command.Length);

            byte[] dataToSend = new byte[commandBuffer.Length + DeviceConstants.FrameEndingLength];

            Array.Copy(commandBuffer, 0, dataToSend, 0, commandBuffer.Length);

            // For example, "*IDN?" (5 bytes) gives a 7-byte frame, with indexes 5 and 6 holding CR
            // and LF.
            dataToSend[dataToSend.Length - 2] = 0x0D;
            dataToSend[dataToSend.Length - 1] = 0x0A;

            return dataToSend;
        }

    }
}
