/*
 * Builds the byte frames sent to the calibrator. Each builder formats an ASCII command text such
 * as "U_230.000,230.000,230.000" and passes it to CreateTextFrame, which encodes it as ASCII and
 * has CreateCompleteFrame append CR LF. The voltage, current, frequency and phase builders first
 * check every argument against a fixed range. They throw ArgumentOutOfRangeException before any
 * text is built, so a rejected value never produces a frame. Set values are written with three
 * fractional digits and a dot separator whatever the current culture, and the builder keeps no
 * state, so its methods can be called in any order.
 */
using Telbetor.Devices.Communication;
using System;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.Specialized.Calibrator.CalmetC300
{
    public class CalmetC300FrameBuilder : DeviceCommunicationFrameBuilder
    {
        public CalmetC300FrameBuilder()
        {

        }

        internal byte[] CreateGetDeviceInfoFrame()
        {
            return CreateTextFrame("VR_");
        }

        internal byte[] CreateResetFrame()
        {
            return CreateTextFrame("RST_");
        }

        /// <summary>
        /// Each flag becomes "1" or "0" in the fixed order U1, U2, U3, I1, I2, I3; for example
        /// (true, false, false, false, false, false) gives "STB_1,0,0,0,0,0".
        /// </summary>
        internal byte[] CreateStandByFrame(bool u1, bool u2, bool u3, bool i1, bool i2, bool i3)
        {
            string command = "STB_{0},{1},{2},{3},{4},{5}";
            var itemList = new object[6];
            itemList[0] = u1 ? "1" : "0";
            itemList[1] = u2 ? "1" : "0";
            itemList[2] = u3 ? "1" : "0";
            itemList[3] = i1 ? "1" : "0";
            itemList[4] = i2 ? "1" : "0";
            itemList[5] = i3 ? "1" : "0";
            return CreateTextFrame(string.Format(command, itemList));
        }

        internal byte[] CreateStandByAllFrame()
        {
            return CreateStandByFrame(true, true, true, true, true, true);
        }

        /// <summary>
        /// Reuses the standby command with every flag cleared, so "STB_0,0,0,0,0,0" serves as the
        /// operate command.
        /// </summary>
        internal byte[] CreateOperateAllFrame()
        {
            return CreateStandByFrame(false, false, false, false, false, false);
        }

        internal byte[] CreateSetVoltageFrame(double u1, double u2, double u3)
        {
            // Bounds are inclusive: 0.5 and 560 pass while 0.4999 throws, and one bad channel
            // rejects all three; the exception's parameter name is the method name.
            if (u1 < 0.5 || u1 > 560 || u2 < 0.5 || u2 > 560 || u3 < 0.5 || u3 > 560)
            {
                throw new ArgumentOutOfRangeException("CreateSetVoltageFrame");
            }

            // The "0.000" pattern has no group separator, so the only comma a culture can produce
            // is the decimal one; replacing it gives 230 -> "230.000" and 0.5 -> "0.500" on every
            // culture.
            string u1Text = string.Format("{0:0.000}", u1).Replace(",", ".");
            string u2Text = string.Format("{0:0.000}", u2).Replace(",", ".");
            string u3Text = string.Format("{0:0.000}", u3).Replace(",", ".");
            return CreateTextFrame(string.Format("U_{0},{1},{2}", u1Text, u2Text, u3Text));
        }

        internal byte[] CreateSetVoltegeRangeFrame(double u1, double u2, double u3)
        {
            // Sends whatever RangesDecoder.VoltageRange returns for each channel, with no range
            // check here.
            return CreateTextFrame(string.Format("RU_{0},{1},{2}", RangesDecoder.VoltageRange(u1), RangesDecoder.VoltageRange(u2), RangesDecoder.VoltageRange(u3)));
        }

        internal byte[] CreateSetCurrentFrame(double i1, double i2, double i3)
        {
            // Current accepts 0 to 100 inclusive, so unlike voltage a zero value is allowed.
            if (i1 < 0 || i1 > 100 || i2 < 0 || i2 > 100 || i3 < 0 || i3 > 100)
            {
                throw new ArgumentOutOfRangeException("CreateSetCurrentFrame");
            }

            string i1Text = string.Format("{0:0.000}", i1).Replace(",", ".");
            string i2Text = string.Format("{0:0.000}", i2).Replace(",", ".");
            string i3Text = string.Format("{0:0.000}", i3).Replace(",", ".");
            return CreateTextFrame(string.Format("I_{0},{1},{2}", i1Text, i2Text, i3Text));
        }

        internal byte[] CreateSetCurrentRangeFrame(double i1, double i2, double i3)
        {
            return CreateTextFrame(string.Format("RI_{0},{1},{2}", RangesDecoder.CurrentRange(i1), RangesDecoder.CurrentRange(i2), RangesDecoder.CurrentRange(i3)));
        }

        internal byte[] CreateSetFrequencyFrame(double freq)
        {
            // Only 45 to 400 inclusive is accepted; 50 gives "FR_50.000".
            if (freq < 45.0 || freq > 400.0)
            {
                throw new ArgumentOutOfRangeException("CreateSetFrequencyFrame");
            }

            return CreateTextFrame(string.Format("FR_{0}", string.Format("{0:0.000}", freq).Replace(",", ".")));
        }

        internal byte[] CreateFrequencySynchonizationFrame()
        {
            return CreateTextFrame("FN_");
        }

        internal byte[] CreateSetPhaseAngle(double phaseU1I1, double phaseU2I2, double phaseU3I3, double phaseU1U2, double phaseU1U3)
        {
            // Each of the five angles must lie within -360 to 360 inclusive, or no frame is built.
            if (phaseU1I1 < -360.0 || phaseU1I1 > 360.0 || phaseU2I2 < -360.0 || phaseU2I2 > 360.0 || phaseU3I3 < -360.0 || phaseU3I3 > 360.0 || phaseU1U2 < -360.0 || phaseU1U2 > 360.0 || phaseU1U3 < -360.0 || phaseU1U3 > 360.0)
            {
                throw new ArgumentOutOfRangeException("CreateSetPhaseAngle");
            }

            string command = "FA_{0},{1},{2},{3},{4}";
            var itemList = new object[5];
            itemList[0] = string.Format("{0:0.000}", phaseU1I1).Replace(",", ".");
            itemList[1] = string.Format("{0:0.000}", phaseU2I2).Replace(",", ".");
            itemList[2] = string.Format("{0:0.000}", phaseU3I3).Replace(",", ".");
            itemList[3] = string.Format("{0:0.000}", phaseU1U2).Replace(",", ".");
            itemList[4] = string.Format("{0:0.000}", phaseU1U3).Replace(",", ".");
            return CreateTextFrame(string.Format(command, itemList));
        }

        internal byte[] CreateHarmonicEnableFrame(bool channelU1, bool channelU2, bool channelU3, bool channelI1, bool channelI2, bool channelI3)
        {
            string command = "HR_{0},{1},{2},{3},{4},{5}";
            var itemList = new object[6];
            itemList[0] = channelU1 ? "1" : "0";
            itemList[1] = channelU2 ? "1" : "0";
            itemList[2] = channelU3 ? "1" : "0";
            itemList[3] = channelI1 ? "1" : "0";
            itemList[4] = channelI2 ? "1" : "0";
            itemList[5] = channelI3 ? "1" : "0";
            return CreateTextFrame(string.Format(command, itemList));
        }

        internal byte[] CreateUploadharmonicToChannelFrame(int channel)
        {
            // The channel number is written as a plain decimal integer, with no range check.
            return CreateTextFrame(string.Format("H2CH_{0}", channel));
        }

        internal byte[] CreatePrepareCalibratorToReceiveBlockOfData(int dataBlockSize)
        {
            return CreateTextFrame(string.Format("BD_{0}", dataBlockSize));
        }

        internal byte[] CreateSendDataToCalibratorFrame(byte[] data)
        {
            // BitConverter gives text like "12-34-FF"; removing the dashes leaves two uppercase
            // hex digits per byte, which serve both as the payload and as the checksum input.
            string dataString = BitConverter.ToString(data).Replace("-", string.Empty);
            // The checksum splits the hex text into 4-digit groups, reads each as a 16-bit number
            // and sums them modulo 65536. Example: bytes 12 34 FF FF give 0x1234 + 0xFFFF =
            // 0x11233, wrapped to 0x1233. With an odd byte count the last byte's two digits do not
            // fill a group and are not summed.
            ushort suma = (ushort)(from x in Enumerable.Range(0, dataString.Length / 4) select dataString.Substring(x * 4, 4) into x select Convert.ToInt32(x, 16)).ToArray().Aggregate<int, uint>(0, (acc, val) => (uint)(acc + val) % 65536);
            // The checksum follows the data as four uppercase hex digits, giving "WB_1234FFFF1233"
            // for the example above.
            return CreateTextFrame(string.Format("WB_{0}{1}", dataString, suma.ToString("X4")));
        }

        private byte[] CreateCompleteFrame(ref byte[] frameData)
        {
            // The text is copied into an array two bytes longer so that CR (0x0D) and LF (0x0A)
            // can end the frame; the input array is left as it was.
            byte[] destinationArray = new byte[frameData.Length + 2];
            Array.Copy(frameData, 0, destinationArray, 0, frameData.Length);
            destinationArray[destinationArray.Length - 2] = 0x0d;
            destinationArray[destinationArray.Length - 1] = 0x0a;
            return destinationArray;
        }

        private byte[] CreateTextFrame(string text)
        {
            // ASCII encoding turns any non-ASCII character into '?', so command text must stay
            // within 7-bit characters.
            byte[] frameData = Encoding.ASCII.GetBytes(text);
            return CreateCompleteFrame(ref frameData);
        }
    }
}
