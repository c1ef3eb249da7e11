/*
 * Builds the ASCII command frames sent to the multimeter over the serial link. Each internal
 * Create method copies a fixed command string into a byte array and hands it to
 * CreateCompleteFrame, which returns a new array with CR and LF appended. The methods keep no
 * state between calls, so they can be called in any order. The only shared member is the static
 * number format, which FlukeSerialCommunication uses to parse readings from the meter.
 */
using System;
using System.Text;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke
{
    public class FlukeFrameBuilder : Communication.DeviceCommunicationFrameBuilder
    {
        #region Declaration

        private static FlukeDecimalFormatInfo s_Format = new FlukeDecimalFormatInfo();
        internal static FlukeDecimalFormatInfo Format => s_Format;

        #endregion

        #region Frame Construction

        /// <summary>
        /// The buffer length matches the command string exactly, as in every fixed-command method
        /// here, so Array.Copy fills it with no trailing zero bytes. A longer string would make
        /// Array.Copy throw ArgumentException, and a shorter one would leave zero bytes before the
        /// CR LF.
        /// </summary>
        internal byte[] CreateTriggerMeasurmentFrame()
        {
            string frame = "*TRG";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// triggerType is formatted in decimal into a nine-byte buffer, which holds 'TRIGGER ' plus
        /// exactly one digit. Values 0 to 9 fit, e.g. 2 gives 'TRIGGER 2'. Values 10 to 255 produce
        /// 10 or 11 characters, and Array.Copy then throws ArgumentException.
        /// </summary>
        internal byte[] CreateSetTriggerFrame(byte triggerType)
        {
            string frame = string.Format("TRIGGER {0}", triggerType);
            byte[] byteArray = new byte[9];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// 'VAL1?' query; FlukeSerialCommunication.ReadMeasurement parses the reply to this frame
        /// as a number.
        /// </summary>
        internal byte[] CreateGetValueFromLCD()
        {
            string frame = "VAL1?";
            byte[] byteArray = new byte[5];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// '*IDN?' query; CheckIdentification returns its reply up to the first CR.
        /// </summary>
        internal byte[] CreateIdentificationFrame()
        {
            string frame = "*IDN?";
            byte[] byteArray = new byte[5];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// 'SERIAL?' query; CheckSerialNumber keeps only the first seven bytes of the reply.
        /// </summary>
        internal byte[] CreateSerialNumberFrame()
        {
            string frame = "SERIAL?";
            byte[] byteArray = new byte[7];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// Besides being sent by ClearSettingsError, this '*CLS' frame is written by
        /// FlukeSerialCommunication ahead of every other command it sends.
        /// </summary>
        internal byte[] CreateClearAllErrorFrame()
        {
            string frame = "*CLS";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// The mode frames (VAC, VDC, AAC, ADC, FREQ, OHMS) take no argument and differ only in
        /// command text and buffer size.
        /// </summary>
        internal byte[] CreateSetModeVACFrame()
        {
            string frame = "VAC";
            byte[] byteArray = new byte[3];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetModeVDCFrame()
        {
            string frame = "VDC";
            byte[] byteArray = new byte[3];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetModeIACFrame()
        {
            string frame = "AAC";
            byte[] byteArray = new byte[3];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetModeIDCFrame()
        {
            string frame = "ADC";
            byte[] byteArray = new byte[3];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetModeFrequencyFrame()
        {
            string frame = "FREQ";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetModeOhmsFrame()
        {
            string frame = "OHMS";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateResetFrame()
        {
            string frame = "*RST";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetLockKeysFrame()
        {
            string frame = "REMS";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetUnlockKeysFrame()
        {
            string frame = "LOCS";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// Produces the same 'AUTO' bytes as CreateSetAutoRangeFrame, so SetAutoMode and
        /// SetAutoRange send identical frames.
        /// </summary>
        internal byte[] CreateSetAutoFrame()
        {
            string frame = "AUTO";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// The three rate frames differ only in the letter after 'RATE ' (S, M or F), so each is
        /// six bytes before CR LF.
        /// </summary>
        internal byte[] CreateSetRateSFrame()
        {
            string frame = "RATE S";
            byte[] byteArray = new byte[6];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetRateMFrame()
        {
            string frame = "RATE M";
            byte[] byteArray = new byte[6];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetRateFFrame()
        {
            string frame = "RATE F";
            byte[] byteArray = new byte[6];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// These fixed current ranges send range numbers 1, 2 and 3, the same bytes
        /// CreateSetRangeFrame builds for those numbers.
        /// </summary>
        internal byte[] CreateSetRange10mAFrame()
        {
            string frame = "RANGE 1";
            byte[] byteArray = new byte[7];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetRange100mAFrame()
        {
            string frame = "RANGE 2";
            byte[] byteArray = new byte[7];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetRange10AFrame()
        {
            string frame = "RANGE 3";
            byte[] byteArray = new byte[7];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// The 1 to 7 check guarantees that 'RANGE ' plus one digit exactly fills the seven-byte
        /// buffer. For example, 4 gives 'RANGE 4', which is sent as 9 bytes with CR LF. Values such
        /// as 0 or 8 throw ArgumentOutOfRangeException before any frame is built.
        /// </summary>
        internal byte[] CreateSetRangeFrame(int rangeNumber)
        {
            if (rangeNumber > 7 || rangeNumber < 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frame = "RANGE " + rangeNumber;
            byte[] byteArray = new byte[7];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateSetAutoRangeFrame()
        {
            string frame = "AUTO";
            byte[] byteArray = new byte[4];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// 'MEAS?' query read by CheckMeasurement, as opposed to the 'VAL1?' frame used by
        /// ReadMeasurement.
        /// </summary>
        internal byte[] CreateGetMeasurementFrame()
        {
            string frame = "MEAS?";
            byte[] byteArray = new byte[5];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        /// <summary>
        /// FUNC1? and RATE? replies come back through CheckFunctionSelected and CheckRate as the
        /// text before the first CR.
        /// </summary>
        internal byte[] CreateGetFunctionFrame()
        {
            string frame = "FUNC1?";
            byte[] byteArray = new byte[6];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }

        internal byte[] CreateGetRateFrame()
        {
            string frame = "RATE?";
            byte[] byteArray = new byte[5];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }
        /// <summary>
        /// The buffer is sized from frame.Length, so the copy always fits. The 'L2' frame is sent
        /// by SetFluke45Language, which CheckIdentification calls when the meter reports 8845A.
        /// </summary>
        internal byte[] CreateSetFluke45Language()
        {
            string frame = "L2";
            byte[] byteArray = new byte[frame.Length];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }
        internal byte[] CreateSetFluke8845ALanguage()
        {
            string frame = "L1";
            byte[] byteArray = new byte[frame.Length];

            Array.Copy(Encoding.ASCII.GetBytes(frame), 0, byteArray, 0, frame.Length);

            return CreateCompleteFrame(ref byteArray);
        }
        /// <summary>
        /// Returns a new array two bytes longer than frameData, with frameData copied to the front
        /// and CR LF in the last two slots. For example, the 4-byte '*TRG' becomes 6 bytes ending
        /// 0x0D 0x0A. frameData is only read, never replaced.
        /// </summary>
        private byte[] CreateCompleteFrame(ref byte[] frameData)
        {
            byte[] completeFrame = new byte[frameData.Length + 2];

            Array.Copy(frameData, 0, completeFrame, 0, frameData.Length);

            completeFrame[completeFrame.Length - 2] = 0x0D; // CR
            completeFrame[completeFrame.Length - 1] = 0x0A; // LF

            return completeFrame;
        }
        #endregion
    }
}
